using System.Windows;

namespace 스마트스토어_리뷰추출기
{
    public partial class App : Application
    {
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            Module_Main.SaveEnvironmentInfo();
        }
    }
}
