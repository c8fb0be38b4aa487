/*
 * Holds the quiz name and ID, the graded and results flags, the name focus state, and a read-only
 * maximum name length.
 */
namespace WPFPropertiesPanel.Interfaces
{
	public interface IQuizInfoProvider
	{
		bool IsQuizNameFocused { get; set; }
		int MaxQuizNameLength { get; }
		bool QuizGraded { get; set; }
		long QuizID { get; set; }
		string QuizName { get; set; }
		bool QuizResults { get; set; }
	}
}
