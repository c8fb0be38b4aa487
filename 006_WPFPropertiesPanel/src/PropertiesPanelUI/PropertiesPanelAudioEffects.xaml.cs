/*
 * Audio effects section control that loads its XAML layout and exposes a bindable EffectsList of
 * effect types as a dependency property.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using EffectType = InteropDependencies.Effects.EffectType;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    public partial class PropertiesPanelAudioEffects : UserControl
    {
        /// <summary>
        /// Registered without metadata, so the value stays null until it is set or bound, and the
        /// list is held by reference.
        /// </summary>
        public static readonly DependencyProperty EffectsListProperty =
            DependencyProperty.Register("EffectsList", typeof(List<EffectType>), typeof(PropertiesPanelAudioEffects));

        public List<EffectType> EffectsList
        {
            get { return (List<EffectType>)GetValue(EffectsListProperty); }
            set { SetValue(EffectsListProperty, value); }
        }

        public PropertiesPanelAudioEffects() : base()
        {
            this.InitializeComponent();
        }

    }
}
