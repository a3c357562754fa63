/*
 * Wraps an action taking the command parameter as a WPF command. Executability comes from an
 * optional predicate on the same parameter (always executable without one); RaiseCanExecuteChanged
 * makes command sources ask again.
 */
using System;
using System.Windows.Input;

namespace CyraRel.SharedLib.Dtm
{
    public class CommandHandler<T> : ICommand
    {
        Action<T> _action;
        Func<T, bool> _canExecute;
        public event EventHandler CanExecuteChanged;

        public CommandHandler(Action<T> action) : this(action, null)
        {
        }

        public CommandHandler(Action<T> action, Func<T, bool> canExecute)
        {
            _action = action;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            _action((T)parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
