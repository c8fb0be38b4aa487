/*
 * Maps an effect type to the data template that shows its cursor or click properties. Each cursor
 * effect and each left-click and right-click effect has its own template property. Any effect type
 * without a case, such as an audio or visual effect, gets NonCursorTemplate. SelectTemplate reads
 * only the item and ignores the container.
 */
using System.Windows;
using System.Windows.Controls;
using InteropDependencies.Effects;

namespace WPFPropertiesPanel.CustomControls
{
   public class CursorEffectTemplateSelector : DataTemplateSelector
   {
      public DataTemplate CursorHighlightTemplate { get; set; }
      public DataTemplate CursorSpotlightTemplate { get; set; }
      public DataTemplate CursorMagnifyTemplate { get; set; }
      public DataTemplate CursorSmoothingTemplate { get; set; }
      public DataTemplate LeftClickRingsTemplate { get; set; }
      public DataTemplate LeftClickRippleTemplate { get; set; }
      public DataTemplate LeftClickWarpTemplate { get; set; }
      public DataTemplate LeftClickScopeTemplate { get; set; }
      public DataTemplate LeftClickTargetTemplate { get; set; }
      public DataTemplate LeftClickSoundTemplate { get; set; }
      public DataTemplate RightClickRingsTemplate { get; set; }
      public DataTemplate RightClickRippleTemplate { get; set; }
      public DataTemplate RightClickWarpTemplate { get; set; }
      public DataTemplate RightClickScopeTemplate { get; set; }
      public DataTemplate RightClickTargetTemplate { get; set; }
      public DataTemplate RightClickSoundTemplate { get; set; }
      /// <summary>
      /// Returned for every effect type not listed in the switch below. A cursor effect type added
      /// to EffectType shows this template until it gets its own case and property.
      /// </summary>
      public DataTemplate NonCursorTemplate { get; set; }

      public override DataTemplate SelectTemplate(object item, DependencyObject container)
      {
         // The item must be a boxed EffectType; passing null or another object makes this unboxing
         // cast throw instead of reaching the default branch.
         EffectType effectType = (EffectType)item;
         switch(effectType)
         {
            case EffectType.CursorHighlight:
               return CursorHighlightTemplate;
            case EffectType.CursorSpotlight:
               return CursorSpotlightTemplate;
            case EffectType.CursorMagnify:
               return CursorMagnifyTemplate;
            case EffectType.CursorSmoothing:
               return CursorSmoothingTemplate;
            // Left-click and right-click variants are separate enum values with separate template
            // properties, so each pair can be given different templates.
            case EffectType.LeftClickRings:
               return LeftClickRingsTemplate;
            case EffectType.LeftClickRipple:
               return LeftClickRippleTemplate;
            case EffectType.LeftClickWarp:
               return LeftClickWarpTemplate;
            case EffectType.LeftClickScope:
               return LeftClickScopeTemplate;
            case EffectType.LeftClickTarget:
               return LeftClickTargetTemplate;
            case EffectType.LeftClickSound:
               return LeftClickSoundTemplate;
            case EffectType.RightClickRings:
               return RightClickRingsTemplate;
            case EffectType.RightClickRipple:
               return RightClickRippleTemplate;
            case EffectType.RightClickWarp:
               return RightClickWarpTemplate;
            case EffectType.RightClickScope:
               return RightClickScopeTemplate;
            case EffectType.RightClickTarget:
               return RightClickTargetTemplate;
            case EffectType.RightClickSound:
               return RightClickSoundTemplate;
            default:
               return NonCursorTemplate;
         }
      }
   }
}
