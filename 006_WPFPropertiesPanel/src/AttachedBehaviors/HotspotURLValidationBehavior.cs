/*
 * Validates text-box input by rejecting a null value or text that is empty once whitespace is
 * trimmed, using the URL message as the error content. The override hands the base behavior a new
 * instance of the private rule on each call.
 */
using System.Globalization;
using System.Windows.Controls;
using WPFCommonControls.AttachedBehaviors;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.AttachedBehaviors
{
	public class HotspotURLValidationBehavior : BaseValidationRuleTextBoxBehavior
	{
		protected override ValidationRule CreateValidationRule()
		{
			return new HotspotURLValidationRule();
		}

		private class HotspotURLValidationRule : ValidationRule
		{
			public override ValidationResult Validate(object value, CultureInfo cultureInfo)
			{
				if (value == null)
				{
					return new ValidationResult(false, Resources.IDS_URLValidationRuleText);
				}

				var urlAsString = (string) value;

				// Trimming first means input of only spaces, such as "   ", counts as empty and
				// fails.
				urlAsString = urlAsString.Trim();

				if (string.IsNullOrEmpty(urlAsString))
				{
					return new ValidationResult(false, Resources.IDS_URLValidationRuleText);
				}

				return new ValidationResult(true, null);
			}
		}
	}
}
