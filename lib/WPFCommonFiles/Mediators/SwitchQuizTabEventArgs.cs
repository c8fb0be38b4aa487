namespace WPFCommonFiles.Mediators
{
    using System;

    /// <summary>
    /// The quiz tab that a request switches to.
    /// </summary>
    public class SwitchQuizTabEventArgs : EventArgs
    {
        public SwitchQuizTabEventArgs(QuizTabType quizTabType)
        {
            QuizTabType = quizTabType;
        }

        public QuizTabType QuizTabType { get; }
    }
}
