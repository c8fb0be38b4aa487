/*
 * Maps an effect type to the data template for its visual-effect properties, with one template
 * property per visual effect and NonVisualTemplate for anything else. The property order differs
 * from the switch order, which does not matter because each case is matched by value.
 */
using System.Windows;
using System.Windows.Controls;
using InteropDependencies.Effects;

namespace WPFPropertiesPanel.CustomControls
{
   public class VisualEffectTemplateSelector : DataTemplateSelector
   {
      public DataTemplate DropShadowTemplate { get; set; }    
      public DataTemplate RoundedCornersTemplate { get; set; }
      public DataTemplate ColorizeTemplate { get; set; }
      public DataTemplate ColorAdjustmentTemplate { get; set; }
      public DataTemplate BorderTemplate { get; set; }    
      public DataTemplate ChromaKeyTemplate { get; set; }
      public DataTemplate HotspotTemplate { get; set; }
      /// <summary>
      /// Returned by the default branch, so any effect type outside the eleven cases below,
      /// including cursor and audio effects, gets this template.
      /// </summary>
      public DataTemplate NonVisualTemplate { get; set; }
      public DataTemplate DeviceFrameTemplate { get; set; }
      public DataTemplate GlowTemplate { get; set; }
      public DataTemplate ColorTintTemplate { get; set; }
      public DataTemplate MediaMatteTemplate { get; set; }

      /// <summary>
      /// The container argument is ignored; the choice depends only on the effect type.
      /// </summary>
      public override DataTemplate SelectTemplate(object item, DependencyObject container)
      {
         // The item must be a boxed EffectType; null or another object throws on this cast.
         EffectType effctType = (EffectType)item;
         switch (effctType)
         {
            case EffectType.DropShadow:
               return DropShadowTemplate;
            case EffectType.Colorize:
               return ColorizeTemplate;
            case EffectType.ColorAdjustment:
               return ColorAdjustmentTemplate;
            case EffectType.Border:
               return BorderTemplate;
            case EffectType.ChromaKey:
               return ChromaKeyTemplate;
            case EffectType.Hotspot:
               return HotspotTemplate;
            case EffectType.DeviceFrame:
               return DeviceFrameTemplate;
            case EffectType.Glow:
               return GlowTemplate;
            case EffectType.ColorTint:
               return ColorTintTemplate;
            case EffectType.RoundedCorners:
               return RoundedCornersTemplate;
            case EffectType.MediaMatte:
               return MediaMatteTemplate;
            default:
               return NonVisualTemplate;
         }
      }
   }
}
