namespace WPFCommonFiles
{
    using System;

    /// <summary>
    /// The selected placeholder media's name and note.
    /// </summary>
    public class PlaceholderMediaArgs : EventArgs
    {
        public bool MultiplePlaceholderMediaSelected { get; set; }

        public string Name { get; set; }

        public string Note { get; set; }

        public bool PlaceholderMediaSelected { get; set; }
    }
}
