using System.Windows;
using 스마트스토어_리뷰추출기.ViewModels;

namespace 스마트스토어_리뷰추출기
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // MainWindowModel's constructor already uses this window's dispatcher.
            Module_Main._MainWindow = this;
            DataContext = new MainWindowModel();
        }
    }
}
