namespace WPFCommonFiles
{
    using System;

    /// <summary>
    /// Whether edits go to every animation of the selection.
    /// </summary>
    public class EditAllAnimationsArgs : EventArgs
    {
        public bool EditAllAnimations { get; set; }
    }
}
