/*
 * Owns a native MP3 exporter settings object, which the parameterless constructor creates and
 * Dispose or the finalizer deletes once; ExporterSettings exposes the underlying native settings
 * through a non-owning wrapper.
 */
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma {

public class MP3ExporterSettings : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal MP3ExporterSettings(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(MP3ExporterSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MP3ExporterSettings() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          // Runs only for an owned handle; the flag is cleared first so a repeated call cannot
          // delete twice.
          LumaSWIGWrapperPINVOKE.delete_MP3ExporterSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public MP3ExporterSettings() : this(LumaSWIGWrapperPINVOKE.new_MP3ExporterSettings(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public SWIGTYPE_p_CSEncodeLib__MP3ExporterSettings ExporterSettings() {
    // Ownership false: disposing or finalizing the returned wrapper never deletes the native
    // object it points to.
    SWIGTYPE_p_CSEncodeLib__MP3ExporterSettings ret = new SWIGTYPE_p_CSEncodeLib__MP3ExporterSettings(LumaSWIGWrapperPINVOKE.MP3ExporterSettings_ExporterSettings(swigCPtr), false);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
