/*
 * Provides a templated control that loads the style keyed to its own type and, after the template
 * is applied, binds the template's PART_SliderBlockTextBox to the view model's Value. The binding
 * is built in code so that its StringFormat can come from the view model at runtime.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using WPFPropertiesPanel.ViewModel.Behaviors;
    using NeverTranslateNS;

    [TemplatePart(Name = "PART_SliderBlockTextBox", Type = typeof(TextBox))]
    public class BehaviorControlBlock : Control
    {
        static BehaviorControlBlock()
        {
            // Without this override WPF would look up the default style for Control rather than
            // the style keyed to this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BehaviorControlBlock), new FrameworkPropertyMetadata(typeof(BehaviorControlBlock)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            TextBox textBox = GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_SliderBlockTextBox")) as TextBox;
            BehaviorControlBlockViewModel viewModel = this.DataContext as BehaviorControlBlockViewModel;

            // The text box stays unbound if the template lacks the part or the DataContext is not
            // a BehaviorControlBlockViewModel. A DataContext set after the template is applied is
            // not picked up here.
            if (textBox == null || viewModel == null)
                return;

            // We add this binding in code because attempting to set the Text property at design time via XAML 
            // blows up the XAML preview in VS.  Yuck.
            Binding binding = new Binding()
            {
                Path = new PropertyPath(NeverTranslateClass.NeverTranslate("Value")),
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                StringFormat = viewModel.TextBoxStringFormat,
            };

            // The binding has no Source, so Value resolves against the text box's inherited
            // DataContext. Because the trigger is Explicit, typed text reaches Value only when
            // UpdateSource is called on this binding.
            textBox.SetBinding(TextBox.TextProperty, binding);
        }
    }
}
