/*
 * Picks the PropertySetter mode for property edits from the EditAllAnimations flag of the injected
 * view model, which is read on every call rather than cached. When the flag is off, every request
 * yields Full. When it is on, unit properties get Unit and everything else gets Settings.
 */
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.EditAllAnimations;
using PropertySetter = InteropDependencies.PropertiesPanel.PropertySetter;

namespace WPFPropertiesPanel
{
    public class GetPropertySetterProvider : IGetPropertySetterProvider
    {
        #region Fields

        private readonly IEditAllAnimationsViewModel _editAllAnimationsViewModel;

        #endregion Fields

        public GetPropertySetterProvider(IEditAllAnimationsViewModel editAllAnimationsViewModel)
        {
            // A null view model fails here at construction, so later calls can dereference it
            // without checks.
            _editAllAnimationsViewModel = editAllAnimationsViewModel ?? throw new ArgumentNullException(nameof(editAllAnimationsViewModel));
        }

        public PropertySetter GetRevertPropertySetter()
        {
            // Reverting never yields Unit, even for unit properties.
            return _editAllAnimationsViewModel.EditAllAnimations ? PropertySetter.Settings : PropertySetter.Full;
        }

        public PropertySetter GetPropertySetter(PropertyCategory propertyCategory)
        {
            if (!_editAllAnimationsViewModel.EditAllAnimations)
            {
                return PropertySetter.Full;
            }

            // Every category other than UnitProperty falls to Settings.
            switch (propertyCategory)
            {
                case PropertyCategory.UnitProperty:
                    return PropertySetter.Unit;
                default:
                    return PropertySetter.Settings;
            }
        }
    }
}
