namespace WPFCommonFiles.DataTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using InteropDependencies.Annotations;

    /// <summary>
    /// The names of the callout shapes and the files that the engine draws them from, and the
    /// engine's strings for stroke, fill and line-end styles.
    /// </summary>
    public static class CalloutConverter
    {
        public const string RemixSpeechBubble1 = "SpeechBubble1";
        public const string RemixSpeechBubble2 = "SpeechBubble2";
        public const string RemixThoughtBubble1 = "ThoughtBubble1";
        public const string RemixThoughtBubble2 = "ThoughtBubble2";
        public const string RemixTextArrow1 = "TextArrow1";
        public const string RemixTextArrow2 = "TextArrow2";
        public const string RemixTextRectangle = "TextRectangle";
        public const string RemixEllipse = "Ellipse";
        public const string RemixStar = "Star";
        public const string RemixRectangle = "Rectangle";
        public const string RemixOctagon = "Octagon";
        public const string RemixTriangle = "Triangle";

        /// <summary>
        /// Each remix shape and its file.
        /// </summary>
        public static IReadOnlyDictionary<string, string> RemixCalloutShapeToFileMap { get; } = new[]
        {
            RemixSpeechBubble1, RemixSpeechBubble2, RemixThoughtBubble1, RemixThoughtBubble2, RemixTextArrow1, RemixTextArrow2,
            RemixTextRectangle, RemixEllipse, RemixStar, RemixRectangle, RemixOctagon, RemixTriangle
        }.ToDictionary(shape => shape, ShapeFileName);

        public static IReadOnlyDictionary<string, string> RemixCalloutFileToShapeMap { get; } =
            RemixCalloutShapeToFileMap.ToDictionary(pair => pair.Value, pair => pair.Key);

        /// <summary>
        /// The keystroke callouts' shapes and files, and the key style of each file, from the
        /// editor's callout library: the editor adds them with its keystroke callouts.
        /// </summary>
        public static Dictionary<string, string> LegacyCalloutShapeToFileMap { get; } = new Dictionary<string, string>();

        public static Dictionary<string, string> LegacyCalloutFileToShapeMap { get; } = new Dictionary<string, string>();

        public static Dictionary<string, KeystrokeStyle> FilenametoKeystyleMap { get; } = new Dictionary<string, KeystrokeStyle>();

        public static string StrokeStyleToString(RemixCalloutStrokeStyle strokeStyle) => strokeStyle.ToString();

        public static RemixCalloutStrokeStyle StringToStrokeStyle(string strokeStyle) => Parse(strokeStyle, RemixCalloutStrokeStyle.Solid);

        public static string FillStyleToString(RemixCalloutFillStyle fillStyle) => fillStyle.ToString();

        public static RemixCalloutFillStyle StringToFillStyle(string fillStyle) => Parse(fillStyle, RemixCalloutFillStyle.Solid);

        public static string LineEndToString(RemixLineEnds lineEnd) => lineEnd.ToString();

        public static RemixLineEnds StringToLineEnd(string lineEnd) => Parse(lineEnd, RemixLineEnds.FlatAndFlat);

        /// <summary>
        /// "SpeechBubble1" is drawn from "remix-speech-bubble-1".
        /// </summary>
        private static string ShapeFileName(string shape)
        {
            var words = new List<string> { "remix" };
            var word = string.Empty;
            foreach (var c in shape)
            {
                if (word.Length > 0 && (char.IsUpper(c) || char.IsDigit(c) != char.IsDigit(word[word.Length - 1])))
                {
                    words.Add(word);
                    word = string.Empty;
                }

                word += char.ToLowerInvariant(c);
            }

            words.Add(word);
            return string.Join("-", words);
        }

        /// <summary>
        /// The style of that name (any case); an empty, numeric or unknown name gives the default.
        /// </summary>
        private static T Parse<T>(string value, T defaultValue) where T : struct, Enum =>
            !string.IsNullOrEmpty(value) && char.IsLetter(value[0]) && Enum.TryParse(value, true, out T result) ? result : defaultValue;
    }
}
