namespace NeverTranslateNS
{
    /// <summary>
    /// Marks a literal that must not be localised; the text passes through unchanged.
    /// </summary>
    public static class NeverTranslateClass
    {
        public static string NeverTranslate(string text) => text;
    }
}
