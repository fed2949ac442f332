using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using 스마트스토어_리뷰추출기.Models.StoreInfo;

namespace 스마트스토어_리뷰추출기.GraphModel
{
    /// <summary>
    /// Builds the columns of the analysis page's lists.
    /// </summary>
    public class MakeCustomListView
    {
        /// <summary>
        /// Two grids, for DataList and TotalList: the item name, one column per period bound to
        /// type[i] ("Mon", "Day" or "Year" of Data) and the row total after the periods.
        /// </summary>
        public GridView[] MakeListView(int n, IEnumerable<string> periods, string type, ObservableCollection<Data> rows)
        {
            var labels = periods.ToList();
            var grids = new GridView[2];
            for (int g = 0; g < grids.Length; g++)
            {
                grids[g] = new GridView();
                grids[g].Columns.Add(Column(n == 2 ? "상품명" : "옵션명", "Name"));
                for (int i = 0; i < labels.Count; i++)
                    grids[g].Columns.Add(Column(labels[i], type + "[" + i + "]"));
                grids[g].Columns.Add(Column("총합", type + "[" + labels.Count + "]"));
            }
            return grids;
        }

        /// <summary>
        /// The item list: a check box bound two-way to IsChecked, the name and the review count.
        /// </summary>
        public GridView MakeListView2()
        {
            var check = new FrameworkElementFactory(typeof(CheckBox));
            check.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsChecked") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            var grid = new GridView();
            grid.Columns.Add(new GridViewColumn { Header = "선택", CellTemplate = new DataTemplate { VisualTree = check } });
            grid.Columns.Add(Column("항목", "Name"));
            grid.Columns.Add(Column("리뷰수", "Count"));
            return grid;
        }

        /// <summary>
        /// The ranked form of MakeListView's table for GraphMethod.MakeRanking: the name, then one
        /// column per ranked period, highest first, bound to that period's place in dates.
        /// </summary>
        public GridView MakeListView1(string type, IEnumerable<string> dates, List<KeyValuePair<string, int>> ranking)
        {
            var labels = dates.ToList();
            var grid = new GridView();
            grid.Columns.Add(Column("항목", "Name"));
            foreach (var entry in ranking)
                grid.Columns.Add(Column(entry.Key, type + "[" + labels.IndexOf(entry.Key) + "]"));
            return grid;
        }

        private static GridViewColumn Column(string header, string path)
        {
            return new GridViewColumn { Header = header, DisplayMemberBinding = new Binding(path) };
        }
    }
}
