/*
 * Controls playback of a ProjectInternal through a native preview object built from the project,
 * optionally with a library handle. Play, PlayRange, Pause and SeekTo forward commands. IsPlaying
 * and CurrentTime read state back from the native object on every call. Audio callbacks are added
 * and removed by passing shared-pointer handles. As in the other wrappers, each call rethrows a
 * pending native exception, and the owned native object is deleted once, by Dispose or by the
 * finalizer.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

public class SimplePreview : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  
  internal SimplePreview(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  internal static HandleRef getCPtr(SimplePreview obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SimplePreview() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_SimplePreview(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Both constructors pass the project's handle through getCPtr. A null project or library
  /// therefore becomes a zero pointer rather than a managed exception.
  /// </summary>
  public SimplePreview(ProjectInternal project, SWIGTYPE_p_SimpleVSTLibrary vstLibrary) : this(LumaSWIGWrapperPINVOKE.new_SimplePreview__SWIG_0(ProjectInternal.getCPtr(project), SWIGTYPE_p_SimpleVSTLibrary.getCPtr(vstLibrary)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Variant without a library argument; it uses a separate native constructor entry point.
  /// </summary>
  public SimplePreview(ProjectInternal project) : this(LumaSWIGWrapperPINVOKE.new_SimplePreview__SWIG_1(ProjectInternal.getCPtr(project)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Play() {
    LumaSWIGWrapperPINVOKE.SimplePreview_Play(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// startTime and duration cross as 64-bit values unchanged. No range or sign check happens on the
  /// managed side.
  /// </summary>
  public void PlayRange(long startTime, long duration) {
    LumaSWIGWrapperPINVOKE.SimplePreview_PlayRange(swigCPtr, startTime, duration);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Pause() {
    LumaSWIGWrapperPINVOKE.SimplePreview_Pause(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool IsPlaying() {
    bool ret = LumaSWIGWrapperPINVOKE.SimplePreview_IsPlaying(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// globalTime is forwarded unchecked.
  /// </summary>
  public void SeekTo(long globalTime) {
    LumaSWIGWrapperPINVOKE.SimplePreview_SeekTo(swigCPtr, globalTime);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public long CurrentTime() {
    long ret = LumaSWIGWrapperPINVOKE.SimplePreview_CurrentTime(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_SimpleVSTLibrary SimpleVSTLibrary() {
    // Every call wraps the returned pointer in a new SWIGTYPE_p_SimpleVSTLibrary object, so
    // repeated calls yield distinct wrapper instances.
    SWIGTYPE_p_SimpleVSTLibrary ret = new SWIGTYPE_p_SimpleVSTLibrary(LumaSWIGWrapperPINVOKE.SimplePreview_SimpleVSTLibrary(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Only the native pointer behind arg0 is passed. This wrapper keeps no reference to arg0 itself.
  /// </summary>
  public void AddAudioRenderingCallback(SWIGTYPE_p_boost__shared_ptrT_std__functionT_void_fint_int_float_ppF_t_t arg0) {
    LumaSWIGWrapperPINVOKE.SimplePreview_AddAudioRenderingCallback(swigCPtr, SWIGTYPE_p_boost__shared_ptrT_std__functionT_void_fint_int_float_ppF_t_t.getCPtr(arg0));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes the same shared-pointer handle type as AddAudioRenderingCallback and forwards only its
  /// native pointer.
  /// </summary>
  public void RemoveAudioRenderingCallback(SWIGTYPE_p_boost__shared_ptrT_std__functionT_void_fint_int_float_ppF_t_t arg0) {
    LumaSWIGWrapperPINVOKE.SimplePreview_RemoveAudioRenderingCallback(swigCPtr, SWIGTYPE_p_boost__shared_ptrT_std__functionT_void_fint_int_float_ppF_t_t.getCPtr(arg0));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
