namespace WPFCommonControls.AttachedBehaviors
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Interactivity;

    /// <summary>
    /// Adds the rule that a subclass makes to the validation rules of the text box's Text binding,
    /// once the binding exists (at attach time, or else when the text box has loaded).
    /// </summary>
    public abstract class BaseValidationRuleTextBoxBehavior : Behavior<TextBox>
    {
        private ValidationRule _validationRule;

        protected abstract ValidationRule CreateValidationRule();

        protected override void OnAttached()
        {
            base.OnAttached();
            if (!TryAddValidationRule())
            {
                AssociatedObject.Loaded += AssociatedObject_Loaded;
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            BindingOperations.GetBinding(AssociatedObject, TextBox.TextProperty)?.ValidationRules.Remove(_validationRule);
            _validationRule = null;
            base.OnDetaching();
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            if (TryAddValidationRule())
            {
                AssociatedObject.Loaded -= AssociatedObject_Loaded;
            }
        }

        private bool TryAddValidationRule()
        {
            var binding = BindingOperations.GetBinding(AssociatedObject, TextBox.TextProperty);
            if (binding == null)
            {
                return false;
            }

            _validationRule = CreateValidationRule();
            binding.ValidationRules.Add(_validationRule);
            return true;
        }
    }
}
