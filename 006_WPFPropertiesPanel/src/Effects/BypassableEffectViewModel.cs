/*
 * Tracks whether every effect of one EffectType is bypassed and exposes a command that asks the
 * properties panel to flip that state. The command sends the inverse of the cached IsBypassed but
 * does not change IsBypassed itself. The cached value is refreshed only when UpdateIsBypassed
 * reads it back from the panel.
 */
using InteropDependencies.Effects;
using WPFCommonFiles.Interfaces;
using System;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.Effects
{
	public class BypassableEffectViewModel : ViewModelBase, IBypassableEffectViewModel
	{
		private readonly IPropertiesPanel _propertiesPanel;
		private readonly EffectType _effectType;
		private ICommand _setBypassAttributeValuesCommand;
		private bool _isBypassed;

		public BypassableEffectViewModel(IPropertiesPanel propertiesPanel, EffectType effectType)
		{
			_propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
			_effectType = effectType;
		}

		private void SetBypassAttributeValues()
		{
			// Example: with IsBypassed false this passes true for the type; IsBypassed stays false
			// until UpdateIsBypassed runs.
			_propertiesPanel.SetEffectBypassAttributeValues(_effectType, !IsBypassed);
		}

		/// <summary>
		/// Created once on first access and always executable.
		/// </summary>
		public ICommand SetBypassAttributeValuesCommand =>
			_setBypassAttributeValuesCommand ?? (_setBypassAttributeValuesCommand = new RelayCommand(SetBypassAttributeValues, () => true));

		public bool IsBypassed
		{
			get => _isBypassed;
			set => SetProperty(ref _isBypassed, value);
		}

		public void UpdateIsBypassed()
		{
			IsBypassed = _propertiesPanel.IsAllEffectsOfTypeBypassed(_effectType);
		}
	}
}
