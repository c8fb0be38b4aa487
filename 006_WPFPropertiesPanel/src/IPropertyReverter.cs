/*
 * Offers revert operations as bindable commands for all properties, for one property, and for
 * ease-in and ease-out. Direct methods revert a whole effect type, or one callout property for a
 * given callout type.
 */
using System.Windows.Input;
using InteropDependencies.Annotations;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel
{
	public interface IPropertyReverter
	{
		ICommand RevertPropertiesCommand { get; }
		ICommand RevertPropertyCommand { get; }
		ICommand RevertEaseInCommand { get; }
		ICommand RevertEaseOutCommand { get; }

		void RevertEffect(EffectType effectType);
		void RevertCalloutProperty(PropertyType propertyType, CalloutType calloutType);
	}
}
