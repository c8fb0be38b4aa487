/*
 * Builds behavior sections from effect selection data, and updates their properties from a list of
 * behavior property arguments.
 */
using System.Collections.Generic;
using WPFCommonFiles;
using InteropDependencies.Effects;

namespace WPFPropertiesPanel.ViewModel.Behaviors
{
	public interface IBehaviorsViewModel
	{
		void PopulateBehaviorSections(EffectSelectionArgs args);
		void UpdateBehaviorProperties(List<BehaviorPropertyArgs> args);
		List<BehaviorSectionViewModel> BehaviorSections { get; }
	}
}
