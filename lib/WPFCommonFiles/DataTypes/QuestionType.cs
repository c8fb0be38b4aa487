namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The kinds of quiz question.
    /// </summary>
    public enum QuestionType
    {
        MultipleChoice,
        FillInTheBlank,
        ShortAnswer,
        TrueFalse
    }
}
