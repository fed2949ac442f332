using 스마트스토어_리뷰추출기.Models;

namespace 스마트스토어_리뷰추출기.ViewModels
{
    public class SignOKViewModel : ObservableObject, IPageViewModel
    {
        private MainWindowModel mainWindowModel;

        public SignOKViewModel(MainWindowModel mainWindowModel)
        {
            this.mainWindowModel = mainWindowModel;
        }

        public string Name
        {
            get { return "SignOKViewModel"; }
        }
    }
}
