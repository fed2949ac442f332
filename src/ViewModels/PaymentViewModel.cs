using 스마트스토어_리뷰추출기.Models;

namespace 스마트스토어_리뷰추출기.ViewModels
{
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

        public void Init()
        {
        }
    }
}
