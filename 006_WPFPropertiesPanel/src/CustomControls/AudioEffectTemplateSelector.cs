/*
 * Maps an effect type to the data template that shows its audio properties. Each supported audio
 * effect has its own template property, and every other type falls back to NonAudioTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using InteropDependencies.Effects;

namespace WPFPropertiesPanel.CustomControls
{
   public class AudioEffectTemplateSelector : DataTemplateSelector
   {
      public DataTemplate AudioCompressionTemplate { get; set; }
      public DataTemplate NoiseRemovalTemplate { get; set; }
      public DataTemplate AudioEmphasizeTemplate { get; set; }
      public DataTemplate NonAudioTemplate { get; set; }

      public override DataTemplate SelectTemplate(object item, DependencyObject container)
      {
         // The item must be a boxed EffectType; null or any other object makes this cast throw.
         EffectType effectType = (EffectType)item;
         switch (effectType)
         {
            case EffectType.AudioCompression:
               return AudioCompressionTemplate;
            case EffectType.NoiseRemoval:
               return NoiseRemovalTemplate;
            case EffectType.AudioEmphasize:
               return AudioEmphasizeTemplate;
            default:
               return NonAudioTemplate;
         }
      }
   }
}
