/*
 * Rejects a quiz-name text-box value that is null or only whitespace and returns the
 * quiz-name-empty message. Any other text passes, whatever its content or length.
 */
using System.Globalization;
using System.Windows.Controls;
using WPFCommonControls.AttachedBehaviors;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.AttachedBehaviors
{
	public class QuizTextBoxEmptyValidationBehavior : BaseValidationRuleTextBoxBehavior
	{
		protected override ValidationRule CreateValidationRule()
		{
			return new QuizTextBoxEmptyValidationRule();
		}

		private class QuizTextBoxEmptyValidationRule : ValidationRule
		{
			public override ValidationResult Validate(object value, CultureInfo cultureInfo)
			{
				if (value == null)
				{
					return new ValidationResult(false, Resources.IDS_Quiz_NameEmptyValidationRuleText);
				}

				var urlAsString = (string) value;

				// After trimming, "  " fails while " a " passes. Only the local copy is trimmed;
				// the bound value is left as typed.
				urlAsString = urlAsString.Trim();

				if (string.IsNullOrEmpty(urlAsString))
				{
					return new ValidationResult(false, Resources.IDS_Quiz_NameEmptyValidationRuleText);
				}

				return new ValidationResult(true, null);
			}
		}
	}
}
