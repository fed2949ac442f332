using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace 스마트스토어_리뷰추출기.Models.StoreInfo
{
    /// <summary>
    /// One collected review.
    /// </summary>
    public class Store : ObservableObject
    {
        /// <summary>
        /// Series colours in the order the charts hand them out; a chart draws at most five series.
        /// </summary>
        public static readonly List<string> ColorList = new List<string>() { "#2CA052", "#3E8EDE", "#F2A93B", "#D9534F", "#8E6BBF" };

        public string ProductName { get; set; }
        public string OptionName { get; set; }
        public string BuyerID { get; set; }
        public string StarScore { get; set; }
        public string RankingScore { get; set; }
        public string reviewContent { get; set; }
        public string reviewDate { get; set; }
        public string reviewDateYear { get; set; }
        public string reviewDateMonth { get; set; }
        public string URL { get; set; }
        public string Color { get; set; }
        public bool ReBuy { get; set; }

        private bool _IsChecked;
        public bool IsChecked { get { return _IsChecked; } set { _IsChecked = value; OnPropertyChanged("IsChecked"); } }
    }

    /// <summary>
    /// One row of the analysis table: a value per period in Mon, Day and Year, each list ending
    /// with the row total. Color is the text colour and Color1 the row border.
    /// </summary>
    public class Data
    {
        public string Name { get; set; }
        public List<string> Mon { get; set; }
        public List<string> Day { get; set; }
        public List<string> Year { get; set; }
        public TextAlignment Align { get; set; }
        public Brush Color { get; set; } = Brushes.Black;
        public Brush Color1 { get; set; } = Brushes.Transparent;
        public FontWeight fontWeight { get; set; } = FontWeights.Normal;
    }

    /// <summary>
    /// One entry of the analysis item list: a product address or an option, with its review count.
    /// </summary>
    public class Temp : ObservableObject
    {
        private bool _IsChecked;
        public bool IsChecked { get { return _IsChecked; } set { _IsChecked = value; OnPropertyChanged("IsChecked"); } }

        public string Name { get; set; }
        public string Count { get; set; }
    }
}
