using System;
using System.Windows.Input;

namespace 스마트스토어_리뷰추출기
{
    /// <summary>
    /// Command whose action is set through CommandAction; the tray menu builds one per read.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        public Action CommandAction { get; set; }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            CommandAction();
        }
    }
}
