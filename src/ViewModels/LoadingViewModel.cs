/*
 * Placeholder page for the loading screen that holds no state and reports only a fixed page name.
 */
using 스마트스토어_리뷰추출기.Models;

namespace 스마트스토어_리뷰추출기.ViewModels
{
	public class LoadingViewModel : ObservableObject, IPageViewModel
	{      
        public LoadingViewModel()
        {   
        }
        #region IPageViewModel members
        public string Name
        {
            get { return "LoadingViewModel"; }
        }
        #endregion

    }
}
