/*
 * Lets a text box accept only a number within a range. The behaviour holds Min and Max as
 * dependency properties, and the base behaviour attaches the rule made here to the Text binding.
 * Each validation reads the current bounds back from the behaviour.
 */
namespace WPFCommonControls.AttachedBehaviors
{
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using WPFElementsRes.Properties;

    /// <summary>
    /// Accepts only a number from Min to Max in the text box.
    /// </summary>
    public class MinMaxNumberValidationRuleTextBoxBehavior : BaseValidationRuleTextBoxBehavior
    {
        /// <summary>
        /// Defaults to double.MinValue, so with no Min set, any number down to the lowest double
        /// passes.
        /// </summary>
        public static readonly DependencyProperty MinProperty =
            DependencyProperty.Register(nameof(Min), typeof(double), typeof(MinMaxNumberValidationRuleTextBoxBehavior), new PropertyMetadata(double.MinValue));

        /// <summary>
        /// Defaults to double.MaxValue, so with neither bound set, any text that parses as a double
        /// is accepted.
        /// </summary>
        public static readonly DependencyProperty MaxProperty =
            DependencyProperty.Register(nameof(Max), typeof(double), typeof(MinMaxNumberValidationRuleTextBoxBehavior), new PropertyMetadata(double.MaxValue));

        public double Min
        {
            get => (double)GetValue(MinProperty);
            set => SetValue(MinProperty, value);
        }

        public double Max
        {
            get => (double)GetValue(MaxProperty);
            set => SetValue(MaxProperty, value);
        }

        protected override ValidationRule CreateValidationRule() => new MinMaxNumberValidationRule(this);

        /// <summary>
        /// Reads the bounds from the behaviour on each check, so bound bounds that change apply.
        /// </summary>
        private class MinMaxNumberValidationRule : ValidationRule
        {
            private readonly MinMaxNumberValidationRuleTextBoxBehavior _behavior;

            public MinMaxNumberValidationRule(MinMaxNumberValidationRuleTextBoxBehavior behavior)
            {
                _behavior = behavior;
            }

            public override ValidationResult Validate(object value, CultureInfo cultureInfo)
            {
                var min = _behavior.Min;
                var max = _behavior.Max;
                // Parsing uses the binding's culture, so "1,5" is 1.5 under a comma-decimal
                // culture; null text becomes a null string and fails the parse. Both ends are
                // inclusive: with Min 0 and Max 10, "10" passes and "10.5" fails. A parsed NaN
                // fails both comparisons.
                if (double.TryParse(value?.ToString(), NumberStyles.Float, cultureInfo, out var number) && number >= min && number <= max)
                {
                    return ValidationResult.ValidResult;
                }

                // The resource text is formatted in the binding's culture, with min as argument 0
                // and max as argument 1.
                return new ValidationResult(false, string.Format(cultureInfo, Resources.IDS_NumberRangeValidationRuleText, min, max));
            }
        }
    }
}
