/*
 * Holds the bindable state for the page shown after sign-in. That state is the user name, which
 * OnlineLoginViewModel sets after a successful login, plus two visibility strings and a background
 * colour. It also exposes a command that moves the shared MainWindowModel to page index 8.
 */
using System.Windows.Input;
using 스마트스토어_리뷰추출기.Models;

namespace 스마트스토어_리뷰추출기.ViewModels
{
	public class OnlineDefaultViewModel : ObservableObject, IPageViewModel
  {
    private MainWindowModel MainWindowModel;
    public bool IsInitialize { get; set; } = false;

    public OnlineDefaultViewModel(MainWindowModel mainWindowModel)
    {
      MainWindowModel = mainWindowModel;

    }

    private ICommand _PayCommand;

    /// <summary>
    /// Created on first read and cached, so every binding gets the same command instance.
    /// </summary>
    public ICommand PayCommand
    {
      get
      {
        if(_PayCommand == null)
        {
          _PayCommand = new RelayCommand(param => MainWindowModel.VisibleIDX = 8);
        }
        return _PayCommand;
      }
    }
    #region binding Properties

    private string _UserName = "";
    public string UserName
    {
      get { return _UserName; }
      set
      {
        _UserName = value;
        RaisePropertyChanged("UserName");
      }
    }
    public string Name
    {
      get { return "OnlineDefaultViewModel"; }
    }

    /// <summary>
    /// Visibility is kept as the text of a WPF Visibility value. The two start opposite, Visible
    /// and Hidden.
    /// </summary>
    private string _IsVisible1 = "Visible";
  
    public string IsVisible1
    {
      get { return _IsVisible1; }
      set
      {
        _IsVisible1 = value;
        RaisePropertyChanged("IsVisible1");
      }
    }

    private string _IsVisible2 = "Hidden";

    public string IsVisible2
    {
      get { return _IsVisible2; }
      set
      {
        _IsVisible2 = value;
        RaisePropertyChanged("IsVisible2");
      }
    }

    private string _BgColor = "#2F313F";

    public string BgColor
    {
      get { return _BgColor; }
      set
      {
        _BgColor = value;
        RaisePropertyChanged("BgColor");
      }
    }
    #endregion


    /// <summary>
    /// Does nothing for this page.
    /// </summary>
    public void Initialize()
    {
      
    }
  }

}
