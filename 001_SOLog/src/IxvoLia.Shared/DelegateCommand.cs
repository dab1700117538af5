/*
 * Wraps an action as a WPF command. Execute hands the command parameter straight to the action and
 * CanExecute always returns true, so CanExecuteChanged ignores its subscribers: the answer never
 * changes.
 */
using System;
using System.Windows.Input;

namespace IxvoLia.Shared
{
    /// <summary>
    /// A command that runs the given action.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public DelegateCommand(Action<object> execute)
        {
            _execute = execute;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
