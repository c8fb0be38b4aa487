namespace WPFCommonFiles
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The selected quiz: its name, options and questions.
    /// </summary>
    public class QuizEventArgs : EventArgs
    {
        public bool Graded { get; set; }

        public long ID { get; set; }

        public List<QuizQuestionArgs> Questions { get; set; }

        public string QuizName { get; set; }

        public bool Results { get; set; }
    }
}
