/*
 * Wraps a native project handle. The public constructor asks native code for a new project and
 * owns it. The internal constructor wraps a pointer that native code hands over, and owns it only
 * when told to. Dispose, called directly or from the finalizer, deletes an owned project once and
 * then clears the handle.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// A native project, the source that exporters and previews read.
/// </summary>
public class ProjectInternal : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ProjectInternal(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ProjectInternal obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ProjectInternal() {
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
          LumaSWIGWrapperPINVOKE.delete_ProjectInternal(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public ProjectInternal() : this(LumaSWIGWrapperPINVOKE.new_ProjectInternal(), true) {
    // The native call reports failure by leaving a pending exception, which is rethrown here as a
    // managed one.
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
