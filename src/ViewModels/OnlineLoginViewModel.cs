/*
 * Drives the sign-in page. It keeps the typed ID and password, mirrors the auto-login flag into
 * Module_Main.EnvironmentInfo, and checks the input when a login is requested. The network calls
 * then run on a background STA thread. That thread calls ApiHelper.UserLogin and, on success,
 * ApiHelper.LoginCHK. It stores the credentials when auto-login is on and posts page switches back
 * to the window's dispatcher. Navigation is done by setting VisibleIDX on the shared
 * MainWindowModel.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using 스마트스토어_리뷰추출기.Helper;
using 스마트스토어_리뷰추출기.Models;

namespace 스마트스토어_리뷰추출기.ViewModels
{
  public class OnlineLoginViewModel : ObservableObject, IPageViewModel
  {
    private MainWindowModel mainWindowModel;
    public bool IsInitialize { get; set; } = false;
    

    public OnlineLoginViewModel(MainWindowModel mainWindowModel)
    {
      this.mainWindowModel = mainWindowModel;

      // Going through the property writes the same value back to EnvironmentInfo.AutoLogin.
      IsAutoLogin = Module_Main.EnvironmentInfo.AutoLogin;

      if (Module_Main.EnvironmentInfo.AutoLogin)
      {
        ID = Module_Main.EnvironmentInfo.LoginID;
        PW = Module_Main.EnvironmentInfo.LoginPassword;

        // An automatic login is attempted only when both a saved ID and a saved password exist.
        if (string.IsNullOrEmpty(ID) || string.IsNullOrEmpty(PW))
        {
          return;
        }

        UserLogin();
      }
      else
      {
        ID = PW = string.Empty;
      }
    }

    #region binding Properties
    private string _ID = "";

    public string ID
    {
      get { return _ID; }
      set
      {
        _ID = value;
				OnPropertyChanged("ID");
			}
    }

    private string _PW = "";  

    public string PW
    {
      get { return _PW; }
      set
      {
        _PW = value;
				OnPropertyChanged("PW");
			}
    }

    private bool _IsAutoLogin;

    public bool IsAutoLogin
    {
      get { return _IsAutoLogin; }
      set
      {
        _IsAutoLogin = value;
        // Writes through on each change, so code reading EnvironmentInfo sees the current choice.
        Module_Main.EnvironmentInfo.AutoLogin = _IsAutoLogin;
				OnPropertyChanged("IsAutoLogin");
			}
    }

    private bool _IsLoadVisible = true;

    public bool IsLoadVisible
    {
      get { return _IsLoadVisible; }
      set
      {
        _IsLoadVisible = value;
        OnPropertyChanged("IsLoadVisible");
      }
    }

    private string _V = "Hidden";

    public string V
    {
      get { return _V; }
      set
      {
        _V = value;
        OnPropertyChanged("V");
      }
    }
    #endregion

    #region ICommand

    private ICommand _LoginCommand;

    public ICommand LoginCommand
    {
      get
      {
        if(_LoginCommand == null)
        {
          _LoginCommand = new RelayCommand(param => UserLogin());
        }
        return _LoginCommand;
      }
    }

    private ICommand _FindAccountCommand;

    public ICommand FindAccountCommand
    {
      get
      {
        if(_FindAccountCommand == null)
        {
          _FindAccountCommand = new RelayCommand(param => mainWindowModel.VisibleIDX = 5);
        }
        return _FindAccountCommand;
      }
    }

    private ICommand _SignUPCommand;

    public ICommand SignUPCommand
    {
      get
      {
        if (_SignUPCommand == null)
        {
          _SignUPCommand = new RelayCommand(param => mainWindowModel.VisibleIDX = 9);
        }
        return _SignUPCommand;
      }
    }


    #endregion
    private void UserLogin() {
      try
      {
        if(string.IsNullOrEmpty(ID))
				{
					Module_Main.ShowMessageBox(null, "아이디를 입력해주세요.");
					return;
				}

				if (string.IsNullOrEmpty(PW))
				{
					Module_Main.ShowMessageBox(null, "비밀번호를 입력해주세요.");
					return;
				}

				// The blocking API calls run off the UI thread, and Module_Main.LoginThread keeps
				// a reference to it. As a background thread it does not keep the process alive.
				// ApartmentState has to be set before Start.
				Module_Main.LoginThread = new Thread(() => {
					this.Login();
				});
				Module_Main.LoginThread.IsBackground = true;
				Module_Main.LoginThread.ApartmentState = ApartmentState.STA;
				Module_Main.LoginThread.Start();
			}
      catch
      {
        
      }
    }

    private void Login()
    {

      IsLoadVisible = true;

      mainWindowModel.HideGrid();
      // These run on the login thread and show page index 7 while the calls are in progress.
      mainWindowModel.VisibleIDX = 7;
      Module_Main.EnvironmentInfo.AutoLogin = IsAutoLogin;

      var result = ApiHelper.UserLogin(ID, PW);
      if (result)
      {

        // A null result leaves MyInfo and the user names as they were, yet the login still counts
        // as successful. The as cast also yields null if resultData is not a MyInfo.
        var result2 = ApiHelper.LoginCHK(ID, PW);

        if(result2 != null)
        {
          Module_Main.MyInfo = result2.resultData as MyInfo;

          mainWindowModel.UserId = ID;

          mainWindowModel.OnlineDefaultViewModel.UserName = ID;
        }



				if (Module_Main.EnvironmentInfo.AutoLogin)
        {
          Module_Main.EnvironmentInfo.LoginID = ID;
          Module_Main.EnvironmentInfo.LoginPassword = PW;
        }

        Module_Main.IsLogin = true;

        // Posted to the main window's dispatcher so the page change runs on the UI thread.
        // BeginInvoke returns at once.
        Module_Main._MainWindow.Dispatcher.BeginInvoke(new Action(() =>
        {
          mainWindowModel.HideGrid();
          mainWindowModel.VisibleIDX = 2;
        }));
      }
      else
      {
        Module_Main._MainWindow.Dispatcher.BeginInvoke(new Action(() =>
        {
          mainWindowModel.HideGrid();
          mainWindowModel.VisibleIDX = 3;

          Module_Main.ShowMessageBox("", "로그인 정보를 확인해주세요.");
        }));
      }

      // Cleared on the login thread, possibly before the posted page change has run.
      IsLoadVisible = false;
    }

    public void Initialize()
    {
      if (Module_Main.EnvironmentInfo.AutoLogin)
      {
        ID = Module_Main.EnvironmentInfo.LoginID;
        // The password is cleared rather than restored, so the check below always returns in this
        // branch and only the saved ID is filled in.
        PW = string.Empty;
        if (string.IsNullOrEmpty(ID) || string.IsNullOrEmpty(PW))
        {
          return;
        }
      }
      else
      {
        ID = PW = string.Empty;
      }
    }

    public string Name
    {
      get { return "OnlineLoginViewModel"; }
    }
  }
}
