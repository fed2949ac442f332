using 스마트스토어_리뷰추출기.Models;

namespace 스마트스토어_리뷰추출기.ViewModels
{
    /// <summary>
    /// Payment page (page 8): the account to pay to with its QR image, and the member's period. The
    /// program takes no payment itself.
    /// </summary>
    public class PaymentViewModel : ObservableObject, IPageViewModel
    {
        private MainWindowModel mainWindowModel;

        public PaymentViewModel(MainWindowModel mainWindowModel)
        {
            this.mainWindowModel = mainWindowModel;
        }

        public string Name
        {
            get { return "PaymentViewModel"; }
        }

        private BankInformation _Bank;
        public BankInformation Bank { get { return _Bank; } set { _Bank = value; OnPropertyChanged("Bank"); } }

        private MyInfo _Info;
        public MyInfo Info { get { return _Info; } set { _Info = value; OnPropertyChanged("Info"); } }

        public void Init()
        {
            Bank = Module_Main.bankInformation;
            Info = Module_Main.MyInfo;
        }
    }
}
