/*
 * Names the easing curves offered for a behavior movement. The values are numbered in declaration
 * order from zero, so inserting or reordering members changes the numbers of every member after
 * it.
 */
namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The easing of a behavior movement; Mixed when the selected behaviors differ.
    /// </summary>
    public enum BehaviorMovementType
    {
        NoMovement,
        Linear,
        Natural,
        Smooth,
        SmoothIn,
        SmoothOut,
        SmoothInOut,
        EaseInOut,
        SmoothInUltraLight,
        SmoothInLight,
        SmoothInMedium,
        SmoothInHeavy,
        SmoothInExtraHeavy,
        SmoothInLinearEnd,
        SmoothInMediumLinearEnd,
        SmoothOutUltraLight,
        SmoothOutLight,
        SmoothOutMedium,
        SmoothOutHeavy,
        SmoothOutExtraHeavy,
        SmoothOutUltraLightLinearStart,
        SmoothOutLightLinearStart,
        SmoothInAndOutLight,
        SmoothInAndOutMedium,
        SmoothInAndOutHeavy,
        SmoothInAndOutLightLinearEnd,
        SmoothInAndOutMediumLinearEnd,
        SmoothInAndOutHeavyLinearEnd,
        SmoothInAndOutExtraHeavyLinearEnd,
        Bounce,
        Elastic,
        /// <summary>
        /// Mixed has the value 31, after every real easing curve.
        /// </summary>
        Mixed
    }
}
