/*
 * Code-behind that loads its XAML and exposes one bindable list of effect types for the markup or
 * a parent to set.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using InteropDependencies.Effects;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelCursorEffects : UserControl
    {
        /// <summary>
        /// Registered without metadata, so the default is null and replacing the list runs no
        /// callback; a List does not report in-place edits.
        /// </summary>
        public static readonly DependencyProperty EffectsListProperty =
            DependencyProperty.Register("EffectsList", typeof(List<EffectType>), typeof(PropertiesPanelCursorEffects));

        public List<EffectType> EffectsList
        {
            get { return (List<EffectType>)GetValue(EffectsListProperty); }
            set { SetValue(EffectsListProperty, value); }
        }


        public PropertiesPanelCursorEffects()
        {
            InitializeComponent();
        }
    }
}
