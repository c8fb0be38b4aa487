namespace InteropDependencies.QuickProperties
{
    /// <summary>
    /// An audio quick property: its file and whether it is online media.
    /// </summary>
    public class QuickPropertiesAudioProperty : BaseQuickProperty
    {
        public string Filepath { get; set; }

        public bool Online { get; set; }
    }
}
