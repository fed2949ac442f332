/*
 * Drives a review-count analysis page. The user picks a collected store address (SURL) and then
 * either addresses (product mode) or options (option mode) to compare. The view model counts
 * reviews per year, month and day within a date range and feeds bar and pie charts, grid columns
 * and CSV exports. Graph runs start on Module_Main.thr_Graph and do their work on bound
 * collections through the main window's Dispatcher. MakeMainGraph leaves its period lists, item
 * names and review set in fields that ChangeView, the filter pass in Filter_MakeMainGraph and both
 * SaveExcel methods reuse, so a main graph must be drawn before those have data. Initialize
 * creates graphMethod and MakeCustomListView, so it must run before any command that reaches them.
 */
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using 스마트스토어_리뷰추출기.GraphModel;
using 스마트스토어_리뷰추출기.Models;
using 스마트스토어_리뷰추출기.Models.StoreInfo;

namespace 스마트스토어_리뷰추출기.ViewModels
{
    public class OnlineDataAnaViewModel : ObservableObject, IPageViewModel
    {


        /// <summary>
        /// Holds the page's link to the main window model; Initialize reads the start date of the
        /// online main page through it.
        /// </summary>
        MainWindowModel mainWindowModel;
        public OnlineMainViewModel onlineMainViewModel { get; set; } = null;
        /// <summary>
        /// graphMethod and MakeCustomListView stay null until Initialize creates them.
        /// MakeMainGraph, ChangeView, ProductCheck, OptionCheck and CheckOption all call into them,
        /// so running any of those first throws a null reference.
        /// </summary>
        public GraphMethod graphMethod { get; set; } = null;
        public MakeCustomListView MakeCustomListView { get; set; } = null;

        private IPageViewModel _currentPageViewModel;
        private List<IPageViewModel> _pageViewModels;

        public string Name => "OnlineDataAnaViewModel";

        /// <summary>
        /// After any ChangeView call that finds a drawn URL, exactly one of these flags is true.
        /// They choose which period list and which Data column SaveExcel writes. The page starts on
        /// month view, matching the "월" default of SelDate.
        /// </summary>
        public bool IsMonth = true;
        public bool IsDay = false;
        public bool IsYear = false;

        /// <summary>
        /// Period labels produced by the last MakeMainGraph run. ChangeView rebuilds the grids from
        /// them and SaveExcel uses them as CSV headers, so they stay null until a main graph has
        /// been drawn.
        /// </summary>
        private IEnumerable<string> Months = null;
        private IEnumerable<string> Days = null;
        private IEnumerable<string> Years = null;

        /// <summary>
        /// Reviews belonging to the TempList entries that are checked, rebuilt by CheckItem. Mode 2
        /// graphs, the option-mode pie and the product-mode filter pass count from this list.
        /// </summary>
        private List<Store> Check_Option = new List<Store>();
        /// <summary>
        /// Item names that GetItems returned in the last main graph. Filter_MakeMainGraph builds
        /// one series per name from a copy of this list.
        /// </summary>
        private List<string> _Tmp = new List<string>();
        /// <summary>
        /// Copy of the review set behind the last main graph. The filter pass searches it outside
        /// product mode, so it also keeps the result tied to the last drawn address.
        /// </summary>
        private List<Store> _TargetS = new List<Store>();

        private ICommand _ChartClickCommand;
        private ICommand _ChartClick1Command;
        private ICommand _StartCommand;
        private ICommand _ClickCommand;
        private ICommand _ExeCommand;
        private ICommand _ProductCommand;
        private ICommand _OptionCommand;
        private ICommand _ResetCommand;
        private ICommand _ChangeURLCommand;
        private ICommand _AllchkCommand;
        private ICommand _ZoomOutCommand;
        private ICommand _ZoomInCommand;
        private ICommand _LLocationCommand;
        private ICommand _UpDownCommand;
        private ICommand _DayViewCommand;
        private ICommand _MonthViewCommand;
        private ICommand _YearViewCommand;
        private ICommand _SaveExcelCommand;
        private ICommand _SaveExcel1Command;
        /// <summary>
        /// Mode of the last main graph (0, 1 or 2). It is passed to MakeListView and is handed back
        /// to Filter_MakeMainGraph when the legend or filter changes.
        /// </summary>
        private int _N = 0;
        /// <summary>
        /// Chart width and height as fractions of the main window. Zoom records them, and
        /// ChangeSize multiplies by them. A width ratio of 0 means none has been recorded yet, and
        /// ChangeSize then uses 0.5 and 0.4.
        /// </summary>
        private double _WTmp = 0;
        private double _HTmp = 0;

        #region property

        /// <summary>
        /// Holds one Data row per graphed item plus a final total row. Each row's Mon, Day and Year
        /// lists hold one count per period followed by that row's sum. The grids and SaveExcel read
        /// this layout.
        /// </summary>
        private ObservableCollection<Data> _DataList = new ObservableCollection<Data>();
        public ObservableCollection<Data> DataList { get { return _DataList; } set { _DataList = value; OnPropertyChanged("DataList"); } }

        /// <summary>
        /// Receives only the total row built at the end of MakeMainGraph.
        /// </summary>
        private ObservableCollection<Data> _TotalList = new ObservableCollection<Data>();
        public ObservableCollection<Data> TotalList { get { return _TotalList; } set { _TotalList = value; OnPropertyChanged("TotalList"); } }

        public List<IPageViewModel> PageViewModels
        {
            get
            {
                // Created on first read, so callers never receive null.
                if (_pageViewModels == null) _pageViewModels = new List<IPageViewModel>();
                return _pageViewModels;
            }
        }

        public IPageViewModel CurrentPageViewModel
        {
            get { return _currentPageViewModel; }
            set
            {
                if (_currentPageViewModel != value)
                {
                    _currentPageViewModel = value;
                    OnPropertyChanged("CurrentPageViewModel");
                }
            }
        }

        private ChartValues<ObservableValue> _ChartValue = new ChartValues<ObservableValue>();
        public ChartValues<ObservableValue> ChartValue { get { return _ChartValue; } set { _ChartValue = value; OnPropertyChanged("ChartValue"); } }

        private ObservableCollection<Data> _Datas = new ObservableCollection<Data>();
        public ObservableCollection<Data> Datas { get { return _Datas; } set { _Datas = value; OnPropertyChanged("Datas"); } }

        /// <summary>
        /// Legend positions offered in the page. ChangeLocation maps each entry, in this order, to
        /// the LiveCharts legend names None, Top, Bottom, Left and Right.
        /// </summary>
        private List<string> _Locations = new List<string>() {
            "없음","상","하", "좌", "우"
        };
        /// <summary>
        /// Period choices for the filter pass. SelDate holds one of them and selects grouping by
        /// reviewDateYear, reviewDateMonth or reviewDate.
        /// </summary>
        private List<string> _DateDivde = new List<string>() { "년", "월", "일" };
        /// <summary>
        /// "▲" makes ChangeLocation run the filter pass with Filt 1, which drops counts below
        /// Filter. Any other value runs Filt 2, which drops counts above Filter.
        /// </summary>
        private string _UpDown = "▲";
        private string _SelDate = "월";
        /// <summary>
        /// Dates kept as "yyyy-MM-dd" text and parsed with DateTime.Parse at every use. Text that
        /// does not parse throws at the point of use.
        /// </summary>
        private string _SDate = DateTime.Now.ToString("yyyy-MM-dd");
        private string _EDate = DateTime.Now.ToString("yyyy-MM-dd");
        private string _VProductName = string.Empty;
        private ObservableCollection<Temp> _TempList = new ObservableCollection<Temp>();
        private SeriesCollection _SeriesCollection = new SeriesCollection();
        private SeriesCollection _SeriesCollection1 = new SeriesCollection();
        /// <summary>
        /// The address whose data is currently drawn, while SURL is the address selected in the
        /// page. Only a mode 0 graph copies SURL into URL. Option lists, mode 1 graphs, the pie
        /// filter and the CSV header keep using the drawn URL.
        /// </summary>
        private string URL = string.Empty;
        private string _SURL = string.Empty;

        /// <summary>
        /// Each command is created on first read and ignores its parameter. ZoomOutCommand maps to
        /// Zoom(1), which shrinks the chart, and ZoomInCommand maps to Zoom(), which enlarges it.
        /// </summary>
        public ICommand ChartClickCommand { get { if (_ChartClickCommand == null) { _ChartClickCommand = new RelayCommand(param => CheckChart()); } return _ChartClickCommand; } }
        public ICommand ChartClick1Command { get { if (_ChartClick1Command == null) { _ChartClick1Command = new RelayCommand(param => CheckChart1()); } return _ChartClick1Command; } }
        /// <summary>
        /// StartCommand draws mode 0, which covers every item of SURL. ExeCommand asks for mode 1,
        /// which graphs only the checked items; outside option mode MakeGraph turns it into mode 2.
        /// </summary>
        public ICommand StartCommand { get { if (_StartCommand == null) { _StartCommand = new RelayCommand(param => MakeGraph()); } return _StartCommand; } }
        public ICommand ClickCommand { get { if (_ClickCommand == null) { _ClickCommand = new RelayCommand(param => Click()); } return _ClickCommand; } }
        public ICommand ExeCommand { get { if (_ExeCommand == null) { _ExeCommand = new RelayCommand(param => MakeGraph(1)); } return _ExeCommand; } }
        public ICommand ProductCommand { get { if (_ProductCommand == null) { _ProductCommand = new RelayCommand(param => ProductCheck()); } return _ProductCommand; } }
        public ICommand OptionCommand { get { if (_OptionCommand == null) { _OptionCommand = new RelayCommand(param => OptionCheck()); } return _OptionCommand; } }
        public ICommand ResetCommand { get { if (_ResetCommand == null) { _ResetCommand = new RelayCommand(param => Reset()); } return _ResetCommand; } }
        public ICommand ChangeURLCommand { get { if (_ChangeURLCommand == null) { _ChangeURLCommand = new RelayCommand(param => ChangeURL()); } return _ChangeURLCommand; } }
        public ICommand AllchkCommand { get { if (_AllchkCommand == null) { _AllchkCommand = new RelayCommand(param => CheckOption(0)); } return _AllchkCommand; } }
        public ICommand ZoomOutCommand { get { if (_ZoomOutCommand == null) { _ZoomOutCommand = new RelayCommand(param => Zoom(1)); } return _ZoomOutCommand; } }
        public ICommand ZoomInCommand { get { if (_ZoomInCommand == null) { _ZoomInCommand = new RelayCommand(param => Zoom()); } return _ZoomInCommand; } }
        public ICommand LLocationCommand { get { if (_LLocationCommand == null) { _LLocationCommand = new RelayCommand(param => ChangeLocation()); } return _LLocationCommand; } }
        public ICommand UpDownCommand { get { if (_UpDownCommand == null) { _UpDownCommand = new RelayCommand(param => ChangeUpDown()); } return _UpDownCommand; } }
        public ICommand DayViewCommand { get { if (_DayViewCommand == null) { _DayViewCommand = new RelayCommand(param => ChangeView("Day")); } return _DayViewCommand; } }
        public ICommand MonthViewCommand { get { if (_MonthViewCommand == null) { _MonthViewCommand = new RelayCommand(param => ChangeView("Mon")); } return _MonthViewCommand; } }
        public ICommand YearViewCommand { get { if (_YearViewCommand == null) { _YearViewCommand = new RelayCommand(param => ChangeView("Year")); } return _YearViewCommand; } }
        public ICommand SaveExcelCommand { get { if (_SaveExcelCommand == null) { _SaveExcelCommand = new RelayCommand(param => SaveExcel()); } return _SaveExcelCommand; } }
        public ICommand SaveExcel1Command { get { if (_SaveExcel1Command == null) { _SaveExcel1Command = new RelayCommand(param => SaveExcel1()); } return _SaveExcel1Command; } }

