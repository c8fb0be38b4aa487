/*
 * Reports when the attached color picker opens and closes. It sets an open flag on a state view
 * model and brackets the edit with start and end calls on a history freezer. The freeze category
 * is read from the picker once, when the behavior attaches. The color captured when the picker
 * opens is compared with the color when it closes, so the freezer learns whether anything changed.
 * Both handlers return at once while no state view model is bound.
 */
using System.Windows;
using System.Windows.Interactivity;
using WPFCommonControls; 
using WPFCommonFiles.ViewModel;
using WPFCommonFiles.Interfaces;
using System.Windows.Media;
using WPFCommonFiles.AttachedProperties;


namespace WPFPropertiesPanel.AttachedBehaviors
{
    public class ColorPickerStateReporter : Behavior<ColorPicker>
    {
        ColorPicker _AttachedElement;

        public static readonly DependencyProperty ColorPickerStateViewModelProperty =
            DependencyProperty.Register(nameof(ColorPickerStateViewModel), typeof(IColorPickerStateViewModel), typeof(ColorPickerStateReporter));

        public IColorPickerStateViewModel ColorPickerStateViewModel
        {
            get {  return (IColorPickerStateViewModel)GetValue(ColorPickerStateViewModelProperty); }
            set { SetValue(ColorPickerStateViewModelProperty, value); }
        }

        public static readonly DependencyProperty HistoryFreezerProperty =
            DependencyProperty.Register(nameof(HistoryFreezer), typeof(IHistoryFreezer), typeof(ColorPickerStateReporter));

        public IHistoryFreezer HistoryFreezer
        {
            get { return (IHistoryFreezer)GetValue(HistoryFreezerProperty); }
            set { SetValue(HistoryFreezerProperty, value); }
        }

        FreezeType _FreezeType;
        Color _PreviousColor;

        protected override void OnAttached()
        {
            _AttachedElement = AssociatedObject;
            _AttachedElement.ColorPickerStarted += ColorPickerStarted;
            _AttachedElement.ColorPickerEnded += ColorPickerEnded;
            // The category is read only here, so a category set on the picker after attaching is
            // not used by later start and end calls.
            _FreezeType = (FreezeType)_AttachedElement.GetValue(FreezeCategory.CategoryProperty);
        }

        void ColorPickerStarted(object sender, System.EventArgs e)
        {
            if (null == ColorPickerStateViewModel) return;
            // Snapshot kept so that ColorPickerEnded can compare the closing color with the color
            // the edit began from.
            _PreviousColor = _AttachedElement.Color;
            ColorPickerStateViewModel.IsColorPickerOpen = true;
            HistoryFreezer.StartControlEdit(_FreezeType);
        }

        void ColorPickerEnded(object sender, System.EventArgs e)
        {
            if (null == ColorPickerStateViewModel) return;
            // For example, opening on red and closing on red gives true, and that value is passed
            // to EndControlEdit as its second argument.
            bool colorDidNotChange = (_PreviousColor == _AttachedElement.Color);
            ColorPickerStateViewModel.IsColorPickerOpen = false;
            HistoryFreezer.EndControlEdit(_FreezeType, colorDidNotChange);
            // Called after the freezer call, so focus returns only once the edit has been closed
            // in the history.
            ColorPickerStateViewModel.GiveFocusBackIfInEditingMode();
        }
    }
}
