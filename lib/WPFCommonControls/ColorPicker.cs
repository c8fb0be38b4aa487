/*
 * Edits a Color through a swatch toggle button and a popup of four 0 to 255 sliders. The popup's
 * IsOpen is bound two-way to the swatch's IsChecked, so checking the swatch opens it, and a click
 * elsewhere (StaysOpen is false) closes it and unchecks the swatch. The Color property and the
 * sliders feed each other: a property change repaints the swatch and moves the sliders with
 * _updatingSliders set, and a user's slider move builds a new Color from all four sliders.
 */
namespace WPFCommonControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Media;

    /// <summary>
    /// A colour swatch that opens a popup with red, green, blue and opacity sliders. Opening the
    /// popup raises ColorPickerStarted and closing it raises ColorPickerEnded, so that the edits in
    /// between can be taken as one.
    /// </summary>
    public class ColorPicker : ContentControl
    {
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register(nameof(Color), typeof(Color), typeof(ColorPicker),
                new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnColorChanged));

        private readonly Popup _popup;
        private readonly SolidColorBrush _swatchBrush = new SolidColorBrush(Colors.Black);
        /// <summary>
        /// Index 0 is red, 1 green, 2 blue and 3 alpha; ShowColor and ChannelSlider_ValueChanged
        /// both rely on this order.
        /// </summary>
        private readonly Slider[] _channelSliders = new Slider[4];
        /// <summary>
        /// True while ShowColor sets the sliders, so their ValueChanged events do not write a
        /// half-updated colour back. Setting the red slider alone would otherwise build a Color
        /// from the new red and the old green, blue and alpha.
        /// </summary>
        private bool _updatingSliders;

        public ColorPicker()
        {
            var swatch = new ToggleButton
            {
                MinWidth = 24,
                MinHeight = 18,
                Content = new Border { Background = _swatchBrush, MinWidth = 16, MinHeight = 12 }
            };

            var sliders = new StackPanel { Margin = new Thickness(8), MinWidth = 160 };
            for (var channel = 0; channel < _channelSliders.Length; channel++)
            {
                // Snapping to ticks of 1 keeps dragged values at whole numbers from 0 to 255, the
                // range of a byte channel.
                var slider = new Slider { Minimum = 0, Maximum = 255, SmallChange = 1, LargeChange = 16, IsSnapToTickEnabled = true, TickFrequency = 1 };
                slider.ValueChanged += ChannelSlider_ValueChanged;
                _channelSliders[channel] = slider;
                sliders.Children.Add(slider);
            }

            _popup = new Popup
            {
                PlacementTarget = swatch,
                Placement = PlacementMode.Bottom,
                StaysOpen = false,
                Child = new Border { Background = SystemColors.ControlBrush, BorderBrush = SystemColors.ActiveBorderBrush, BorderThickness = new Thickness(1), Child = sliders }
            };
            _popup.SetBinding(Popup.IsOpenProperty, new Binding(nameof(ToggleButton.IsChecked)) { Source = swatch, Mode = BindingMode.TwoWay });
            // While the popup is open the swatch ignores the mouse, so a click on it only closes
            // the popup and does not open it again.
            _popup.Opened += (sender, e) =>
            {
                swatch.IsHitTestVisible = false;
                ColorPickerStarted?.Invoke(this, EventArgs.Empty);
            };
            _popup.Closed += (sender, e) =>
            {
                swatch.IsHitTestVisible = true;
                ColorPickerEnded?.Invoke(this, EventArgs.Empty);
            };

            var root = new Grid();
            root.Children.Add(swatch);
            root.Children.Add(_popup);
            Content = root;
            // The default black never raises OnColorChanged, so the swatch and sliders are set
            // from it here; later changes go through OnColorChanged.
            ShowColor(Color);
        }

        public event EventHandler ColorPickerStarted;

        public event EventHandler ColorPickerEnded;

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        /// <summary>
        /// Runs on every change of Color, whether from a binding or from the sliders; in the slider
        /// case, ShowColor sets the sliders to the values they already hold.
        /// </summary>
        private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((ColorPicker)d).ShowColor((Color)e.NewValue);

        private void ShowColor(Color color)
        {
            _swatchBrush.Color = color;
            _updatingSliders = true;
            _channelSliders[0].Value = color.R;
            _channelSliders[1].Value = color.G;
            _channelSliders[2].Value = color.B;
            _channelSliders[3].Value = color.A;
            _updatingSliders = false;
        }

        private void ChannelSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_updatingSliders)
            {
                return;
            }

            // FromArgb takes alpha first, hence slider 3 leads. Setting Color goes through
            // OnColorChanged, which re-sets the sliders under the guard, and BindsTwoWayByDefault
            // carries the new colour to a bound source.
            Color = Color.FromArgb((byte)_channelSliders[3].Value, (byte)_channelSliders[0].Value, (byte)_channelSliders[1].Value, (byte)_channelSliders[2].Value);
        }
    }
}
