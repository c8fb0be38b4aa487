/*
 * Forwards export control to a native exporter object, both directly and through IExporter.
 * Setters, Start, Cancel, WaitUntilFinished and the progress and error queries each pass the
 * stored handle to the native layer and rethrow any pending native exception. Lifetime follows the
 * same owned-pointer Dispose pattern as the other wrappers, and the members are virtual so
 * subclasses can override them.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// There is no public constructor here, so instances come only from the internal pointer
/// constructor.
/// </summary>
public class SimpleExporter : IExporter, IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  
  internal SimpleExporter(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  internal static HandleRef getCPtr(SimpleExporter obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SimpleExporter() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Same guarded teardown as the other wrappers: clear ownership, delete once, then zero the
  /// handle.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_SimpleExporter(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Explicit IExporter member, hidden from editor completion. It asks the native layer for this
  /// object's pointer viewed as its IExporter interface, and ties the result to this wrapper so the
  /// wrapper stays alive while the handle is passed to native calls.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  HandleRef IExporter.GetInterfaceCPtr() {
    return new HandleRef(this, LumaSWIGWrapperPINVOKE.SimpleExporter_IExporter_GetInterfaceCPtr(swigCPtr.Handle));
  }

  public virtual void SetRangeToExport(SWIGTYPE_p_CSMediaLib__CSTimeRange rangeToExport) {
    LumaSWIGWrapperPINVOKE.SimpleExporter_SetRangeToExport(swigCPtr, SWIGTYPE_p_CSMediaLib__CSTimeRange.getCPtr(rangeToExport));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The callback must be supplied as a native std::function handle, not as a managed delegate.
  /// </summary>
  public virtual void SetProgressHandler(SWIGTYPE_p_std__functionT_void_fintF_t progressHandlerFunc) {
    LumaSWIGWrapperPINVOKE.SimpleExporter_SetProgressHandler(swigCPtr, SWIGTYPE_p_std__functionT_void_fintF_t.getCPtr(progressHandlerFunc));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Queries the native object on every call. The value is not cached.
  /// </summary>
  public virtual int CurrentProgressPercentage() {
    int ret = LumaSWIGWrapperPINVOKE.SimpleExporter_CurrentProgressPercentage(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void Start() {
    LumaSWIGWrapperPINVOKE.SimpleExporter_Start(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void Cancel() {
    LumaSWIGWrapperPINVOKE.SimpleExporter_Cancel(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Control returns only when the native call returns. Any pending native exception is rethrown
  /// after that.
  /// </summary>
  public virtual void WaitUntilFinished() {
    LumaSWIGWrapperPINVOKE.SimpleExporter_WaitUntilFinished(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string CurrentErrorMessage() {
    string ret = LumaSWIGWrapperPINVOKE.SimpleExporter_CurrentErrorMessage(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SimpleVSTLibrary VstLibrary() {
    // Each call wraps the returned pointer in a new SimpleVSTLibrary marked as owning. Disposing
    // or finalizing that object therefore runs delete_SimpleVSTLibrary on the pointer it received.
    SimpleVSTLibrary ret = new SimpleVSTLibrary(LumaSWIGWrapperPINVOKE.SimpleExporter_VstLibrary(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
