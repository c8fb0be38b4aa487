namespace WPFCommonViewModel.Command
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// A command that runs a delegate and ignores the command parameter.
    /// </summary>
    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand(Action action, Func<bool> canExecute = null)
            : base(action == null ? null : new Action<object>(parameter => action()),
                canExecute == null ? null : new Func<object, bool>(parameter => canExecute()))
        {
        }
    }

    /// <summary>
    /// A command whose delegate takes the command parameter. CanExecuteChanged follows WPF's
    /// CommandManager, which is touched only when a view subscribes, so commands can be made and
    /// run without WPF.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _action;
        private readonly Func<T, bool> _canExecute;

        public RelayCommand(Action<T> action, Func<T, bool> canExecute = null)
        {
            _action = action ?? throw new ArgumentNullException(nameof(action));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(Cast(parameter));

        public void Execute(object parameter) => _action(Cast(parameter));

        private static T Cast(object parameter) => parameter == null ? default(T) : (T)parameter;
    }
}
