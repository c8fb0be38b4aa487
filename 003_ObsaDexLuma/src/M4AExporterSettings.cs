/*
 * Wraps a native M4A exporter settings object, which the M4AExporter constructors receive as a
 * pointer. It uses the same pattern as other wrappers: the native object is deleted only if this
 * wrapper owns it, and the handle is zeroed afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma {

public class M4AExporterSettings : global::System.IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal M4AExporterSettings(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(M4AExporterSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~M4AExporterSettings() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    global::System.GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_M4AExporterSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Creates a new native settings object owned by this wrapper and rethrows any exception left
  /// pending during construction.
  /// </summary>
  public M4AExporterSettings() : this(LumaSWIGWrapperPINVOKE.new_M4AExporterSettings(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public SWIGTYPE_p_CSEncodeLib__M4AExporterSettings ExporterSettings() {
    // Exposes the underlying native settings for direct configuration; this wrapper is created
    // with a false ownership flag, so it is not marked as the owner.
    SWIGTYPE_p_CSEncodeLib__M4AExporterSettings ret = new SWIGTYPE_p_CSEncodeLib__M4AExporterSettings(LumaSWIGWrapperPINVOKE.M4AExporterSettings_ExporterSettings(swigCPtr), false);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
