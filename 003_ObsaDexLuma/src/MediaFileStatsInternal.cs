/*
 * Wraps a native media-file statistics object reached through LumaSWIGWrapperPINVOKE. The path
 * constructor creates the native object and takes ownership of it. Each getter passes the stored
 * handle to a native call, then rethrows any exception the native side left pending. Dispose or
 * the finalizer releases the native object, and only when this wrapper owns it.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

public class MediaFileStatsInternal : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// When false, disposal only clears the handle and does not delete the native object.
  /// </summary>
  protected bool swigCMemOwn;

  internal MediaFileStatsInternal(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  internal static HandleRef getCPtr(MediaFileStatsInternal obj) {
    // A null wrapper maps to a zero handle instead of throwing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MediaFileStatsInternal() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    System.GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Ownership is cleared before the delete, and the handle is zeroed below, so a later
          // Dispose or finalizer run skips the delete.
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_MediaFileStatsInternal(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Ownership is passed as true, so this wrapper must be disposed to free the native object; a
  /// native failure surfaces as the pending exception thrown below.
  /// </summary>
  public MediaFileStatsInternal(string filePath) : this(LumaSWIGWrapperPINVOKE.new_MediaFileStatsInternal(filePath), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public double Duration() {
    double ret = LumaSWIGWrapperPINVOKE.MediaFileStatsInternal_Duration(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int Width() {
    int ret = LumaSWIGWrapperPINVOKE.MediaFileStatsInternal_Width(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int Height() {
    int ret = LumaSWIGWrapperPINVOKE.MediaFileStatsInternal_Height(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int AudioSampleRate() {
    int ret = LumaSWIGWrapperPINVOKE.MediaFileStatsInternal_AudioSampleRate(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
