/*
 * Sign-up done page code-behind, doing nothing beyond loading its XAML.
 */
using System.Windows.Controls;

namespace 스마트스토어_리뷰추출기.Views
{
    public partial class SignOKView : UserControl
    {
        public SignOKView()
        {
            InitializeComponent();
        }
    }
}
