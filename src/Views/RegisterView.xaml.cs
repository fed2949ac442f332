using System.Windows;
using System.Windows.Controls;
using 스마트스토어_리뷰추출기.ViewModels;

namespace 스마트스토어_리뷰추출기.Views
{
    public partial class RegisterView : UserControl
    {
        public RegisterView()
        {
            InitializeComponent();
        }

        // A PasswordBox cannot be bound: the boxes show PW and CHKPWD when the page opens and write
        // each change back.
        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            var page = (RegisterViewModel)DataContext;
            Password.Password = page.PW;
            PasswordCheck.Password = page.CHKPWD;
        }

        private void Password_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((RegisterViewModel)DataContext).PW = Password.Password;
        }

        private void PasswordCheck_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((RegisterViewModel)DataContext).CHKPWD = PasswordCheck.Password;
        }
    }
}
