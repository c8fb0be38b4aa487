namespace WPFPropertiesPanel.ViewModel
{
    using System;
    using WPFCommonFiles.Interfaces;
    using WPFCommonViewModel.ViewModel;

    /// <summary>
    /// One answer of a quiz question, or the row at the end of the answers that adds one. The
    /// user's edits go to the engine through the question (see QuizQuestion.Send).
    /// </summary>
    public class QuestionAnswers : ViewModelBase
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private string _answerText;
        private bool _isCorrect;
        private bool _isAddAnswerItem;
        private int _answerIndex;

        public QuestionAnswers(IPropertiesPanel propertiesPanel, QuizQuestion question, int answerIndex)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            Question = question ?? throw new ArgumentNullException(nameof(question));
            _answerIndex = answerIndex;
        }

        public QuizQuestion Question { get; }

        /// <summary>
        /// Text typed into the add-answer row adds an answer (with the row's tick); the engine's
        /// update then shows it as an answer, and a new add-answer row after it.
        /// </summary>
        public string AnswerText
        {
            get => _answerText;
            set => Question.Send(SetProperty(ref _answerText, value), p =>
            {
                if (_isAddAnswerItem)
                {
                    p.AddQuizAnswer(Question.QuestionIndex, value, _isCorrect);
                }
                else
                {
                    p.SetQuizAnswerText(Question.QuestionIndex, _answerIndex, value);
                }
            });
        }

        /// <summary>
        /// The add-answer row holds no answer yet, so its tick is sent with its text.
        /// </summary>
        public bool IsCorrect { get => _isCorrect; set => Question.Send(SetProperty(ref _isCorrect, value) && !_isAddAnswerItem, p => p.SetQuizAnswerCorrect(Question.QuestionIndex, _answerIndex, value)); }

        public bool IsAddAnswerItem { get => _isAddAnswerItem; set => SetProperty(ref _isAddAnswerItem, value); }

        public int AnswerIndex { get => _answerIndex; set => SetProperty(ref _answerIndex, value); }

        public int MaxAnswerTextLength => _propertiesPanel.GetMaxQuizTextLength();

        /// <summary>
        /// Refreshes every value of the answer's view.
        /// </summary>
        public void UpdateAnswer() => OnPropertyChanged(string.Empty);
    }
}
