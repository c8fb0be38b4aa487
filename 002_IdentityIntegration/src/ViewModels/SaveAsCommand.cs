/*
 * Saves a command parameter's text to a file the user picks. Execute opens a save dialog filtered
 * to *.txt and, when the user confirms, passes the chosen path and the parameter's ToString to the
 * injected writer. Write failures are reported through the injected show-dialog function instead
 * of being thrown. The file dialog, writer and reporter are all injected, so the command runs
 * without real dialogs or disk access when given substitutes.
 */
using WPFCommonFiles.Wrappers;
using WPFElementsRes.Properties;
using NeverTranslateNS;
using System;
using System.Windows;
using System.Windows.Input;

namespace IdentityIntegration.ViewModels
{
    public class SaveAsCommand : ICommand
    {
        private readonly ISaveFileDialogWrapper _saveFileDialogWrapper;
        private readonly WriteAllTextFunction _writeAllTextFunction;
        private readonly ShowDialogFunction _showDialogFunction;

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Raises CanExecuteChanged for derived classes. This class never calls it itself, since
        /// CanExecute always returns true.
        /// </summary>
        protected virtual void OnCanExecuteChanged(object sender, EventArgs e)
        {
            var handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public SaveAsCommand(ISaveFileDialogWrapper saveFileDialogWrapper,
            WriteAllTextFunction writeAllTextFunction,
            ShowDialogFunction showDialogFunction)
        {
            _saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException(nameof(saveFileDialogWrapper));
            _writeAllTextFunction = writeAllTextFunction ?? throw new ArgumentNullException(nameof(writeAllTextFunction));
            _showDialogFunction = showDialogFunction ?? throw new ArgumentNullException(nameof(showDialogFunction));
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }
            // A fresh dialog is created on each run, before the filter is set on it.
            _saveFileDialogWrapper.CreateFileDialog();
            _saveFileDialogWrapper.Filter = string.Format(Resources.IDS_License_Save_As_Filter, NeverTranslateClass.NeverTranslate("*.txt"));
            if (_saveFileDialogWrapper.ShowDialog())
            {
                // The try covers only the write, so any exception from it becomes an error message
                // naming the product. A cancelled dialog writes nothing and shows nothing.
                try
                {
                    _writeAllTextFunction(_saveFileDialogWrapper.FileName, parameter.ToString());
                }
                catch
                {
                    var message = string.Format(Resources.IDS_License_Save_As_Error, EditionConstantsCS.EditionConstants.ProductBaseName);
                    _showDialogFunction(message, MessageBoxImage.Error);
                }
            }
        }
    }
}
