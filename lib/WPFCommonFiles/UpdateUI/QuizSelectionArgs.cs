namespace WPFCommonFiles
{
    using System;

    /// <summary>
    /// How many quizzes are selected and whether the selected quiz may be edited.
    /// </summary>
    public class QuizSelectionArgs : EventArgs
    {
        public bool IsSelectedQuizBlocked { get; set; }

        public int NumQuizzesSelected { get; set; }
    }
}
