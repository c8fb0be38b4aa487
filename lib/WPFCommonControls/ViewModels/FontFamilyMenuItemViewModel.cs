/*
 * Holds one font family name for a menu item. StringVal raises change notification through
 * SetProperty, and ToString returns it, so the item displays as its name.
 */
namespace WPFCommonControls.ViewModels
{
    using WPFCommonViewModel.ViewModel;

    /// <summary>
    /// One font family in a font menu: its name.
    /// </summary>
    public class FontFamilyMenuItemViewModel : ViewModelBase
    {
        private string _stringVal;

        /// <summary>
        /// Leaves StringVal null until it is set.
        /// </summary>
        public FontFamilyMenuItemViewModel()
        {
        }

        public FontFamilyMenuItemViewModel(string fontFamilyName)
        {
            _stringVal = fontFamilyName;
        }

        public string StringVal
        {
            get => _stringVal;
            set => SetProperty(ref _stringVal, value);
        }

        public override string ToString() => StringVal;
    }
}
