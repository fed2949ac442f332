/*
 * Backs the sign-up done page: LoginCommand, built on first read and reused afterwards, sets
 * VisibleIDX to 3 on the MainWindowModel given to the constructor, which the class summary names
 * as the way to the login page.
 */
using System.Windows.Input;
using 스마트스토어_리뷰추출기.Models;

namespace 스마트스토어_리뷰추출기.ViewModels
{
    /// <summary>
    /// Sign-up done (page 10), with the way to the login page.
    /// </summary>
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

        private ICommand _LoginCommand;
        public ICommand LoginCommand { get { if (_LoginCommand == null) { _LoginCommand = new RelayCommand(param => mainWindowModel.VisibleIDX = 3); } return _LoginCommand; } }
    }
}
