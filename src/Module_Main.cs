using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Xml.Serialization;
using 스마트스토어_리뷰추출기.Helper;
using 스마트스토어_리뷰추출기.Models;
using 스마트스토어_리뷰추출기.Models.StoreInfo;

namespace 스마트스토어_리뷰추출기
{
    /// <summary>
    /// State shared by every page: the windows, the collected reviews, the worker threads, the
    /// login and the settings, with the message boxes and window helpers the pages call.
    /// </summary>
    public static class Module_Main
    {
        // The window fields have no initializers, so the class loads without WPF until one is used.
        public static Window _MainWindow;
        public static Window _SubWindow;
        public static Window _ExtendWindow;

        public static List<Store> StoreList = new List<Store>();
        public static Dictionary<string, List<Store>> storeInfo = new Dictionary<string, List<Store>>();
        public static List<string> URLLIST = new List<string>();
        public static Dictionary<string, int> ProductList = new Dictionary<string, int>();

        public static Thread thr_Work;
        public static Thread thr_Graph;
        public static Thread thr_Excel;
        public static Thread thr_Stop;
        public static Thread LoginThread;

        public static bool IsYesNo = false;
        public static bool IsLogin = false;
        public static bool IsFirst = false;

        public static MyInfo MyInfo;
        public static BankInformation bankInformation;
        public static EnvironmentInfo EnvironmentInfo = new EnvironmentInfo();

        /// <summary>
        /// The product code the server knows.
        /// </summary>
        public static string ProductName => ApiHelper.ClassName;

        private static readonly string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ReviewExtractor");
        private static readonly string EnvironmentFile = Path.Combine(DataFolder, "EnvironmentInfo.xml");
        private static string _hdd;

        public static void ShowMessageBox(string title, string text)
        {
            MessageBox.Show(text, title ?? string.Empty);
        }

        public static void ShowMessageBoxYesNo(string title, string text)
        {
            IsYesNo = MessageBox.Show(text, title ?? string.Empty, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// True while a collection, chart or save thread runs; with type 1 the user is told so.
        /// </summary>
        public static bool IsWorking(int type)
        {
            bool working = (thr_Work != null && thr_Work.IsAlive) || (thr_Graph != null && thr_Graph.IsAlive) || (thr_Excel != null && thr_Excel.IsAlive);
            if (working && type == 1)
                ShowMessageBox("", "작업이 진행 중입니다.\n작업이 끝난 후 다시 시도해주세요.");
            return working;
        }

        /// <summary>
        /// A missing or unreadable settings file gives the defaults.
        /// </summary>
        public static void ReadEnvironmentInfo()
        {
            try
            {
                using (var stream = File.OpenRead(EnvironmentFile))
                    EnvironmentInfo = (EnvironmentInfo)new XmlSerializer(typeof(EnvironmentInfo)).Deserialize(stream);
            }
            catch
            {
                EnvironmentInfo = new EnvironmentInfo();
            }
        }

        public static void SaveEnvironmentInfo()
        {
            Directory.CreateDirectory(DataFolder);
            using (var stream = File.Create(EnvironmentFile))
                new XmlSerializer(typeof(EnvironmentInfo)).Serialize(stream, EnvironmentInfo);
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern bool GetVolumeInformation(string rootPathName, StringBuilder volumeName, int volumeNameSize, out uint serialNumber, out uint maxComponentLength, out uint fileSystemFlags, StringBuilder fileSystemName, int fileSystemNameSize);

        /// <summary>
        /// The serial number of the system disk's volume, or empty when it cannot be read.
        /// </summary>
        public static string GetHdd()
        {
            try
            {
                uint serial, maxLength, flags;
                if (GetVolumeInformation(Path.GetPathRoot(Environment.SystemDirectory), null, 0, out serial, out maxLength, out flags, null, 0))
                    return serial.ToString("X8").Trim();
            }
            catch
            {
            }
            return string.Empty;
        }

        public static string hdd()
        {
            return _hdd ?? (_hdd = GetHdd());
        }

        public static void SaveExceptionMessage(string text)
        {
            Directory.CreateDirectory(DataFolder);
            File.AppendAllText(Path.Combine(DataFolder, "Exception.log"), "[ " + DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss") + " ] " + text + Environment.NewLine);
        }

        /// <summary>
        /// Closing the main window ends the program, because it is the program's last window.
        /// </summary>
        public static void WindowClose(Window window)
        {
            window.Close();
        }

        public static void WindowMinimize(Window window)
        {
            window.WindowState = WindowState.Minimized;
        }
    }
}