        private List<string> _URLS;
        public List<string> URLS { get { return _URLS; } set { _URLS = value; RaisePropertyChanged("URLS"); } }
        public List<string> Locations { get { return _Locations; } set { _Locations = value; RaisePropertyChanged("Locations"); } }
        public List<string> DateDivde { get { return _DateDivde; } set { _DateDivde = value; RaisePropertyChanged("DateDivde"); } }
        public string UpDown { get { return _UpDown; } set { _UpDown = value; RaisePropertyChanged("UpDown"); } }
        public string SelDate { get { return _SelDate; } set { _SelDate = value; RaisePropertyChanged("SelDate"); } }
        public string SDate { get { return _SDate; } set { _SDate = value; RaisePropertyChanged("SDate"); } }
        public string EDate { get { return _EDate; } set { _EDate = value; RaisePropertyChanged("EDate"); } }
        public string VProductName { get { return _VProductName; } set { _VProductName = value; RaisePropertyChanged("VProductName"); } }
        public ObservableCollection<Temp> TempList { get { return _TempList; } set { _TempList = value; OnPropertyChanged("TempList"); } }
        public SeriesCollection SeriesCollection { get { return _SeriesCollection; } set { _SeriesCollection = value; RaisePropertyChanged("SeriesCollection"); } }
        public SeriesCollection SeriesCollection1 { get { return _SeriesCollection1; } set { _SeriesCollection1 = value; RaisePropertyChanged("SeriesCollection1"); } }
        public string[] Labels { get { return _Labels; } set { _Labels = value; RaisePropertyChanged("Labels"); } }
        public string[] Labels1 { get { return _Labels1; } set { _Labels1 = value; RaisePropertyChanged("Labels1"); } }
        public string SURL { get { return _SURL; } set { _SURL = value; RaisePropertyChanged("SURL"); } }

        /// <summary>
        /// Product mode and option mode. ProductCheck and OptionCheck each set one flag from the
        /// other and then flip the other, so the two flags always end up opposite. Each call
        /// switches the mode even if the user presses the button that is already selected.
        /// </summary>
        private bool _IsProduct = true;
        public bool IsProduct { get { return _IsProduct; } set { _IsProduct = value; RaisePropertyChanged("IsProduct"); } }
        private bool _IsOption = false;
        public bool IsOption { get { return _IsOption; } set { _IsOption = value; RaisePropertyChanged("IsOption"); } }

        /// <summary>
        /// BackColor and BorderColor highlight the product toggle, and the pair ending in 1
        /// highlights the option toggle. ProductCheck and OptionCheck swap the active colours
        /// "#353642" and "#2ca052" with the inactive "#292a32".
        /// </summary>
        private string _BackColor = "#353642";
        public string BackColor { get { return _BackColor; } set { _BackColor = value; RaisePropertyChanged("BackColor"); } }
        private string _BorderColor = "#2ca052";
        public string BorderColor { get { return _BorderColor; } set { _BorderColor = value; RaisePropertyChanged("BorderColor"); } }


        private string _BackColor1 = "#292a32";
        public string BackColor1 { get { return _BackColor1; } set { _BackColor1 = value; RaisePropertyChanged("BackColor1"); } }
        private string _BorderColor1 = "#292a32";
        public string BorderColor1 { get { return _BorderColor1; } set { _BorderColor1 = value; RaisePropertyChanged("BorderColor1"); } }


        /// <summary>
        /// Year, Mon and Day each have a background and border pair. ChangeView gives the selected
        /// view "#434759" and "#2ca052" and sets every other pair to "#292a32".
        /// </summary>
        private string _YearColor = "#292a32";
        public string YearColor { get { return _YearColor; } set { _YearColor = value; RaisePropertyChanged("YearColor"); } }
        private string _YearColor1 = "#292a32";
        public string YearColor1 { get { return _YearColor1; } set { _YearColor1 = value; RaisePropertyChanged("YearColor1"); } }


        private string _MonColor = "#434759";
        public string MonColor { get { return _MonColor; } set { _MonColor = value; RaisePropertyChanged("MonColor"); } }
        private string _MonColor1 = "#2ca052";
        public string MonColor1 { get { return _MonColor1; } set { _MonColor1 = value; RaisePropertyChanged("MonColor1"); } }


        private string _DayColor = "#292a32";
        public string DayColor { get { return _DayColor; } set { _DayColor = value; RaisePropertyChanged("DayColor"); } }
        private string _DayColor1 = "#292a32";
        public string DayColor1 { get { return _DayColor1; } set { _DayColor1 = value; RaisePropertyChanged("DayColor1"); } }


        /// <summary>
        /// Chart size as text. After ChangeSize the text can carry a fractional part, such as
        /// "337.6", so every reader cuts it at '.' before int.Parse.
        /// </summary>
        private string _Height = "250";
        public string Height { get { return _Height; } set { _Height = value; RaisePropertyChanged("Height"); } }
        private string _Width = "500";
        public string Width { get { return _Width; } set { _Width = value; RaisePropertyChanged("Width"); } }
        private string _ProductWidth = "300";
        public string ProductWidth { get { return _ProductWidth; } set { _ProductWidth = value; RaisePropertyChanged("ProductWidth"); } }

        /// <summary>
        /// LLocation holds the LiveCharts legend location name, and SLocation holds the label the
        /// user picked from Locations. LogOut restores the pair to Bottom and "하".
        /// </summary>
        private string _LLocation = "Bottom";
        public string LLocation { get { return _LLocation; } set { _LLocation = value; RaisePropertyChanged("LLocation"); } }
        private string _SLocation = "하";
        public string SLocation { get { return _SLocation; } set { _SLocation = value; RaisePropertyChanged("SLocation"); } }

        /// <summary>
        /// Threshold for the filter pass, parsed with int.Parse at every comparison. Text that is
        /// not a number throws inside Filter_MakeMainGraph, and that method shows the exception in
        /// a message box.
        /// </summary>
        private string _Filter = "50";
        public string Filter { get { return _Filter; } set { _Filter = value; RaisePropertyChanged("Filter"); } }

        /// <summary>
        /// Axis label formatters. Both graph paths set Formatter to plain number text; Formatter1
        /// is only bound here.
        /// </summary>
        public Func<double, string> Formatter { get { return _Formatter; } set { _Formatter = value; RaisePropertyChanged("Formatter"); } }
        public Func<double, string> Formatter1 { get { return _Formatter1; } set { _Formatter1 = value; RaisePropertyChanged("Formatter1"); } }

        private string[] _Labels;
        private string[] _Labels1;
        private Func<double, string> _Formatter;
        private Func<double, string> _Formatter1;

        /// <summary>
        /// gridView and gridView1 come from MakeListView for the current period view. gridView2
        /// comes from MakeListView2 and holds the selection list's columns. Reset and ChangeURL
        /// replace them with empty views.
        /// </summary>
        GridView _gridView = new GridView();
        GridView _gridView1 = new GridView();
        GridView _gridView2 = new GridView();

        public GridView gridView { get { return _gridView; } set { _gridView = value; OnPropertyChanged("gridView"); } }
        public GridView gridView1 { get { return _gridView1; } set { _gridView1 = value; OnPropertyChanged("gridView1"); } }
        public GridView gridView2 { get { return _gridView2; } set { _gridView2 = value; OnPropertyChanged("gridView2"); } }

        #endregion

        /// <summary>
        /// Only stores the main window model. All data setup happens in Initialize.
        /// </summary>
        public OnlineDataAnaViewModel(MainWindowModel mainWindowModel)
        {
            this.mainWindowModel = mainWindowModel;
        }

        #region method

        /// <summary>
        /// Refreshes the page from Module_Main each time it is shown. It lists the collected
        /// addresses and clears the page when the selected address has lost its data. In product
        /// mode it refills the address list and always creates new graph helpers.
        /// </summary>
        public void Initialize()
        {
            URLS = new List<string>();
            // Keeps URLLIST order, but only the addresses that have an entry in storeInfo.
            foreach (string URL in Module_Main.URLLIST)
            {
                if (Module_Main.storeInfo.ContainsKey(URL)) URLS.Add(URL);
            }

            // When the selected address has no stored data, the page is cleared without asking,
            // because Reset(1) skips every dialog, and both addresses and the product name are
            // blanked.
            if (!Module_Main.storeInfo.ContainsKey(SURL))
            {
                Reset(1);
                SURL = URL = string.Empty;
                VProductName = string.Empty;
            }

            // Only product mode lists addresses. In option mode TempList keeps whatever option
            // list it held before.
            if (IsProduct)
            {
                TempList.Clear();
                foreach (string item in URLS)
                {
                    Temp temp = new Temp();
                    temp.IsChecked = false;
                    temp.Name = item;
                    // Count is the number of stored reviews for that address, kept as text. The
                    // sorts and the CSV export parse it back with int.Parse.
                    if (Module_Main.storeInfo.ContainsKey(item)) temp.Count = Module_Main.storeInfo[item].Count().ToString();
                    TempList.Add(temp);
                }
            }

            // SDate follows the main page on every Initialize, while EDate keeps its own value.
            SDate = mainWindowModel.onlineMainViewModel.SDate;
            // New helper objects replace any created by an earlier Initialize. The selection list
            // columns are rebuilt at the same time.
            graphMethod = new GraphMethod();
            MakeCustomListView = new MakeCustomListView();
            gridView2 = MakeCustomListView.MakeListView2();
        }

