namespace WPFCommonFiles
{
    using System;

    /// <summary>
    /// One answer of a quiz question.
    /// </summary>
    public class QuizAnswerArgs : EventArgs
    {
        public string AnswerText { get; set; }

        public bool IsCorrect { get; set; }
    }
}
