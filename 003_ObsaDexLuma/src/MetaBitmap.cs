/*
 * Owns a native MetaBitmap, created empty or from a
 * SWIGTYPE_p_std__shared_ptrT_CSRenderLib__MetaBitmap_t wrapper, which Dispose or the finalizer
 * deletes once. Buffer returns a raw pointer, while width, height and stride come from separate
 * native calls; each call is followed by the pending-exception check.
 */
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma {

public class MetaBitmap : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Set by both public constructors, so Dispose deletes the native bitmap they create.
  /// </summary>
  protected bool swigCMemOwn;

  internal MetaBitmap(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(MetaBitmap obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MetaBitmap() {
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
          LumaSWIGWrapperPINVOKE.delete_MetaBitmap(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public MetaBitmap() : this(LumaSWIGWrapperPINVOKE.new_MetaBitmap__SWIG_0(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The shared_ptr wrapper is passed by its pointer, and a null one is sent as a zero pointer; the
  /// new native object is owned here.
  /// </summary>
  public MetaBitmap(SWIGTYPE_p_std__shared_ptrT_CSRenderLib__MetaBitmap_t metaBitmap) : this(LumaSWIGWrapperPINVOKE.new_MetaBitmap__SWIG_1(SWIGTYPE_p_std__shared_ptrT_CSRenderLib__MetaBitmap_t.getCPtr(metaBitmap)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public IntPtr Buffer() {
    // The IntPtr carries no length; width, height and stride are the only size information this
    // class exposes.
    IntPtr ret = LumaSWIGWrapperPINVOKE.MetaBitmap_Buffer(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// GetWidth and the Width property call different native entry points; this class does not check
  /// that they agree.
  /// </summary>
  public uint GetWidth() {
    uint ret = LumaSWIGWrapperPINVOKE.MetaBitmap_GetWidth(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetHeight() {
    uint ret = LumaSWIGWrapperPINVOKE.MetaBitmap_GetHeight(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Stride is signed while width and height are unsigned, so code that combines them needs
  /// explicit casts.
  /// </summary>
  public int GetStride() {
    int ret = LumaSWIGWrapperPINVOKE.MetaBitmap_GetStride(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint Width {
    get {
      // Each read makes a new native call; the value is not cached here.
      uint ret = LumaSWIGWrapperPINVOKE.MetaBitmap_Width_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public uint Height {
    get {
      uint ret = LumaSWIGWrapperPINVOKE.MetaBitmap_Height_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public int Stride {
    get {
      int ret = LumaSWIGWrapperPINVOKE.MetaBitmap_Stride_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

}

}
