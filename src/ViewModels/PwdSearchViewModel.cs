using System.Windows.Input;
using 스마트스토어_리뷰추출기.Helper;
using 스마트스토어_리뷰추출기.Models;

namespace 스마트스토어_리뷰추출기.ViewModels
{
    /// <summary>
    /// Find ID (name and phone number) and find password (name, e-mail and phone number), page 5.
    /// The server's answer is shown by ApiHelper.
    /// </summary>
    public class PwdSearchViewModel : ObservableObject, IPageViewModel
    {
        private MainWindowModel mainWindowModel;

        public PwdSearchViewModel(MainWindowModel mainWindowModel)
        {
            this.mainWindowModel = mainWindowModel;
        }

        public string Name
        {
            get { return "PwdSearchViewModel"; }
        }

        private string _IdName = "";
        public string IdName { get { return _IdName; } set { _IdName = value; OnPropertyChanged("IdName"); } }

        private string _IdPhone = "";
        public string IdPhone { get { return _IdPhone; } set { _IdPhone = value; OnPropertyChanged("IdPhone"); } }

        private string _PwName = "";
        public string PwName { get { return _PwName; } set { _PwName = value; OnPropertyChanged("PwName"); } }

        private string _PwEmail = "";
        public string PwEmail { get { return _PwEmail; } set { _PwEmail = value; OnPropertyChanged("PwEmail"); } }

        private string _PwPhone = "";
        public string PwPhone { get { return _PwPhone; } set { _PwPhone = value; OnPropertyChanged("PwPhone"); } }

        private ICommand _FindIDCommand;
        /// <summary>
        /// Each command is made on first read and then kept, so every binding gets the same
        /// instance.
        /// </summary>
        public ICommand FindIDCommand { get { if (_FindIDCommand == null) { _FindIDCommand = new RelayCommand(param => FindID()); } return _FindIDCommand; } }

        private ICommand _FindPWCommand;
        public ICommand FindPWCommand { get { if (_FindPWCommand == null) { _FindPWCommand = new RelayCommand(param => FindPW()); } return _FindPWCommand; } }

        /// <summary>
        /// Checks run in screen order and stop at the first empty field. Only null or empty is
        /// refused, so a lone space is sent on.
        /// </summary>
        private void FindID()
        {
            if (string.IsNullOrEmpty(IdName)) { Module_Main.ShowMessageBox("", "이름을 입력해주세요."); return; }
            if (string.IsNullOrEmpty(IdPhone)) { Module_Main.ShowMessageBox("", "휴대폰 번호를 입력해주세요."); return; }
            ApiHelper.FindID(IdName, IdPhone);
        }

        /// <summary>
        /// Same order and empty rules as FindID. The phone number is passed as typed, with no
        /// format check.
        /// </summary>
        private void FindPW()
        {
            if (string.IsNullOrEmpty(PwName)) { Module_Main.ShowMessageBox("", "이름을 입력해주세요."); return; }
            if (string.IsNullOrEmpty(PwEmail)) { Module_Main.ShowMessageBox("", "이메일을 입력해주세요."); return; }
            if (string.IsNullOrEmpty(PwPhone)) { Module_Main.ShowMessageBox("", "휴대폰 번호를 입력해주세요."); return; }
            ApiHelper.FindPW(PwName, PwEmail, PwPhone);
        }
    }
}
