/*
 * Holds four true/false flags, one for each tab or property section the panel can show. Each flag
 * has a private backing field, starts false, and is written through the base class's SetProperty
 * so bound views can react. Nothing in this class sets them.
 */
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.SelectionLogic
{
    public class AvailableTabsState : ViewModelBase
    {
        private bool _showAnnotationTab;
        public bool ShowAnnotationTab
        {
            get
            {
                return _showAnnotationTab;
            }
            set
            {
                // The string literal must stay identical to the property name. Renaming the
                // property alone would report the change under the old name.
                this.SetProperty(ref this._showAnnotationTab, value, "ShowAnnotationTab");
            }
        }
        private bool _showBasicCursorProperties;
        public bool ShowBasicCursorProperties
        {
            get
            {
                return _showBasicCursorProperties;
            }
            set
            {
                this.SetProperty(ref this._showBasicCursorProperties, value, "ShowBasicCursorProperties");
            }
        }
        private bool _showBehaviorsTab;
        public bool ShowBehaviorsTab
        {
            get
            {
                return _showBehaviorsTab;
            }
            set
            {
                this.SetProperty(ref this._showBehaviorsTab, value, "ShowBehaviorsTab");
            }
        }
        private bool _showTextTab;
        public bool ShowTextTab
        {
            get
            {
                return _showTextTab;
            }
            set
            {
                this.SetProperty(ref this._showTextTab, value, "ShowTextTab");
            }
        }
    }
}
