namespace WPFCommonFiles.Mediators
{
    using System;

    /// <summary>
    /// Requests from the editor's quiz views to the panel. Implemented by the editor and handed in.
    /// </summary>
    public interface IQuizMediator
    {
        event EventHandler<SwitchQuizTabEventArgs> SwitchQuizTabRequested;

        event EventHandler AddNewQuestionRequested;
    }
}
