using System.Collections.Generic;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel
{
   /// <summary>
   /// A class that provides PropertiesPanel components, such as property types for different Effects. These are useful
   /// for handling behaviors that are common across different effects, as well as operations that have to predict which
   /// effect the PropertiesPanel is showing.
   /// </summary>
   public static class PropertyComponentsProvider
   {
      /// <summary>
      /// The <see cref="PropertyType"/>s that match the colors of the fill colors of common callout's types.
      /// </summary>
      public static List<PropertyType> FillColorPropertyTypes => new List<PropertyType>
                                                                 {
                                                                    PropertyType.CalloutTextBGColor, 
                                                                    PropertyType.CalloutArrowFillColor, 
                                                                    PropertyType.CalloutArrowColor, 
                                                                    PropertyType.CalloutShapeFillColor
                                                                 };

      /// <summary>
      /// The <see cref="PropertyType"/>s that match the colors of the border colors of common callout's types.
      /// </summary>
      public static List<PropertyType> BorderColorPropertyTypes => new List<PropertyType>
                                                                   {
                                                                      PropertyType.CalloutTextBorderColor, 
                                                                      PropertyType.CalloutArrowBorderColor, 
                                                                      PropertyType.CalloutShapeBorderColor, 
                                                                      PropertyType.CalloutTailBorderColor
                                                                   };

      /// <summary>
      /// The <see cref="PropertyType"/>s that match the light tone colors of colorized properties.
      /// </summary>
      public static List<PropertyType> ColorTintLightToneColorProperties => new List<PropertyType>
                                                                            {
                                                                               PropertyType.ColorTintLightRedColorized, 
                                                                               PropertyType.ColorTintLightGreenColorized, 
                                                                               PropertyType.ColorTintLightBlueColorized, 
                                                                               PropertyType.ColorTintLightAlphaColorized
                                                                            };

      /// <summary>
      /// The <see cref="PropertyType"/>s that match the dark tone colors of colorized properties.
      /// </summary>
      public static List<PropertyType> ColorTintDarkToneColorProperties => new List<PropertyType>
                                                                           {
                                                                              PropertyType.ColorTintDarkRedColorized, 
                                                                              PropertyType.ColorTintDarkGreenColorized, 
                                                                              PropertyType.ColorTintDarkBlueColorized, 
                                                                              PropertyType.ColorTintDarkAlphaColorized
                                                                           };

      // The effect properties list used by ColorTint and any future effects that need it must
      // be shared so that there are not different instances of this list created across the different
      // effects.
      private static readonly List<PropertyType> _colorTintProperties = new List<PropertyType>
      {
         PropertyType.ColorTintLightRedColorized, PropertyType.ColorTintLightGreenColorized, PropertyType.ColorTintLightBlueColorized,
         PropertyType.ColorTintLightAlphaColorized, PropertyType.ColorTintDarkRedColorized, PropertyType.ColorTintDarkGreenColorized,
         PropertyType.ColorTintDarkBlueColorized, PropertyType.ColorTintDarkAlphaColorized, PropertyType.ColorMidpointLevel,
         PropertyType.ColorMidpointBias
      };

      /// <summary>
      /// The <see cref="PropertyType"/>s that match <see cref="EffectType"/>s that have a non-configurable set of
      /// PropertyTypes for the Revert operation.
      /// </summary>
      public static Dictionary<EffectType, IEnumerable<PropertyType>> EffectTypeToEffectProperties
         => new Dictionary<EffectType, IEnumerable<PropertyType>>
            {
               [EffectType.ColorTint] = _colorTintProperties
            };
   }
}
