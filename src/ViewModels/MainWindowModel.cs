/*
 * Drives the main window shell. On construction it reads environment settings, asks the server
 * whether the version is current, builds the eleven page view models in a fixed order and opens
 * the login page. Menu commands write a page code to VisibleIDX. Its setter recolours the side
 * menu, swaps CurrentPageViewModel by list index and calls that page's start-up method. The view
 * binds to many string properties that carry colours, image paths, visibility names and widths,
 * and each raises a change notification when set. Window commands maximize or restore the window,
 * toggle the side panel and resize pages through the shared Module_Main._MainWindow.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using 스마트스토어_리뷰추출기.Helper;
using 스마트스토어_리뷰추출기.Models;

namespace 스마트스토어_리뷰추출기.ViewModels
{
    /// <summary>
    /// Every child page view model gets this instance in its constructor, except the loading page,
    /// which takes none.
    /// </summary>
    public class MainWindowModel : ObservableObject
    {
        #region 버전
        private string _Ver;
        public string Ver
        {
            get
            {
                return _Ver;
            }

            set
            {
                _Ver = value;
                RaisePropertyChanged("Ver");
            }
        }
        #endregion

        #region 창제어
        /// <summary>
        /// Starts at "1000"; the constructor's last step sets it to "100".
        /// </summary>
        private string _WCheckedAll = "1000";
        public string WCheckedAll
        {
            get
            {
                return _WCheckedAll;
            }
            set
            {
                _WCheckedAll = value;
                RaisePropertyChanged("WCheckedAll");
            }
        }

        /// <summary>
        /// Window margin as text: "6" after WindowRestore maximizes the window, "0" after it
        /// restores it or after ChangeSize sees a window that is not maximized.
        /// </summary>
        private string _margin = "0";

        public string margin
        {
            get
            {
                return _margin;
            }

            set
            {
                _margin = value;
                RaisePropertyChanged("margin");
            }
        }

        private string _UserId = "";

        public string UserId
        {
            get
            {
                return _UserId;
            }

            set
            {
                _UserId = value;
                RaisePropertyChanged("UserId");
            }
        }
        #endregion

        //자식 모델들
        public Hardcodet.Wpf.TaskbarNotification.TaskbarIcon notifyIcon { get; set; } = null;
        /// <summary>
        /// Typed references to the same pages stored in PageViewModels. VisibleIDX uses them to
        /// call each page's start-up and LogOut methods, and uses the list to select the page.
        /// </summary>
        public OnlineMainViewModel onlineMainViewModel { get; set; } = null;
        public OnlineDataAnaViewModel OnlineDataAnaViewModel { get; set; } = null;
        public OnlineDefaultViewModel OnlineDefaultViewModel { get; set; } = null;
        public OnlineLoginViewModel OnlineLoginViewModel{ get; set; } = null;
        public NoticeViewModel NoticeViewModel { get; set; } = null;
        public PwdSearchViewModel PwdSearchViewModel { get; set; } = null;
        public RegisterViewModel RegisterViewModel { get; set; } = null;
        public Register1ViewModel Register1ViewModel { get; set; } = null;
        public LoadingViewModel LoadingViewModel { get; set; } = null;
        public SignOKViewModel SignOKViewModel { get; set; } = null;
        public PaymentViewModel PaymentViewModel { get; set; } = null;
        private string _WinState = string.Empty;
        #region 초기화
        public MainWindowModel()
        {
            // Environment info is read before the update check and before any page is constructed.
            Module_Main.ReadEnvironmentInfo();
            // Ver must be set before Checkver, which passes it to the update check.
            Ver = "Ver.1.0.2";
            // Runs synchronously inside the constructor. With no update needed, or a declined
            // update, construction carries on. An accepted update launches the updater and
            // requests shutdown.
            Checkver();
            // The order of these Add calls fixes each page's index: 0 onlineMainViewModel, 1
            // OnlineDataAnaViewModel, 2 OnlineDefaultViewModel, 3 OnlineLoginViewModel, 4
            // NoticeViewModel, 5 PwdSearchViewModel, 6 RegisterViewModel, 7 LoadingViewModel, 8
            // PaymentViewModel, 9 Register1ViewModel, 10 SignOKViewModel. VisibleIDX and the start
            // page below select pages by these numbers, so any reordering must change both.
            PageViewModels.Add(onlineMainViewModel = new OnlineMainViewModel(this));
            PageViewModels.Add(OnlineDataAnaViewModel = new OnlineDataAnaViewModel(this));
            PageViewModels.Add(OnlineDefaultViewModel = new OnlineDefaultViewModel(this));
            PageViewModels.Add(OnlineLoginViewModel = new OnlineLoginViewModel(this));
            PageViewModels.Add(NoticeViewModel = new NoticeViewModel(this));
            PageViewModels.Add(PwdSearchViewModel = new PwdSearchViewModel(this));
            PageViewModels.Add(RegisterViewModel = new RegisterViewModel(this));
            PageViewModels.Add(LoadingViewModel = new LoadingViewModel());
            PageViewModels.Add(PaymentViewModel = new PaymentViewModel(this));
            PageViewModels.Add(Register1ViewModel = new Register1ViewModel(this));
            PageViewModels.Add(SignOKViewModel = new SignOKViewModel(this));

            // A null reply leaves Module_Main.bankInformation as it was. Otherwise the result is
            // cast with as, so a payload of another type stores null. GotoKakaoCommand reads this
            // value later.
            RepData rd = ApiHelper.GetBankInfo();
            if (rd != null)
            {
                Module_Main.bankInformation = rd.resultData as BankInformation;
            }

            // Index 3 is the login page. It is set directly rather than through VisibleIDX, so no
            // IsWorking check or menu colouring runs at start-up.
            CurrentPageViewModel = PageViewModels[3];
            WinState = "Normal";

            WCheckedAll = "100";
        }

        private void Checkver()
        {
            // A false result means the running Ver is not current. Dispatcher.Invoke waits for
            // ShowMessageBoxYesNo to return, so Module_Main.IsYesNo is read after the user has
            // answered.
            if (!ApiHelper.CheckUpdate(Ver))
            {
                Module_Main._MainWindow.Dispatcher.Invoke(() =>
                {
                    Module_Main.ShowMessageBoxYesNo("업데이트 알림", "이전버전입니다 업그레이드 하시겠습니까?");
                });

                if (Module_Main.IsYesNo == false) return;
                {
                    try
                    {
                        // The updater gets four space-separated arguments in this order: method,
                        // host, product name, update path. They are not quoted, so a value with a
                        // space in it arrives as more than one argument.
                        string parameter = string.Format("{0} {1} {2} {3}", ApiHelper.Method, ApiHelper.Host, Module_Main.ProductName, ApiHelper.UpdatePath);
                        // UpdateModule.exe must sit in the application's startup folder. If
                        // Process.Start throws, the shutdown below is skipped, the user is told
                        // and the app keeps running.
                        System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath + @"\UpdateModule.exe", parameter);
                        Module_Main._MainWindow.Dispatcher.Invoke(() =>
                        {
                            Application.Current.Shutdown();
                        });
                    }
                    catch (Exception)
                    {
                        Module_Main._MainWindow.Dispatcher.Invoke(() =>
                        {
                            Module_Main.ShowMessageBox("업데이트 알림", "업데이트 프로그램을 실행하지 못했습니다.");
                        });
                    }
                }
            }
        }
        #endregion
        #region 버튼 커맨드
        /// <summary>
        /// Each command is created on first read and cached in its field, so every binding gets the
        /// same instance.
        /// </summary>
        private ICommand _GotoHPCommand;
        public ICommand GotoHPCommand
        {
            get
            {
                if (_GotoHPCommand == null)
                {
                    // Opens the fixed homepage address with the system's default handler.
                    _GotoHPCommand = new RelayCommand(p => System.Diagnostics.Process.Start("https://www.vendor.example/"));
                }
                return _GotoHPCommand;
            }
        }
        private ICommand _GotoKakaoCommand;
        public ICommand GotoKakaoCommand
        {
            get
            {
                if (_GotoKakaoCommand == null)
                {
                    // The link comes from the bank info fetched in the constructor. OpenWebLink
                    // ignores it unless it is an absolute http or https address.
                    _GotoKakaoCommand = new RelayCommand(p => OpenWebLink(Module_Main.bankInformation.qr));
                }
                return _GotoKakaoCommand;
            }
        }

        /// <summary>
        /// Starts only absolute http or https URLs. A relative path, a file: URI or null does
        /// nothing and shows no error.
        /// </summary>
        private static void OpenWebLink(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start(url);
            }
        }

        private ICommand _changePageCommand;
        public ICommand ChangePageCommand
        {
            get
            {
                if (_changePageCommand == null)
                {
                    // CanExecute is true only for an IPageViewModel parameter, so a binding that
                    // passes anything else leaves the command disabled.
                    _changePageCommand = new RelayCommand(p => ChangeViewModel((IPageViewModel)p), p => p is IPageViewModel);
                }
                return _changePageCommand;
            }
        }

        private ICommand _DataExcCommand;
        public ICommand DataExcCommand
        {
            get
            {
                if (_DataExcCommand == null)
                {
                    // The tab commands only write a page code; the VisibleIDX setter does the
                    // switch. Writing the same code again repeats the switch and re-runs that
                    // page's start-up method.
                    _DataExcCommand = new RelayCommand(p => VisibleIDX = 0);
                }
                return _DataExcCommand;
            }
        }


        private ICommand _DataAnaCommand;
        public ICommand DataAnaCommand
        {
            get
            {
                if (_DataAnaCommand == null)
                {
                    _DataAnaCommand = new RelayCommand(p => VisibleIDX = 1);
                }
                return _DataAnaCommand;
            }
        }


        private ICommand _MyPageCommand;
        public ICommand MyPageCommand
        {
            get
            {
                if (_MyPageCommand == null)
                {
                    _MyPageCommand = new RelayCommand(p => VisibleIDX = 2);
                }
                return _MyPageCommand;
            }
        }

        private ICommand _NoticeCommand;
        public ICommand NoticeCommand
        {
            get
            {
                if (_NoticeCommand == null)
                {
                    _NoticeCommand = new RelayCommand(p => VisibleIDX = 4);
                }
                return _NoticeCommand;
            }
        }

        private ICommand _WindowCloseCommand;
        public ICommand WindowCloseCommand
        {
            get
            {
                if (_WindowCloseCommand == null)
                {
                    _WindowCloseCommand = new RelayCommand(param => Module_Main.WindowClose(Module_Main._MainWindow));
                }
                return _WindowCloseCommand;
            }
        }

        private ICommand _WindowMinimizeCommand;
        public ICommand WindowMinimizeCommand
        {
            get
            {
                if (_WindowMinimizeCommand == null)
                {
                    _WindowMinimizeCommand = new RelayCommand(param => Module_Main.WindowMinimize(Module_Main._MainWindow));
                }
                return _WindowMinimizeCommand;
            }
        }

        private ICommand _WindowRestoreCommand;
        public ICommand WindowRestoreCommand
        {
            get
            {
                if (_WindowRestoreCommand == null)
                {
                    _WindowRestoreCommand = new RelayCommand(param => WindowRestore());
                }
                return _WindowRestoreCommand;
            }
        }


        private ICommand _ChangeSizeCommand;
        public ICommand ChangeSizeCommand
        {
            get
            {
                if (_ChangeSizeCommand == null)
                {
                    _ChangeSizeCommand = new RelayCommand(param => ChangeSize());
                }
                return _ChangeSizeCommand;
            }
        }

        private ICommand _HideCommand;
        public ICommand HideCommand
        {
            get
            {
                if (_HideCommand == null)
                {
                    _HideCommand = new RelayCommand(param => HideGrid());
                }
                return _HideCommand;
            }
        }

        private ICommand _LogOutCommand;
        public ICommand LogOutCommand
        {
            get
            {
                if (_LogOutCommand == null)
                {
                    // Code 3 goes through the logout confirmation in VisibleIDX before showing the
                    // login page.
                    _LogOutCommand = new RelayCommand(param => VisibleIDX = 3);
                }
                return _LogOutCommand;
            }
        }
        #endregion

        #region 응용 로직
        /// <summary>
        /// Last page code written to VisibleIDX. It starts at 0 even though the constructor opens
        /// the login page, index 3, directly.
        /// </summary>
        private int _VisibleIDX = 0;


        #endregion

        #region 상태속성
        /// <summary>
        /// "Normal" or "Max", kept in step with the window by WindowRestore. The constructor starts
        /// it at "Normal".
        /// </summary>
        public string WinState
        {
            get
            {
                return _WinState;
            }
            set
            {
                _WinState = value;
                OnPropertyChanged("WinState");
            }
        }

        /// <summary>
        /// Menu highlight state. For codes 0 to 4, VisibleIDX sets all four gradient values and
        /// both border colours. The chosen tab gets "#3b3d4c" and "#4A6D58" with "White" text, and
        /// the other tab gets "Transparent" with "#676767" text.
        /// </summary>
        private string _ExeTabGradient;
        public string ExeTabGradient
        {
            get
            {
                return _ExeTabGradient;
            }
            set
            {
                _ExeTabGradient = value;
                RaisePropertyChanged("ExeTabGradient");
            }
        }

        string _ExeTabGradient1;
        public string ExeTabGradient1
        {
            get
            {
                return _ExeTabGradient1;
            }
            set
            {
                _ExeTabGradient1 = value;
                RaisePropertyChanged("ExeTabGradient1");
            }
        }

        string _AnaTabGradient;
        public string AnaTabGradient
        {
            get
            {
                return _AnaTabGradient;
            }
            set
            {
                _AnaTabGradient = value;
                RaisePropertyChanged("AnaTabGradient");
            }
        }

        string _AnaTabGradient1;
        public string AnaTabGradient1
        {
            get
            {
                return _AnaTabGradient1;
            }
            set
            {
                _AnaTabGradient1 = value;
                RaisePropertyChanged("AnaTabGradient1");
            }
        }
        /// <summary>
        /// The grey text and the "_off" icons below are the unselected look. Codes 0 and 1 switch
        /// their own tab to "White" text and its "_on" icon.
        /// </summary>
        private string _AnaFontColor = "#676767";
        public string AnaFontColor
        {
            get
            {
                return _AnaFontColor;
            }
            set
            {
                _AnaFontColor = value;
                RaisePropertyChanged("AnaFontColor");
            }
        }
        private string _ExeFontColor = "#676767";
        public string ExeFontColor
        {
            get
            {
                return _ExeFontColor;
            }
            set
            {
                _ExeFontColor = value;
                RaisePropertyChanged("ExeFontColor");
            }
        }
        private string _AnaImgSource = "/Resources/Ico_Chartbox_off.png";
        public string AnaImgSource
        {
            get
            {
                return _AnaImgSource;
            }
            set
            {
                _AnaImgSource = value;
                RaisePropertyChanged("AnaImgSource");
            }
        }
        private string _DataImgSource = "/Resources/Ico_Storage_off.png";
        public string DataImgSource
        {
            get
            {
                return _DataImgSource;
            }
            set
            {
                _DataImgSource = value;
                RaisePropertyChanged("DataImgSource");
            }
        }
        private string _ExeBColor = "Transparent";
        public string ExeBColor
        {
            get
            {
                return _ExeBColor;
            }
            set
            {
                _ExeBColor = value;
                RaisePropertyChanged("ExeBColor");
            }
        }

        private string _AnaBColor = "Transparent";
        public string AnaBColor
        {
            get
            {
                return _AnaBColor;
            }
            set
            {
                _AnaBColor = value;
                RaisePropertyChanged("AnaBColor");
            }
        }

        /// <summary>
        /// Only one of MyPageColor, LoginColor and LogOutColor is "#3b3d4c" after codes 2, 3 and 4,
        /// which own them in that order. Codes 0, 1, 5 and 6 clear all three.
        /// </summary>
        private string _MyPageColor = "Transparent";
        public string MyPageColor
        {
            get
            {
                return _MyPageColor;
            }
            set
            {
                _MyPageColor = value;
                RaisePropertyChanged("MyPageColor");
            }
        }

        private string _LoginColor = "Transparent";
        public string LoginColor
        {
            get
            {
                return _LoginColor;
            }
            set
            {
                _LoginColor = value;
                RaisePropertyChanged("LoginColor");
            }
        }

        private string _LogOutColor = "Transparent";
        public string LogOutColor
        {
            get
            {
                return _LogOutColor;
            }
            set
            {
                _LogOutColor = value;
                RaisePropertyChanged("LogOutColor");
            }
        }

        /// <summary>
        /// Side panel visibility as a Visibility name, toggled by HideGrid between "Visible" and
        /// "Hidden".
        /// </summary>
        private string _Hide = "Visible";
        public string Hide
        {
            get
            {
                return _Hide;
            }
            set
            {
                _Hide = value;
                RaisePropertyChanged("Hide");
            }
        }

        /// <summary>
        /// Code 3 sets LoginVisible1 to "Visible" and LoginVisible to "Hidden"; codes 0 to 2 do the
        /// reverse. Other codes leave both as they were. The defaults match the login page the
        /// constructor opens.
        /// </summary>
        private string _LoginVisible1 = "Visible";
        public string LoginVisible1
        {
            get
            {
                return _LoginVisible1;
            }
            set
            {
                _LoginVisible1 = value;
                RaisePropertyChanged("LoginVisible1");
            }
        }

        private string _LoginVisible = "Hidden";
        public string LoginVisible
        {
            get
            {
                return _LoginVisible;
            }
            set
            {
                _LoginVisible = value;
                RaisePropertyChanged("LoginVisible");
            }
        }
        #endregion

        #region 차트박스 속성
        /// <summary>
        /// IDX and Span change only together in HideGrid: "1" and "1" with the panel shown, "0" and
        /// "2" with it hidden.
        /// </summary>
        private string _IDX = "1";
        public string IDX
        {
            get
            {
                return _IDX;
            }
            set
            {
                _IDX = value;
                RaisePropertyChanged("IDX");
            }
        }

        private string _Span = "1";
        public string Span
        {
            get
            {
                return _Span;
            }
            set
            {
                _Span = value;
                RaisePropertyChanged("Span");
            }
        }

        /// <summary>
        /// The defaults differ by 168, the same offset HideGrid uses (1100 - 168 = 932). HideGrid
        /// overwrites both from the window's actual width.
        /// </summary>
        private string _FromWidth = "932";
        public string FromWidth
        {
            get
            {
                return _FromWidth;
            }
            set
            {
                _FromWidth = value;
                RaisePropertyChanged("FromWidth");
            }
        }

        private string _ToWidth = "1100";
        public string ToWidth
        {
            get
            {
                return _ToWidth;
            }
            set
            {
                _ToWidth = value;
                RaisePropertyChanged("ToWidth");
            }
        }
        #endregion

        #region 기타 속성
        /// <summary>
        /// Switched by VisibleIDX: code 2 sets the logout label and code 3 sets this login label
        /// back.
        /// </summary>
        private string _LoginState = " 로그인";
		public string LoginState
		{
			get
			{
				return _LoginState;
			}
			set
			{
				_LoginState = value;
				RaisePropertyChanged("LoginState");
			}
		}
		/// <summary>
		/// Set per page by VisibleIDX. Codes 2, 7 and 8 leave it as the previous page left it.
		/// </summary>
		private string _Title = "로그인창";
		public string Title
		{
			get
			{
				return _Title;
			}
			set
			{
				_Title = value;
				RaisePropertyChanged("Title");
			}
		}
		#endregion

		#region 유틸리티 함수

		/// <summary>
		/// Outside the maximized state the margin goes back to 0. When maximized it keeps the "6"
		/// set by WindowRestore. Both child pages are then resized.
		/// </summary>
		private void ChangeSize()
        {
            if(Module_Main._MainWindow.WindowState != WindowState.Maximized)
                margin = "0";
            onlineMainViewModel.ChangeSize(Module_Main._MainWindow);
            OnlineDataAnaViewModel.ChangeSize();
        }

        /// <summary>
        /// Toggles the side panel and sets FromWidth and ToWidth 168 apart, in the direction of the
        /// toggle. At an actual width of 1200, hiding gives From "1200" and To "1032", and showing
        /// gives From "1032" and To "1200".
        /// </summary>
        public void HideGrid()
        {
            if (Hide == "Visible")
            {
                Hide = "Hidden";
                IDX = "0";
                Span = "2";
                FromWidth = Module_Main._MainWindow.ActualWidth.ToString();
                ToWidth = (Module_Main._MainWindow.ActualWidth - 168).ToString();
            }
            else
            {
                Hide = "Visible";
                IDX = "1";
                Span = "1";
                FromWidth =  (Module_Main._MainWindow.ActualWidth - 168).ToString();
                ToWidth = Module_Main._MainWindow.ActualWidth.ToString();
            }
        }

        /// <summary>
        /// Normal goes to Maximized with margin "6". Any other state, including Minimized, goes to
        /// Normal with margin "0". WinState is updated to match in both cases.
        /// </summary>
        public void WindowRestore()
        {
            if (Module_Main._MainWindow.WindowState == WindowState.Normal)
            {
                Module_Main._MainWindow.WindowState = WindowState.Maximized;
                margin = "6";
                WinState = "Max";
            }
            else
            {
                Module_Main._MainWindow.WindowState = WindowState.Normal;
                margin = "0";
                WinState = "Normal";
            }
        }


        #endregion

        #region ViewModels

        /// <summary>
        /// The list is created on first read and filled by the constructor. ChangeViewModel may
        /// append further pages after index 10.
        /// </summary>
        public List<IPageViewModel> PageViewModels
        {
            get
            {
                if (_pageViewModels == null)
                    _pageViewModels = new List<IPageViewModel>();

                return _pageViewModels;
            }
        }

        /// <summary>
        /// Raises a notification only when the reference changes, so assigning the current page
        /// again does nothing.
        /// </summary>
        public IPageViewModel CurrentPageViewModel
        {
            get
            {
                return _currentPageViewModel;
            }
            set
            {
                if (_currentPageViewModel != value)
                {
                    _currentPageViewModel = value;
                    OnPropertyChanged("CurrentPageViewModel");
                }
            }
        }
        #endregion

        #region 응용함수
        /// <summary>
        /// A page not yet in the list is appended, then selected. The == in FirstOrDefault compares
        /// interface references, so it returns the very instance passed in.
        /// </summary>
        public void ChangeViewModel(IPageViewModel viewModel)
        {
            if (!PageViewModels.Contains(viewModel))
                PageViewModels.Add(viewModel);

            CurrentPageViewModel = PageViewModels.FirstOrDefault(vm => vm == viewModel);
        }
        #endregion

        #region 응용속성

        /// <summary>
        /// Page switch code: code n selects PageViewModels[n]. Module_Main.IsWorking is checked
        /// first, with argument 1 for codes 0, 1, 2 and 8, argument 0 for the rest, and no check
        /// for code 7. A true result returns before any colour, page or notification change.
        /// </summary>
        public int VisibleIDX
        {
            get
            {
                return _VisibleIDX;
            }
            set
            {
                _VisibleIDX = value;
                // Each branch sets the menu state first, then the current page, then calls that
                // page's start-up method, so start-up runs with the page already shown.
                if (_VisibleIDX == 0)
                {
                    if (Module_Main.IsWorking(1))
                    {
                        return;
                    }
                    Title = "데이터 추출";
                    MyPageColor = "Transparent";
                    LoginColor = "Transparent";
                    LogOutColor = "Transparent";
                    ExeTabGradient1 = "#3b3d4c";
                    ExeTabGradient = "#4A6D58";
                    AnaTabGradient1 = "Transparent";
                    AnaTabGradient = "Transparent";
                    AnaBColor = "Transparent";
                    ExeBColor = "#3D694D";
                    ExeFontColor = "White";
                    AnaFontColor = "#676767";
                    AnaImgSource = "/Resources/Ico_Chartbox_off.png";
                    DataImgSource = "/Resources/Ico_Storage_on.png";
                    LoginVisible = "Visible";
                    LoginVisible1 = "Hidden";
                    CurrentPageViewModel = PageViewModels[0];
                    onlineMainViewModel.Initialize();
                }
                else if (_VisibleIDX == 1)
                {
                    if (Module_Main.IsWorking(1))
                    {
                        return;
                    }
                    Title = "데이터 분석";
                    MyPageColor  = "Transparent";
                    LoginColor = "Transparent";
                    LogOutColor = "Transparent";
                    AnaTabGradient1 = "#3b3d4c";
                    AnaTabGradient = "#4A6D58";
                    ExeTabGradient1 = "Transparent";
                    ExeTabGradient = "Transparent";
                    ExeBColor = "Transparent";
                    AnaBColor = "#3D694D";
                    AnaFontColor = "White";
                    ExeFontColor = "#676767";
                    AnaImgSource = "/Resources/Ico_Chartbox_on.png";
                    DataImgSource = "/Resources/Ico_Storage_off.png";
                    LoginVisible = "Visible";
                    LoginVisible1 = "Hidden";
                    CurrentPageViewModel = PageViewModels[1];
                    OnlineDataAnaViewModel.Initialize();
                }
                else if (_VisibleIDX == 2)
                {
                    if (Module_Main.IsWorking(1))
                    {
                        return;
                    }
                    // Entering my page flips the menu text to logout and sets IsLogin.
                    LoginState = " 로그아웃";
                    MyPageColor = "#3b3d4c";
                    LoginColor = "Transparent";
                    LogOutColor = "Transparent";
                    AnaTabGradient1 = "Transparent";
                    AnaTabGradient = "Transparent";
                    ExeTabGradient1 = "Transparent";
                    ExeTabGradient = "Transparent";
                    ExeBColor = "Transparent";
                    AnaBColor = "Transparent";
                    AnaFontColor = "#676767";
                    ExeFontColor = "#676767";
                    AnaImgSource = "/Resources/Ico_Chartbox_off.png";
                    DataImgSource = "/Resources/Ico_Storage_off.png";
                    LoginVisible = "Visible";
                    LoginVisible1 = "Hidden";
                    // The IsLogin set here is what code 3 checks to decide whether to ask before
                    // logging out.
                    Module_Main.IsLogin = true;
                    CurrentPageViewModel = PageViewModels[2];
                    OnlineDefaultViewModel.Initialize();
                }
                else if (_VisibleIDX == 3)
                {
                    if (Module_Main.IsWorking(0))
                    {
                        return;
                    }
                    // Without IsLogin no question is asked, so logout simply resets both data
                    // pages and shows the login page. Declining returns before anything changes;
                    // accepting also sets IsFirst.
                    if (Module_Main.IsLogin)
                    {
                        Module_Main.ShowMessageBoxYesNo("", "로그아웃하시겠습니까?");
                        if (Module_Main.IsYesNo == false)
                            return;
                        Module_Main.IsFirst = true;
                    }
                    // Both data pages are logged out before the menu is reset and the login page
                    // is shown.
                    onlineMainViewModel.LogOut();
                    OnlineDataAnaViewModel.LogOut();
                    Title = "로그인";
                    LoginState = " 로그인";
                    MyPageColor = "Transparent";
                    LoginColor = "Transparent";
                    LogOutColor = "#3b3d4c";
                    AnaTabGradient1 = "Transparent";
                    AnaTabGradient = "Transparent";
                    ExeTabGradient1 = "Transparent";
                    ExeTabGradient = "Transparent";
                    ExeBColor = "Transparent";
                    AnaBColor = "Transparent";
                    AnaFontColor = "#676767";
                    ExeFontColor = "#676767";
                    AnaImgSource = "/Resources/Ico_Chartbox_off.png";
                    DataImgSource = "/Resources/Ico_Storage_off.png";
                    LoginVisible1 = "Visible";
                    LoginVisible = "Hidden";
                    Module_Main.IsLogin = false;
                    CurrentPageViewModel = PageViewModels[3];
                    OnlineLoginViewModel.Initialize();
                }
                else if (_VisibleIDX == 4)
                {
                    if (Module_Main.IsWorking(0))
                    {
                        return;
                    }
                    MyPageColor = "Transparent";
                    LoginColor = "#3b3d4c";
                    LogOutColor = "Transparent";
                    Title = "공지사항";
                    AnaTabGradient1 = "Transparent";
                    AnaTabGradient = "Transparent";
                    ExeTabGradient1 = "Transparent";
                    ExeTabGradient = "Transparent";
                    ExeBColor = "Transparent";
                    AnaBColor = "Transparent";
                    AnaFontColor = "#676767";
                    ExeFontColor = "#676767";
                    AnaImgSource = "/Resources/Ico_Chartbox_off.png";
                    DataImgSource = "/Resources/Ico_Storage_off.png";
                    CurrentPageViewModel = PageViewModels[4];
                    // The notices page uses Init rather than Initialize, and Init starts its
                    // background load.
                    NoticeViewModel.Init();
                }
                else if (_VisibleIDX == 5)
                {
                    if (Module_Main.IsWorking(0))
                    {
                        return;
                    }
                    MyPageColor = "Transparent";
                    LoginColor = "Transparent";
                    LogOutColor = "Transparent";
                    Title = "아이디/비밀번호찾기";
                    AnaTabGradient1 = "Transparent";
                    AnaTabGradient = "Transparent";
                    ExeTabGradient1 = "Transparent";
                    ExeTabGradient = "Transparent";
                    ExeBColor = "Transparent";
                    AnaBColor = "Transparent";
                    AnaFontColor = "#676767";
                    ExeFontColor = "#676767";
                    AnaImgSource = "/Resources/Ico_Chartbox_off.png";
                    DataImgSource = "/Resources/Ico_Storage_off.png";
                    // Codes 5, 6, 7, 9 and 10 call no start-up method on their page.
                    CurrentPageViewModel = PageViewModels[5];
                }
                else if (_VisibleIDX == 6)
                {
                    if (Module_Main.IsWorking(0))
                    {
                        return;
                    }
                    MyPageColor = "Transparent";
                    LoginColor = "Transparent";
                    LogOutColor = "Transparent";
                    Title = "회원가입";
                    AnaTabGradient1 = "Transparent";
                    AnaTabGradient = "Transparent";
                    ExeTabGradient1 = "Transparent";
                    ExeTabGradient = "Transparent";
                    ExeBColor = "Transparent";
                    AnaBColor = "Transparent";
                    AnaFontColor = "#676767";
                    ExeFontColor = "#676767";
                    AnaImgSource = "/Resources/Ico_Chartbox_off.png";
                    DataImgSource = "/Resources/Ico_Storage_off.png";
                    CurrentPageViewModel = PageViewModels[6];
                }
                else if (_VisibleIDX == 7)
                {
                    // Code 7 is the loading page. It skips the IsWorking check and every menu
                    // update.
                    CurrentPageViewModel = PageViewModels[7];
                }
                else if (_VisibleIDX == 8)
                {
                    if (Module_Main.IsWorking(1))
                    {
                        return;
                    }
                    CurrentPageViewModel = PageViewModels[8];
                    // Payment changes only the page and calls Init, so the title and menu colours
                    // stay as the previous page left them.
                    PaymentViewModel.Init();
                }
                else if (_VisibleIDX == 9)
                {
                    if (Module_Main.IsWorking(0))
                    {
                        return;
                    }
                    Title = "회원가입";
                    // Codes 9 and 10 share the registration title and leave the menu colours
                    // untouched.
                    CurrentPageViewModel = PageViewModels[9];
                }
                else if (_VisibleIDX == 10)
                {
                    if (Module_Main.IsWorking(0))
                    {
                        return;
                    }
                    Title = "회원가입";
                    CurrentPageViewModel = PageViewModels[10];
                }

                // Reached by every code that is not blocked, including codes outside 0 to 10,
                // which change nothing else.
                OnPropertyChanged("VisibleIDX");
            }
        }
        #endregion

        #region Fields
        private IPageViewModel _currentPageViewModel;
        private List<IPageViewModel> _pageViewModels;
        #endregion

    }
}
