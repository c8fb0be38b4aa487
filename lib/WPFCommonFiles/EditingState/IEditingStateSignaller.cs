namespace WPFCommonFiles.EditingState
{
    using System;

    /// <summary>
    /// Tells the editor whether audio is being edited. Implemented by the editor and handed in.
    /// </summary>
    public interface IEditingStateSignaller
    {
        bool IsAudioEditing { get; set; }

        event EventHandler IsAudioEditingChanged;
    }
}
