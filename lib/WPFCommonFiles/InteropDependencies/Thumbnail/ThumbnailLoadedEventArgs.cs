namespace InteropDependencies.Thumbnail
{
    using System;
    using System.Windows.Media;

    /// <summary>
    /// A thumbnail the editor has made on request: the object or file it shows and the tag of the request.
    /// </summary>
    public class ThumbnailLoadedEventArgs : EventArgs
    {
        public ObjectId Id { get; set; }

        public string FilePath { get; set; }

        public string RequestSource { get; set; }

        public ImageSource Thumbnail { get; set; }
    }
}
