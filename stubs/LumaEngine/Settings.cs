// Stand-in for the native engine's exporter settings and render options (see
// LumaSWIGWrapperPINVOKE.cs). Each object is a bag of named values: the GetX/SetX calls and the
// X_get/X_set calls of a field read and write the same entry.
namespace ObsaDex.Luma {

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static partial class LumaSWIGWrapperPINVOKE {

  private sealed class Settings : SortedDictionary<string, object> {
    public Settings() {
    }

    public Settings(IDictionary<string, object> values) : base(values) {
    }
  }

  private static T Read<T>(HandleRef h, string name) {
    lock (objects) {
      object value;
      return Get<Settings>(h).TryGetValue(name, out value) ? (T)value : default(T);
    }
  }

  private static void Write(HandleRef h, string name, object value) {
    lock (objects) {
      Get<Settings>(h)[name] = value;
    }
  }

  private static IntPtr NewMP4Settings() {
    return Add(new Settings {
      { "VideoBitrate", DEF_MP4_VIDEO_BITRATE_get() },
      { "VideoMaxBitrate", DEF_MP4_VIDEO_MAX_BITRATE_get() },
      { "VideoMinBitrate", DEF_MP4_VIDEO_MIN_BITRATE_get() },
      { "VideoQuality", DEF_MP4_VIDEO_QUALITY_get() },
      { "KeyframeInterval", DEF_MP4_VIDEO_KEYFRAME_INTERVAL_get() },
      { "VideoMaxBFrames", DEF_MP4_VIDEO_MAX_B_FRAMES_get() },
    });
  }

  private static void AddKeyframeTime(HandleRef h, long time) {
    lock (objects) {
      Settings settings = Get<Settings>(h);
      object times;
      settings["KeyframeTimes"] = settings.TryGetValue("KeyframeTimes", out times) ? times + "," + time : time.ToString();
    }
  }

  public static IntPtr new_MP3ExporterSettings() => Guard(() => Add(new Settings()));
  public static void delete_MP3ExporterSettings(HandleRef s) => Guard(() => Delete(s));
  public static IntPtr MP3ExporterSettings_ExporterSettings(HandleRef s) => Guard(() => Ptr(Get<Settings>(s)));
  public static IntPtr new_M4AExporterSettings() => Guard(() => Add(new Settings()));
  public static void delete_M4AExporterSettings(HandleRef s) => Guard(() => Delete(s));
  public static IntPtr M4AExporterSettings_ExporterSettings(HandleRef s) => Guard(() => Ptr(Get<Settings>(s)));
  public static IntPtr new_MP4ExporterSettings() => Guard(() => NewMP4Settings());
  public static void delete_MP4ExporterSettings(HandleRef s) => Guard(() => Delete(s));
  public static IntPtr MP4ExporterSettings_ExporterSettings(HandleRef s) => Guard(() => Ptr(Get<Settings>(s)));
  public static void MP4ExporterSettings_AddKeyframeTime(HandleRef s, long time) => Guard(() => AddKeyframeTime(s, time));

  public static float MP4ExporterSettings_GetOutputFrameRate(HandleRef s) => Guard(() => Read<float>(s, "OutputFrameRate"));
  public static void MP4ExporterSettings_SetOutputFrameRate(HandleRef s, float v) => Guard(() => Write(s, "OutputFrameRate", v));
  public static float MP4ExporterSettings_OutputFrameRate_get(HandleRef s) => Guard(() => Read<float>(s, "OutputFrameRate"));
  public static void MP4ExporterSettings_OutputFrameRate_set(HandleRef s, float v) => Guard(() => Write(s, "OutputFrameRate", v));
  public static int MP4ExporterSettings_GetKeyframeInterval(HandleRef s) => Guard(() => Read<int>(s, "KeyframeInterval"));
  public static void MP4ExporterSettings_SetKeyframeInterval(HandleRef s, int v) => Guard(() => Write(s, "KeyframeInterval", v));
  public static int MP4ExporterSettings_KeyframeInterval_get(HandleRef s) => Guard(() => Read<int>(s, "KeyframeInterval"));
  public static void MP4ExporterSettings_KeyframeInterval_set(HandleRef s, int v) => Guard(() => Write(s, "KeyframeInterval", v));
  public static int MP4ExporterSettings_GetOutputSizeOptions(HandleRef s) => Guard(() => Read<int>(s, "OutputSizeOptions"));
  public static void MP4ExporterSettings_SetOutputSizeOptions(HandleRef s, int v) => Guard(() => Write(s, "OutputSizeOptions", v));
  public static int MP4ExporterSettings_OutputSizeOptions_get(HandleRef s) => Guard(() => Read<int>(s, "OutputSizeOptions"));
  public static void MP4ExporterSettings_OutputSizeOptions_set(HandleRef s, int v) => Guard(() => Write(s, "OutputSizeOptions", v));
  public static int MP4ExporterSettings_GetOutputWidth(HandleRef s) => Guard(() => Read<int>(s, "OutputWidth"));
  public static void MP4ExporterSettings_SetOutputWidth(HandleRef s, int v) => Guard(() => Write(s, "OutputWidth", v));
  public static int MP4ExporterSettings_OutputWidth_get(HandleRef s) => Guard(() => Read<int>(s, "OutputWidth"));
  public static void MP4ExporterSettings_OutputWidth_set(HandleRef s, int v) => Guard(() => Write(s, "OutputWidth", v));
  public static int MP4ExporterSettings_GetOutputHeight(HandleRef s) => Guard(() => Read<int>(s, "OutputHeight"));
  public static void MP4ExporterSettings_SetOutputHeight(HandleRef s, int v) => Guard(() => Write(s, "OutputHeight", v));
  public static int MP4ExporterSettings_OutputHeight_get(HandleRef s) => Guard(() => Read<int>(s, "OutputHeight"));
  public static void MP4ExporterSettings_OutputHeight_set(HandleRef s, int v) => Guard(() => Write(s, "OutputHeight", v));
  public static int MP4ExporterSettings_GetVideoProfile(HandleRef s) => Guard(() => Read<int>(s, "VideoProfile"));
  public static void MP4ExporterSettings_SetVideoProfile(HandleRef s, int v) => Guard(() => Write(s, "VideoProfile", v));
  public static int MP4ExporterSettings_VideoProfile_get(HandleRef s) => Guard(() => Read<int>(s, "VideoProfile"));
  public static void MP4ExporterSettings_VideoProfile_set(HandleRef s, int v) => Guard(() => Write(s, "VideoProfile", v));
  public static int MP4ExporterSettings_GetVideoLevel(HandleRef s) => Guard(() => Read<int>(s, "VideoLevel"));
  public static void MP4ExporterSettings_SetVideoLevel(HandleRef s, int v) => Guard(() => Write(s, "VideoLevel", v));
  public static int MP4ExporterSettings_VideoLevel_get(HandleRef s) => Guard(() => Read<int>(s, "VideoLevel"));
  public static void MP4ExporterSettings_VideoLevel_set(HandleRef s, int v) => Guard(() => Write(s, "VideoLevel", v));
  public static int MP4ExporterSettings_GetVideoBitrateMode(HandleRef s) => Guard(() => Read<int>(s, "VideoBitrateMode"));
  public static void MP4ExporterSettings_SetVideoBitrateMode(HandleRef s, int v) => Guard(() => Write(s, "VideoBitrateMode", v));
  public static int MP4ExporterSettings_VideoBitrateMode_get(HandleRef s) => Guard(() => Read<int>(s, "VideoBitrateMode"));
  public static void MP4ExporterSettings_VideoBitrateMode_set(HandleRef s, int v) => Guard(() => Write(s, "VideoBitrateMode", v));
  public static int MP4ExporterSettings_GetVideoBitrate(HandleRef s) => Guard(() => Read<int>(s, "VideoBitrate"));
  public static void MP4ExporterSettings_SetVideoBitrate(HandleRef s, int v) => Guard(() => Write(s, "VideoBitrate", v));
  public static int MP4ExporterSettings_VideoBitrate_get(HandleRef s) => Guard(() => Read<int>(s, "VideoBitrate"));
  public static void MP4ExporterSettings_VideoBitrate_set(HandleRef s, int v) => Guard(() => Write(s, "VideoBitrate", v));
  public static int MP4ExporterSettings_GetVideoMaxBitrate(HandleRef s) => Guard(() => Read<int>(s, "VideoMaxBitrate"));
  public static void MP4ExporterSettings_SetVideoMaxBitrate(HandleRef s, int v) => Guard(() => Write(s, "VideoMaxBitrate", v));
  public static int MP4ExporterSettings_VideoMaxBitrate_get(HandleRef s) => Guard(() => Read<int>(s, "VideoMaxBitrate"));
  public static void MP4ExporterSettings_VideoMaxBitrate_set(HandleRef s, int v) => Guard(() => Write(s, "VideoMaxBitrate", v));
  public static int MP4ExporterSettings_GetVideoMinBitrate(HandleRef s) => Guard(() => Read<int>(s, "VideoMinBitrate"));
  public static void MP4ExporterSettings_SetVideoMinBitrate(HandleRef s, int v) => Guard(() => Write(s, "VideoMinBitrate", v));
  public static int MP4ExporterSettings_VideoMinBitrate_get(HandleRef s) => Guard(() => Read<int>(s, "VideoMinBitrate"));
  public static void MP4ExporterSettings_VideoMinBitrate_set(HandleRef s, int v) => Guard(() => Write(s, "VideoMinBitrate", v));
  public static int MP4ExporterSettings_GetVideoQuality(HandleRef s) => Guard(() => Read<int>(s, "VideoQuality"));
  public static void MP4ExporterSettings_SetVideoQuality(HandleRef s, int v) => Guard(() => Write(s, "VideoQuality", v));
  public static int MP4ExporterSettings_VideoQuality_get(HandleRef s) => Guard(() => Read<int>(s, "VideoQuality"));
  public static void MP4ExporterSettings_VideoQuality_set(HandleRef s, int v) => Guard(() => Write(s, "VideoQuality", v));
  public static int MP4ExporterSettings_GetVideoMaxBFrames(HandleRef s) => Guard(() => Read<int>(s, "VideoMaxBFrames"));
  public static void MP4ExporterSettings_SetVideoMaxBFrames(HandleRef s, int v) => Guard(() => Write(s, "VideoMaxBFrames", v));
  public static int MP4ExporterSettings_VideoMaxBFrames_get(HandleRef s) => Guard(() => Read<int>(s, "VideoMaxBFrames"));
  public static void MP4ExporterSettings_VideoMaxBFrames_set(HandleRef s, int v) => Guard(() => Write(s, "VideoMaxBFrames", v));
  public static int MP4ExporterSettings_GetAudioBitrateAverage(HandleRef s) => Guard(() => Read<int>(s, "AudioBitrateAverage"));
  public static void MP4ExporterSettings_SetAudioBitrateAverage(HandleRef s, int v) => Guard(() => Write(s, "AudioBitrateAverage", v));
  public static int MP4ExporterSettings_AudioBitrateAverage_get(HandleRef s) => Guard(() => Read<int>(s, "AudioBitrateAverage"));
  public static void MP4ExporterSettings_AudioBitrateAverage_set(HandleRef s, int v) => Guard(() => Write(s, "AudioBitrateAverage", v));

  public static IntPtr new_RenderOptions__SWIG_0() => Guard(() => Add(new Settings()));
  public static IntPtr new_RenderOptions__SWIG_1(HandleRef o) => Guard(() => Add(new Settings(Get<Settings>(o))));
  public static void delete_RenderOptions(HandleRef o) => Guard(() => Delete(o));
  public static int RenderOptions_GetRendererBackEnd(HandleRef o) => Guard(() => Read<int>(o, "RendererBackEnd"));
  public static void RenderOptions_SetRendererBackEnd(HandleRef o, int v) => Guard(() => Write(o, "RendererBackEnd", v));
  public static int RenderOptions_RendererBackEnd_get(HandleRef o) => Guard(() => Read<int>(o, "RendererBackEnd"));
  public static void RenderOptions_RendererBackEnd_set(HandleRef o, int v) => Guard(() => Write(o, "RendererBackEnd", v));
  public static int RenderOptions_GetPreferredDecodingFramework(HandleRef o) => Guard(() => Read<int>(o, "PreferredDecodingFramework"));
  public static void RenderOptions_SetPreferredDecodingFramework(HandleRef o, int v) => Guard(() => Write(o, "PreferredDecodingFramework", v));
  public static int RenderOptions_PreferredDecodingFramework_get(HandleRef o) => Guard(() => Read<int>(o, "PreferredDecodingFramework"));
  public static void RenderOptions_PreferredDecodingFramework_set(HandleRef o, int v) => Guard(() => Write(o, "PreferredDecodingFramework", v));
  public static bool RenderOptions_GetShouldRenderCaptions(HandleRef o) => Guard(() => Read<bool>(o, "ShouldRenderCaptions"));
  public static void RenderOptions_SetShouldRenderCaptions(HandleRef o, bool v) => Guard(() => Write(o, "ShouldRenderCaptions", v));
  public static bool RenderOptions_ShouldRenderCaptions_get(HandleRef o) => Guard(() => Read<bool>(o, "ShouldRenderCaptions"));
  public static void RenderOptions_ShouldRenderCaptions_set(HandleRef o, bool v) => Guard(() => Write(o, "ShouldRenderCaptions", v));
  public static string RenderOptions_GetGpuName(HandleRef o) => Guard(() => Read<string>(o, "GpuName") ?? "");
  public static void RenderOptions_SetGpuName(HandleRef o, string v) => Guard(() => Write(o, "GpuName", v));
  public static string RenderOptions_GpuName_get(HandleRef o) => Guard(() => Read<string>(o, "GpuName") ?? "");
  public static void RenderOptions_GpuName_set(HandleRef o, string v) => Guard(() => Write(o, "GpuName", v));
}

}
