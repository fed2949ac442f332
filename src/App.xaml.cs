using System;
using System.Configuration;
using System.Windows;
using 스마트스토어_리뷰추출기.Helper;

namespace 스마트스토어_리뷰추출기
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // The ApiServer setting, when given, points the program at another server.
            string server = ConfigurationManager.AppSettings["ApiServer"];
            if (!string.IsNullOrEmpty(server))
            {
                Uri uri = new Uri(server);
                ApiHelper.Method = uri.Scheme + "://";
                ApiHelper.Host = uri.Authority;
            }
            base.OnStartup(e);
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            Module_Main.SaveEnvironmentInfo();
        }
    }
}
