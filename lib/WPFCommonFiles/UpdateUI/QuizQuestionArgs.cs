/*
 * Carries one quiz question: its text, type, answers and collapsed flag. Settings for the correct
 * case and the incorrect case mirror each other, each with an action, feedback, jump time, marker
 * name, marker time and URL.
 */
namespace WPFCommonFiles
{
    using System;
    using System.Collections.Generic;
    using WPFCommonFiles.DataTypes;

    /// <summary>
    /// One quiz question as the editor reports it.
    /// </summary>
    public class QuizQuestionArgs : EventArgs
    {
        public List<QuizAnswerArgs> Answers { get; set; }

        public bool Collapsed { get; set; }

        /// <summary>
        /// Both actions are plain ints, so sender and reader must agree on what each number means.
        /// </summary>
        public int CorrectAction { get; set; }

        public string CorrectFeedback { get; set; }

        public long CorrectJumpTime { get; set; }

        public string CorrectMarker { get; set; }

        public long CorrectMarkerTime { get; set; }

        public string CorrectUrl { get; set; }

        public bool DisplayFeedback { get; set; }

        public int IncorrectAction { get; set; }

        public string IncorrectFeedback { get; set; }

        public long IncorrectJumpTime { get; set; }

        public string IncorrectMarker { get; set; }

        public long IncorrectMarkerTime { get; set; }

        public string IncorrectUrl { get; set; }

        public bool IsTrue { get; set; }

        public string QuestionText { get; set; }

        public QuestionType Type { get; set; }
    }
}
