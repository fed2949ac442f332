using System.Windows;
using System.Windows.Input;
using Hardcodet.Wpf.TaskbarNotification;
using 스마트스토어_리뷰추출기.ViewModels;

namespace 스마트스토어_리뷰추출기
{
    public partial class MainWindow : Window
    {
        private readonly MainWindowModel model;

        public MainWindow()
        {
            InitializeComponent();
            // MainWindowModel's constructor already uses this window's dispatcher.
            Module_Main._MainWindow = this;
            DataContext = model = new MainWindowModel();

            // The tray icon is an application resource, shown without being in a window.
            model.notifyIcon = (TaskbarIcon)Application.Current.FindResource("NotifyIcon");
            // The tray menu binds through this view model, so it gets the page model before the
            // icon is created.
            model.notifyIcon.DataContext = new NotifyIconViewModel { mainWindowModel = model };
            model.notifyIcon.ForceCreate(false);
        }

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Runs on every size change, including those from maximising, with a null parameter.
            model.ChangeSizeCommand.Execute(null);
        }

        private void Window_StateChanged(object sender, System.EventArgs e)
        {
            // Runs on minimise and restore as well as on maximise.
            model.NoticeViewModel.WindowMaximize(this);
        }
    }
}
