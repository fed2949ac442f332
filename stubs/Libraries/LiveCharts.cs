// Stand-in for LiveCharts 0.9 (LiveCharts and LiveCharts.Wpf), which is not served here. It holds
// the series the analysis page builds and draws nothing: the views list each series' title and
// values.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace LiveCharts
{
    public class ChartValues<T> : ObservableCollection<T>
    {
    }

    public class SeriesCollection : ObservableCollection<Wpf.Series>
    {
    }

    /// <summary>
    /// A drawn point, as a series' LabelPoint receives it.
    /// </summary>
    public class ChartPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Participation { get; set; }
    }
}

namespace LiveCharts.Defaults
{
    public class ObservableValue
    {
        public ObservableValue(double value)
        {
            Value = value;
        }

        public double Value { get; set; }
    }
}

namespace LiveCharts.Wpf
{
    public abstract class Series
    {
        public string Title { get; set; }
        public IEnumerable Values { get; set; }
        public Func<ChartPoint, string> LabelPoint { get; set; }
        public bool DataLabels { get; set; }
        public Brush Fill { get; set; }
        public FontWeight FontWeight { get; set; }
    }

    public class RowSeries : Series
    {
        public double FontSize { get; set; }
        public Brush Foreground { get; set; }
        public FontFamily FontFamily { get; set; }
        public double RowPadding { get; set; }
    }

    public class PieSeries : Series
    {
        public double StrokeThickness { get; set; }
        public Brush Stroke { get; set; }
    }
}
