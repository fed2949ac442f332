using 스마트스토어_리뷰추출기.Models;

namespace 스마트스토어_리뷰추출기.ViewModels
{
    public class Register1ViewModel : ObservableObject, IPageViewModel
    {
        private MainWindowModel mainWindowModel;

        public Register1ViewModel(MainWindowModel mainWindowModel)
        {
            this.mainWindowModel = mainWindowModel;
        }

        public string Name
        {
            get { return "Register1ViewModel"; }
        }
    }
}
