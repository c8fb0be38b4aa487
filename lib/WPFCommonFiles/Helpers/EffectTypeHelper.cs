namespace WPFCommonFiles.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using InteropDependencies.Effects;
    using WPFCommonFiles.DataTypes;
    using WPFCommonFiles.Effects;
    using WPFElementsRes.Properties;

    /// <summary>
    /// What the panel knows of each effect type (its category and name), the display and engine
    /// strings of the behaviour settings, and the fix-up of a hotspot's web address.
    /// </summary>
    public static class EffectTypeHelper
    {
        private const string NoStyleModelString = "none";
        private const string DefaultUrlProtocol = "http://";

        private static readonly Dictionary<EffectType, (EffectCategory Category, string Name)> EffectTable = new Dictionary<EffectType, (EffectCategory, string)>
        {
            { EffectType.DropShadow, (EffectCategory.Visual, "Drop shadow") },
            { EffectType.Border, (EffectCategory.Visual, "Border") },
            { EffectType.ChromaKey, (EffectCategory.Visual, "Remove a color") },
            { EffectType.ColorAdjustment, (EffectCategory.Visual, "Color adjustment") },
            { EffectType.Colorize, (EffectCategory.Visual, "Colorize") },
            { EffectType.ColorTint, (EffectCategory.Visual, "Color tint") },
            { EffectType.Glow, (EffectCategory.Visual, "Glow") },
            { EffectType.MediaMatte, (EffectCategory.Visual, "Media matte") },
            { EffectType.RoundedCorners, (EffectCategory.Visual, "Rounded corners") },
            { EffectType.DeviceFrame, (EffectCategory.VisualScene, "Device frame") },
            { EffectType.ClipSpeed, (EffectCategory.VisualExtended, "Clip speed") },
            { EffectType.Hotspot, (EffectCategory.VisualExtended, "Hotspot") },
            { EffectType.Cursor, (EffectCategory.Cursor, "Cursor") },
            { EffectType.CursorHighlight, (EffectCategory.Cursor, "Cursor highlight") },
            { EffectType.CursorMagnify, (EffectCategory.Cursor, "Cursor magnify") },
            { EffectType.CursorSpotlight, (EffectCategory.Cursor, "Cursor spotlight") },
            { EffectType.CursorSmoothing, (EffectCategory.Cursor, "Cursor smoothing") },
            { EffectType.LeftClickRings, (EffectCategory.Cursor, "Left click rings") },
            { EffectType.LeftClickRipple, (EffectCategory.Cursor, "Left click ripple") },
            { EffectType.LeftClickWarp, (EffectCategory.Cursor, "Left click warp") },
            { EffectType.LeftClickScope, (EffectCategory.Cursor, "Left click scope") },
            { EffectType.LeftClickTarget, (EffectCategory.Cursor, "Left click target") },
            { EffectType.LeftClickSound, (EffectCategory.Cursor, "Left click sound") },
            { EffectType.RightClickRings, (EffectCategory.Cursor, "Right click rings") },
            { EffectType.RightClickRipple, (EffectCategory.Cursor, "Right click ripple") },
            { EffectType.RightClickWarp, (EffectCategory.Cursor, "Right click warp") },
            { EffectType.RightClickScope, (EffectCategory.Cursor, "Right click scope") },
            { EffectType.RightClickTarget, (EffectCategory.Cursor, "Right click target") },
            { EffectType.RightClickSound, (EffectCategory.Cursor, "Right click sound") },
            { EffectType.AudioCompression, (EffectCategory.Audio, "Audio compression") },
            { EffectType.NoiseRemoval, (EffectCategory.Audio, "Noise removal") },
            { EffectType.AudioEmphasize, (EffectCategory.Audio, "Emphasize") },
            { EffectType.RemixAnimation, (EffectCategory.Template, "Animation") },
            { EffectType.Behavior, (EffectCategory.Behavior, "Behavior") },
            { EffectType.Theme, (EffectCategory.Theme, "Theme") }
        };

        /// <summary>
        /// The category of an effect type; a type that the panel does not know is unsupported.
        /// </summary>
        public static EffectCategory EffectCategoryFromType(EffectType effectType) =>
            EffectTable.TryGetValue(effectType, out var entry) ? entry.Category : EffectCategory.Unsupported;

        /// <summary>
        /// The effect's name, offered as the name of a new preset.
        /// </summary>
        public static string EffectNameFromType(EffectType effectType) =>
            EffectTable.TryGetValue(effectType, out var entry) ? entry.Name : string.Empty;

        /// <summary>
        /// Gives an address without a protocol the web protocol, after trimming it. An address
        /// that has one, or an empty one, stays as it is, so a second call changes nothing.
        /// </summary>
        public static void FixUpHotspotURL(ref string url)
        {
            var trimmed = url?.Trim() ?? string.Empty;
            url = trimmed.Length == 0 || HasHotspotProtocol(trimmed) ? trimmed : DefaultUrlProtocol + trimmed;
        }

        /// <summary>
        /// True when the address starts with a scheme followed by "//" ("http://", "ftp://"), or
        /// is a mail address ("mailto:").
        /// </summary>
        public static bool HasHotspotProtocol(string url)
        {
            var colon = url?.IndexOf(':') ?? -1;
            if (colon <= 0 || !char.IsLetter(url[0]) || !url.Take(colon).All(c => char.IsLetterOrDigit(c) || c == '+' || c == '-' || c == '.'))
            {
                return false;
            }

            var rest = url.Substring(colon + 1);
            return rest.StartsWith("//", StringComparison.Ordinal) && rest.Length > 2 ||
                string.Equals(url.Substring(0, colon), "mailto", StringComparison.OrdinalIgnoreCase) && rest.Length > 0;
        }

        public static string BehaviorNameModelStringToDisplayString(string behaviorName) => Humanize(behaviorName);

        /// <summary>
        /// The label of an engine parameter: movement and direction have their own labels, the
        /// others are shown as words.
        /// </summary>
        public static string BehaviorParameterModelStringToDisplayString(string parameterName)
        {
            switch (parameterName?.ToLowerInvariant())
            {
                case "movement":
                    return Resources.IDS_PropertiesPanel_BehaviorSection_Movement;
                case "direction":
                    return Resources.IDS_PropertiesPanel_BehaviorSection_Direction;
                default:
                    return Humanize(parameterName);
            }
        }

        /// <summary>
        /// The style named by the engine; "none", and a name that the panel does not know, give
        /// no style.
        /// </summary>
        public static BehaviorStyleType BehaviorStyleModelStringToStyleType(string styleName) =>
            !string.Equals(styleName, NoStyleModelString, StringComparison.OrdinalIgnoreCase) &&
            Enum.TryParse(styleName?.Replace(" ", string.Empty), true, out BehaviorStyleType styleType) && styleType != BehaviorStyleType.Mixed
                ? styleType
                : BehaviorStyleType.NoStyleType;

        public static string BehaviorStyleTypeToModelString(BehaviorStyleType styleType) =>
            styleType == BehaviorStyleType.NoStyleType ? NoStyleModelString : styleType.ToString().ToLowerInvariant();

        public static string BehaviorStyleTypeToDisplayString(BehaviorStyleType styleType) =>
            styleType == BehaviorStyleType.NoStyleType ? Resources.IDS_Behavior_None : EnumDisplayString(styleType);

        /// <summary>
        /// The styles of a behaviour library (the engine's style names), each once, in order.
        /// </summary>
        public static List<BehaviorStyleType> GetBehaviorStyleTypes(IEnumerable<string> behaviorLibrary) =>
            behaviorLibrary?.Select(BehaviorStyleModelStringToStyleType).Distinct().ToList() ?? new List<BehaviorStyleType>();

        public static string BehaviorRenderTypeToString(BehaviorRenderType renderType)
        {
            switch (renderType)
            {
                case BehaviorRenderType.NoRenderType:
                    return string.Empty;
                case BehaviorRenderType.All:
                    return Resources.IDS_Behavior_Render_Object;
                case BehaviorRenderType.PerCharacter:
                    return Resources.IDS_Behavior_Render_PerCharacter;
                default:
                    return Resources.IDS_Behavior_Mixed;
            }
        }

        /// <summary>
        /// The character order's name; no order has none.
        /// </summary>
        public static string BehaviorCharacterOrderTypeToString(BehaviorCharacterOrderType characterOrderType) =>
            characterOrderType == BehaviorCharacterOrderType.NoOrder ? string.Empty : EnumDisplayString(characterOrderType);

        public static string BehaviorDirectionTypeToString(BehaviorDirectionType directionType) =>
            directionType == BehaviorDirectionType.Default ? string.Empty : EnumDisplayString(directionType);

        /// <summary>
        /// The name of a movement in its menu: the easings of the ease-in, ease-out and
        /// ease-in/out groups are named by their weight ("Heavy", "Light linear end"), the
        /// others by themselves.
        /// </summary>
        public static string BehaviorMovementTypeToMenuString(BehaviorMovementType movementType)
        {
            if (movementType == BehaviorMovementType.NoMovement)
            {
                return string.Empty;
            }

            var group = MovementGroup(movementType);
            if (group == BehaviorMovementType.NoMovement)
            {
                return MovementGroupName(movementType) ?? EnumDisplayString(movementType);
            }

            var name = movementType.ToString();
            var prefix = group == BehaviorMovementType.SmoothInOut ? "SmoothInAndOut" : group.ToString();
            return Humanize(name.Substring(prefix.Length));
        }

        /// <summary>
        /// The group of an eased movement ("Ease in" for the heavy ease-in), or nothing for a
        /// movement that is not in a group.
        /// </summary>
        public static string BehaviorMovementTypeToHeaderString(BehaviorMovementType movementType)
        {
            var group = MovementGroup(movementType);
            return group == BehaviorMovementType.NoMovement ? string.Empty : MovementGroupName(group);
        }

        private static BehaviorMovementType MovementGroup(BehaviorMovementType movementType)
        {
            var name = movementType.ToString();
            if (name.StartsWith("SmoothInAndOut", StringComparison.Ordinal))
            {
                return BehaviorMovementType.SmoothInOut;
            }

            if (name.StartsWith("SmoothIn", StringComparison.Ordinal) && movementType != BehaviorMovementType.SmoothIn && movementType != BehaviorMovementType.SmoothInOut)
            {
                return BehaviorMovementType.SmoothIn;
            }

            if (name.StartsWith("SmoothOut", StringComparison.Ordinal) && movementType != BehaviorMovementType.SmoothOut)
            {
                return BehaviorMovementType.SmoothOut;
            }

            return BehaviorMovementType.NoMovement;
        }

        private static string MovementGroupName(BehaviorMovementType group)
        {
            switch (group)
            {
                case BehaviorMovementType.SmoothIn:
                    return Resources.IDS_Behavior_EaseIn;
                case BehaviorMovementType.SmoothOut:
                    return Resources.IDS_Behavior_EaseOut;
                case BehaviorMovementType.SmoothInOut:
                    return Resources.IDS_Behavior_EaseInOut;
                default:
                    return null;
            }
        }

        private static string EnumDisplayString<T>(T value) where T : struct, Enum =>
            value.ToString() == nameof(BehaviorStyleType.Mixed) ? Resources.IDS_Behavior_Mixed : Humanize(value.ToString());

        /// <summary>
        /// Words of an identifier or engine name ("SmoothInLight", "per_character") as a label:
        /// "Smooth in light", "Per character".
        /// </summary>
        private static string Humanize(string identifier)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                return string.Empty;
            }

            var words = new StringBuilder();
            for (var i = 0; i < identifier.Length; i++)
            {
                var c = identifier[i];
                if (c == '_' || c == '-' || c == ' ')
                {
                    words.Append(' ');
                    continue;
                }

                if (char.IsUpper(c) && i > 0 && char.IsLower(identifier[i - 1]))
                {
                    words.Append(' ');
                }

                words.Append(words.Length == 0 ? char.ToUpperInvariant(c) : char.ToLowerInvariant(c));
            }

            return words.ToString().Trim();
        }
    }
}
