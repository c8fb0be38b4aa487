// Stand-in for the native media engine library (LumaSWIGWrapper) and its SWIG P/Invoke class.
// The real class imports the engine's C entry points; this one does their work in managed code on
// a handle table of plain objects, so that the ObsaDex.Luma wrappers run without the engine.
namespace ObsaDex.Luma {

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static partial class LumaSWIGWrapperPINVOKE {

  /// <summary>
  /// An engine error waiting to be rethrown by the wrapper that made the call, on the same thread.
  /// </summary>
  public class SWIGPendingException {
    [ThreadStatic]
    private static Exception pendingException;

    public static bool Pending {
      get { return pendingException != null; }
    }

    public static void Set(Exception e) {
      if (pendingException == null)
        pendingException = e;
    }

    public static Exception Retrieve() {
      Exception e = pendingException;
      pendingException = null;
      return e;
    }
  }

  // Handle table: each native pointer handed out is a key here. An object may sit under several
  // handles (an owned copy and a borrowed pointer); deleting a handle drops that handle only.
  private static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
  private static readonly Dictionary<object, IntPtr> pointers = new Dictionary<object, IntPtr>();
  private static long lastHandle;

  /// <summary>A new handle to o, for a result that the caller owns and deletes.</summary>
  private static IntPtr Add(object o) {
    lock (objects) {
      IntPtr h = new IntPtr(++lastHandle);
      objects[h] = o;
      if (!pointers.ContainsKey(o))
        pointers[o] = h;
      return h;
    }
  }

  /// <summary>The handle of o that is already out, for a borrowed pointer that nobody deletes.</summary>
  private static IntPtr Ptr(object o) {
    lock (objects) {
      IntPtr h;
      return pointers.TryGetValue(o, out h) ? h : Add(o);
    }
  }

  private static T Get<T>(HandleRef h) where T : class {
    lock (objects) {
      object o;
      if (!objects.TryGetValue(h.Handle, out o))
        throw new ArgumentNullException(typeof(T).Name, "No engine object at this pointer.");
      return (T)o;
    }
  }

  /// <summary>An optional argument: a null pointer gives null.</summary>
  private static T Opt<T>(HandleRef h) where T : class {
    return h.Handle == IntPtr.Zero ? null : Get<T>(h);
  }

  private static void Delete(HandleRef h) {
    lock (objects) {
      object o;
      if (objects.TryGetValue(h.Handle, out o)) {
        objects.Remove(h.Handle);
        IntPtr first;
        if (pointers.TryGetValue(o, out first) && first == h.Handle)
          pointers.Remove(o);
      }
    }
  }

  // Every entry point runs its work through Guard: an error becomes the pending exception that the
  // calling wrapper rethrows, as the native library reports its C++ exceptions.
  private static T Guard<T>(Func<T> work) {
    try {
      return work();
    } catch (Exception e) {
      SWIGPendingException.Set(e);
      return default(T);
    }
  }

  private static void Guard(Action work) {
    try {
      work();
    } catch (Exception e) {
      SWIGPendingException.Set(e);
    }
  }

  /// <summary>A project: the source that exporters and previews are made from.</summary>
  private sealed class Project {
  }

  public static IntPtr new_ProjectInternal() => Guard(() => Add(new Project()));
  public static void delete_ProjectInternal(HandleRef p) => Guard(() => Delete(p));
  public static void delete_Media(HandleRef m) => Guard(() => Delete(m));

  // The engine's MP4 defaults (bit rates in kbit/s, keyframe interval in frames, size in pixels).
  public static int DEF_MP4_VIDEO_BITRATE_get() => 5000;
  public static int DEF_MP4_VIDEO_MAX_BITRATE_get() => 8000;
  public static int DEF_MP4_VIDEO_MIN_BITRATE_get() => 1000;
  public static int DEF_MP4_VIDEO_QUALITY_get() => 70;
  public static int DEF_MP4_VIDEO_KEYFRAME_INTERVAL_get() => 30;
  public static int DEF_MP4_VIDEO_MAX_B_FRAMES_get() => 2;
  public static int DEF_MP4_VIDEO_MAX_WIDTH_get() => 3840;
  public static int DEF_MP4_VIDEO_MAX_HEIGHT_get() => 2160;
}

}
