/*
 * Three fixed instance names, for editor, recorder and add-in, differing only in prefix before a
 * shared identifier.
 */
namespace EditionConstantsCS
{
    public static class SingleInstanceMutexes
    {
        public const string EDITOR_INSTANCE_GUID = "EDITOR_MUTEX_53240D59-062B-4A6E-B2DE-4CD71187BB18";
        public const string RECORDER_INSTANCE_GUID = "RECORDER_MUTEX_53240D59-062B-4A6E-B2DE-4CD71187BB18";
        public const string PPTADDIN_INSTANCE_GUID = "PPTADDIN_MUTEX_53240D59-062B-4A6E-B2DE-4CD71187BB18";
    }
}
