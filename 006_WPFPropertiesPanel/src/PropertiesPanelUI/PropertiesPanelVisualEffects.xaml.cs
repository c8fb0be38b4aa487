/*
 * Code-behind for a visual-effects section whose one bindable dependency property, EffectsList,
 * holds a list of EffectType values supplied by the host.
 */
using InteropDependencies.Effects;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	/// <summary>
	/// Interaction logic for PropertiesPanelVisualEffects.xaml
	/// </summary>
	public partial class PropertiesPanelVisualEffects : UserControl
	{
		/// <summary>
		/// Defaults to null. Setting the same list instance again raises no change, so adding items
		/// in place is not seen; assign a new list to update.
		/// </summary>
		public static readonly DependencyProperty EffectsListProperty = DependencyProperty.Register(
			nameof(EffectsList),
			typeof(List<EffectType>),
			typeof(PropertiesPanelVisualEffects),
			new PropertyMetadata((object)null));


		/// <summary>
		/// The EffectList 
		/// </summary>
		public List<EffectType> EffectsList
		{
			get => (List<EffectType>)GetValue(EffectsListProperty);
			set => SetValue(EffectsListProperty, value);
		}

		public PropertiesPanelVisualEffects()
		{
			InitializeComponent();
		}
	}
}
