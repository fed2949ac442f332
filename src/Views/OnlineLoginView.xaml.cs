using System.Windows;
using System.Windows.Controls;
using 스마트스토어_리뷰추출기.ViewModels;

namespace 스마트스토어_리뷰추출기.Views
{
    public partial class OnlineLoginView : UserControl
    {
        public OnlineLoginView()
        {
            InitializeComponent();
        }

        // A PasswordBox cannot be bound: it shows PW when the page opens and writes each change back.
        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            Password.Password = ((OnlineLoginViewModel)DataContext).PW;
        }

        private void Password_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((OnlineLoginViewModel)DataContext).PW = Password.Password;
        }
    }
}
