namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using WPFCommonFiles.DataTypes;
    using WPFElementsRes.Properties;

    /// <summary>
    /// A converter for converting quiz question types to descriptive names
    /// </summary>
    public class QuizQuestionTypeConverter : IValueConverter
    {
        /// <summary>
        /// Converts a quiz question type to descriptive name
        /// </summary>
        /// <param name="value">Value being converted</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Any parameter</param>
        /// <param name="culture">Culture info (likely unused)</param>
        /// <returns>Descriptive name</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as-cast to QuestionType? yields null both for null and for any value that is not
            // a boxed QuestionType, so such inputs return null instead of throwing.
            QuestionType? _type = value as QuestionType?;
            if (_type == null)
            {
                return null;
            }

            switch (_type)
            {
                case QuestionType.FillInTheBlank:
                    return Resources.IDS_Quiz_Type_FillInTheBlank;

                case QuestionType.ShortAnswer:
                    return Resources.IDS_Quiz_Type_ShortAnswer;

                case QuestionType.TrueFalse:
                    return Resources.IDS_Quiz_Type_TrueFalse;

                case QuestionType.MultipleChoice:
                    return Resources.IDS_Quiz_Type_MultipleChoice;

                // Any value not listed above, including ones added to QuestionType later, displays
                // as multiple choice rather than returning null.
                default:
                    return Resources.IDS_Quiz_Type_MultipleChoice;
            }
        }

        /// <summary>
        /// Converting a descriptive name back to a quiz question type is not supported
        /// </summary>
        /// <param name="value">Value being converted</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Any parameter</param>
        /// <param name="culture">Culture info (likely unused)</param>
        /// <returns>Never returns</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter is one-way only. A TwoWay binding that pushes edits back through it
            // will get this exception.
            throw new NotSupportedException();
        }
    }
}
