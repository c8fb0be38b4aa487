/*
 * Declares transition settings: two nullable flags, a bypass flag, a checkbox-visibility flag and
 * a bypass command.
 */
using System.Windows.Input;

namespace WPFPropertiesPanel.ViewModel.Transitions
{
    public interface ITransitionsViewModel
    {
        bool ShowUseTrimmedContentCheckBox { get; set; }
        /// <summary>
        /// Nullable, so null is a third state.
        /// </summary>
        bool? UseTrimmedContent { get; set; }
        bool? IsReversed { get; set; }
        ICommand SetBypassAttributeValuesCommand { get; }
        bool IsBypassed { get; set; }
    }
}
