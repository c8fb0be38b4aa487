using System;
using System.Collections.Generic;
using System.Windows.Input;
using InteropDependencies.Annotations;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;

namespace WPFPropertiesPanel
{
   /// <summary>
   /// The out-of-the-box Camtasia product has a few default property value (and easing) values. This class
   /// encapsulates the actions of reverting a property (or properties) to the out-of-the-box values.
   /// </summary>
   public class PropertyReverter : IPropertyReverter
   {
      private ICommand _revertPropertiesCommand;

      private ICommand _revertPropertyCommand;

      private ICommand _revertEaseInCommand;

      private ICommand _revertEaseOutCommand;

      private readonly IPropertiesPanel _propertiesPanel;
      private readonly IGetPropertySetterProvider _getPropertySetterProvider;
      
      public PropertyReverter(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider)
      {
         _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
         _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
      }

      /// <summary>
      /// Each command is created on first access and then cached, so bindings always get the same
      /// instance.
      /// </summary>
      public ICommand RevertPropertiesCommand => _revertPropertiesCommand ?? (_revertPropertiesCommand = new RelayCommand<IEnumerable<PropertyType>>(RevertProperties));
      public ICommand RevertPropertyCommand => _revertPropertyCommand ?? (_revertPropertyCommand = new RelayCommand<PropertyType>(RevertProperty));
      public ICommand RevertEaseInCommand => _revertEaseInCommand ?? (_revertEaseInCommand = new RelayCommand<EffectType>(RevertEaseIn));
      public ICommand RevertEaseOutCommand => _revertEaseOutCommand ?? (_revertEaseOutCommand = new RelayCommand<EffectType>(RevertEaseOut));

      /// <summary>
      /// Sets the values for all the properites of the specified effect to their default value to make the effect have
      /// its out-of-the-box settings. This operation is undoable.
      /// </summary>
      /// <param name="effectType">The <see cref="EffectType"/> to reset to out-of-the-box values.</param>
      public void RevertEffect(EffectType effectType)
      {
         IEnumerable<PropertyType> properties;
         // Only effect types listed in EffectTypeToEffectProperties can be reverted here; for any
         // other type this does nothing and reports no error. That property builds a new
         // dictionary on every access, but the ColorTint list inside it is always the one shared
         // instance.
         if (PropertyComponentsProvider.EffectTypeToEffectProperties.TryGetValue(effectType, out properties))
            _propertiesPanel.RevertEffect(effectType, properties, _getPropertySetterProvider.GetRevertPropertySetter());
      }

      /// <summary>
      /// Sets the specified callout property to it's default value. This operation is undoable.
      /// </summary>
      /// <param name="propertyType">The property of the callout to return to it's default value.</param>
      /// <param name="calloutType">The callout who's property is being changed.</param>
      public void RevertCalloutProperty(PropertyType propertyType, CalloutType calloutType)
      {
         // A fresh revert setter is requested from the provider on every call rather than stored
         // in this class.
         _propertiesPanel.RevertCalloutSectionPropertyValue(propertyType, calloutType, _getPropertySetterProvider.GetRevertPropertySetter());
      }

      /// <summary>
      /// Sets a bunch of properties to their out-of-the-box defaults. This set and revert operation is wrapped in a
      /// transaction and is undoable.
      /// </summary>
      /// <param name="properties">The <see cref="PropertyType"/>s to revert to out-of-the-box settings.</param>
      private void RevertProperties(IEnumerable<PropertyType> properties)
      {
         // The whole collection goes to the panel in one call, which is what lets it be treated as
         // a single undoable step.
         _propertiesPanel.RevertPropertyValues(properties, _getPropertySetterProvider.GetRevertPropertySetter());
      }

      /// <summary>
      /// Sets a a single propety to it's out-of-the-box default value. This set and revert operation is undoable.
      /// </summary>
      /// <param name="property">The <see cref="PropertyType"/> to revert to out-of-the-box settings.</param>
      private void RevertProperty(PropertyType property)
      {
         // Same path as RevertProperties but for one property, with the same provider-supplied
         // revert setter.
         _propertiesPanel.RevertPropertyValue(property, _getPropertySetterProvider.GetRevertPropertySetter());
      }

      /// <summary>
      /// Sets an effct's ease-in value to its default value. This operation is undoable.
      /// </summary>
      /// <param name="effectType">The <see cref="EffectType"/> to revert the ease-in value.</param>
      private void RevertEaseIn(EffectType effectType)
      {
         // Unlike the property reverts, the ease-in and ease-out reverts pass no setter; the panel
         // is given only the effect type.
         _propertiesPanel.RevertEffectEaseIn(effectType);
      }

      /// <summary>
      /// Sets an effct's ease-out value to its default value. This operation is undoable.
      /// </summary>
      /// <param name="effectType">The <see cref="EffectType"/> to revert the ease-out value.</param>
      private void RevertEaseOut(EffectType effectType)
      {
         _propertiesPanel.RevertEffectEaseOut(effectType);
      }
   }
}