        /// <summary>
        /// Only warns when no collected address is available. It does nothing otherwise.
        /// </summary>
        private void Click()
        {
            if (URLS == null || URLS.Count() == 0)
            {
                Module_Main.ShowMessageBox("", "검색할 주소가 없습니다.\n추출탭에서 추출 후 사용해주세요.");
            }
        }

        /// <summary>
        /// Switches the period view between year, month and day by setting the view flags and
        /// button colours. Unless ISNull is set, it also rebuilds the two grids. The Filter
        /// parameter hides the Filter property inside this method.
        /// </summary>
        private void ChangeView(string Type, bool ISNull = false, int Filter = 0)
        {
            // The IsWorking(1) check is skipped for highlight-only calls (ISNull) and for calls
            // from the filter pass (Filter 1), which itself runs on thr_Graph.
            if (!ISNull && Filter != 1)
            {
                if (Module_Main.IsWorking(1)) return;
            }

            // URL is set only by a mode 0 graph and cleared by Reset and Initialize, so view
            // switching is refused until a graph exists.
            if (string.IsNullOrEmpty(URL))
            {
                Module_Main.ShowMessageBox("", "검색 후 사용해주세요.");
            }
            else
            {
                try
                {
                    // Each branch sets the three flags and moves the highlight pair to its own
                    // button. Unless ISNull is set, it rebuilds gridView and gridView1 from the
                    // matching period list and DataList, passing the mode of the last graph.
                    if (Type == "Mon")
                    {
                        IsMonth = true;
                        IsDay = false;
                        IsYear = false;
                        DayColor = "#292a32";
                        DayColor1 = "#292a32";
                        MonColor = "#434759";
                        MonColor1 = "#2ca052";
                        YearColor = "#292a32";
                        YearColor1 = "#292a32";

                        if (!ISNull)
                        {
                            // Flags and colours are already changed at this point. An exception
                            // from MakeListView is swallowed by the empty catch, which leaves the
                            // previous grids in place.
                            var results = MakeCustomListView.MakeListView(_N, Months, "Mon", DataList);
                            gridView = results[0]; gridView1 = results[1];
                        }
                    }

                    if (Type == "Day")
                    {
                        IsMonth = false;
                        IsDay = true;
                        IsYear = false;

                        DayColor = "#434759";
                        DayColor1 = "#2ca052";
                        MonColor = "#292a32";
                        MonColor1 = "#292a32";
                        YearColor = "#292a32";
                        YearColor1 = "#292a32";

                        if (!ISNull)
                        {
                            var results = MakeCustomListView.MakeListView(_N, Days, "Day", DataList);
                            gridView = results[0]; gridView1 = results[1];
                        }
                    }

                    if (Type == "Year")
                    {
                        IsMonth = false;
                        IsDay = false;
                        IsYear = true;

                        DayColor = "#292a32";
                        DayColor1 = "#292a32";
                        MonColor = "#292a32";
                        MonColor1 = "#292a32";
                        YearColor = "#434759";
                        YearColor1 = "#2ca052";

                        if (!ISNull)
                        {
                            var results = MakeCustomListView.MakeListView(_N, Years, "Year", DataList);
                            gridView = results[0]; gridView1 = results[1];
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Clears the charts, rows, grids, both addresses and the product name. With n 0 it is a
        /// user action: it first checks whether there is data, asks for confirmation and reports
        /// the result. Any other n clears silently, which Initialize and LogOut rely on.
        /// </summary>
        private void Reset(int n = 0)
        {
            // With n 0 the check below either shows a "nothing to reset" message or opens a Yes/No
            // dialog. A No answer leaves everything untouched.
            if (n == 0)
            {
                if (((SeriesCollection == null || SeriesCollection.Count == 0) && SeriesCollection1 == null || SeriesCollection1.Count == 0) && (DataList == null || DataList.Count == 0))
                {
                    Module_Main.ShowMessageBox("", "초기화 할 데이터가 없습니다.");
                    return;
                }
                else
                {
                    // The dialog leaves its answer in Module_Main.IsYesNo, which is read right
                    // after it.
                    Module_Main.ShowMessageBoxYesNo("", "초기화 시 모든 항목이 사라집니다.\n계속 진행하시겠습니까?");
                    if (!Module_Main.IsYesNo) return;
                }
            }

            // TotalList, TempList and the stored period lists are not cleared here.
            SeriesCollection1.Clear();
            SeriesCollection.Clear();
            DataList.Clear();
            gridView = new GridView(); gridView1 = new GridView(); gridView2 = new GridView();

            // Blanking URL makes ChangeView refuse to switch views until the next mode 0 graph.
            URL = SURL = string.Empty;
            VProductName = string.Empty;
            if (n == 0) Module_Main.ShowMessageBox("", "모두 초기화했습니다.");
        }

        /// <summary>
        /// Recomputes the chart size from the main window's actual size times the stored ratios.
        /// For example, with no ratio yet and a 1000 by 800 window, the ratios become 0.5 and 0.4,
        /// giving Width "500" and Height "320".
        /// </summary>
        public void ChangeSize()
        {
            // A height of 5000 or more freezes the size. Zoom stops growing at the same mark.
            if (int.Parse(Height.Split('.')[0]) >= 5000)
            {
                return;
            }

            var w = Module_Main._MainWindow.ActualWidth;
            var h = Module_Main._MainWindow.ActualHeight;

            if (_WTmp == 0)
            {
                _WTmp = 0.5;
                _HTmp = 0.4;
            }

            // The doubles are stored as text and may include a fractional part, which later
            // readers cut off at '.'.
            Width = (w * _WTmp).ToString();
            Height = (h * _HTmp).ToString();
        }

        /// <summary>
        /// Clears selections when the chosen address changes. In option mode the option list is
        /// emptied, and the selection list's columns are always dropped.
        /// </summary>
        private void ChangeURL()
        {
            // CheckOption(0) warns and returns early when nothing is selected, but the steps below
            // still run. When it does not return early in option mode, it rebuilds the options of
            // the new SURL, counting them against the drawn URL.
            CheckOption(0);
            // Outside product mode the list that CheckOption may have just built is emptied again.
            // Options reappear after OptionCheck or a new mode 0 graph.
            if (!IsProduct)
            {
                TempList.Clear();
            }
            // An empty GridView leaves the selection list without columns until MakeListView2 runs
            // again.
            gridView2 = new GridView();
        }

        /// <summary>
        /// Moves the chart legend to the chosen side, then reruns the filter pass with the current
        /// filter direction. That makes this the entry point for the up/down threshold filter.
        /// </summary>
        private void ChangeLocation()
        {
            // The legend is remapped before the busy check, so it moves even when no filter pass
            // starts. Any label not in Locations leaves LLocation unchanged.
            if (SLocation == "없음") LLocation = "None";
            if (SLocation == "상") LLocation = "Top";
            if (SLocation == "하") LLocation = "Bottom";
            if (SLocation == "좌") LLocation = "Left";
            if (SLocation == "우") LLocation = "Right";

            if (Module_Main.IsWorking(1)) return;

            if (SelDate == "일")
            {
                // Day grouping allows at most 30 days. For example, an EDate 30 days after SDate
                // passes, because SDate plus 30 equals EDate. An EDate 31 days after SDate is
                // refused.
                if (DateTime.Compare(DateTime.Parse(SDate).AddDays(30), DateTime.Parse(EDate)) < 0)
                {
                    Module_Main.ShowMessageBox("", "일 필터 시 30일 이내로 설정해주세요.");
                    return;
                }
            }

            // The filter pass reuses _N, the mode of the last main graph, so it filters the same
            // kind of items that graph showed.
            Module_Main.thr_Graph = new System.Threading.Thread(() =>
            {
                if (UpDown == "▲")
                {
                    Filter_MakeMainGraph(_N, 1);
                }
                else
                {
                    Filter_MakeMainGraph(_N, 2);
                }
            });

            // Runs as an STA background thread, like the other graph threads, so it does not keep
            // the process alive when the window closes.
            Module_Main.thr_Graph.ApartmentState = System.Threading.ApartmentState.STA;
            Module_Main.thr_Graph.IsBackground = true;
            Module_Main.thr_Graph.Start();
        }

        /// <summary>
        /// Only toggles the arrow. The new direction takes effect on the next ChangeLocation run.
        /// </summary>
        private void ChangeUpDown()
        {
            if (UpDown == "▲") UpDown = "▼";
            else UpDown = "▲";
        }

        /// <summary>
        /// Zoom() enlarges the chart by 50 in height and 100 in width, and Zoom(1) shrinks it by
        /// the same amounts. It then records the new size as a fraction of the window so ChangeSize
        /// keeps it on resize.
        /// </summary>
        private void Zoom(int v = 0)
        {
            if (v == 0)
            {
                // Growth stops once the height reaches 5000, and shrinking stops at 250 or below.
                // For example, from "250" and "500", one enlarge gives "300" and "600". A shrink
                // from "250" does nothing.
                if (int.Parse(Height.Split('.')[0]) >= 5000)
                {
                    return;
                }

                Height = (int.Parse(Height.Split('.')[0]) + 50).ToString();
                Width = (int.Parse(Width.Split('.')[0]) + 100).ToString();
            }
            else
            {
                if (int.Parse(Height.Split('.')[0]) <= 250)
                {
                    return;
                }

                Height = (int.Parse(Height.Split('.')[0]) - 50).ToString();
                Width = (int.Parse(Width.Split('.')[0]) - 100).ToString();
            }
            // The ratios use the window's Height and Width. The division is in double because
            // those properties are double. For example, 300 over a window height of 750 gives 0.4.
            _HTmp = (int.Parse(Height.Split('.')[0])) / Module_Main._MainWindow.Height;
            _WTmp = (int.Parse(Width.Split('.')[0])) / Module_Main._MainWindow.Width;
        }

        /// <summary>
        /// Toggles the product/option mode. When the result is product mode, it rebuilds the
        /// address list with review counts and the selection list columns.
        /// </summary>
        private void ProductCheck()
        {
            // Starting in product mode (true, false) this call produces option mode (false, true).
            // Either way the two flags end up opposite.
            IsOption = IsProduct;
            IsProduct = !IsProduct;

            // Entering product mode refreshes TempList with the collected addresses and their
            // review counts and rebuilds the list columns. Leaving product mode changes only the
            // flags here.
            if (IsProduct)
            {
                TempList.Clear();
                BackColor = "#353642";
                BorderColor = "#2ca052";
                BackColor1 = "#292a32";
                BorderColor1 = "#292a32";
                foreach (string item in URLS)
                {
                    Temp temp = new Temp();
                    temp.IsChecked = false;
                    temp.Name = item;
                    if (Module_Main.storeInfo.ContainsKey(item)) temp.Count = Module_Main.storeInfo[item].Count().ToString();
                    TempList.Add(temp);
                }
                gridView2 = MakeCustomListView.MakeListView2();
            }
        }

        private void CheckChart()
        {
        }

        private void CheckChart1()
        {
        }

        /// <summary>
        /// Rebuilds Check_Option from the checked TempList names. In option mode it returns without
        /// clearing when the drawn URL has no data, so the previous selection stays in that case.
        /// </summary>
        private void CheckItem()
        {
            // Takes a snapshot of the checked entries. Their Name is matched against option names
            // or storeInfo keys, depending on the mode.
            List<Temp> Tmp = TempList.Where(p => p.IsChecked).ToList();
            if (IsOption && !Module_Main.storeInfo.ContainsKey(URL)) return;

            Check_Option.Clear();
            if (IsOption)
            {
                // Option mode keeps every review of the drawn URL whose OptionName equals a
                // checked name, whatever its date. The query is materialized before it is copied
                // in.
                var tmp = from p in Module_Main.storeInfo[URL]
                          where Tmp.Any(x => x.Name == p.OptionName)
                          select p;
                tmp = tmp.ToList();
                foreach (var item in tmp)
                {
                    Check_Option.Add(item);
                }
            }
            else
            {
                // Product mode treats checked names as storeInfo keys and gathers every review of
                // every checked address, whatever its date.
                var tmp = from p in Module_Main.storeInfo
                          where Tmp.Any(x => x.Name == p.Key)
                          select p.Value;
                foreach (var item in tmp)
                {
                    foreach (var item2 in item)
                    {
                        Check_Option.Add(item2);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the page to its starting state: all data is cleared silently, and dates, size,
        /// legend, filter, period choice and direction go back to their initial values. The mode
        /// flags and view flags are not touched.
        /// </summary>
        public void LogOut()
        {
            Reset(1);
            SDate
            = EDate = DateTime.Now.ToString("yyyy-MM-dd");
            SURL = string.Empty;
            Width = "500"; Height = "250";
            if (TempList != null) TempList.Clear();
            SLocation = "하";
            Filter = "50";
            SelDate = "월";
            UpDown = "▲";
            VProductName = string.Empty;
        }

        /// <summary>
        /// Toggles to the other mode, like ProductCheck. When the result is option mode, it lists
        /// the drawn address's options with their review counts, sorted by count from highest to
        /// lowest.
        /// </summary>
        private void OptionCheck()
        {
            // Same flip rule as ProductCheck: the flags always end up opposite, and each call
            // switches the mode.
            IsProduct = IsOption;
            IsOption = !IsOption;

            // Selections are cleared before the address check, so even a refused switch loses
            // every check.
            if (Check_Option != null) Check_Option.Clear();
            foreach (var item in TempList) item.IsChecked = false;

            // The switch is refused only when both URL and SURL are empty. By then the mode has
            // already flipped and the checks are gone.
            if (string.IsNullOrEmpty(URL) && string.IsNullOrEmpty(SURL))
            {
                Module_Main.ShowMessageBox("", "URL을 선택 후 진행부탁드립니다.");
                return;
            }

            if (IsOption)
            {
                BackColor1 = "#353642";
                BorderColor1 = "#2ca052";
                BackColor = "#292a32";
                BorderColor = "#292a32";

                // Options come from the drawn URL, not SURL. Each distinct option name becomes one
                // Temp entry with its review count.
                var Options = from p in Module_Main.StoreList
                              where p.URL == URL
                              select p.OptionName;
                Options = Options.Distinct();

                TempList.Clear();
                foreach (string item in Options)
                {
                    Temp temp = new Temp();
                    temp.IsChecked = false;
                    temp.Name = item;
                    // Each count rescans the whole StoreList for reviews of that URL with that
                    // option, whatever their date.
                    temp.Count = Module_Main.StoreList.Where(x => x.URL == URL && item == x.OptionName).Count().ToString();
                    TempList.Add(temp);
                }

                // OrderBy on the parsed count followed by Reverse gives descending numeric order.
                // For example, counts "3", "10" and "7" become 10, 7, 3, whereas a text sort would
                // have given "7", "3", "10". Assigning a new collection raises the TempList
                // change.
                TempList = new ObservableCollection<Temp>(TempList.OrderBy(x => int.Parse(x.Count)).Reverse());
                gridView2 = MakeCustomListView.MakeListView2();

                if (TempList == null || TempList.Count == 0)
                {
                    Module_Main.ShowMessageBox("", "해당 URL에 대한 옵션정보가 없습니다.");
                }
            }
        }

        /// <summary>
        /// Clears every check and Check_Option. In option mode it rebuilds the option list for
        /// SURL. With n 0, called from AllchkCommand and ChangeURL, it first refuses when nothing
        /// is selected. MakeGraph calls it with n 1 before a mode 0 graph.
        /// </summary>
        private void CheckOption(int n = 1)
        {
            // The emptiness test looks at Check_Option, which only CheckItem fills. Checks ticked
            // since the last CheckItem run do not count as a selection here.
            if (n == 0)
            {
                if (Check_Option == null || Check_Option.Count() == 0)
                {
                    Module_Main.ShowMessageBox("", "선택한 데이터가 없습니다.");
                    return;
                }
            }

            if (Check_Option != null) Check_Option.Clear();
            foreach (var item in TempList) item.IsChecked = false;

            // Options are listed from SURL. Outside option mode only the checks and Check_Option
            // are cleared, and TempList keeps its entries.
            if (IsOption)
            {
                TempList.Clear();

                var Options = from p in Module_Main.StoreList
                              where p.URL == SURL
                              select p.OptionName;

                Options = Options.Distinct();

                foreach (string item in Options)
                {
                    Temp temp = new Temp();
                    temp.IsChecked = false;
                    temp.Name = item;
                    // With n 0 the counts come from the drawn URL, so an option of SURL that the
                    // drawn URL lacks shows "0". With any other n the counts come from SURL.
                    if (n == 0) temp.Count = Module_Main.StoreList.Where(x => x.URL == URL && item == x.OptionName).Count().ToString();
                    else temp.Count = Module_Main.StoreList.Where(x => x.URL == SURL && item == x.OptionName).Count().ToString();
                    TempList.Add(temp);
                }

                // Same descending numeric sort as in OptionCheck. It replaces the collection so
                // the binding sees the new list.
                TempList = new ObservableCollection<Temp>(TempList.OrderBy(x => int.Parse(x.Count)).Reverse());
                gridView2 = MakeCustomListView.MakeListView2();
            }
        }

        /// <summary>
        /// Returns the last day of a month as text. It reads the year before the first '.' and the
        /// month after it, with the month as two digits. The leap rule gives a February in a year
        /// divisible by 4 the answer 29, except a year divisible by 100 but not by 400, which gets
        /// 28. "04", "06", "09" and "11" give 30. Any other month text, including an unpadded "2",
        /// gives "31".
        /// </summary>
        private string CheckLastDay(string Date)
        {
            var tmp = Date.Split('.')[1];
            if (tmp == "02")
            {
                var tmp2 = Date.Split('.')[0];
                if (int.Parse(tmp2) % 4 == 0)
                {
                    if (int.Parse(tmp2) % 400 == 0) return "29";
                    else if (int.Parse(tmp2) % 100 == 0) return "28";
                    else return "29";
                }
                else return "28";
            }
            else if (tmp == "04" || tmp == "06" || tmp == "09" || tmp == "11")
                return "30";
            else return "31";
        }

        /// <summary>
        /// Validates a graph request, rebuilds Check_Option from the checks, then starts thr_Graph
        /// to draw the bar chart and the pie chart. n 0 graphs every item of SURL. n 1 graphs the
        /// checked options of the drawn URL. n 2 graphs the checked addresses as products.
        /// </summary>
        private void MakeGraph(int n = 0)
        {
            if (Module_Main.IsWorking(1)) return;

            if (string.IsNullOrEmpty(SURL))
            {
                Module_Main.ShowMessageBox("", "URL을 선택해주세요.");
                return;
            }

            // SURL must have stored reviews.
            if (!Module_Main.storeInfo.ContainsKey(SURL))
            {
                Module_Main.ShowMessageBox("", "해당 상품에 대한 정보가 없습니다.");
                return;
            }

            // A mode 0 start clears every check, so its graph covers all items of SURL. In option
            // mode the option list is also rebuilt for SURL.
            if (n == 0)
            {
                CheckOption(1);
            }

            // Outside option mode a mode 1 request becomes mode 2. For example, ExeCommand pressed
            // in product mode graphs the checked addresses.
            if (!IsOption && n == 1) n = 2;

            if (n == 1 || n == 2)
            {
                // Modes 1 and 2 need between one and five checked entries. Six checks or none stop
                // the request with a message.
                if (TempList.Where(x => x.IsChecked).Count() > 5)
                {
                    Module_Main.ShowMessageBox("", "5개 이하로 선택해주세요.");
                    return;
                }

                if (TempList.Where(x => x.IsChecked).Count() == 0)
                {
                    Module_Main.ShowMessageBox("", "항목을 선택해주세요.");
                    return;
                }
            }

            // Neither date may be later than today, and SDate may not be later than EDate. Equal
            // dates are allowed, which gives a one-day range.
            if (DateTime.Compare(DateTime.Parse(SDate), DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"))) > 0)
            {
                Module_Main.ShowMessageBox("", "날짜는 현재 날짜 전으로 선택해주세요.");
                return;
            }

            if (DateTime.Compare(DateTime.Parse(EDate), DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"))) > 0)
            {
                Module_Main.ShowMessageBox("", "날짜는 현재 날짜 전으로 선택해주세요.");
                return;
            }

            if (DateTime.Compare(DateTime.Parse(SDate), DateTime.Parse(EDate)) > 0)
            {
                Module_Main.ShowMessageBox("", "기간설정을 다시해주세요.");
                return;
            }

            // CheckItem runs on the calling thread before the graph thread starts, so Check_Option
            // reflects the checks at the moment of the request.
            CheckItem();

            // URL takes SURL only in mode 0 and only inside the thread. CheckItem above has
            // already used the previous URL by then.
            Module_Main.thr_Graph = new System.Threading.Thread(() =>
            {
                if (n == 0) URL = SURL;
                MakeMainGraph(n);
                MakePieGraph(n);
            });
            Module_Main.thr_Graph.ApartmentState = System.Threading.ApartmentState.STA;
            Module_Main.thr_Graph.IsBackground = true;
            Module_Main.thr_Graph.Start();
        }

        /// <summary>
        /// Builds the bar chart and the row table. It gets the item names and period labels from
        /// graphMethod, then for every item counts reviews per month, day and year through
        /// YearMonth. It adds one row per item, sums the columns into a total row, builds the
        /// month-view grids and publishes the series.
        /// </summary>
        private void MakeMainGraph(int n = 0)
        {
            // Bound collections are changed only through the main window's Dispatcher, which runs
            // the code on the UI thread.
            Module_Main._MainWindow.Dispatcher.Invoke(() =>
            {
                DataList.Clear();
                TotalList.Clear();
            });

            // Series colours are taken by position from this copy, one per item, in the order the
            // items appear.
            List<string> T_Colors = Store.ColorList.ToList();
            // The bar chart is emptied at once, before any data is read, so it stays empty if the
            // run fails. The empty catch at the end hides such failures.
            SeriesCollection = new SeriesCollection();
            try
            {
                var C_Index = 0;
                Module_Main._MainWindow.Dispatcher.Invoke(() =>
                {
                    // The mode is recorded first so that later ChangeView and filter passes use
                    // the same mode.
                    _N = n;
                    var Series = new SeriesCollection();

                    // Product mode (n 2) counts only the checked products and needs no drawn URL.
                    // Otherwise a missing key throws here and ends the run. MakeGraph checked
                    // only SURL, which is the same key only when n is 0.
                    var Target = n == 2 ? Check_Option : Module_Main.storeInfo[URL];
                    List<string> Items = new List<string>();

                    string S_D = DateTime.Parse(SDate).ToString("yyyy-MM-dd");
                    string E_D = DateTime.Parse(EDate).ToString("yyyy-MM-dd");

                    // Mode 0 passes the whole review set of the drawn URL. Modes 1 and 2 pass
                    // Check_Option.
                    if (n == 0)
                        Items = graphMethod.GetItems(n, S_D, E_D, Target, URL);
                    else
                        Items = graphMethod.GetItems(n, S_D, E_D, Check_Option, URL);

                    // No items only triggers a message. The run goes on and ends with a total row
                    // holding zero counts.
                    if (Items.Count() == 0) Module_Main.ShowMessageBox("", "해당 항목에 대한 데이터가 없습니다.");


                    // Modes 0 and 1 take the product name from the first review. An empty Target
                    // throws here and ends the run silently. Mode 2 keeps the previous name.
                    if (n != 2)
                        VProductName = Target[0].ProductName;


                    // The three period lists are stored in fields, because ChangeView and
                    // SaveExcel reuse them after this run.
                    Years = graphMethod.GetYears(n, S_D, E_D, Target, URL, Items);
                    Months = graphMethod.GetMonths(n, S_D, E_D, Target, URL, Items);
                    Days = graphMethod.GetDays(n, S_D, E_D, Target, URL, Items);

                    var mon = Months.Count(); var year = Years.Count(); var day = Days.Count();
                    // Bar labels are always the months, whatever view is selected.
                    Labels = Months.ToArray();

                    var index1 = 0;
                    // Each array has one slot more than its period list. The total loops below
                    // stop one short, so that last slot is never read.
                    var M = new int[mon + 1]; var D = new int[day + 1]; var Y = new int[year + 1];
                    var tmp = string.Empty;

                    _TargetS = Target.ToList();
                    _Tmp = Items.ToList();

                    foreach (var item in Items)
                    {
                        Data data = new Data();
                        index1 = 0;
                        // Only an item equal to the one just before it is skipped. Repeated names
                        // are therefore dropped only when GetItems returns them next to each
                        // other.
                        if (item == tmp)
                        {
                            continue;
                        }
                        tmp = item;

                        data.Mon = new List<string>();
                        data.Day = new List<string>();
                        data.Year = new List<string>();
                        ChartValues<double> values = new ChartValues<double>();

                        ChartValues<double> values1;
                        foreach (string item1 in Months)
                        {
                            int r = 0;
                            // Mode 2 hands YearMonth the checked reviews as an extra argument,
                            // while other modes count within Target alone.
                            if (n != 2)
                                r = YearMonth.Month(Target, n, item1, item);
                            else
                                r = YearMonth.Month(Target, n, item1, item, Check_Option);

                            // M collects the column totals. Each item adds its count for a month
                            // into the slot of that month's position.
                            M[index1++] += r;
                            values.Add(r);
                            data.Mon.Add(r.ToString());
                        }

                        data.Name = item;
                        // Appending the row sum makes each list one longer than its period list,
                        // which matches the header that SaveExcel writes.
                        data.Mon.Add(values.Sum().ToString());

                        index1 = 0;
                        values1 = new ChartValues<double>();
                        foreach (string item1 in Days)
                        {
                            int r = 0;
                            if (n != 2)
                                r = YearMonth.Day(Target, n, item1, item);
                            else
                                r = YearMonth.Day(Target, n, item1, item, Check_Option);

                            D[index1++] += r;
                            values1.Add(r);
                            data.Day.Add(r.ToString());
                        }

                        data.Day.Add(values1.Sum().ToString());

                        index1 = 0;
                        values1 = new ChartValues<double>();
                        foreach (string item1 in Years)
                        {
                            int r = 0;
                            if (n != 2)
                                r = YearMonth.Year(Target, n, item1, item);
                            else
                                r = YearMonth.Year(Target, n, item1, item, Check_Option);

                            Y[index1++] += r;
                            values1.Add(r);
                            data.Year.Add(r.ToString());
                        }
                        data.Year.Add(values1.Sum().ToString());


                        if (n != 2)
                        {
                            // Each item becomes one horizontal bar series over the months. Its
                            // data label reads "name(count)" and is blank for a zero count.
                            Series.Add(new RowSeries
                            {
                                Title = item,
                                Values = values,
                                LabelPoint = chartPoint => chartPoint.X != 0 ? string.Format("{0}({1})", item, chartPoint.X) : "",
                                DataLabels = true,
                                FontSize = 10,
                                Foreground = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString("#FFFFFF"))),
                                Fill = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(T_Colors[C_Index]))),
                                FontFamily = new System.Windows.Media.FontFamily("NotoSans"),
                                FontWeight = System.Windows.FontWeights.Regular,
                                RowPadding = 6
                            });
                        }
                        else
                        {
                            Series.Add(new RowSeries
                            {
                                Title = item,
                                Values = values,
                                FontWeight = System.Windows.FontWeights.Regular,
                                LabelPoint = chartPoint => chartPoint.X != 0 ? string.Format("{0}({1})", item, chartPoint.X) : "",
                                Fill = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(T_Colors[C_Index]))),
                                DataLabels = true,
                                FontFamily = new System.Windows.Media.FontFamily("NotoSans"),
                                FontSize = 10,
                                Foreground = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString("#FFFFFF"))),
                                RowPadding = 6
                            });
                        }


                        // C_Index follows the number of rows added, so each item gets the next
                        // colour in Store.ColorList.
                        C_Index++;
                        data.Align = System.Windows.TextAlignment.Left;
                        DataList.Add(data);


                    }

                    // The total row sums each column and then the whole table. For example, two
                    // items with month counts 2, 3 and 1, 0 give rows "2,3,5" and "1,0,1" and a
                    // total row "3,3,6".
                    var data1 = new Data();
                    data1.Name = "총합";
                    data1.Mon = new List<string>();
                    data1.Day = new List<string>();
                    data1.Year = new List<string>();

                    index1 = 0;
                    for (int i = 0; i < M.Count() - 1; i++)
                    {
                        index1 += M[i];
                        data1.Mon.Add(M[i].ToString());
                    }
                    data1.Mon.Add(index1.ToString());

                    index1 = 0;
                    for (int i = 0; i < D.Count() - 1; i++)
                    {
                        data1.Day.Add(D[i].ToString());
                        index1 += D[i];
                    }
                    data1.Day.Add(index1.ToString());



                    index1 = 0;
                    for (int i = 0; i < Y.Count() - 1; i++)
                    {
                        data1.Year.Add(Y[i].ToString());
                        index1 += Y[i];
                    }
                    data1.Year.Add(index1.ToString());

                    // The total row is styled apart from item rows (green brushes, centred, bold).
                    // It is also the only row placed in TotalList.
                    data1.Color = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString("#2ca052")));
                    data1.Color1 = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString("#ff09b23f")));
                    data1.Align = System.Windows.TextAlignment.Center;
                    data1.fontWeight = System.Windows.FontWeights.Bold;
                    DataList.Add(data1);
                    TotalList.Add(data1);

                    // The grids are built for month view, and ChangeView with ISNull then only
                    // moves the highlight. After a completed graph the page therefore shows month
                    // view.
                    var results = MakeCustomListView.MakeListView(_N, Months, "Mon", DataList);
                    gridView = results[0]; gridView1 = results[1];
                    ChangeView("Mon", true);
                    // The series are published last, after all rows and grids are in place.
                    SeriesCollection = Series;
                });
                // Bar values are shown as plain number text.
                Formatter = value => value + "";
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the pie chart from one slice per distinct name. Mode 0 shows at most three option
        /// names of the drawn URL within the date range. Mode 1 shows the checked options. Mode 2
        /// shows the checked products. A failure anywhere leaves the pie empty.
        /// </summary>
        private void MakePieGraph(int _n = 0)
        {
            // The pie is emptied before any data is read, and the empty catch below leaves it
            // empty on failure.
            SeriesCollection1 = new SeriesCollection();
            try
            {
                var C_Index = 0;
                SeriesCollection S = new SeriesCollection();
                int cnt = 0;

                var stores = Module_Main.StoreList;
                var Products = Module_Main.ProductList;

                string S_D = DateTime.Parse(SDate).ToString("yyyy-MM-dd");
                string E_D = DateTime.Parse(EDate).ToString("yyyy-MM-dd");
                IEnumerable<string> Items = null;

                // Names are ordered by length, shortest first; OrderBy keeps source order among
                // ties. For example, options "A" and "Blue" give "A" first.
                if (_n == 0)
                {
                    Items = from p in stores
                            where p.URL == URL
                       && DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0
                            orderby p.OptionName.Count()
                            select p.OptionName;
                }

                // Mode 1 uses the checked reviews that belong to the drawn URL and fall within the
                // date range.
                if (_n == 1)
                {
                    Items = from p in Check_Option
                            where p.URL == URL
                       && DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0
                            orderby p.OptionName.Count()
                            select p.OptionName;
                }

                // Mode 2 uses the product names of the checked reviews within the date range.
                if (_n == 2)
                {
                    var tmp = from p in Check_Option
                              where DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0
                              orderby p.ProductName.Count()
                              select p.ProductName;
                    Items = tmp.ToList();
                }

                // Distinct keeps each name's first occurrence, so the length order survives.
                Items = Items.Distinct().ToList();
                // Labels1 gets every name, even when mode 0 stops after three slices.
                Labels1 = Items.ToArray();

                foreach (var item in Items)
                {
                    // Modes 0 and 1 take a slice's value from Module_Main.ProductList by name. If
                    // that lookup throws, the catch below skips publishing the pie.
                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        if (_n != 2)
                            S.Add(new PieSeries
                            {
                                Title = item,
                                Values = new ChartValues<ObservableValue> { new ObservableValue(Products[item]) },
                                LabelPoint = chartPoint => string.Format("{2}({0})", chartPoint.Y, chartPoint.Participation, item),
                                Fill = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(Store.ColorList[C_Index]))),
                                DataLabels = true,
                                FontWeight = System.Windows.FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                            });
                        else
                        {
                            // In product mode a slice counts every review of that product in
                            // StoreList, whatever the date.
                            var productCount = (from p in stores
                                                where item == p.ProductName
                                                select p.ProductName).Count();

                            S.Add(new PieSeries
                            {
                                Title = item,
                                Values = new ChartValues<ObservableValue> { new ObservableValue(productCount) },
                                LabelPoint = chartPoint => string.Format("{2}({0})", chartPoint.Y, chartPoint.Participation, item),
                                Fill = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(Store.ColorList[C_Index]))),
                                DataLabels = true,
                                FontWeight = System.Windows.FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null
                            });
                        }
                        // Dispatcher.Invoke waits for each slice, so the colour index advances in
                        // slice order.
                        C_Index++;
                    });
                    cnt++;
                    // Only mode 0 stops after three slices. The other modes add a slice for every
                    // name.
                    if (cnt >= 3 && _n == 0)
                    {
                        break;
                    }
                }

