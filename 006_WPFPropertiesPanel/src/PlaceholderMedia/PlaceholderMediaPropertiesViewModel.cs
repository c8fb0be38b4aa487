/*
 * Holds the name and note shown for the selected placeholder media and pushes edits of either to
 * the placeholder media gate. MultipleSelected only stores its value and raises notification; it
 * is never forwarded.
 */
using System;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.PlaceholderMedia;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.PlaceholderMedia
{
	public class PlaceholderMediaPropertiesViewModel : ViewModelBase, IPlaceholderMediaPropertiesViewModel
	{
		private readonly IPlaceholderMedia _placeholderMediaGate;
		private bool _multipleSelected;
		private string _name;
		private string _note;

		public PlaceholderMediaPropertiesViewModel(IPlaceholderMedia placeholderMediaGate)
		{
			// A null gate is rejected here, because the Name and Note setters call it.
			_placeholderMediaGate = placeholderMediaGate ?? throw new ArgumentNullException(nameof(placeholderMediaGate));
		}

		public bool MultipleSelected
		{
			get => _multipleSelected;
			set => SetProperty(ref _multipleSelected, value);
		}

		public string Name
		{
			get => _name;
			set
			{
				// The gate is called only when SetProperty returns true, and the field is updated
				// before the call.
				if (SetProperty(ref _name, value))
				{
					_placeholderMediaGate.ChangeSelectedPlaceholderName(value);
				}
			}
		}

		public string Note
		{
			get => _note;
			set
			{
				// Same pattern as Name: store and notify first, then forward the new note to the
				// gate.
				if (SetProperty(ref _note, value))
				{
					_placeholderMediaGate.ChangeSelectedPlaceholderNote(value);
				}
			}
		}
	}
}
