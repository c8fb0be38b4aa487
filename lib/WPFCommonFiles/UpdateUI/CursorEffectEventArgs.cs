namespace WPFCommonFiles
{
    using System;

    /// <summary>
    /// For each click effect, whether it shows before the click (null when the selection differs).
    /// </summary>
    public class CursorEffectEventArgs : EventArgs
    {
        public bool? LeftClickRingsShowBefore { get; set; }

        public bool? LeftClickRippleShowBefore { get; set; }

        public bool? LeftClickScopeShowBefore { get; set; }

        public bool? LeftClickTargetShowBefore { get; set; }

        public bool? LeftClickWarpShowBefore { get; set; }

        public bool? RightClickRingsShowBefore { get; set; }

        public bool? RightClickRippleShowBefore { get; set; }

        public bool? RightClickScopeShowBefore { get; set; }

        public bool? RightClickTargetShowBefore { get; set; }

        public bool? RightClickWarpShowBefore { get; set; }
    }
}
