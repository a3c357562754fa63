/*
 * Wraps a parameterless action as a WPF command whose executability is fixed at construction
 * (executable unless told otherwise). The parameter passed by the command source is ignored.
 */
using System;
using System.Windows.Input;

namespace CyraRel.SharedLib.Dtm
{
    public class CommandHandler : ICommand
    {
        Action _action;
        bool _canExecute;
        public event EventHandler CanExecuteChanged;

        public CommandHandler(Action action) : this(action, true)
        {
        }

        public CommandHandler(Action action, bool canExecute)
        {
            _action = action;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute;
        }

        public void Execute(object parameter)
        {
            _action();
        }
    }
}
