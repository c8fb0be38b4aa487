/*
 * Declares a parameterless Initialize and a text-update handler taking TextUpdateEventArgs.
 */
using WPFCommonFiles;

namespace WPFPropertiesPanel.ViewModel.Text
{
    public interface ITextViewModel
    {
        void Initialize();
        void UpdateTextProperties(TextUpdateEventArgs args);
    }
}
