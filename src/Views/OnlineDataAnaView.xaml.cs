using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using 스마트스토어_리뷰추출기.ViewModels;

namespace 스마트스토어_리뷰추출기.Views
{
    public partial class OnlineDataAnaView : UserControl
    {
        public OnlineDataAnaView()
        {
            InitializeComponent();
        }

        // A GridView serves one ListView at a time: leaving the page releases its grids, so that the
        // page's next view can show them.
        private void View_Unloaded(object sender, RoutedEventArgs e)
        {
            foreach (var list in new[] { Items, Table, Totals })
                BindingOperations.ClearBinding(list, ListView.ViewProperty);
        }

        private void Urls_DropDownOpened(object sender, EventArgs e)
        {
            ((OnlineDataAnaViewModel)DataContext).ClickCommand.Execute(null);
        }

        // Only another address picked by the user becomes SURL; selections that merely follow SURL
        // or a replaced list run nothing.
        private void Urls_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var page = (OnlineDataAnaViewModel)DataContext;
            if (e.AddedItems.Count == 0 || (string)e.AddedItems[0] == page.SURL) return;
            page.SURL = (string)e.AddedItems[0];
            page.ChangeURLCommand.Execute(null);
        }
    }
}
