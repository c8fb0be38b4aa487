/*
 * Holds a fixed class identifier string used for notifications.
 */
namespace EditionConstantsCS
{
    public static class CamtasiaNotificationIds
    {
        public const string NOTIFICATIONS_GUID_CLSID = "CA31933B-B116-4444-9C6D-E5103390FB76";
    }
}
