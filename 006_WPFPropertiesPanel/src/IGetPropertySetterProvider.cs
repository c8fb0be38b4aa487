/*
 * Supplies a property setter for a given category, plus a separate setter used for reverting.
 */
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel
{
	public interface IGetPropertySetterProvider
	{
		PropertySetter GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory propertyCategory);
		PropertySetter GetRevertPropertySetter();
	}
}
