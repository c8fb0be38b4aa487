namespace WPFCommonFiles.DataTypes
{
    using InteropDependencies;

    /// <summary>
    /// A timeline marker that a hotspot can jump to.
    /// </summary>
    public class Marker
    {
        public ObjectId Id { get; set; }

        public string Name { get; set; }

        public override string ToString() => Name;
    }
}
