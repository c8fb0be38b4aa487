/*
 * Wraps a native library object that can be created empty, from a folder path, or from an existing
 * shared-pointer library handle. Once created, it can be queried as an indexed list of IDs. Each
 * call reaches the native object and rethrows a pending native exception. Dispose or the finalizer
 * deletes the owned native object at most once, guarded by a lock and a zeroed handle.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

public class SimpleVSTLibrary : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  
  internal SimpleVSTLibrary(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  internal static HandleRef getCPtr(SimpleVSTLibrary obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SimpleVSTLibrary() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Ownership is cleared before the native delete, so a repeated call cannot delete twice.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_SimpleVSTLibrary(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public SimpleVSTLibrary() : this(LumaSWIGWrapperPINVOKE.new_SimpleVSTLibrary__SWIG_0(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The path string is marshalled to native code as is. No existence or format check is made on
  /// the managed side.
  /// </summary>
  public SimpleVSTLibrary(string vstFolderPath) : this(LumaSWIGWrapperPINVOKE.new_SimpleVSTLibrary__SWIG_1(vstFolderPath), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A null vstLibrary becomes a zero pointer through getCPtr.
  /// </summary>
  public SimpleVSTLibrary(SWIGTYPE_p_boost__shared_ptrT_TSCVST__IVSTLibrary_t vstLibrary) : this(LumaSWIGWrapperPINVOKE.new_SimpleVSTLibrary__SWIG_2(SWIGTYPE_p_boost__shared_ptrT_TSCVST__IVSTLibrary_t.getCPtr(vstLibrary)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public SWIGTYPE_p_boost__shared_ptrT_TSCVST__IVSTLibrary_t VstLibrary() {
    // Each call returns a new wrapper, constructed with ownership set to true, around the returned
    // shared-pointer handle.
    SWIGTYPE_p_boost__shared_ptrT_TSCVST__IVSTLibrary_t ret = new SWIGTYPE_p_boost__shared_ptrT_TSCVST__IVSTLibrary_t(LumaSWIGWrapperPINVOKE.SimpleVSTLibrary_VstLibrary(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Read from the native object on every call, with nothing cached in the wrapper.
  /// </summary>
  public int AvailableVSTIDCount() {
    int ret = LumaSWIGWrapperPINVOKE.SimpleVSTLibrary_AvailableVSTIDCount(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// index is passed unchecked, so any bounds handling happens on the native side.
  /// </summary>
  public string VSTIDAtIndex(int index) {
    string ret = LumaSWIGWrapperPINVOKE.SimpleVSTLibrary_VSTIDAtIndex(swigCPtr, index);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The string goes straight to the native object and is not stored on the managed side.
  /// </summary>
  public void SetAccusonusUnlockKey(string unlockKey) {
    LumaSWIGWrapperPINVOKE.SimpleVSTLibrary_SetAccusonusUnlockKey(swigCPtr, unlockKey);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
