namespace WPFPropertiesPanel.ViewModel
{
    using System;
    using WPFCommonFiles.Interfaces;
    using WPFCommonViewModel.ViewModel;

    /// <summary>
    /// One answer of a quiz question, or the row at the end of the answers that adds one.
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

        public string AnswerText { get => _answerText; set => SetProperty(ref _answerText, value); }

        public bool IsCorrect { get => _isCorrect; set => SetProperty(ref _isCorrect, value); }

        public bool IsAddAnswerItem { get => _isAddAnswerItem; set => SetProperty(ref _isAddAnswerItem, value); }

        public int AnswerIndex { get => _answerIndex; set => SetProperty(ref _answerIndex, value); }

        public int MaxAnswerTextLength => _propertiesPanel.GetMaxQuizTextLength();

        /// <summary>
        /// Refreshes every value of the answer's view.
        /// </summary>
        public void UpdateAnswer() => OnPropertyChanged(string.Empty);
    }
}
