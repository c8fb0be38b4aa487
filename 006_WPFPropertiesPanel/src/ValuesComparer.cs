/*
 * Decides whether two doubles are equal after formatting both at a given number of decimal places.
 */
namespace WPFPropertiesPanel
{
    public static class ValuesComparer
    {
        /// <summary>
        /// N formatting rounds rather than truncates and follows the current culture, so values on
        /// either side of a rounding boundary compare unequal.
        /// </summary>
        public static bool AreValuesCloseEnough(double value1, double value2, int decimalPlaces = 0)
        {
            string value1Truncated = string.Format(NeverTranslateNS.NeverTranslateClass.NeverTranslate("{0:N") + decimalPlaces.ToString() + NeverTranslateNS.NeverTranslateClass.NeverTranslate("}"), value1);
            string value2Truncated = string.Format(NeverTranslateNS.NeverTranslateClass.NeverTranslate("{0:N") + decimalPlaces.ToString() + NeverTranslateNS.NeverTranslateClass.NeverTranslate("}"), value2);

            return value1Truncated == value2Truncated;
        }
    }
}
