/*
 * Collects product reviews for a list of store product addresses. The user types addresses or
 * loads them from a text or CSV file, and ParseReview then starts a background thread. For each
 * checked address, that thread reads the product page, takes the product and merchant numbers from
 * it, and requests JSON review pages until it reaches the start date or runs out of reviews. Each
 * review becomes a Store row, filed into pages of 50 in Allstores and copied into the shared lists
 * on Module_Main. Changes to bound collections are routed through the main window's Dispatcher.
 * ChangePage moves a small pager over those pages, and SaveExcel and SaveLog write the results and
 * the log to the desktop.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using 스마트스토어_리뷰추출기.Models;
using 스마트스토어_리뷰추출기.Utils;
using 스마트스토어_리뷰추출기.Models.StoreInfo;

namespace 스마트스토어_리뷰추출기.ViewModels
{
    /// <summary>
    /// The view binds to this one object for both the address list and the review results. Several
    /// collections are replaced rather than edited, so each setter raises a change notice that
    /// makes the view rebind.
    /// </summary>
    public class OnlineMainViewModel: ObservableObject, IPageViewModel
    {
        /// <summary>
        /// Every review added in a run, in the order it was added and across all addresses.
        /// ParseReview clears it at the start, and Stop groups it by URL to rebuild
        /// Module_Main.storeInfo after the work thread is aborted.
        /// </summary>
        public static List<Store> TempStore { get; set; } = new List<Store>();

        #region

        #region declare
        private MainWindowModel mainWindowModel;

        public Thread LoadWorker;
        private string _LogText;
        private ICommand _SaveExcelCommand;
        private ICommand _SearchCommand;
        private ICommand _StopCommand;
        private ICommand _AddCommand;
        private ICommand _FAddCommand;
        private ICommand _SDelCOmmand;
        private ICommand _ADelCOmmand;
        private ICommand _WSDelCommand;
        private ICommand _CheckAllCommand;
        private ICommand _WCheckAllCommand;
        private ICommand _ChangeCommand;
        private ICommand _LogSaveCommand;

        private IPageViewModel _currentPageViewModel;
        private ObservableCollection<Store> _stores;
        private ObservableCollection<URLS> _URLList;
        private ObservableCollection<Page> _PageList;
        /// <summary>
        /// One collection per page of up to 50 reviews, where index n holds the page labelled n+1.
        /// ChangePage parses a button's IDX and subtracts one to index here, and it assigns the
        /// result to stores. The shown list is therefore the same object as one of these pages.
        /// </summary>
        public List<ObservableCollection<Store>> Allstores;
        private string _Color;
        private string _SearchURL;
        private string _SDate;
        private bool _WCheckedAll;
        private bool _CheckedAll;
        private bool _BackColor;
        private string _ProHeader;
        private string _OpHeader;
        private string _IDHeader;
        private string _StarHeader;
        private string _ScHeader;
        private string _CoHeader;
        private string _DateHeader;
        private Store _Sstore;
        /// <summary>
        /// Counts reviews per option text for the current run. Reviews with no option are counted
        /// under the key 상품명없음. The same dictionary object is assigned to Module_Main.ProductList.
        /// </summary>
        private Dictionary<string, int> Product;
        /// <summary>
        /// Number of the highest page in Allstores. ParseReview resets it to 1, and it rises as
        /// each new page is created. The ▶▶ button jumps to it, and ◀◀ and ▶▶ use it to bound the
        /// number buttons they draw.
        /// </summary>
        private int LastPage;
        /// <summary>
        /// AddLog runs on the work thread as well as the UI thread. Each call rebuilds the whole
        /// log string, so the lock keeps two appends from reading the same old text.
        /// </summary>
        private readonly object logLock = new object();

        #endregion

        /// <summary>
        /// Starts with empty lists and the state that LogOut also sets.
        /// </summary>
        public OnlineMainViewModel(MainWindowModel mainWindowModel)
        {
            this.mainWindowModel = mainWindowModel;
            // The collections are created before LogOut runs, so LogOut finds them present and
            // clears them rather than skipping its guarded steps.
            URLList = new ObservableCollection<URLS>();
            stores = new ObservableCollection<Store>();
            Allstores = new List<ObservableCollection<Store>>();
            PageList = new ObservableCollection<Page>();
            Product = new Dictionary<string, int>();
            LogOut();
        }

        public bool IsInitialize { get; set; }

        public string Name { get { return "OnlineMainViewModel"; } }

        /// <summary>
        /// The log is one growing string. Each AddLog rebuilds it in full, which raises a change
        /// notice for the whole text.
        /// </summary>
        public string LogText
        {
            get
            {
                return _LogText;
            }
            set
            {
                _LogText = value;

                OnPropertyChanged("LogText");
            }
        }
        /// <summary>
        /// Each command is built on first use and then cached, so the view receives the same
        /// ICommand instance every time it reads the property.
        /// </summary>
        public ICommand SaveExcelCommand
        {
            get
            {
                if (_SaveExcelCommand == null)
                {
                    _SaveExcelCommand = new RelayCommand(param => SaveExcel());
                }
                return _SaveExcelCommand;
            }
        }
        public ICommand SearchCommand
        {
            get
            {
                if (_SearchCommand == null)
                {
                    _SearchCommand = new RelayCommand(param => ParseReview());
                }
                return _SearchCommand;
            }
        }
        public ICommand StopCommand
        {
            get
            {
                if (_StopCommand == null)
                {
                    _StopCommand = new RelayCommand(param => Stop());
                }
                return _StopCommand;
            }
        }

        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(param => AddKeyword());
                }
                return _AddCommand;
            }
        }
        public ICommand FAddCommand
        {
            get
            {
                if (_FAddCommand == null)
                {
                    _FAddCommand = new RelayCommand(param => FAddKeyword());
                }
                return _FAddCommand;
            }
        }
        public ICommand SDelCOmmand
        {
            get
            {
                if (_SDelCOmmand == null)
                {
                    _SDelCOmmand = new RelayCommand(param => SDelKeyword());
                }
                return _SDelCOmmand;
            }
        }
        public ICommand ADelCOmmand
        {
            get
            {
                if (_ADelCOmmand == null)
                {
                    _ADelCOmmand = new RelayCommand(param => ADelKeyword());
                }
                return _ADelCOmmand;
            }
        }

        public ICommand WSDelCOmmand
        {
            get
            {
                if (_WSDelCommand == null)
                {
                    _WSDelCommand = new RelayCommand(param => WSDelKeyword());
                }
                return _WSDelCommand;
            }
        }


        public ICommand CheckAllCommand
        {
            get
            {
                if (_CheckAllCommand == null)
                {
                    _CheckAllCommand = new RelayCommand(param => CheckAll());
                }
                return _CheckAllCommand;
            }
        }
        public ICommand WCheckAllCommand
        {
            get
            {
                if (_WCheckAllCommand == null)
                {
                    _WCheckAllCommand = new RelayCommand(param => WCheckAll());
                }
                return _WCheckAllCommand;
            }
        }

        public ICommand ChangeCommand
        {
            get
            {
                if (_ChangeCommand == null)
                {
                    // Unlike the other commands, this one passes its parameter through, and
                    // ChangePage expects it to be the Page button that was clicked.
                    _ChangeCommand = new RelayCommand(p => ChangePage(p));
                }
                return _ChangeCommand;
            }
        }

        public ICommand LogSaveCommand
        {
            get
            {
                if (_LogSaveCommand == null)
                {
                    _LogSaveCommand = new RelayCommand(p => SaveLog());
                }
                return _LogSaveCommand;
            }
        }
        public IPageViewModel CurrentPageViewModel
        {
            get
            {
                return _currentPageViewModel;
            }
            set
            {
                if (_currentPageViewModel != value)
                {
                    _currentPageViewModel = value;
                    OnPropertyChanged("CurrentPageViewModel");
                }
            }
        }
        /// <summary>
        /// The reviews on screen. This is usually one element of Allstores, so reviews added to
        /// that page while it is shown appear at once.
        /// </summary>
        public ObservableCollection<Store> stores
        {
            get { return _stores; }
            set
            {
                _stores = value;
                OnPropertyChanged("stores");
            }
        }
        public ObservableCollection<URLS> URLList
        {
            get { return _URLList; }
            set
            {
                _URLList = value;
                OnPropertyChanged("URLList");
            }
        }

        public ObservableCollection<Page> PageList
        {
            get { return _PageList; }
            set
            {
                _PageList = value;
                OnPropertyChanged("PageList");
            }
        }

        public string Color
        {
            get { return _Color; }
            set
            {
                _Color = value;
                RaisePropertyChanged("Color");
            }

        }


        public string SearchURL
        {
            get { return _SearchURL; }
            set
            {
                _SearchURL = value;
                RaisePropertyChanged("SearchURL");
            }
        }
        /// <summary>
        /// Held as yyyy-MM-dd text. ParseReview refuses a value later than today and stops reading
        /// an address at its first review older than this date.
        /// </summary>
        public string SDate
        {
            get { return _SDate; }
            set
            {
                _SDate = value;
                RaisePropertyChanged("SDate");
            }
        }


        public bool WCheckedAll
        {
            get { return _WCheckedAll; }
            set
            {
                _WCheckedAll = value;
                RaisePropertyChanged("WCheckedAll");
            }
        }
        public bool CheckedAll
        {
            get { return _CheckedAll; }
            set
            {
                _CheckedAll = value;
                RaisePropertyChanged("CheckedAll");
            }
        }
        public bool BackColor
        {
            get { return _BackColor; }
            set
            {
                _BackColor = value;
                RaisePropertyChanged("BackColor");
            }

        }

        public string ProHeader
        {
            get { return _ProHeader; }
            set
            {
                _ProHeader = value;
                RaisePropertyChanged("ProHeader");
            }

        }
        public string OpHeader
        {
            get { return _OpHeader; }
            set
            {
                _OpHeader = value;
                RaisePropertyChanged("OpHeader");
            }

        }
        public string IDHeader
        {
            get { return _IDHeader; }
            set
            {
                _IDHeader = value;
                RaisePropertyChanged("IDHeader");
            }

        }
        public string StarHeader
        {
            get { return _StarHeader; }
            set
            {
                _StarHeader = value;
                RaisePropertyChanged("StarHeader");
            }

        }
        public string ScHeader
        {
            get { return _ScHeader; }
            set
            {
                _ScHeader = value;
                RaisePropertyChanged("ScHeader");
            }

        }
        public string CoHeader
        {
            get { return _CoHeader; }
            set
            {
                _CoHeader = value;
                RaisePropertyChanged("CoHeader");
            }

        }
        public string DateHeader
        {
            get { return _DateHeader; }
            set
            {
                _DateHeader = value;
                RaisePropertyChanged("DateHeader");
            }

        }


        /// <summary>
        /// Set to each review as it is added, so it holds the most recently added row.
        /// </summary>
        public Store Sstore
        {
            get { return _Sstore; }
            set
            {
                _Sstore = value;
                RaisePropertyChanged("Sstore");
            }
        }
        #endregion

        /// <summary>
        /// The list takes 45% of the window width, and each column gets a fixed share of that. For
        /// a window 1000 wide, the list is 450: product and option 117 each, ID and ranking score
        /// 72 each, star 45, review and date 135 each.
        /// </summary>
        public void ChangeSize(System.Windows.Window w)
        {
            var listWidth = w.ActualWidth * 0.45;
            ProHeader = (listWidth * 0.26).ToString();
            OpHeader = (listWidth * 0.26).ToString();
            IDHeader = (listWidth * 0.16).ToString();
            StarHeader = (listWidth * 0.1).ToString();
            ScHeader = (listWidth * 0.16).ToString();
            CoHeader = (listWidth * 0.3).ToString();
            DateHeader = (listWidth * 0.3).ToString();
        }

        /// <summary>
        /// PageList keeps a fixed layout: ◀◀ at index 0 and ◀ at 1, then the number buttons, then ▶
        /// at Count-2 and ▶▶ at Count-1. So PageList[2] is the leftmost number and
        /// PageList[Count-3] the rightmost. The selected number has BackColor #2ca052, and each
        /// branch below moves that color and sets stores to the matching Allstores page.
        /// </summary>
        void ChangePage(object p)
        {
            if (p == null) return;
            Page d = p as Page;
            // Buttons labelled ... do nothing when clicked.
            if (d.IDX == "...") return;

            // Paging is refused while work runs, because the work thread is itself inserting
            // buttons and moving the highlight.
            if (Module_Main.IsWorking(1)) return;

            if (d.IDX == "◀◀")
            {
                // When the leftmost button is page 1 and already selected, the user is already on
                // the first page, so only a message is shown.
                if (int.Parse(PageList[2].IDX) <= 1 && PageList[2].BackColor == "#2ca052")
                {
                    Module_Main.ShowMessageBox("", "첫번째 페이지입니다.");
                }
                else
                {
                    // The old buttons are reset and then dropped, and the pager is rebuilt from
                    // scratch around the first pages.
                    for (var i = 0; i < PageList.Count(); i++) PageList[i].BackColor = "Transparent";
                    PageList.Clear();
                    var page = new Page();
                    page.Visible1 = "Hidden";
                    page.Visible2 = "Visible";
                    page.Width = "0";
                    page.Width1 = "Auto";
                    page.Height1 = "Auto";
                    page.Path = "/Resources/Ico_fast_arrow_left.png";
                    page.IDX = "◀◀";
                    PageList.Add(page);
                    page = new Page();
                    page.IDX = "◀";
                    page.Visible1 = "Hidden";
                    page.Visible2 = "Visible";
                    page.Width = "0";
                    page.Width1 = "5";
                    page.Height1 = "10";
                    page.Path = "/Resources/pager_left_left.png";
                    PageList.Add(page);

                    // Page 1 is added selected, followed by at most four more. With LastPage 8 the
                    // buttons are 1 to 5; with LastPage 3 they are 1 to 3.
                    for (int i = 1; i <= LastPage; i++)
                    {
                        page = new Page();
                        if (i == 1) page.BackColor = "#2ca052";
                        else
                        {
                            if (i > 5) break;
                            page.BackColor = "Transparent";
                        }

                        page.IDX = i.ToString();

                        PageList.Add(page);
                    }
                    page = new Page();
                    page.IDX = "▶";
                    page.Visible1 = "Hidden";
                    page.Visible2 = "Visible";
                    page.Width = "0";
                    page.Width1 = "5";
                    page.Height1 = "10";
                    page.Path = "/Resources/pager_left_lright.png";
                    PageList.Add(page);
                    page = new Page();
                    page.IDX = "▶▶";
                    page.Visible1 = "Hidden";
                    page.Visible2 = "Visible";
                    page.Width = "0";
                    page.Width1 = "Auto";
                    page.Height1 = "Auto";
                    page.Path = "/Resources/Ico_fast_arrow_right.png";
                    page.border = "1,1,1,1";
                    PageList.Add(page);

                    stores = Allstores[0];
                }
            }
            else if (d.IDX == "▶▶")
            {
                // When the rightmost number is LastPage and is selected, the user is already on
                // the last page.
                if (int.Parse(PageList[PageList.Count() - 3].IDX) >= LastPage &&
                    PageList[PageList.Count() - 3].BackColor == "#2ca052")
                {
                    Module_Main.ShowMessageBox("", "마지막 페이지입니다.");
                }
                else
                {
                    for (var i = 0; i < PageList.Count(); i++) PageList[i].BackColor = "Transparent";
                    PageList.Clear();
                    var page = new Page();
                    page.Visible1 = "Hidden";
                    page.Visible2 = "Visible";
                    page.Width = "0";
                    page.Width1 = "Auto";
                    page.Height1 = "Auto";
                    page.Path = "/Resources/Ico_fast_arrow_left.png";
                    page.IDX = "◀◀";
                    PageList.Add(page);
                    page = new Page();
                    page.IDX = "◀";
                    page.Visible1 = "Hidden";
                    page.Visible2 = "Visible";
                    page.Width = "0";
                    page.Width1 = "5";
                    page.Height1 = "10";
                    page.Path = "/Resources/pager_left_left.png";
                    PageList.Add(page);

                    // Draws the last five pages with LastPage selected and skips any number below
                    // 1. With LastPage 7 the buttons are 3 to 7. With LastPage 2 the loop starts
                    // at -2, skips -2, -1 and 0, and draws 1 and 2 with 2 selected.
                    for (int i = LastPage - 4; i <= LastPage; i++)
                    {
                        page = new Page();
                        if (i == LastPage) page.BackColor = "#2ca052";
                        else
                        {
                            if (i < 1) continue;
                            page.BackColor = "Transparent";
                        }

                        page.IDX = i.ToString();

                        PageList.Add(page);
                    }
                    page = new Page();
                    page.IDX = "▶";
                    page.Visible1 = "Hidden";
                    page.Visible2 = "Visible";
                    page.Width = "0";
                    page.Width1 = "5";
                    page.Height1 = "10";
                    page.Path = "/Resources/pager_left_lright.png";
                    PageList.Add(page);
                    page = new Page();
                    page.IDX = "▶▶";
                    page.Visible1 = "Hidden";
                    page.Visible2 = "Visible";
                    page.Width = "0";
                    page.Width1 = "Auto";
                    page.Height1 = "Auto";
                    page.Path = "/Resources/Ico_fast_arrow_right.png";
                    page.border = "1,1,1,1";
                    PageList.Add(page);

                    stores = Allstores[LastPage - 1];
                }
            }
            else if (d.IDX == "◀")
            {
                // ◀ has three outcomes: a message when page 1 is selected on the leftmost button,
                // a one-step move left inside the window, or a slide of the whole window left when
                // the leftmost button is selected.
                if (int.Parse(PageList[2].IDX) <= 1 && PageList[2].BackColor == "#2ca052")
                {
                    Module_Main.ShowMessageBox("", "첫번째 페이지입니다.");
                }
                else if (PageList[2].BackColor != "#2ca052")
                {
                    int f = 0;
                    // Scans from the rightmost number leftward and clears each button. f becomes 1
                    // at the selected button, and the next button to its left is highlighted with
                    // f set to 2. For buttons 3 to 7 with 5 selected, 7, 6 and 5 are cleared, 4 is
                    // selected and Allstores[3] is shown.
                    for (int i = PageList.Count() - 3; i >= 3; i--)
                    {
                        if (PageList[i].BackColor == "#2ca052")
                        {
                            PageList[i].BackColor = "Transparent";
                            f = 1;
                        }
                        else if (f != 1)
                        {
                            PageList[i].BackColor = "Transparent";
                        }
                        else
                        {
                            f = 2;
                            PageList[i].BackColor = "#2ca052";
                            stores = Allstores[int.Parse(PageList[i].IDX) - 1];
                        }
                    }
                    // The scan stops at index 3, so when the selection was at index 3, or when
                    // nothing was selected, the leftmost button is highlighted here instead.
                    if (f != 2)
                    {
                        PageList[2].BackColor = "#2ca052";
                        stores = Allstores[int.Parse(PageList[2].IDX) - 1];
                    }
                }
                else
                {
                    // Slides the window left. The rightmost number is removed and the number one
                    // below the leftmost is inserted at index 2, selected. For buttons 3 to 7 with
                    // 3 selected, 7 is removed, 2 is inserted, and Allstores[1] is shown.
                    for (var i = 0; i < PageList.Count(); i++) PageList[i].BackColor = "Transparent";
                    PageList.RemoveAt(PageList.Count - 3);
                    var page = new Page();
                    page.IDX = (int.Parse(PageList[2].IDX) - 1).ToString();
                    page.BackColor = "#2ca052";
                    PageList.Insert(2, page);
                    stores = Allstores[int.Parse(page.IDX) - 1];
                }
            }
            else if (d.IDX == "▶")
            {
                // Mirrors ◀: a message at the last page, a one-step move right inside the window,
                // or a slide of the window right when the rightmost button is selected.
                if (int.Parse(PageList[PageList.Count() - 3].IDX) >= LastPage &&
                    PageList[PageList.Count() - 3].BackColor == "#2ca052")
                {
                    Module_Main.ShowMessageBox("", "마지막 페이지입니다.");
                }
                else if (PageList[PageList.Count() - 3].BackColor != "#2ca052")
                {
                    int f = 0;
                    // Scans left to right up to the second-last number, and the button after the
                    // selected one gets the highlight. For buttons 1 to 5 with 2 selected, 3 is
                    // highlighted and Allstores[2] is shown.
                    for (int i = 2; i <= PageList.Count() - 4; i++)
                    {
                        if (PageList[i].BackColor == "#2ca052")
                        {
                            PageList[i].BackColor = "Transparent";
                            f = 1;
                        }
                        else if (f != 1)
                        {
                            PageList[i].BackColor = "Transparent";
                        }
                        else
                        {
                            f = 2;
                            PageList[i].BackColor = "#2ca052";
                            stores = Allstores[int.Parse(PageList[i].IDX) - 1];
                        }
                    }
                    // When the selection was on the second-last number, the loop ends before the
                    // rightmost, so the rightmost is selected here.
                    if (f != 2)
                    {
                        PageList[PageList.Count() - 3].BackColor = "#2ca052";
                        stores = Allstores[int.Parse(PageList[PageList.Count - 3].IDX) - 1];
                    }
                }
                else
                {
                    // Slides the window right. After RemoveAt(2), Count-3 is still the rightmost
                    // number, and the number after it is inserted just before ▶. For buttons 1 to
                    // 5 with 5 selected, the window becomes 2 to 6 and Allstores[5] is shown.
                    for (var i = 0; i < PageList.Count(); i++) PageList[i].BackColor = "Transparent";
                    PageList.RemoveAt(2);
                    var page = new Page();
                    page.IDX = (int.Parse(PageList[PageList.Count - 3].IDX) + 1).ToString();
                    page.BackColor = "#2ca052";
                    PageList.Insert(PageList.Count - 2, page);
                    stores = Allstores[int.Parse(page.IDX) - 1];
                }
            }
            else
            {
                // A number button selects itself and shows its own page; IDX 3 shows Allstores[2].
                for (var i = 0; i < PageList.Count(); i++) PageList[i].BackColor = "Transparent";
                d.BackColor = "#2ca052";
                stores = Allstores[int.Parse(d.IDX) - 1];
            }
        }

        /// <summary>
        /// Returns the screen to its empty state. It clears addresses, results and pager, blanks
        /// the search box and log, unchecks both check-all boxes, and resets the start date.
        /// </summary>
        public void LogOut()
        {
            if (URLList != null) URLList.Clear();
            if (URLList != null) Allstores.Clear();
            if (URLList != null) stores.Clear();
            SearchURL = string.Empty;
            LogText = string.Empty;
            var date = DateTime.Now;
            // The default start date is one calendar month before today, formatted as ParseReview
            // later parses it.
            date = date.AddMonths(-1);
            SDate = date.ToString("yyyy-MM-dd");
            if (PageList != null) PageList.Clear();
            // The shared lists on Module_Main are emptied too, so nothing from the previous
            // session stays visible through them.
            if (Module_Main.ProductList != null) Module_Main.ProductList.Clear();
            if (Module_Main.StoreList != null)
            {
                Module_Main.StoreList.Clear();
            }

            CheckedAll = WCheckedAll = false;

        }

        #region 엑셀저장

        /// <summary>
        /// The thread posts its whole body to the main window's Dispatcher. Reading Allstores and
        /// writing the file therefore run on the UI thread, while this thread waits for them.
        /// </summary>
        public void SaveExcel()
        {
            if (Module_Main.IsWorking(1)) return;

            Module_Main.thr_Excel = new Thread(() =>
            {
                Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    if (Allstores.Count == 0) { Module_Main.ShowMessageBox("", "저장할 데이터가 없습니다."); return; }
                    AddLog("엑셀저장작업을 합니다.");
                    // The count in the name assumes each page but the last holds 50 rows. With
                    // three pages and 12 rows on the last one, it is 2*50+12 = 112.
                    var fileName = " [ N사스토어리뷰추출기_" + DateTime.Now.ToString("yyyyMMddhhmm") + " ] " + (((Allstores.Count() - 1) * 50) + Allstores[Allstores.Count() - 1].Count()) + "개.csv";
                    var y = "";
                    // The file goes to the desktop, and FileMode.Create replaces any file of the
                    // same name.
                    var f = new FileStream(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), fileName), FileMode.Create, FileAccess.Write);
                    var o = new StreamWriter(f, Encoding.UTF8);

                    // Header row of nine columns: number, product name, option name, buyer ID,
                    // star score, ranking score, review, date and link.
                    y = "번호,상품명,옵션명,구매아이디,별점,랭킹점수,리뷰,등록날짜,대상링크";

                    o.WriteLine(y);

                    try
                    {
                        int cnt = 0;
                        for (int i = 0; i < Allstores.Count; i++)
                        {
                            foreach (var item in Allstores[i])
                            {
                                try
                                {
                                    // Commas inside each value become underscores, so a value
                                    // cannot spill into the next column. A null field throws into
                                    // the empty catch and the row is skipped, but cnt has already
                                    // advanced, so the numbering jumps by one.
                                    y = (cnt++ + 1) + "," + item.ProductName.Replace(',', '_') + "," + item.OptionName.Replace(',', '_') + "," + item.BuyerID.Replace(',', '_') + "," + item.StarScore.Replace(',', '_') + "," + item.RankingScore.Replace(',', '_') + "," + item.reviewContent.Replace(',', '_') + "," + item.reviewDate.Replace(',', '_') + "," + item.URL.Replace(',', '_');

                                    o.WriteLine(y);
                                }
                                catch
                                {
                                }
                            }
                        }

                        // The logged figure is Allstores.Count, the number of pages, not the
                        // number of rows.
                        AddLog($"데이터 {Allstores.Count} 개");
                    }
                    catch
                    {
                        // On failure the user is told and the method returns, and the finally
                        // block still closes both streams.
                        Module_Main.ShowMessageBox("", "데이타 저장 실패 다시 시도");
                        return;
                    }
                    finally
                    {
                        o.Close();
                        f.Close();
                    }

                    AddLog("엑셀 추출 종료");

                    o.Close();
                    f.Close();
                    Module_Main.ShowMessageBox("", "바탕화면에 추출내용이 저장되었습니다.");
                }));
            });
            // A background thread does not keep the process running after the window closes.
            Module_Main.thr_Excel.IsBackground = true;
            Module_Main.thr_Excel.ApartmentState = ApartmentState.STA;
            Module_Main.thr_Excel.Start();
        }

        #endregion

        #region 엑셀불러오기
        /// <summary>
        /// Keeps the unchecked addresses and removes the checked ones. If every address is
        /// unchecked, nothing was selected and the user is told so.
        /// </summary>
        private void SDelKeyword()
        {
            if (Module_Main.IsWorking(1)) return;

            var lis =
                URLList.Where(s => s.IsChecked == false).Clone();
            if (lis.Count() == URLList.Count())
            {
                Module_Main.ShowMessageBox("", "작업할 항목을 선택해주세요.");
                return;
            }

            Module_Main.ShowMessageBoxYesNo("", "주소 선택항목 삭제하겠습니까?");

            // The answer is read from Module_Main.IsYesNo after the dialog call returns.
            if (!Module_Main.IsYesNo) return;

            // URLList and Module_Main.URLLIST are rebuilt together, so both keep the same
            // addresses in the same order.
            URLList.Clear();
            Module_Main.URLLIST.Clear();
            foreach (var item in lis)
            {
                URLList.Add(item);
                Module_Main.URLLIST.Add(item.URL);
            }
        }
        /// <summary>
        /// Clears every address from both lists after confirmation. An empty list only shows a
        /// message.
        /// </summary>
        private void ADelKeyword()
        {
            if (Module_Main.IsWorking(1)) return;

            if (URLList == null) { Module_Main.ShowMessageBox("", "작업할 항목이 없습니다."); return; }
            if (URLList.Count() == 0)
            {
                Module_Main.ShowMessageBox("", "작업할 항목이 없습니다.");
                return;
            }

            Module_Main.ShowMessageBoxYesNo("", "주소 전체항목 삭제하겠습니까?");

            if (!Module_Main.IsYesNo) return;

            // Both lists are cleared together to keep them in step.
            URLList.Clear();
            Module_Main.URLLIST.Clear();
        }

        /// <summary>
        /// Removes the checked reviews from the page on screen only. Because stores is normally an
        /// Allstores entry, that page loses those rows, while TempStore and the shared lists keep
        /// them.
        /// </summary>
        private void WSDelKeyword()
        {
            if (Module_Main.IsWorking(1)) return;

            var lis =
                stores.Where(s => s.IsChecked == false).Clone();
            if (lis.Count() == stores.Count())
            {
                Module_Main.ShowMessageBox("", "작업할 항목을 선택해주세요.");
                return;
            }

            Module_Main.ShowMessageBoxYesNo("", "작업목록 중 선택항목 삭제하겠습니까?");

            if (!Module_Main.IsYesNo) return;

            stores.Clear();
            foreach (var item in lis)
            {
                stores.Add(item);
            }
        }
        #endregion

        #region 중지
        /// <summary>
        /// Acts only when a work thread exists, is alive, and the user confirms.
        /// </summary>
        void Stop()
        {
            try
            {
                if (Module_Main.thr_Work != null)
                {
                    if (Module_Main.thr_Work.IsAlive)
                    {
                        Module_Main.ShowMessageBoxYesNo("", "정말 정지하겠습니까?");

                        if (!Module_Main.IsYesNo) return;

                        // storeInfo is replaced before the abort and refilled afterwards from
                        // TempStore. It then holds every review gathered before the stop, grouped
                        // by address.
                        Module_Main.storeInfo = new Dictionary<string, List<Store>>();
                        // Abort raises ThreadAbortException in the work thread. ParseReview's
                        // catch rethrows it, so the run ends without marking the current address
                        // as failed.
                        Module_Main.thr_Work.Abort();
                        Module_Main.thr_Stop = new Thread(() =>
                        {
                            Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                            {
                                var TrS = TempStore.Select(s => s.URL);
                                TrS = TrS.Distinct();
                                foreach (var _N in TrS)
                                {
                                    // Each entry holds all TempStore reviews that share one
                                    // address.
                                    var _S = TempStore.Where(_s => _s.URL == _N);
                                    Module_Main.storeInfo.Add(_N, _S.ToList());
                                }

                                // Every address, checked or not, is set back to the waiting state.
                                foreach (var _url in URLList)
                                {
                                    _url.Visible1 = "Visible";
                                    _url.Visible2 = "Hidden";
                                    _url.State = "대기";
                                }

                            }));
                        });
                        Module_Main.thr_Stop.IsBackground = true;
                        Module_Main.thr_Stop.Start();
                        // Clearing the field makes the null test at the top of Stop skip on the
                        // next call.
                        Module_Main.thr_Work = null;
                        AddLog("작업을 정지하였습니다.");
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion


        #region 전체선택
        private void CheckAll()
        {
            // Copies the header box value CheckedAll onto every address row.
            foreach (var _URL in URLList) _URL.IsChecked = CheckedAll;
        }

        private void WCheckAll()
        {
            // Copies WCheckedAll onto every review row of the page on screen.
            foreach (var _w in stores) _w.IsChecked = WCheckedAll;
        }

        void AddKeyword()
        {
            if (Module_Main.IsWorking(1))
            {
                return;
            }

            // The trimmed text must not be empty, yet the untrimmed text is what gets checked and
            // stored below.
            if (string.IsNullOrEmpty(SearchURL.Trim()))
            {
                Module_Main.ShowMessageBox("", "URL을 입력해주세요");
                return;
            }

            // An address must contain both the store host text and the word products. These are
            // plain substring tests, not a parse of the URL.
            if (!SearchURL.Contains("https://smartstore.naver.com") || !SearchURL.Contains("products"))
            {
                Module_Main.ShowMessageBox("", "URL을 정확히 입력해주세요.\n 예)https://smartstore.naver.com/{회사이름}/products/{상품번호}");
                return;
            }

            // Duplicates are exact string matches against addresses already in the list.
            if (URLList.Any(x => x.URL == SearchURL))
            {
                Module_Main.ShowMessageBox("", "이미 등록된 URL입니다");
                return;
            }

            var URLS = new URLS();
            URLS.URL = SearchURL;
            // Rows alternate between two colors based on the count before adding: the first row
            // gets #5E5F6A, the second #353846, and so on.
            if (URLList.Count() % 2 == 0) URLS.Color = "#5E5F6A";
            else URLS.Color = "#353846";
            URLList.Add(URLS);
            // The address is added to both lists so they stay in step, and the box is then cleared
            // for the next entry.
            Module_Main.URLLIST.Add(URLS.URL);
            SearchURL = string.Empty;
        }

        /// <summary>
        /// Loads addresses from a chosen text or CSV file read as UTF-8, one per line. Blank lines,
        /// lines that fail the same host and products test, and addresses already listed are
        /// skipped. Rows added here are given no Color.
        /// </summary>
        void FAddKeyword()
        {
            if (Module_Main.IsWorking(1))
            {
                return;
            }

            // The count before loading is kept, so the method can tell afterwards whether any line
            // was accepted.
            int unChange = URLList.Count();
            try
            {
                System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
                dialog.Filter = "허용파일 (*.txt, *csv)|*.txt;*.csv";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {

                    var encoding = Encoding.UTF8;
                    FileStream f = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read);
                    StreamReader o = new StreamReader(f, encoding);
                    var line = "";
                    List<string> lines = new List<string>();
                    // ReadLine returns null at end of file, which ends the loop after the last
                    // line has been added.
                    while (line != null)
                    {
                        line = o.ReadLine();
                        if (line != null) lines.Add(line);
                    }

                    // Closing the StreamReader also closes the FileStream beneath it.
                    o.Close();


                    foreach (string sOutput in lines)
                    {
                        try
                        {
                            if (string.IsNullOrEmpty(sOutput.Trim())) continue;
                            if (!sOutput.Contains("https://smartstore.naver.com") || !sOutput.Contains("products"))
                                continue;

                            // Duplicates are checked against the trimmed line, as it is stored.
                            if (URLList.Any(x => x.URL == sOutput.Trim())) continue;
                            var URLS = new URLS();
                            URLS.URL = sOutput.Trim();
                            URLList.Add(URLS);
                            Module_Main.URLLIST.Add(URLS.URL);
                        }
                        catch (Exception)
                        {

                        }
                    }

                    // Nothing was added, either because every line was rejected or because all
                    // were already listed.
                    if (URLList.Count() == unChange)
                    {
                        Module_Main.ShowMessageBox("",
                            "양식에 맞는 URL이 없습니다.\n" +
                            "URL을 정확히 확인 후 다시 입력해주세요.\n" +
                            "  예)https://smartstore.naver.com/{회사이름}/products/{상품번호}");
                        return;
                    }
                }
            }
            catch (Exception)
            {
                // Failures to open or read the file land here, while per-line errors are swallowed
                // inside the loop.
                Module_Main.ShowMessageBox("", "파일을 읽을 수 없습니다.");
            }
        }


        #endregion
        #region 리뷰가져오기

        /// <summary>
        /// Runs the guards and the reset on the UI thread, then starts the work thread. Starting a
        /// new run discards the previous results, so the user must confirm first if any exist.
        /// </summary>
        public void ParseReview()
        {

            if (Module_Main.IsWorking(1)) return;

            if (Allstores.Count() != 0)
            {
                Module_Main.ShowMessageBoxYesNo("", "새 작업 시 기존항목은 초기화 됩니다.\n" +
                    "계속 진행하시겠습니까?");
                if (!Module_Main.IsYesNo) return;
            }

            

            // Today is rebuilt at midnight by formatting and reparsing. A start date of today is
            // allowed, and any later date is refused.
            if (DateTime.Parse(SDate).CompareTo(System.DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"))) > 0)
            {
                Module_Main.ShowMessageBox("", "날짜는 현재 날짜 전으로 선택해주세요.");
                return;
            }
            if (URLList.Count <= 0)
            {
                Module_Main.ShowMessageBox("", "작업할 URL이 없습니다.");
                return;
            }

            // At least one address must be checked, because the work thread skips unchecked ones.
            if (!URLList.Any(x => x.IsChecked))
            {
                Module_Main.ShowMessageBox("", "작업할 URL을 선택해주세요.");
                return;
            }

            // TempStore, StoreList and storeInfo are emptied so that Stop and other readers see
            // only this run's reviews.
            TempStore.Clear();

            Module_Main.StoreList.Clear();
            Module_Main.storeInfo.Clear();

            #region 새로 담을 거

            {
                // New collections replace the old ones through their setters, so the view rebinds.
                // Allstores is a plain field and raises no notice.
                PageList = new ObservableCollection<Page>();
                Allstores = new List<ObservableCollection<Store>>();
                stores = new ObservableCollection<Store>();
                Product.Clear();
                LastPage = 1;
                var page = new Page();
                page.Visible1 = "Hidden";
                page.Visible2 = "Visible";
                page.Width = "0";
                page.Width1 = "Auto";
                page.Height1 = "Auto";
                page.Path = "/Resources/Ico_fast_arrow_left.png";
                page.IDX = "◀◀";
                // The new pager holds only the four arrows. Number buttons are inserted later at
                // Count-2, between ◀ and ▶.
                PageList.Add(page);
                page = new Page();
                page.IDX = "◀";
                page.Visible1 = "Hidden";
                page.Visible2 = "Visible";
                page.Width = "0";
                page.Width1 = "5";
                page.Height1 = "10";
                page.Path = "/Resources/pager_left_left.png";
                PageList.Add(page);
                page = new Page();
                page.IDX = "▶";
                page.Visible1 = "Hidden";
                page.Visible2 = "Visible";
                page.Width = "0";
                page.Width1 = "5";
                page.Height1 = "10";
                page.Path = "/Resources/pager_left_lright.png";
                PageList.Add(page);
                page = new Page();
                page.IDX = "▶▶";
                page.Visible1 = "Hidden";
                page.Visible2 = "Visible";
                page.Width = "0";
                page.Width1 = "Auto";
                page.Height1 = "Auto";
                page.Path = "/Resources/Ico_fast_arrow_right.png";
                page.border = "1,1,1,1";
                PageList.Add(page);


                Module_Main.thr_Work = new Thread(() =>
                {
                    // Counts reviews added in this run across all addresses. _cnt/50 is the
                    // Allstores index a review goes to: _cnt 49 goes to index 0, and _cnt 50 opens
                    // index 1, labelled 2.
                    var _cnt = 0;

                    // Every address is first shown as waiting, including the unchecked ones.
                    foreach (URLS _URLS in URLList)
                    {
                        _URLS.Visible1 = "Visible";
                        _URLS.Visible2 = "Hidden";
                        _URLS.State = "대기";
                    }
                    foreach (URLS _URLS in URLList)
                    {
                        if (!_URLS.IsChecked) continue;
                        AddLog("[ " + _URLS.URL + " ] 작업 시작합니다.");
                        _URLS.State = "진행";
                        _URLS.Visible1 = "Hidden";
                        _URLS.Visible2 = "Visible";
                        try
                        {
                            if (_cnt == 0)
                            {
                                Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                                {
                                    // The first page button "1" is created once per run, before
                                    // any review is added, so Allstores[0], the list on screen,
                                    // exists when the first review arrives.
                                    if (!PageList.Any(x => x.IDX == "1"))
                                    {
                                        Page firstPage = new Page();
                                        // With _cnt 0, the label is 1. The still-empty stores
                                        // becomes Allstores[0], and its button is inserted before
                                        // ▶.
                                        firstPage.BackColor = "#2ca052"; firstPage.IDX = ((_cnt / 50) + 1).ToString();
                                        Allstores.Add(stores);
                                        PageList.Insert(PageList.Count - 2, firstPage);
                                    }
                                }));
                            }
                            string productPage;

                            var url = _URLS.URL;
                            if (!url.Contains("products"))
                            {
                                // This return leaves the whole thread body, so no later address is
                                // processed in this run.
                                return;
                            }


                            CookieContainer cookiesContainer = new CookieContainer();

                            // Seller is the last slash-separated segment of the text that strSplit
                            // gives before /products. It is used to build the store's profile and
                            // home addresses.
                            var seller = url.strSplit("/products")[0].Split('/')[url.strSplit("/products")[0].Split('/').Length - 1];
                            var s_Url = "https://smartstore.naver.com/" + seller + "/profile";
                            var r_Url = "https://smartstore.naver.com/" + seller;

                            var Temp_HTML = WebController.GET(s_Url, r_Url);
                            HtmlAgilityPack.HtmlDocument TempDoc = new HtmlAgilityPack.HtmlDocument();
                            TempDoc.LoadHtml(Temp_HTML);

                            productPage = WebController.GET2(_URLS.URL, ref cookiesContainer);
                            string merchantNo = string.Empty;

                            #region 작업 시작

                            // A page without payReferenceKey cannot give a merchant number, so the
                            // address is failed below and the next one is tried.
                            if (string.IsNullOrEmpty(productPage) || !productPage.Contains("payReferenceKey"))
                            {
                                throw new InvalidDataException("상품 정보를 찾을 수 없습니다.");
                            }

                            // The product number is cut from the page text between the
                            // productNo":" marker and the first ","salePrice marker, then stripped
                            // of quotes and spaces.
                            string productNo = StringExtension.strSplit(StringExtension.strSplit(productPage, "\",\"salePrice")[0], "productNo\":\"")[1];
                            productNo = productNo.Trim('"').Trim();

                            HtmlAgilityPack.HtmlDocument htDoc = new HtmlAgilityPack.HtmlDocument();
                            htDoc.LoadHtml(productPage);
                            // The product name is the page title up to its first colon. A page
                            // with no title makes SelectSingleNode return null, and the address is
                            // then failed by the catch below.
                            var sProductName = htDoc.DocumentNode.SelectSingleNode("//title").InnerText.Split(':')[0].Trim();

                            // The merchant number is the value after payReferenceKey": up to the
                            // next comma, with quotes removed.
                            merchantNo = StringExtension.strSplit(productPage, "payReferenceKey\":")[1].Split(',')[0];
                            merchantNo = merchantNo.Trim('"').Trim();


                            var page_cnt = 1;
                            var tc = 0;
                            var totalReviews = "";
                            // Review ids already seen for this address, so a review repeated
                            // across pages is added once.
                            List<string> overlap = new List<string>();

                            List<Store> TempList = new List<Store>();
                            // Counts reviews added for this address and alternates their row
                            // colors.
                            int T_cnt = 0;
                            while (true)
                            {
                                var bre = 0;
                                var html = string.Empty;
                                var urlStr = "https://smartstore.naver.com/i/v1/reviews/paged-reviews";

                                // Asks for page page_cnt, 20 reviews at a time, newest first. That
                                // order is what lets the date check below stop at the first review
                                // older than SDate.
                                var inStr = "{\"page\":" + page_cnt + ",\"pageSize\":20,\"merchantNo\":\"" +
                                            merchantNo + "\",\"originProductNo\":\"" + productNo +
                                            "\",\"sortType\":\"REVIEW_CREATE_DATE_DESC\"}";
                                html = WebController.POST3(inStr, urlStr);

                                // An empty reply, or a reply of just OK, ends paging for this
                                // address.
                                if (string.IsNullOrEmpty(html) || html.ToUpper().Trim() == "OK")
                                {
                                    break;
                                }

                                // The cap is checked before page 1000 is parsed. At most 999 pages
                                // of 20, that is 19,980 reviews, are read per address.
                                if (page_cnt == 1000)
                                {
                                    break;
                                }

                                var data = JObject.Parse(html);

                                #region totalElements

                                // totalElements is taken from the first page and held as text,
                                // capped at 20000.
                                if (page_cnt == 1) totalReviews = data["totalElements"].ToString();
                                if (int.Parse(totalReviews) >= 20000) totalReviews = "20000";

                                #endregion

                                #region Contents

                                // Missing or empty contents mean no more reviews. What was
                                // gathered is stored under the address and paging stops.
                                if (data["contents"] != null &&
                                    (data["contents"] as JArray).Count != 0)
                                {
                                    var Rlist = data["contents"] as JArray;
                                    foreach (JObject j in Rlist)
                                    {
                                        if (j["id"] == null) { continue; }
                                        if (overlap.Any(x => x == j["id"].ToString())) { continue; }
                                        overlap.Add(j["id"].ToString());
                                        var store = new Store();

                                        // The option text is counted in Product before the field
                                        // check and date check below. A review that is later
                                        // skipped, or that ends paging, is still counted.
                                        if (j["productOptionContent"] == null)
                                        {
                                            if (Product.ContainsKey("상품명없음")) Product["상품명없음"] += 1;
                                            else Product.Add("상품명없음", 1);
                                            store.OptionName = j["productName"].ToString();
                                        }
                                        else if (string.IsNullOrEmpty(j["productOptionContent"].ToString()))
                                        {
                                            if (Product.ContainsKey("상품명없음")) Product["상품명없음"] += 1;
                                            else Product.Add("상품명없음", 1);
                                            store.OptionName = j["productName"].ToString();
                                        }
                                        else
                                        {
                                            if (Product.ContainsKey(j["productOptionContent"].ToString()))
                                                Product[j["productOptionContent"].ToString()] += 1;
                                            else
                                                Product.Add(j["productOptionContent"].ToString(),
                                                    1);
                                            store.OptionName = j["productOptionContent"].ToString();
                                        }

                                        // Reviews missing any field used below are skipped without
                                        // being added.
                                        if (j["productName"] == null || j["writerMemberId"] == null ||
                                            j["reviewScore"] == null || j["reviewRankingScore"] == null ||
                                            j["reviewContent"] == null ||
                                            j["createDate"] == null) continue;
                                        store.ProductName = sProductName;
                                        store.BuyerID = j["writerMemberId"].ToString();
                                        store.StarScore = j["reviewScore"].ToString();
                                        // The score is rounded to two places, so 3.14159 becomes
                                        // 3.14.
                                        store.RankingScore =
                                            Math.Round(double.Parse(j["reviewRankingScore"].ToString()), 2)
                                                .ToString();
                                        // Line feeds become spaces, keeping each review on one row
                                        // of the list and of the CSV.
                                        store.reviewContent = j["reviewContent"].ToString().Replace("\n", " ").Trim();
                                        store.IsChecked = false;
                                        store.URL = _URLS.URL;
                                        if (T_cnt % 2 == 0) store.Color = "#5e5f6a";
                                        else store.Color = "#353846";
                                        store.reviewDate =
                                            DateTime.Parse(j["createDate"].ToString()).ToString("yyyy.MM.dd");
                                        store.reviewDateYear =
                                            DateTime.Parse(j["createDate"].ToString()).ToString("yyyy");
                                        store.reviewDateMonth =
                                            DateTime.Parse(j["createDate"].ToString()).ToString("yyyy.MM");
                                        // A missing repurchase flag means false. Any other value
                                        // counts as true unless it reads false, in any letter
                                        // case.
                                        if (j["repurchase"] == null) store.ReBuy = false;
                                        else store.ReBuy = j["repurchase"].ToString().ToLower() != "false";

                                        // SDate parses to midnight, so reviews from the start date
                                        // itself are kept. The first older review sets bre, leaves
                                        // this page's loop, and ends paging after storeInfo is
                                        // updated.
                                        if (DateTime.Parse(j["createDate"].ToString()) < DateTime.Parse(SDate))
                                        {
                                            AddLog("[ " + _URLS.URL + " ] 설정 날짜 작업 완료.");
                                            bre = 1;
                                            break;
                                        }

                                        // Invoke waits for the UI thread. _cnt, T_cnt and
                                        // Allstores therefore change one review at a time on that
                                        // thread, while the work thread pauses.
                                        Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                                        {
                                            T_cnt++;

                                            TempStore.Add(store);
                                            // A new page is needed when _cnt/50 reaches the page
                                            // count. With _cnt 50 and one page, index 1 is added,
                                            // labelled 2, and LastPage becomes 2. The new page is
                                            // selected and shown, and the previous rightmost
                                            // button loses its highlight.
                                            if (_cnt / 50 >= Allstores.Count)
                                            {
                                                Allstores.Add(new ObservableCollection<Store>());
                                                Page newPage = new Page();
                                                newPage.IDX = ((_cnt / 50) + 1).ToString();
                                                newPage.BackColor = "#2ca052";
                                                LastPage = (_cnt / 50) + 1;
                                                // Up to five number buttons are simply added. From
                                                // the sixth page on, the leftmost number is dropped
                                                // so the window slides: buttons 1 to 5 become 2 to
                                                // 6.
                                                if (_cnt / 50 + 1 <= 5)
                                                {
                                                    // This already runs on the UI thread, so the inner
                                                    // Invoke runs its block at once.
                                                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                                                    {
                                                        PageList[PageList.Count - 3].BackColor = "Transparent";
                                                        PageList.Insert(PageList.Count - 2, newPage);
                                                        stores = Allstores[Allstores.Count - 1];
                                                    }));
                                                }
                                                else
                                                {
                                                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                                                    {
                                                        PageList[PageList.Count - 3].BackColor = "Transparent";
                                                        PageList.RemoveAt(2);
                                                        PageList.Insert(PageList.Count - 2, newPage);
                                                        stores = Allstores[Allstores.Count - 1];
                                                    }));
                                                }
                                            }

                                            Sstore = store;
                                            // The review joins page _cnt/50, and only then is _cnt
                                            // advanced for the next one.
                                            Allstores[_cnt / 50].Add(store);
                                            _cnt++;
                                        }));
                                        // The shared lists are filled from the work thread.
                                        // ProductList points at the same Product dictionary, so it
                                        // sees later counts without being reassigned.
                                        Module_Main.StoreList.Add(store);
                                        Module_Main.ProductList = Product;
                                        TempList.Add(store);
                                    }

                                }
                                else
                                {
                                    if (Module_Main.storeInfo.ContainsKey(_URLS.URL)) { Module_Main.storeInfo[_URLS.URL] = TempList; }
                                    else Module_Main.storeInfo.Add(_URLS.URL, TempList);
                                    break;
                                }

                                #endregion

                                #region 업데이트
                                // storeInfo is refreshed after every request page, so it always
                                // holds the same TempList with what has been gathered so far for
                                // this address.
                                if (Module_Main.storeInfo.ContainsKey(_URLS.URL)) { Module_Main.storeInfo[_URLS.URL] = TempList; }
                                else Module_Main.storeInfo.Add(_URLS.URL, TempList);
                                #endregion


                                // page_cnt is compared and then incremented, so paging stops right
                                // after the last page is read. With totalPages 3, the break comes
                                // after page 3.
                                if (data["totalPages"].ToString() == page_cnt++.ToString()) break;
                                if (bre == 1) break;
                            }
                            tc += int.Parse(totalReviews);

                        #endregion

                            // Pauses half a second after each successful address before starting
                            // the next.
                            Thread.Sleep(500);
                        }
                        catch (ThreadAbortException) { throw; }
                        catch (Exception e)
                        {
                            // A failed address is logged and marked X, not completed.
                            AddLog("[ " + _URLS.URL + " ] 작업 실패했습니다. " + e.Message);
                            _URLS.State = "X";
                            _URLS.Visible1 = "Visible";
                            _URLS.Visible2 = "Hidden";
                            continue;
                        }

                        Module_Main.ProductList = Product;
                        AddLog("[ " + _URLS.URL + " ] 작업 완료했습니다.");
                        // A completed address is marked O, and a failed one is marked X in the
                        // catch above.
                        _URLS.State = "O";
                        _URLS.Visible1 = "Visible";
                        _URLS.Visible2 = "Hidden";

                    }

                    // When no review was added in the whole run, whether there are no pages or
                    // only an empty first page, the user is told to pick another date.
                    if (Allstores.Count() == 1 && Allstores[0].Count() == 0 || Allstores.Count() == 0)
                    {
                        Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                        {
                            Module_Main.ShowMessageBox("", "해당 날짜에 대한 정보가 없습니다.\n" +
                                "날짜를 다시 설정하여 진행해주세요.");
                        }));
                    }
                });
                Module_Main.thr_Work.IsBackground = true;
                Module_Main.thr_Work.ApartmentState = ApartmentState.STA;
                // STA apartment is set before Start, since it cannot be set once the thread is
                // running.
                Module_Main.thr_Work.Start();
            }

            #endregion

        }

        /// <summary>
        /// Ensures a bound list exists without touching existing content.
        /// </summary>
        public void Initialize()
        {
            if (stores == null)
            {
                stores = new ObservableCollection<Store>();
            }
        }

        /// <summary>
        /// Replaces the shown list with a copy of Module_Main.StoreList, swapped in on the UI
        /// thread.
        /// </summary>
        public void LoadManageSites()
        {
            Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
            {
                stores.Clear();
            }));
            // List1 is the shared list itself, and it is iterated on the calling thread.
            var List1 = Module_Main.StoreList;

            ObservableCollection<Store> _Temp =
                        new ObservableCollection<Store>();

            foreach (var item in List1)
            {
                _Temp.Add(item);
            }

            Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
            {
                // _Temp is not added to Allstores, so a later page change shows an Allstores page
                // in its place.
                stores = _Temp;
            }));
        }



        #endregion

        public void AddLog(string Text)
        {
            lock (logLock)
            {
                // Each entry is prefixed with a 24-hour timestamp and ends with CRLF.
                LogText = LogText + "[ " + System.DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss") + " ] " + Text + "\r\n";
            }
        }

        private void SaveLog()
        {
            // A log that is empty or only whitespace is not saved.
            if (string.IsNullOrEmpty(LogText.Trim()))
            {
                Module_Main.ShowMessageBox("", "저장할 내용이 없습니다.");
                return;
            }
            else
            {
                Module_Main.ShowMessageBox("", "바탕화면에 로그가 저장되었습니다.");

                // The name changes only with the minute, so saving twice within a minute adds to
                // the same file.
                var fileName = "[ N사스토어리뷰추출기_" + DateTime.Now.ToString("yyyyMMddhhmm") + " ] 로그내역.txt";

                var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), fileName);
                // AppendText adds to an existing file of that name rather than replacing it.
                StreamWriter se = System.IO.File.AppendText(filePath);
                se.WriteLine(LogText);
                se.Close();
            }
        }
    }
    
}
