/*
 * Backs the notice board page. Init loads the notice list from the server on a background thread
 * and shows a loading indicator while it runs. The loaded list is kept in _LoadedNotices, and
 * SearchNotice replaces NoticeList with a filtered copy of it, so every search starts from the
 * full load. Clicking an item opens its link when that link is a web address. WindowMaximize
 * rescales the four column widths from 900-wide defaults when the window is maximized.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using 스마트스토어_리뷰추출기.Helper;
using 스마트스토어_리뷰추출기.Models;

namespace 스마트스토어_리뷰추출기.ViewModels
{
    public class NoticeViewModel : ObservableObject, IPageViewModel
    {
        #region 생성자
        private MainWindowModel MainWindowModel;
        /// <summary>
        /// Each Init call starts a new background thread and stores it here.
        /// </summary>
        private System.Threading.Thread LoadWorker = null;
        public NoticeViewModel(MainWindowModel mainWindowModel)
        {
            MainWindowModel = mainWindowModel;
        }
        #endregion

        #region IPageViewModel members
        public string Name
        {
            get { return "NoticeViewModel"; }
        }
        #endregion

        #region 상태변수
        string _searchNoticeText = "";
        /// <summary>
        /// Visibility name of the loading indicator: "Visible" from the start of Init until its
        /// thread finishes the load.
        /// </summary>
        string _IsLoadVisible = "Hidden";
        #endregion

        #region 커맨드
        private ICommand _SearchNoticeCommand;
        private ICommand _ClickCommand;
        #endregion
        #region 속성

        public string searchNoticeText
        {
            get
            {
                return _searchNoticeText;
            }
            set
            {
                _searchNoticeText = value;
                OnPropertyChanged("searchNoticeText");
            }
        }
        public string IsLoadVisible
        {
            get
            {
                return _IsLoadVisible;
            }
            set
            {
                _IsLoadVisible = value;
                OnPropertyChanged("IsLoadVisible");
            }
        }

        #region 커맨드 초기화
        public ICommand SearchNoticeCommand
        {
            get
            {
                if (_SearchNoticeCommand == null)
                {
                    _SearchNoticeCommand = new RelayCommand(param => SearchNotice());
                }
                return _SearchNoticeCommand;
            }
        }
        public ICommand ClickCommand
        {
            get
            {
                if (_ClickCommand == null)
                {
                    _ClickCommand = new RelayCommand(param => Click(param));
                }
                return _ClickCommand;
            }
        }

        /// <summary>
        /// Column widths as text. WindowMaximize replaces them with scaled values while the window
        /// is maximized and restores these defaults otherwise.
        /// </summary>
        private string _NameW = "400";

        public string NameW
        {
            get
            {
                return _NameW;
            }

            set
            {
                _NameW = value;
                OnPropertyChanged("NameW");
            }
        }

        private string _HitsW = "150";

        public string HitsW
        {
            get
            {
                return _HitsW;
            }

            set
            {
                _HitsW = value;
                OnPropertyChanged("HitsW");
            }
        }

        private string _RegW = "150";

        public string RegW
        {
            get
            {
                return _RegW;
            }

            set
            {
                _RegW = value;
                OnPropertyChanged("RegW");
            }
        }

        private string _GoW = "150";

        public string GoW
        {
            get
            {
                return _GoW;
            }

            set
            {
                _GoW = value;
                OnPropertyChanged("GoW");
            }
        }

        #endregion
        #endregion
        #region 이벤트 핸들러
        private void Click(object param)
        {
            // A null parameter returns at once. Any other failure, such as a parameter that is not
            // a BoardItemData or a link that cannot be started, is swallowed by the empty catch.
            if (param == null) return;
            BoardItemData bid = param as BoardItemData;
            try
            { 
                    if (IsWebLink(bid.href))
                        System.Diagnostics.Process.Start(bid.href);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// True only for absolute http or https URLs; other schemes and relative paths are refused.
        /// </summary>
        private static bool IsWebLink(string url)
        {
            System.Uri uri;
            return System.Uri.TryCreate(url, System.UriKind.Absolute, out uri)
                && (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
        }
        /// <summary>
        /// The bound list. After a search it holds a new filtered collection, not the loaded one.
        /// </summary>
        private ObservableCollection<BoardItemData> _NoticeList = new ObservableCollection<BoardItemData>();
        // The notices of the last load, which the search filters.
        private ObservableCollection<BoardItemData> _LoadedNotices = new ObservableCollection<BoardItemData>();

        public ObservableCollection<BoardItemData> NoticeList
        {
            get
            {
                return _NoticeList;
            }
            set
            {
                _NoticeList = value;
                OnPropertyChanged("NoticeList");
            }
        }

        #endregion
        #region 유틸리티 함수
        //공지사항 뷰조작
        /// <summary>
        /// Shows the loaded notices whose title contains the search text; an empty text shows all.
        /// </summary>
        public void SearchNotice()
        {
            // String.Contains is ordinal and case-sensitive, so "abc" does not match a title
            // containing "ABC".
            NoticeList = new ObservableCollection<BoardItemData>(_LoadedNotices.Where(n => n.b_title.Contains(searchNoticeText)));
        }


        public void Init()
        {
            IsLoadVisible = "Visible";
            // Runs the blocking request off the calling thread. As a background thread it does not
            // keep the process alive at shutdown.
            LoadWorker = new System.Threading.Thread(() =>
            {      
                    RepData rd = ApiHelper.GetBoardItemDataList();
                    // After a load both fields point at the same collection. A reply whose
                    // resultData is not an ObservableCollection<BoardItemData> stores null in
                    // both.
                    NoticeList = _LoadedNotices = rd.resultData as ObservableCollection<BoardItemData>;
                IsLoadVisible = "Hidden";
            })
            { IsBackground = true };
            // The apartment state must be set before Start, because SetApartmentState throws on a
            // thread that is already running.
            LoadWorker.SetApartmentState(System.Threading.ApartmentState.STA);
            LoadWorker.Start();
        }

        /// <summary>
        /// Scales W1 by W2/900. With W1 = "400" and W2 = "1032" it returns 400 * 1032 / 900, about
        /// 458.67, as unrounded text; W2 = "900" returns W1 unchanged. double.Parse uses the
        /// current culture and throws on text that is not a number.
        /// </summary>
        public string CalcWidth(string W1, string W2)
        {
            double tnum = double.Parse(W1) / 900;

            return (double.Parse(W2) * tnum).ToString();
        }

        /// <summary>
        /// Only a maximized window gets scaled widths; any other state restores the 150 and 400
        /// defaults.
        /// </summary>
        public void WindowMaximize(System.Windows.Window mainWindow)
        {

            if (mainWindow.WindowState == System.Windows.WindowState.Maximized)
            {
                string nWidth = (mainWindow.ActualWidth - 168).ToString();
                // The width is the window width less 168. The scale starts from the 150/400
                // defaults, so at width 1200, 150 becomes 172 however often this runs.
                RegW = HitsW = GoW = CalcWidth("150", nWidth);
                NameW = CalcWidth("400", nWidth);
            }
            else
            {
                RegW = HitsW = GoW = "150";
                NameW = "400";
            }
        }
        #endregion

    }
}
