/*
 * Chooses which DataTemplate renders a quick-property item by testing the item's view-model type.
 * The five template properties are set from outside, typically in XAML. Items of any other type
 * fall back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties
{
  public class QuickPropertiesTemplateSelector : DataTemplateSelector
  {
    public DataTemplate TextPropertyTemplate { get; set; }

    public DataTemplate CalloutPropertyTemplate { get; set; }

    public DataTemplate VisualPropertyTemplate { get; set; }

    public DataTemplate AudioPropertyTemplate { get; set; }

    public DataTemplate ArrowPropertyTemplate { get; set; }

    /// <summary>
    /// Checks run in order and the first match wins, so an item matching several listed types gets
    /// the earliest template; a template property left unset returns null.
    /// </summary>
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      if (item is QuickPropertiesArrowViewModel)
      {
        return ArrowPropertyTemplate;
      }

      if (item is QuickPropertiesTextViewModel)
      {
        return TextPropertyTemplate;
      }

      if (item is QuickPropertiesCalloutViewModel)
      {
        return CalloutPropertyTemplate;
      }

      if (item is QuickPropertiesVisualViewModel)
      {
        return VisualPropertyTemplate;
      }

      if (item is QuickPropertiesAudioViewModel)
      {
        return AudioPropertyTemplate;
      }

      return base.SelectTemplate(item, container);
    }
  }
}
