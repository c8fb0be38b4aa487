// Stand-in for the native engine's preview player and audio plug-in library (see
// LumaSWIGWrapperPINVOKE.cs). The preview keeps a playback clock in milliseconds and renders
// nothing; the plug-in library lists the plug-in files of its folder and loads none.
namespace ObsaDex.Luma {

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

internal static partial class LumaSWIGWrapperPINVOKE {

  private sealed class Plugins {
    private static readonly string[] PluginExtensions = { ".dll", ".vst3" };

    public Plugins(string folder) {
      Ids = folder == null || !Directory.Exists(folder)
        ? new string[0]
        : Directory.GetFiles(folder)
            .Where(f => PluginExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
            .Select(Path.GetFileNameWithoutExtension)
            .OrderBy(id => id, StringComparer.Ordinal)
            .ToArray();
    }

    public string[] Ids { get; }
  }

  private sealed class Preview {
    private readonly Stopwatch playing = new Stopwatch();
    private long startTime;
    private long endTime = long.MaxValue;

    public Preview(Plugins plugins) {
      Plugins = plugins ?? new Plugins(null);
    }

    public Plugins Plugins { get; }

    /// <summary>The clock now; a range that has played to its end stops the clock there.</summary>
    private long Now() {
      long now = startTime + playing.ElapsedMilliseconds;
      if (playing.IsRunning && now >= endTime) {
        startTime = now = endTime;
        playing.Reset();
      }
      return now;
    }

    public bool IsPlaying() {
      lock (this) {
        Now();
        return playing.IsRunning;
      }
    }

    public long CurrentTime() {
      lock (this) {
        return Now();
      }
    }

    public void Play() {
      lock (this) {
        startTime = Now();
        endTime = long.MaxValue;
        playing.Restart();
      }
    }

    public void PlayRange(long start, long duration) {
      lock (this) {
        startTime = start;
        endTime = start + duration;
        playing.Restart();
      }
    }

    public void Pause() {
      lock (this) {
        startTime = Now();
        playing.Reset();
      }
    }

    public void SeekTo(long time) {
      lock (this) {
        Now();
        startTime = time;
        if (playing.IsRunning)
          playing.Restart();
      }
    }
  }

  public static IntPtr new_SimplePreview__SWIG_0(HandleRef p, HandleRef vst) => Guard(() => { Get<Project>(p); return Add(new Preview(Opt<Plugins>(vst))); });
  public static IntPtr new_SimplePreview__SWIG_1(HandleRef p) => Guard(() => { Get<Project>(p); return Add(new Preview(null)); });
  public static void delete_SimplePreview(HandleRef v) => Guard(() => Delete(v));
  public static void SimplePreview_Play(HandleRef v) => Guard(() => Get<Preview>(v).Play());
  public static void SimplePreview_PlayRange(HandleRef v, long start, long duration) => Guard(() => Get<Preview>(v).PlayRange(start, duration));
  public static void SimplePreview_Pause(HandleRef v) => Guard(() => Get<Preview>(v).Pause());
  public static bool SimplePreview_IsPlaying(HandleRef v) => Guard(() => Get<Preview>(v).IsPlaying());
  public static void SimplePreview_SeekTo(HandleRef v, long time) => Guard(() => Get<Preview>(v).SeekTo(time));
  public static long SimplePreview_CurrentTime(HandleRef v) => Guard(() => Get<Preview>(v).CurrentTime());
  public static IntPtr SimplePreview_SimpleVSTLibrary(HandleRef v) => Guard(() => Add(Get<Preview>(v).Plugins));
  public static void SimplePreview_AddAudioRenderingCallback(HandleRef v, HandleRef f) => Guard(() => { Get<Preview>(v); Get<object>(f); });
  public static void SimplePreview_RemoveAudioRenderingCallback(HandleRef v, HandleRef f) => Guard(() => { Get<Preview>(v); Get<object>(f); });

  public static IntPtr new_SimpleVSTLibrary__SWIG_0() => Guard(() => Add(new Plugins(null)));
  public static IntPtr new_SimpleVSTLibrary__SWIG_1(string folder) => Guard(() => Add(new Plugins(folder)));
  public static IntPtr new_SimpleVSTLibrary__SWIG_2(HandleRef library) => Guard(() => Add(Get<Plugins>(library)));
  public static void delete_SimpleVSTLibrary(HandleRef l) => Guard(() => Delete(l));
  public static IntPtr SimpleVSTLibrary_VstLibrary(HandleRef l) => Guard(() => Add(Get<Plugins>(l)));
  public static int SimpleVSTLibrary_AvailableVSTIDCount(HandleRef l) => Guard(() => Get<Plugins>(l).Ids.Length);
  public static string SimpleVSTLibrary_VSTIDAtIndex(HandleRef l, int index) => Guard(() => Get<Plugins>(l).Ids[index]);
  public static void SimpleVSTLibrary_SetAccusonusUnlockKey(HandleRef l, string key) => Guard(() => { Get<Plugins>(l); });
}

}
