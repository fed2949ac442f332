using System.Windows.Input;
using 스마트스토어_리뷰추출기.Helper;
using 스마트스토어_리뷰추출기.Models;

namespace 스마트스토어_리뷰추출기.ViewModels
{
    /// <summary>
    /// Sign-up, second step (page 6): ID and e-mail with their duplicate checks, password, name and
    /// the phone number verified on page 9. A finished sign-up goes to page 10.
    /// </summary>
    public class RegisterViewModel : ObservableObject, IPageViewModel
    {
        private MainWindowModel mainWindowModel;
        // The ID and e-mail that passed their duplicate checks.
        private string checkedID;
        private string checkedEmail;

        public RegisterViewModel(MainWindowModel mainWindowModel)
        {
            this.mainWindowModel = mainWindowModel;
        }

        public string Name
        {
            get { return "RegisterViewModel"; }
        }

        private string _ID = "";
        public string ID { get { return _ID; } set { _ID = value; OnPropertyChanged("ID"); } }

        private string _PW = "";
        public string PW { get { return _PW; } set { _PW = value; OnPropertyChanged("PW"); } }

        private string _CHKPWD = "";
        public string CHKPWD { get { return _CHKPWD; } set { _CHKPWD = value; OnPropertyChanged("CHKPWD"); } }

        private string _UserName = "";
        public string UserName { get { return _UserName; } set { _UserName = value; OnPropertyChanged("UserName"); } }

        private string _Email = "";
        public string Email { get { return _Email; } set { _Email = value; OnPropertyChanged("Email"); } }

        private string _PhoneNum = "";
        public string PhoneNum { get { return _PhoneNum; } set { _PhoneNum = value; OnPropertyChanged("PhoneNum"); } }

        private ICommand _CheckIDCommand;
        public ICommand CheckIDCommand { get { if (_CheckIDCommand == null) { _CheckIDCommand = new RelayCommand(param => CheckID()); } return _CheckIDCommand; } }

        private ICommand _CheckEmailCommand;
        public ICommand CheckEmailCommand { get { if (_CheckEmailCommand == null) { _CheckEmailCommand = new RelayCommand(param => CheckEmail()); } return _CheckEmailCommand; } }

        private ICommand _JoinCommand;
        public ICommand JoinCommand { get { if (_JoinCommand == null) { _JoinCommand = new RelayCommand(param => Join()); } return _JoinCommand; } }

        private void CheckID()
        {
            if (string.IsNullOrEmpty(ID)) { Module_Main.ShowMessageBox("", "아이디를 입력해주세요."); return; }
            // A failed check keeps the earlier checked ID. The cast throws if resultData is null
            // or not a bool.
            if ((bool)ApiHelper.CheckedID(ID).resultData) checkedID = ID;
        }

        private void CheckEmail()
        {
            if (string.IsNullOrEmpty(Email)) { Module_Main.ShowMessageBox("", "이메일을 입력해주세요."); return; }
            // A failed check keeps the earlier checked e-mail.
            if ((bool)ApiHelper.CheckedEmail(Email).resultData) checkedEmail = Email;
        }

        private void Join()
        {
            // PhoneNum is not checked here; page 9 fills it after its code matched.
            if (string.IsNullOrEmpty(ID)) { Module_Main.ShowMessageBox("", "아이디를 입력해주세요."); return; }
            if (string.IsNullOrEmpty(PW)) { Module_Main.ShowMessageBox("", "비밀번호를 입력해주세요."); return; }
            // PW and CHKPWD are not compared here; both go to ConfirmJoin.
            if (string.IsNullOrEmpty(CHKPWD)) { Module_Main.ShowMessageBox("", "비밀번호 확인을 입력해주세요."); return; }
            if (string.IsNullOrEmpty(UserName)) { Module_Main.ShowMessageBox("", "이름을 입력해주세요."); return; }
            if (string.IsNullOrEmpty(Email)) { Module_Main.ShowMessageBox("", "이메일을 입력해주세요."); return; }
            // Editing the ID or e-mail after its check makes it differ from the checked value, so
            // the check is asked for again.
            if (ID != checkedID) { Module_Main.ShowMessageBox("", "아이디 중복확인을 해주세요."); return; }
            if (Email != checkedEmail) { Module_Main.ShowMessageBox("", "이메일 중복확인을 해주세요."); return; }

            // On a refused sign-up the page stays at 6 with the fields as entered.
            if (ApiHelper.ConfirmJoin(ID, PW, CHKPWD, UserName, PhoneNum, Email))
                mainWindowModel.VisibleIDX = 10;
        }
    }
}
