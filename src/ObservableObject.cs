using System.ComponentModel;

namespace 스마트스토어_리뷰추출기
{
    /// <summary>
    /// Base of the view models and the observable models. The files call both OnPropertyChanged and
    /// RaisePropertyChanged; both raise PropertyChanged.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }
}
