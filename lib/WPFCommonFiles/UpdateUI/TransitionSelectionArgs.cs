/*
 * Plain data for the selected transition; IsReversed and UseTrimmedContent are nullable and may be
 * null besides true or false, unlike the plain bool flags.
 */
namespace WPFCommonFiles
{
    using System;

    /// <summary>
    /// The selected transition and its settings.
    /// </summary>
    public class TransitionSelectionArgs : EventArgs
    {
        public bool IsBypassed { get; set; }

        public bool? IsReversed { get; set; }

        public bool ShowUseTrimmedContentCheckBox { get; set; }

        public string TransitionName { get; set; }

        public bool TransitionSelected { get; set; }

        public bool? UseTrimmedContent { get; set; }
    }
}
