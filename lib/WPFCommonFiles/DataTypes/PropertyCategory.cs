/*
 * Lists the groups an edit can be tagged with; values follow declaration order from zero, so
 * inserting a member shifts every later value.
 */
namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The group an edited property belongs to; it decides which property setter the edit uses.
    /// </summary>
    public enum PropertyCategory
    {
        BasicProperties,
        Visual,
        VisualEffects,
        Effect,
        AllEffectProperties,
        UnitProperty,
        ColorEffect,
        Glow,
        MediaMatte,
        RoundedCorners,
        AudioEffect,
        kAudioEffectUI,
        kNoiseRemovalEffect,
        CursorEffect,
        CursorEffectProperties,
        CursorEffectSound,
        CursorHighlight,
        CursorMagnify,
        CursorSpotlight,
        CursorSmoothing,
        LeftClickEffect,
        LeftClickRings,
        LeftClickRipple,
        LeftClickWarpEffect,
        LeftClickScope,
        LeftClickSound,
        RightClickProperty,
        RightClickWarpProperty,
        PointerRingsLightCherriesProperties,
        PointerRingsSmoothProperties,
        AnnotationHighlightProperties,
        Pixelation,
        SketchMotion,
        Remix,
        RemixCallout,
        RemixLine,
        /// <summary>
        /// The continuous-drag members end the list: counting from BasicProperties at 0,
        /// CONTINUOUS_DRAG_UNDOABLE is 37, the highest value.
        /// </summary>
        CONTINUOUS_DRAG,
        CONTINUOUS_DRAG_UNDOABLE
    }
}
