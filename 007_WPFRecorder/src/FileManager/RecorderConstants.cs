/*
 * Holds fixed names for temp recording folders and files, the recording extension, the editor
 * executable, and the registry key path format.
 */
namespace WPFRecorder.FileManager
{
    public static class RecorderDefines
    {
        public const string TempFolderName = "trecRec";
        public const string DefaultTrecName = "cs_recording.trec";
        public const string RecordingExtension = ".trec";
        public const string EditorExeName = "CamtasiaStudio.exe";
    }

    public static class RecorderRegistryIdentifiers
    {
        public const string REGISRY_KEY_FORMAT = @"Software\ObsaDex\{0}\{1}.0";
    }
}
