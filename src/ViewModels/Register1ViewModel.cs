using System.Windows.Input;
using 스마트스토어_리뷰추출기.Helper;
using 스마트스토어_리뷰추출기.Models;

namespace 스마트스토어_리뷰추출기.ViewModels
{
    /// <summary>
    /// Sign-up, first step (page 9): the phone number is verified with the code the server sends,
    /// then handed to RegisterViewModel (page 6).
    /// </summary>
    public class Register1ViewModel : ObservableObject, IPageViewModel
    {
        private MainWindowModel mainWindowModel;
        // The code the server sent, and the number it was sent to.
        private string sentCode;
        private string sentPhone;

        public Register1ViewModel(MainWindowModel mainWindowModel)
        {
            this.mainWindowModel = mainWindowModel;
        }

        public string Name
        {
            get { return "Register1ViewModel"; }
        }

        private string _PhoneNum = "";
        public string PhoneNum { get { return _PhoneNum; } set { _PhoneNum = value; OnPropertyChanged("PhoneNum"); } }

        private string _CertNum = "";
        public string CertNum { get { return _CertNum; } set { _CertNum = value; OnPropertyChanged("CertNum"); } }

        private ICommand _SendCommand;
        public ICommand SendCommand { get { if (_SendCommand == null) { _SendCommand = new RelayCommand(param => Send()); } return _SendCommand; } }

        private ICommand _NextCommand;
        public ICommand NextCommand { get { if (_NextCommand == null) { _NextCommand = new RelayCommand(param => Next()); } return _NextCommand; } }

        private void Send()
        {
            if (string.IsNullOrEmpty(PhoneNum)) { Module_Main.ShowMessageBox("", "휴대폰 번호를 입력해주세요."); return; }
            // Pressing Send again replaces the code and the number, so only the latest code lets
            // Next through.
            sentCode = ApiHelper.CertPhone(PhoneNum);
            // Kept apart from PhoneNum, so editing the box after sending does not change the
            // number handed on.
            sentPhone = PhoneNum;
        }

        private void Next()
        {
            // Before any Send, sentCode is null and Next is refused. The match is exact: an extra
            // space fails.
            if (sentCode == null || CertNum != sentCode)
            {
                Module_Main.ShowMessageBox("", "인증번호가 일치하지 않습니다.");
                return;
            }
            mainWindowModel.RegisterViewModel.PhoneNum = sentPhone;
            mainWindowModel.VisibleIDX = 6;
        }
    }
}
