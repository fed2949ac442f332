// Stand-in for Hardcodet.NotifyIcon.Wpf, which is not served here: its TaskbarIcon under the name the
// program uses, with H.NotifyIcon.Wpf's TaskbarIcon doing the tray work.
namespace Hardcodet.Wpf.TaskbarNotification
{
    public class TaskbarIcon : H.NotifyIcon.TaskbarIcon
    {
    }
}
