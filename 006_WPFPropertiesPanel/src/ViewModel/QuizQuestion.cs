namespace WPFPropertiesPanel.ViewModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using WPFCommonFiles.DataTypes;
    using WPFCommonFiles.Interfaces;
    using WPFCommonViewModel.ViewModel;
    using WPFPropertiesPanel.Interfaces;

    /// <summary>
    /// One question of the selected quiz, as the engine last reported it: its type, text,
    /// feedback for right and wrong answers, and its answers with a trailing row for adding one.
    /// The user's edits go to the engine with the question's index; values that the engine's
    /// update copies in are not sent back.
    /// </summary>
    public class QuizQuestion : ViewModelBase
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IQuizInfoProvider _quizInfoProvider;

        private QuestionType _selectedQuestionType;
        private string _questionText;
        private int _questionIndex;
        private bool _displayFeedback;
        private int _correctFeedbackAction;
        private string _correctFeedback;
        private string _correctUrl;
        private long _correctTime;
        private string _correctMarker;
        private long _correctMarkerTime;
        private int _incorrectFeedbackAction;
        private string _incorrectFeedback;
        private string _incorrectUrl;
        private long _incorrectTime;
        private string _incorrectMarker;
        private long _incorrectMarkerTime;
        private bool _isQuestionTrue = true;
        private bool _panelIsCollapsed;
        private bool _isQuestionTextFocused;
        private ObservableCollection<QuestionAnswers> _questionAnswers = new ObservableCollection<QuestionAnswers>();

        public QuizQuestion(IPropertiesPanel propertiesPanel, IQuizInfoProvider quizInfoProvider, int questionIndex)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _quizInfoProvider = quizInfoProvider ?? throw new ArgumentNullException(nameof(quizInfoProvider));
            _questionIndex = questionIndex;
        }

        public QuestionType SelectedQuestionType { get => _selectedQuestionType; set => Send(SetProperty(ref _selectedQuestionType, value), p => p.SetQuizQuestionType(_questionIndex, value)); }

        public string QuestionText { get => _questionText; set => Send(SetProperty(ref _questionText, value), p => p.SetQuizQuestionText(_questionIndex, value)); }

        public int QuestionIndex { get => _questionIndex; set => SetProperty(ref _questionIndex, value); }

        /// <summary>
        /// The question's number as the user counts, from 1.
        /// </summary>
        public int QuestionNumber => _questionIndex + 1;

        public int MaxQuestionTextLength => _propertiesPanel.GetMaxQuizTextLength();

        /// <summary>
        /// Which answers are right matters only in a graded quiz.
        /// </summary>
        public bool ShowCorrectAnswers => _quizInfoProvider.QuizGraded;

        public bool DisplayFeedback { get => _displayFeedback; set => Send(SetProperty(ref _displayFeedback, value), p => p.SetQuizQuestionDisplayFeedback(_questionIndex, value)); }

        public int CorrectFeedbackAction { get => _correctFeedbackAction; set => SetProperty(ref _correctFeedbackAction, value); }

        public string CorrectFeedback { get => _correctFeedback; set => Send(SetProperty(ref _correctFeedback, value), p => p.SetQuizQuestionCorrectFeedback(_questionIndex, value)); }

        public string CorrectUrl { get => _correctUrl; set => SetProperty(ref _correctUrl, value); }

        public long CorrectTime { get => _correctTime; set => SetProperty(ref _correctTime, value); }

        public string CorrectMarker { get => _correctMarker; set => SetProperty(ref _correctMarker, value); }

        public long CorrectMarkerTime { get => _correctMarkerTime; set => SetProperty(ref _correctMarkerTime, value); }

        public int IncorrectFeedbackAction { get => _incorrectFeedbackAction; set => SetProperty(ref _incorrectFeedbackAction, value); }

        public string IncorrectFeedback { get => _incorrectFeedback; set => Send(SetProperty(ref _incorrectFeedback, value), p => p.SetQuizQuestionIncorrectFeedback(_questionIndex, value)); }

        public string IncorrectUrl { get => _incorrectUrl; set => SetProperty(ref _incorrectUrl, value); }

        public long IncorrectTime { get => _incorrectTime; set => SetProperty(ref _incorrectTime, value); }

        public string IncorrectMarker { get => _incorrectMarker; set => SetProperty(ref _incorrectMarker, value); }

        public long IncorrectMarkerTime { get => _incorrectMarkerTime; set => SetProperty(ref _incorrectMarkerTime, value); }

        /// <summary>
        /// The right answer of a true/false question.
        /// </summary>
        public bool IsQuestionTrue { get => _isQuestionTrue; set => Send(SetProperty(ref _isQuestionTrue, value), p => p.SetQuizQuestionIsTrue(_questionIndex, value)); }

        public bool PanelIsCollapsed { get => _panelIsCollapsed; set => SetProperty(ref _panelIsCollapsed, value); }

        public bool IsQuestionTextFocused { get => _isQuestionTextFocused; set => SetProperty(ref _isQuestionTextFocused, value); }

        public ObservableCollection<QuestionAnswers> QuestionAnswers { get => _questionAnswers; set => SetProperty(ref _questionAnswers, value); }

        /// <summary>
        /// Puts the row for adding an answer at the end, unless it is there already or the
        /// question holds as many answers as the engine allows.
        /// </summary>
        public void EnsureAddAnswerItem()
        {
            var last = QuestionAnswers.LastOrDefault();
            if (last != null && last.IsAddAnswerItem)
            {
                return;
            }

            if (QuestionAnswers.Count < _propertiesPanel.GetMaxAnswers())
            {
                QuestionAnswers.Add(new QuestionAnswers(_propertiesPanel, this, QuestionAnswers.Count) { IsAddAnswerItem = true });
            }
        }

        /// <summary>
        /// Numbers the answers by their place and refreshes each one's view.
        /// </summary>
        public void NotifyAllAnswers()
        {
            for (var i = 0; i < QuestionAnswers.Count; i++)
            {
                QuestionAnswers[i].AnswerIndex = i;
                QuestionAnswers[i].UpdateAnswer();
            }
        }

        /// <summary>
        /// Sends a changed value to the engine, unless the engine is copying its update in.
        /// </summary>
        internal void Send(bool changed, Action<IPropertiesPanel> edit)
        {
            if (changed && !_propertiesPanel.IsUIUpdating())
            {
                edit(_propertiesPanel);
            }
        }

        /// <summary>
        /// Refreshes every value of the question's view, including those that follow the quiz
        /// (graded) and its place (number).
        /// </summary>
        public void UpdateQuestion() => OnPropertyChanged(string.Empty);
    }
}
