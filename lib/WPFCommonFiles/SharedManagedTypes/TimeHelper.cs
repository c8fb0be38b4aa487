namespace SharedManagedTypes
{
    /// <summary>
    /// Splits a frame count into minutes, seconds and frames at an edit rate, and joins them back.
    /// A second holds the whole frames of the edit rate (29.97 gives 29), as the frame fields
    /// accept.
    /// </summary>
    public static class TimeHelper
    {
        public static int GetMinutesOnly(double editRate, long frames) => (int)(frames / FramesPerSecond(editRate) / 60);

        public static int GetSecondsOnly(double editRate, long frames) => (int)(frames / FramesPerSecond(editRate) % 60);

        public static int GetFramesOnly(double editRate, long frames) => (int)(frames % FramesPerSecond(editRate));

        public static long CalculateMediaDurationFramesFromParts(double editRate, int minutes, int seconds, int frames) =>
            ((long)minutes * 60 + seconds) * FramesPerSecond(editRate) + frames;

        private static long FramesPerSecond(double editRate) => System.Math.Max(1, (long)editRate);
    }
}
