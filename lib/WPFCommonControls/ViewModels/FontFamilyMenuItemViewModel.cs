namespace WPFCommonControls.ViewModels
{
    using System;
    using System.Windows.Input;
    using WPFCommonViewModel.Command;
    using WPFCommonViewModel.ViewModel;

    /// <summary>
    /// One font family in a font menu: its name, and the command that picks it.
    /// </summary>
    public class FontFamilyMenuItemViewModel : ViewModelBase
    {
        private string _stringVal;

        public FontFamilyMenuItemViewModel()
        {
        }

        /// <summary>
        /// Picking the item hands it to the given action.
        /// </summary>
        public FontFamilyMenuItemViewModel(string fontFamilyName, Action<FontFamilyMenuItemViewModel> selectAction)
        {
            _stringVal = fontFamilyName;
            SelectCommand = new RelayCommand(() => selectAction?.Invoke(this));
        }

        public string StringVal
        {
            get => _stringVal;
            set => SetProperty(ref _stringVal, value);
        }

        public ICommand SelectCommand { get; }

        public override string ToString() => StringVal;
    }
}
