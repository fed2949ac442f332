namespace 스마트스토어_리뷰추출기.Models
{
    /// <summary>
    /// One product address of the extraction list. Visible1 shows State, Visible2 the running sign.
    /// </summary>
    public class URLS : ObservableObject
    {
        /// <summary>
        /// URL and Color raise no change notice, so a binding sees only the values they had when
        /// the item was shown.
        /// </summary>
        public string URL { get; set; }
        public string Color { get; set; }

        private bool _IsChecked = false;
        public bool IsChecked { get { return _IsChecked; } set { _IsChecked = value; OnPropertyChanged("IsChecked"); } }

        private string _State = "대기";
        public string State { get { return _State; } set { _State = value; OnPropertyChanged("State"); } }

        /// <summary>
        /// Visible1 and Visible2 hold Visibility names as text for a binding to convert, such as
        /// Visible, Hidden or Collapsed.
        /// </summary>
        private string _Visible1 = "Visible";
        public string Visible1 { get { return _Visible1; } set { _Visible1 = value; OnPropertyChanged("Visible1"); } }

        private string _Visible2 = "Hidden";
        public string Visible2 { get { return _Visible2; } set { _Visible2 = value; OnPropertyChanged("Visible2"); } }
    }
}
