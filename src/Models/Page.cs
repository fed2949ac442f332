namespace 스마트스토어_리뷰추출기.Models
{
    /// <summary>
    /// One pager button. The defaults fit a number button: IDX shown as text (Visible1), the image
    /// (Visible2, Path, Width1 x Height1) hidden; the arrow buttons set the opposite.
    /// </summary>
    public class Page : ObservableObject
    {
        public string IDX { get; set; }

        private string _BackColor = "Transparent";
        public string BackColor { get { return _BackColor; } set { _BackColor = value; OnPropertyChanged("BackColor"); } }

        public string Visible1 { get; set; } = "Visible";
        public string Visible2 { get; set; } = "Hidden";
        public string Width { get; set; } = "30";
        public string Width1 { get; set; } = "0";
        public string Height1 { get; set; } = "0";
        public string Path { get; set; }
        public string border { get; set; } = "1,1,0,1";
    }
}
