/*
 * Provides one command that removes every effect of the EffectType given as its parameter from the
 * properties panel. The command is created on first access and can always execute.
 */
using InteropDependencies.Effects;
using WPFCommonFiles.Interfaces;
using System;
using System.Windows.Input;
using WPFCommonViewModel.Command;

namespace WPFPropertiesPanel.Effects
{
	public class EffectModifier : IEffectModifier
	{
		private readonly IPropertiesPanel _propertiesPanel;

		private ICommand _deleteEffectCommand;

		public EffectModifier(IPropertiesPanel propertiesPanel)
		{
			// A null panel is rejected here rather than when the command first runs.
			_propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
		}

		private void DeleteEffect(EffectType type)
		{
			_propertiesPanel.RemoveEffectsOfType(type);
		}

		public ICommand DeleteEffectCommand => _deleteEffectCommand ?? (_deleteEffectCommand = new RelayCommand<EffectType>(DeleteEffect, (effectType) => true));
	}
}
