/*
 * Identifies one selected marker by object id and by a numeric identifier, together with its name
 * and a media id.
 */
namespace WPFCommonFiles
{
    using InteropDependencies;

    /// <summary>
    /// One selected marker.
    /// </summary>
    public class MarkerSelectionItem
    {
        public ObjectId MarkerId { get; set; }

        public long MarkerIdentifier { get; set; }

        public string MarkerName { get; set; }

        public ObjectId MediaId { get; set; }
    }
}