                // The finished pie is published in one assignment on the UI thread.
                Module_Main._MainWindow.Dispatcher.Invoke(() =>
                {
                    SeriesCollection1 = S;
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Redraws the bar and pie charts from the last main graph, grouped by SelDate. It keeps
        /// only periods where at least one item passes the threshold, and within each series it
        /// shows counts that fail the threshold as 0. Filt 1 hides counts below Filter, and Filt 2
        /// hides counts above it. The item names come from _Tmp, and n is the mode of that graph.
        /// </summary>
        private void Filter_MakeMainGraph(int n = 0, int Filt = 0)
        {
            // Check_Option is rebuilt from the current checks, which the product-mode counts below
            // depend on.
            CheckItem();
            // The bar chart is emptied before the date checks, so a refused filter leaves it
            // empty.
            SeriesCollection = new SeriesCollection();


            try
            {
                var C_Index = 0;
                SeriesCollection S = new SeriesCollection();
                // The series names are the items of the last main graph, not the current checks.
                List<string> Tmp = _Tmp.ToList();

                // Same date rules as MakeGraph. A failure here returns after the message and does
                // not redraw.
                if (DateTime.Compare(DateTime.Parse(SDate), DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"))) > 0)
                {
                    Module_Main.ShowMessageBox("", "날짜는 현재 날짜 전으로 선택해주세요.");
                    return;
                }

                if (DateTime.Compare(DateTime.Parse(SDate), DateTime.Parse(EDate)) > 0)
                {
                    Module_Main.ShowMessageBox("", "기간설정을 다시해주세요.");
                    return;
                }

                if (DateTime.Compare(DateTime.Parse(EDate), DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"))) > 0)
                {
                    Module_Main.ShowMessageBox("", "날짜는 현재 날짜 전으로 선택해주세요.");
                    return;
                }



                var S_D = DateTime.Parse(SDate).ToString("yyyy-MM-dd"); var E_D = DateTime.Parse(EDate).ToString("yyyy-MM-dd");

                List<string> Items = null;
                List<string> Dates = null;


                Module_Main._MainWindow.Dispatcher.Invoke(() =>
                {
                    // Outside product mode, periods come from _TargetS, limited to reviews whose
                    // OptionName is a graphed item and whose date lies within the range.
                    if (n != 2)
                    {
                        if (SelDate == "월")
                        {
                            // Period keys come newest first, because the key text is ordered
                            // descending.
                            Items = (from p in _TargetS
                                     where Tmp.Any(x => x == p.OptionName) && DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0
                                     orderby p.reviewDateMonth descending
                                     select p.reviewDateMonth).ToList();

                            // With Filt 1 a period is removed when every graphed name has fewer
                            // than Filter reviews in it or none at all.
                            if (Filt == 1)
                            {
                                Dates = Items.Distinct().ToList();
                                Items = Items.Distinct().ToList();

                                foreach (var _n in Items)
                                {
                                    int cnt = 0;
                                    foreach (var _T in Tmp)
                                    {
                                        var tmp = (from p in _TargetS
                                                   where _n == p.reviewDateMonth && _T == p.OptionName
                                                   select p.OptionName).ToList();

                                        // For example, with Filter "50" and two names, a month
                                        // with counts 30 and 0 counts both names, so the month is
                                        // removed. With counts 30 and 60 only one name is counted,
                                        // so the month stays. These counts take every review with
                                        // that key, even ones outside the date range.
                                        if (tmp.Count() < int.Parse(Filter) || tmp.Count == 0) cnt++;
                                    }

                                    if (cnt == Tmp.Count) Dates.Remove(_n);
                                }
                            }
                            else
                            {
                                // With Filt 2 a period is removed when every name has more than
                                // Filter reviews or none. Items keeps its repeated keys here, so a
                                // later Remove of an already removed key finds nothing and changes
                                // nothing.
                                Dates = Items.Distinct().ToList();
                                foreach (var _n in Items)
                                {
                                    int cnt = 0;
                                    foreach (var _T in Tmp)
                                    {
                                        var tmp = (from p in _TargetS
                                                   where _n == p.reviewDateMonth && _T == p.OptionName
                                                   select p.OptionName).ToList();

                                        // With Filter "50", counts of 80 and 0 remove the month.
                                        // Counts of 80 and 20 keep it.
                                        if (tmp.Count() > int.Parse(Filter) || tmp.Count == 0) cnt++;
                                    }

                                    if (cnt == Tmp.Count) Dates.Remove(_n);
                                }
                            }
                        }

                        // Same rules as the month grouping, keyed on the full reviewDate.
                        if (SelDate == "일")
                        {
                            Items = (from p in _TargetS
                                     where Tmp.Any(x => x == p.OptionName) && DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0
                                     orderby p.reviewDate descending
                                     select p.reviewDate).ToList();

                            if (Filt == 1)
                            {
                                Dates = Items.Distinct().ToList();
                                Items = Items.Distinct().ToList();

                                foreach (var _n in Items)
                                {
                                    int cnt = 0;
                                    foreach (var _T in Tmp)
                                    {
                                        var tmp = (from p in _TargetS
                                                   where _n == p.reviewDate && _T == p.OptionName
                                                   select p.OptionName).ToList();

                                        if (tmp.Count() < int.Parse(Filter) || tmp.Count == 0) cnt++;
                                    }

                                    if (cnt == Tmp.Count) Dates.Remove(_n);
                                }
                            }
                            else
                            {
                                Dates = Items.Distinct().ToList();

                                foreach (var _n in Items)
                                {
                                    int cnt = 0;
                                    foreach (var _T in Tmp)
                                    {
                                        var tmp = (from p in _TargetS
                                                   where _n == p.reviewDate && _T == p.OptionName
                                                   select p.OptionName).ToList();

                                        if (tmp.Count() > int.Parse(Filter) || tmp.Count == 0) cnt++;
                                    }

                                    if (cnt == Tmp.Count) Dates.Remove(_n);
                                }
                            }
                        }

                        // Same rules again, keyed on reviewDateYear.
                        if (SelDate == "년")
                        {
                            Items = (from p in _TargetS
                                     where Tmp.Any(x => x == p.OptionName) && DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0
                                     orderby p.reviewDateYear descending
                                     select p.reviewDateYear).ToList();

                            if (Filt == 1)
                            {
                                Dates = Items.Distinct().ToList();
                                Items = Items.Distinct().ToList();

                                foreach (var _n in Items)
                                {
                                    int cnt = 0;
                                    foreach (var _T in Tmp)
                                    {
                                        var tmp = (from p in _TargetS
                                                   where _n == p.reviewDateYear && _T == p.OptionName
                                                   select p.OptionName).ToList();

                                        if (tmp.Count() < int.Parse(Filter) || tmp.Count == 0) cnt++;
                                    }

                                    if (cnt == Tmp.Count) Dates.Remove(_n);
                                }
                            }
                            else
                            {
                                Dates = Items.Distinct().ToList();

                                foreach (var _n in Items)
                                {
                                    int cnt = 0;
                                    foreach (var _T in Tmp)
                                    {
                                        var tmp = (from p in _TargetS
                                                   where _n == p.reviewDateYear && _T == p.OptionName
                                                   select p.OptionName).ToList();

                                        if (tmp.Count() > int.Parse(Filter) || tmp.Count == 0) cnt++;
                                    }

                                    if (cnt == Tmp.Count) Dates.Remove(_n);
                                }
                            }
                        }
                    }

                    // In product mode the period keys come from the whole StoreList, limited to
                    // reviews of the graphed product names within the range. The counts that
                    // decide removal come from Check_Option.
                    if (n == 2)
                    {
                        if (SelDate == "월")
                        {
                            Items = (from p in Module_Main.StoreList
                                     where Tmp.Any(x => x == p.ProductName) && DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0
                                     orderby p.reviewDateMonth descending
                                     select p.reviewDateMonth).ToList();

                            // In both directions this grouping removes duplicate keys from Items
                            // before the check, so each period is tested once.
                            if (Filt == 1)
                            {
                                Dates = Items.Distinct().ToList();
                                Items = Items.Distinct().ToList();

                                foreach (var _n in Items)
                                {
                                    int cnt = 0;
                                    foreach (var _T in Tmp)
                                    {
                                        var tmp = (from p in Check_Option
                                                   where _n == p.reviewDateMonth && _T == p.ProductName
                                                   select p.ProductName).ToList();

                                        if (tmp.Count() < int.Parse(Filter) || tmp.Count == 0) cnt++;
                                    }

                                    if (cnt == Tmp.Count) Dates.Remove(_n);
                                }
                            }
                            else
                            {
                                Dates = Items.Distinct().ToList();
                                Items = Items.Distinct().ToList();

                                foreach (var _n in Items)
                                {
                                    int cnt = 0;
                                    foreach (var _T in Tmp)
                                    {
                                        var tmp = (from p in Check_Option
                                                   where _n == p.reviewDateMonth && _T == p.ProductName
                                                   select p.ProductName).ToList();

                                        if (tmp.Count() > int.Parse(Filter) || tmp.Count == 0) cnt++;
                                    }

                                    if (cnt == Tmp.Count) Dates.Remove(_n);
                                }
                            }
                        }

                        if (SelDate == "일")
                        {
                            Items = (from p in Module_Main.StoreList
                                     where Tmp.Any(x => x == p.ProductName) && DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0
                                     orderby p.reviewDate descending
                                     select p.reviewDate).ToList();

                            if (Filt == 1)
                            {
                                Dates = Items.Distinct().ToList();
                                Items = Items.Distinct().ToList();

                                foreach (var _n in Items)
                                {
                                    int cnt = 0;
                                    foreach (var _T in Tmp)
                                    {
                                        var tmp = (from p in Check_Option
                                                   where _n == p.reviewDate && _T == p.ProductName
                                                   select p.ProductName).ToList();

                                        if (tmp.Count() < int.Parse(Filter) || tmp.Count == 0) cnt++;
                                    }

                                    if (cnt == Tmp.Count) Dates.Remove(_n);
                                }
                            }
                            else
                            {
                                Dates = Items.Distinct().ToList();
                                Items = Items.Distinct().ToList();

                                foreach (var _n in Items)
                                {
                                    int cnt = 0;
                                    foreach (var _T in Tmp)
                                    {
                                        var tmp = (from p in Check_Option
                                                   where _n == p.reviewDate && _T == p.ProductName
                                                   select p.ProductName).ToList();

                                        if (tmp.Count() > int.Parse(Filter) || tmp.Count == 0) cnt++;
                                    }

                                    if (cnt == Tmp.Count) Dates.Remove(_n);
                                }
                            }
                        }

                        if (SelDate == "년")
                        {
                            Items = (from p in Module_Main.StoreList
                                     where Tmp.Any(x => x == p.ProductName) && DateTime.Compare(DateTime.Parse(S_D), DateTime.Parse(p.reviewDate)) <= 0 && DateTime.Compare(DateTime.Parse(E_D), DateTime.Parse(p.reviewDate)) >= 0
                                     orderby p.reviewDateYear descending
                                     select p.reviewDateYear).ToList();

                            if (Filt == 1)
                            {
                                Dates = Items.Distinct().ToList();
                                Items = Items.Distinct().ToList();

                                foreach (var _n in Items)
                                {
                                    int cnt = 0;
                                    foreach (var _T in Tmp)
                                    {
                                        var tmp = (from p in Check_Option
                                                   where _n == p.reviewDateYear && _T == p.ProductName
                                                   select p.ProductName).ToList();

                                        if (tmp.Count() < int.Parse(Filter) || tmp.Count == 0) cnt++;
                                    }

                                    if (cnt == Tmp.Count) Dates.Remove(_n);
                                }
                            }
                            else
                            {
                                Dates = Items.Distinct().ToList();
                                Items = Items.Distinct().ToList();

                                foreach (var _n in Items)
                                {
                                    int cnt = 0;
                                    foreach (var _T in Tmp)
                                    {
                                        var tmp = (from p in Check_Option
                                                   where _n == p.reviewDateYear && _T == p.ProductName
                                                   select p.ProductName).ToList();

                                        if (tmp.Count() > int.Parse(Filter) || tmp.Count == 0) cnt++;
                                    }

                                    if (cnt == Tmp.Count) Dates.Remove(_n);
                                }
                            }
                        }
                    }

                    // The bar labels become the surviving periods, newest first.
                    Labels = Dates.ToArray();

                    var prev = string.Empty;
                    // Maps each name to its filtered total, which becomes that name's pie slice.
                    Dictionary<string, int> dictionary = new Dictionary<string, int>();
                    foreach (var item in Tmp)
                    {
                        if (item == prev)
                        {
                            continue;
                        }
                        prev = item;
                        var mon = 0;
                        ChartValues<double> values = new ChartValues<double>();

                        // Each series gets one value per surviving period. The local _N is a
                        // period key here and hides the field of the same name.
                        foreach (var _N in Dates)
                        {
                            int n1 = 0;
                            if (SelDate == "년")
                            {
                                if (n != 2)
                                    n1 = (from p in _TargetS
                                          where p.reviewDateYear == _N && p.OptionName == item
                                          select p.OptionName).Count();

                                if (n == 2)
                                    n1 = (from p in Check_Option
                                          where p.reviewDateYear == _N && p.ProductName == item
                                          select p.ProductName).Count();
                            }
                            if (SelDate == "월")
                            {
                                if (n != 2)
                                    n1 = (from p in _TargetS
                                          where p.reviewDateMonth == _N && p.OptionName == item
                                          select p.OptionName).Count();

                                if (n == 2)
                                    n1 = (from p in Check_Option
                                          where p.reviewDateMonth == _N && p.ProductName == item
                                          select p.ProductName).Count();
                            }
                            if (SelDate == "일")
                            {
                                if (n != 2)
                                    n1 = (from p in _TargetS
                                          where p.reviewDate == _N && p.OptionName == item
                                          select p.OptionName).Count();

                                if (n == 2)
                                    n1 = (from p in Check_Option
                                          where p.reviewDate == _N && p.ProductName == item
                                          select p.ProductName).Count();
                            }


                            // A count that fails the threshold is drawn as 0 and left out of the
                            // name's total. For example, with Filter "50" and Filt 1, counts 30
                            // and 60 become values 0 and 60 with a total of 60.
                            if (Filt == 1)
                            {
                                if (n1 < int.Parse(Filter))
                                {
                                    values.Add(0);
                                    continue;
                                }

                            }
                            if (Filt == 2)
                            {
                                if (n1 > int.Parse(Filter))
                                {
                                    values.Add(0);
                                    continue;
                                }
                            }

                            values.Add(n1);
                            mon += n1;

                        }

                        // Dictionary.Add throws when a name is already present, and the catch
                        // below reports that in a message box. The skip of a name equal to the
                        // previous one prevents this only when repeated names are next to each
                        // other.
                        dictionary.Add(item, mon);

                        if (n != 2)
                            S.Add(new RowSeries
                            {
                                Title = item,
                                Values = values,
                                LabelPoint = chartPoint => chartPoint.X != 0 ? string.Format("{0}({1})", item, chartPoint.X) : "",
                                DataLabels = true,
                                FontSize = 10,
                                Fill = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(Store.ColorList[C_Index]))),
                                Foreground = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString("#FFFFFF"))),
                                FontFamily = new System.Windows.Media.FontFamily("NotoSans"),
                                FontWeight = System.Windows.FontWeights.Regular,

                                RowPadding = 6

                            });
                        else
                            S.Add(new RowSeries
                            {
                                Title = item,
                                Values = values,
                                LabelPoint = chartPoint => chartPoint.X != 0 ? string.Format("{0}({1})", item, chartPoint.X) : "",
                                DataLabels = true,
                                Fill = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(Store.ColorList[C_Index]))),
                                FontSize = 10,
                                Foreground = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString("#FFFFFF"))),
                                FontFamily = new System.Windows.Media.FontFamily("NotoSans"),
                                FontWeight = System.Windows.FontWeights.Regular,
                                RowPadding = 6
                            });

                        C_Index++;
                    }


                    // When no period survives, a message is shown and the pie is emptied. The bar
                    // chart stays as cleared at the start.
                    if (Labels.Count() == 0)
                    {
                        Module_Main.ShowMessageBox("", "해당 필터에 데이터가 없습니다.");
                        SeriesCollection1 = new SeriesCollection();
                        return;
                    }

                    SeriesCollection = S;

                    // Filter 1 lets ChangeView skip the busy check and rebuild the grids. The
                    // grids still come from the unfiltered period lists and DataList of the last
                    // main graph.
                    if (SelDate == "년")
                        ChangeView("Year", false, 1);
                    if (SelDate == "월")
                        ChangeView("Mon", false, 1);
                    if (SelDate == "일")
                        ChangeView("Day", false, 1);

                    Formatter = value => value + "";
                    // The pie is built while still inside this UI-thread call, from the filtered
                    // totals.
                    Filter_MakePieGraph(dictionary);
                });
            }
            catch (Exception ex)
            {
                // An exception from the UI-thread work is raised again in this thread by
                // Dispatcher.Invoke and shown here as its full text.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Turns name totals into pie slices and skips any total of 0. A failure leaves the pie
        /// empty.
        /// </summary>
        private void Filter_MakePieGraph(Dictionary<string, int> _C = null)
        {

            SeriesCollection1 = new SeriesCollection();
            try
            {
                var C_Index = 0;
                SeriesCollection S = new SeriesCollection();

                foreach (var _N in _C)
                {
                    // C_Index advances only when a slice is added. For example, with totals A 0, B
                    // 5 and C 2, B takes the first colour and C the second.
                    if (_N.Value == 0)
                    {
                        continue;
                    }

                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        S.Add(new PieSeries
                        {
                            Title = _N.Key,
                            Values = new ChartValues<ObservableValue> { new ObservableValue(_N.Value) },
                            LabelPoint = chartPoint => string.Format("{0}({1})", _N.Key, chartPoint.Y),
                            Fill = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(Store.ColorList[C_Index++]))),
                            DataLabels = true,
                            FontWeight = System.Windows.FontWeights.Regular,
                            StrokeThickness = 0,
                            Stroke = null
                        });

                    });
                }
                Module_Main._MainWindow.Dispatcher.Invoke(() =>
                {
                    SeriesCollection1 = S;
                });
            }
            catch (Exception)
            {
            }
        }

        #endregion

        /// <summary>
        /// Writes the current period view of DataList to a CSV file on the desktop. The file has a
        /// header, one line per item and the total row last. The thread only hands the work to the
        /// UI thread, where all writing happens.
        /// </summary>
        public void SaveExcel()
        {
            if (Module_Main.IsWorking(1)) return;

            // The whole export runs inside Dispatcher.Invoke, so the UI waits while the file is
            // written.
            Module_Main.thr_Excel = new System.Threading.Thread(() =>
            {
                Module_Main._MainWindow.Dispatcher.Invoke(() =>
                {
                    if (DataList.Count == 0)
                    {
                        Module_Main.ShowMessageBox("", "저장할 데이터가 없습니다.");
                        return;
                    }

                    IEnumerable<string> CDates = null;
                    string CDate = string.Empty;

                    // If more than one view flag were true, the later assignment would win (year
                    // over month over day). ChangeView keeps only one flag set.
                    if (IsDay) { CDates = Days; CDate = "_일간_"; }
                    if (IsMonth) { CDates = Months; CDate = "_월간_"; }
                    if (IsYear) { CDates = Years; CDate = "_연간_"; }

                    // Characters not allowed in file names are replaced by splitting on them and
                    // joining with "_". For example, a product name "a/b" becomes "a_b". The time
                    // stamp keeps names apart between exports.
                    string csvfileName = " [ N사스토어리뷰추출기" + CDate + string.Join("_", VProductName.Split(Path.GetInvalidFileNameChars())) + "_" + DateTime.Now.ToString("yyyyMMddhhmmss") + " ] 갯수현황.csv";
                    string tmp = "";

                    // FileMode.Create replaces a file that already has the same name.
                    FileStream fileStream = new FileStream(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), csvfileName), FileMode.Create, FileAccess.Write);
                    StreamWriter sw = new StreamWriter(fileStream, System.Text.Encoding.UTF8);

                    tmp = "";
                    tmp += "대상링크 : " + URL;
                    sw.WriteLine(tmp);

                    tmp = "";
                    tmp += "상품명 : " + VProductName;
                    sw.WriteLine(tmp);

                    tmp = "";
                    // The header lists the periods in the same order as each row's values,
                    // followed by "총합" for the row sum.
                    tmp += "번호,이름,";
                    foreach (string item1 in CDates)
                    {
                        tmp += item1 + ",";
                    }
                    tmp += "총합";
                    sw.WriteLine(tmp);

                    try
                    {
                        int index1 = 1;
                        // DataList ends with the total row, so that row is written last. It is
                        // numbered like any other row.
                        for (int i = 0; i < DataList.Count; i++)
                        {
                            List<string> D = null;
                            if (IsDay) D = DataList[i].Day;
                            if (IsMonth) D = DataList[i].Mon;
                            if (IsYear) D = DataList[i].Year;

                            tmp = "";
                            // Commas in a name become '_' so the name cannot add extra CSV
                            // columns.
                            tmp += "" + index1++.ToString().Replace(',', '_') + "," + DataList[i].Name.Replace(',', '_') + ",";
                            foreach (string item in D)
                            {
                                try
                                {
                                    tmp += item.Replace(',', '_') + ",";
                                }
                                catch
                                {
                                }
                            }


                            // Each data line ends with a trailing comma left by the value loop.
                            sw.WriteLine(tmp);
                        }

                    }
                    catch
                    {
                        Module_Main.ShowMessageBox("", "데이타 저장 실패 다시 시도");
                        return;
                    }
                    finally
                    {
                        sw.Close();
                        fileStream.Close();
                    }

                    sw.Close();
                    fileStream.Close();
                    Module_Main.ShowMessageBox("", "바탕화면에 저장되었습니다.");
                });
            });

            Module_Main.thr_Excel.IsBackground = true;
            Module_Main.thr_Excel.ApartmentState = System.Threading.ApartmentState.STA;
            Module_Main.thr_Excel.Start();
        }

        /// <summary>
        /// Writes the selection list to a CSV file on the desktop. In option mode each row holds an
        /// option, its review count and its share of all listed reviews. In product mode each row
        /// holds an address and its count.
        /// </summary>
        public void SaveExcel1()
        {
            if (Module_Main.IsWorking(1)) return;

            Module_Main.thr_Excel = new System.Threading.Thread(() =>
            {
                Module_Main._MainWindow.Dispatcher.Invoke(() =>
                {
                    if (TempList.Count == 0)
                    {
                        Module_Main.ShowMessageBox("", "저장할 데이터가 없습니다.");
                        return;
                    }

                    string tmp1 = string.Empty;
                    if (IsOption) tmp1 = "옵션별현황"; else tmp1 = "상품별현황";

                    string csvfileName = string.Empty;
                    // Only option-mode file names include the product name. Product-mode names
                    // carry only the time stamp.
                    if (IsOption)
                        csvfileName = "[ N사스토어리뷰추출기_" + string.Join("_", VProductName.Split(Path.GetInvalidFileNameChars())) + "_" + DateTime.Now.ToString("yyyyMMddhhmmss") + " ] " + tmp1 + ".csv";
                    else
                        csvfileName = "[ N사스토어리뷰추출기_" + DateTime.Now.ToString("yyyyMMddhhmmss") + " ] " + tmp1 + ".csv";


                    string tmp = "";
                    FileStream fileStream = new FileStream(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), csvfileName), FileMode.Create, FileAccess.Write);
                    StreamWriter sw = new StreamWriter(fileStream, System.Text.Encoding.UTF8);

                    try
                    {
                        if (IsOption)
                        {
                            tmp = "";
                            tmp = tmp + "대상링크 : " + URL;

                            sw.WriteLine(tmp);

                            tmp = "";
                            tmp = tmp + "상품명 : " + VProductName;
                            sw.WriteLine(tmp);

                            tmp = "";
                            tmp += "번호,옵션,총합,백분율";
                            sw.WriteLine(tmp);

                            // The total of all listed counts is the base for the percentages. If
                            // every count is 0, the division gives NaN, which is written as the
                            // percentage text.
                            double cnt = 0;
                            foreach (Temp item in TempList)
                            {
                                cnt += int.Parse(item.Count);
                            }

                            int index1 = 1;
                            foreach (var item in TempList)
                            {
                                tmp = "";
                                tmp += index1++.ToString().Replace("\r", "").Replace("\n", "").Trim() + ",";
                                tmp += item.Name.Replace("\r", "").Replace("\n", "").Trim() + ",";
                                // The count is written with current-culture grouping inside
                                // quotes, so a grouping comma stays within one field. For example,
                                // 12345 becomes "12,345" in a culture that groups with commas.
                                tmp += "\"" + string.Format("{0:#,0}", int.Parse(item.Count.ToString().Replace(",", ".").Replace("\r", "").Replace("\n", "").Trim())) + "\",";
                                // The share is rounded to one decimal and then to a whole number.
                                // Math.Round's default rounds halves to the even neighbour, so 3
                                // of 8 gives 37.5 and then 38, and 1 of 8 gives 12.5 and then 12.
                                tmp += Math.Round(Math.Round(int.Parse(item.Count) / cnt * 100, 1), 0).ToString() + "%";
                                // Rows end with a bare "\n" written through Write, while the
                                // header lines use WriteLine.
                                tmp += "\n";

                                sw.Write(tmp);
                            }
                        }
                        else
                        {
                            tmp = "";
                            // Product mode writes each address with its count. No percentage is
                            // written, although the total is computed.
                            tmp += "번호,URL,총합";
                            sw.WriteLine(tmp);

                            double cnt = 0;
                            foreach (Temp item in TempList)
                            {
                                cnt += int.Parse(item.Count);
                            }

                            int index1 = 1;
                            foreach (var item in TempList)
                            {
                                tmp = "";
                                tmp += index1++.ToString().Replace("\r", "").Replace("\n", "").Trim() + ",";
                                tmp += item.Name.Replace("\r", "").Replace("\n", "").Trim() + ",";
                                tmp += "\"" + string.Format("{0:#,0}", int.Parse(item.Count.ToString().Replace(",", ".").Replace("\r", "").Replace("\n", "").Trim())) + "\",";
                                tmp += "\n";

                                sw.Write(tmp);
                            }
                        }

                    }
                    catch
                    {
                        Module_Main.ShowMessageBox("", "데이타 저장 실패 다시 시도");
                        return;
                    }
                    finally
                    {
                        sw.Close();
                        fileStream.Close();
                    }

                    sw.Close();
                    fileStream.Close();
                    Module_Main.ShowMessageBox("", "바탕화면에 저장되었습니다.");
                });
            });
            // Same STA background setup as SaveExcel.
            Module_Main.thr_Excel.IsBackground = true;
            Module_Main.thr_Excel.ApartmentState = System.Threading.ApartmentState.STA;
            Module_Main.thr_Excel.Start();
            Module_Main.thr_Excel.IsBackground = true;
        }
    }
}
