/*
 * Tray icon view model whose commands show or hide the main window together with the optional sub
 * and extend windows, log out through the parent shell, and shut the application down. Each
 * command property builds a new DelegateCommand on every read. mainWindowModel starts null and
 * must be set before LogoutCommand runs.
 */
namespace 스마트스토어_리뷰추출기.ViewModels
{
    public class NotifyIconViewModel : ObservableObject
    {
        //부모 모델
        public MainWindowModel mainWindowModel { get; set; } = null;
        #region 트레이 아이콘 텍스트
        protected string _NotifyText = "N사스토어 리뷰추출기";
        public string NotifyText
        {
            get { return _NotifyText; }
            set
            {
                _NotifyText = value;
                OnPropertyChanged("NotifyText");
            }
        }
        #endregion
        #region 트레이 커맨드
        public System.Windows.Input.ICommand ShowWindowCommand
        {
            get { return new DelegateCommand { CommandAction = () => 
                                                {
                                                    // MainWindow is reset to Module_Main._MainWindow
                                                    // before showing, so HideWindowCommand, which hides
                                                    // Application.Current.MainWindow, then acts on that
                                                    // same window.
                                                    System.Windows.Application.Current.MainWindow = Module_Main._MainWindow;
                                                    System.Windows.Application.Current.MainWindow.Show();
                                                    // The sub and extend windows are shown or hidden
                                                    // only when they exist.
                                                    if(Module_Main._SubWindow != null) Module_Main._SubWindow.Show();
                                                    if(Module_Main._ExtendWindow != null) Module_Main._ExtendWindow.Show();
                                                }
                }; }
        }

        public System.Windows.Input.ICommand HideWindowCommand
        {
            get
            {
                return new DelegateCommand
                {
                    CommandAction = () =>
                    {
                        System.Windows.Application.Current.MainWindow.Hide();
                        if (Module_Main._SubWindow != null) Module_Main._SubWindow.Hide();
                        if (Module_Main._ExtendWindow != null) Module_Main._ExtendWindow.Hide();
                    }
                };
            }
        }

        public System.Windows.Input.ICommand ExitApplicationCommand
        {
            get
            {
                return new DelegateCommand { CommandAction = () => ExitApplication() };
            }
        }
        public System.Windows.Input.ICommand LogoutCommand
        {
            get
            {
                return new DelegateCommand
                {
                    CommandAction = () =>
                    {
                        // Code 3 is the login page; when logged in, it asks before logging out.
                        mainWindowModel.VisibleIDX = 3;
                    }
                };
            }
        }
        #endregion
        #region 프로그램 종료
        public void ExitApplication()
        {
            // Shuts the application down directly, without going through Module_Main.WindowClose.
            System.Windows.Application.Current.Shutdown();
        }
        #endregion
    }
}
