/*
 * Exposes default MP4 video encoder settings as static integers, each read once from the native
 * library through a P/Invoke getter when the class is initialized.
 */
namespace ObsaDex.Luma
{
	public class LumaSWIGWrapper
	{
		public LumaSWIGWrapper()
		{
		}

		/// <summary>
		/// Static initializers run in declaration order during type initialization, so a failing
		/// native call surfaces as a TypeInitializationException on first access to the class.
		/// </summary>
		public static readonly int DEF_MP4_VIDEO_BITRATE = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_BITRATE_get();

		public static readonly int DEF_MP4_VIDEO_MAX_BITRATE = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_MAX_BITRATE_get();

		public static readonly int DEF_MP4_VIDEO_MIN_BITRATE = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_MIN_BITRATE_get();

		public static readonly int DEF_MP4_VIDEO_QUALITY = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_QUALITY_get();

		public static readonly int DEF_MP4_VIDEO_KEYFRAME_INTERVAL = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_KEYFRAME_INTERVAL_get();

		public static readonly int DEF_MP4_VIDEO_MAX_B_FRAMES = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_MAX_B_FRAMES_get();

		public static readonly int DEF_MP4_VIDEO_MAX_WIDTH = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_MAX_WIDTH_get();

		public static readonly int DEF_MP4_VIDEO_MAX_HEIGHT = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_MAX_HEIGHT_get();
	}
}
