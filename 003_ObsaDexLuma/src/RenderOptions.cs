/*
 * Wraps a native render-options object behind a managed class that holds its pointer and an
 * ownership flag. Each accessor passes the stored handle to a LumaSWIGWrapperPINVOKE entry point,
 * then rethrows any exception the native layer left pending, so native failures surface as managed
 * exceptions once the call returns. The ownership flag decides whether Dispose or the finalizer
 * deletes the native object. After disposal the handle is zero, and later calls pass a null
 * pointer.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

public class RenderOptions : IDisposable {
  /// <summary>
  /// Native pointer. The wrapper reference inside the HandleRef keeps this object reachable for the
  /// length of each P/Invoke call, so the finalizer cannot delete the native object while a call is
  /// using it.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object. The public constructors always pass
  /// true.
  /// </summary>
  protected bool swigCMemOwn;
  
  /// <summary>
  /// Adopts an existing native pointer. Pass false when other code owns it, so disposing this
  /// wrapper leaves the native object alone.
  /// </summary>
  internal RenderOptions(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  /// <summary>
  /// Gives callers the handle to pass to native code. A null wrapper maps to a zero pointer instead
  /// of throwing.
  /// </summary>
  internal static HandleRef getCPtr(RenderOptions obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization.
  /// </summary>
  ~RenderOptions() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// The lock serialises an explicit Dispose against the finalizer. Ownership is cleared before the
  /// native delete and the handle is zeroed afterwards, so a second call finds a zero handle and
  /// does nothing. A non-owning wrapper just forgets the pointer.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_RenderOptions(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Creates a new native object that this wrapper owns. A native failure is rethrown here, after
  /// the chained constructor has already stored the pointer.
  /// </summary>
  public RenderOptions() : this(LumaSWIGWrapperPINVOKE.new_RenderOptions__SWIG_0(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Builds a new owned native object from the native options behind renderOptions. A null argument
  /// sends a zero pointer.
  /// </summary>
  public RenderOptions(SWIGTYPE_p_CSRenderLib__RenderOptions renderOptions) : this(LumaSWIGWrapperPINVOKE.new_RenderOptions__SWIG_1(SWIGTYPE_p_CSRenderLib__RenderOptions.getCPtr(renderOptions)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public CSRenderLib_Renderer GetRendererBackEnd() {
    // The native int is cast to the enum without validation. A value with no named member comes
    // back as an unnamed enum value, not an error.
    CSRenderLib_Renderer ret = (CSRenderLib_Renderer)LumaSWIGWrapperPINVOKE.RenderOptions_GetRendererBackEnd(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetRendererBackEnd(CSRenderLib_Renderer rendererBackEnd) {
    // The enum crosses as its int value.
    LumaSWIGWrapperPINVOKE.RenderOptions_SetRendererBackEnd(swigCPtr, (int)rendererBackEnd);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public DecodingFramework GetPreferredDecodingFramework() {
    DecodingFramework ret = (DecodingFramework)LumaSWIGWrapperPINVOKE.RenderOptions_GetPreferredDecodingFramework(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetPreferredDecodingFramework(DecodingFramework preferredDecodingFramework) {
    LumaSWIGWrapperPINVOKE.RenderOptions_SetPreferredDecodingFramework(swigCPtr, (int)preferredDecodingFramework);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool GetShouldRenderCaptions() {
    bool ret = LumaSWIGWrapperPINVOKE.RenderOptions_GetShouldRenderCaptions(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetShouldRenderCaptions(bool shouldRenderCaptions) {
    LumaSWIGWrapperPINVOKE.RenderOptions_SetShouldRenderCaptions(swigCPtr, shouldRenderCaptions);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public string GetGpuName() {
    string ret = LumaSWIGWrapperPINVOKE.RenderOptions_GetGpuName(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetGpuName(string gpuName) {
    LumaSWIGWrapperPINVOKE.RenderOptions_SetGpuName(swigCPtr, gpuName);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// These properties call separate _get/_set native entry points from the Get/Set methods above,
  /// although both take the same handle.
  /// </summary>
  public DecodingFramework PreferredDecodingFramework {
    set {
      LumaSWIGWrapperPINVOKE.RenderOptions_PreferredDecodingFramework_set(swigCPtr, (int)value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      DecodingFramework ret = (DecodingFramework)LumaSWIGWrapperPINVOKE.RenderOptions_PreferredDecodingFramework_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public CSRenderLib_Renderer RendererBackEnd {
    set {
      LumaSWIGWrapperPINVOKE.RenderOptions_RendererBackEnd_set(swigCPtr, (int)value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      CSRenderLib_Renderer ret = (CSRenderLib_Renderer)LumaSWIGWrapperPINVOKE.RenderOptions_RendererBackEnd_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool ShouldRenderCaptions {
    set {
      LumaSWIGWrapperPINVOKE.RenderOptions_ShouldRenderCaptions_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = LumaSWIGWrapperPINVOKE.RenderOptions_ShouldRenderCaptions_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Strings are marshalled in both directions on every access. Nothing is cached in the wrapper.
  /// </summary>
  public string GpuName {
    set {
      LumaSWIGWrapperPINVOKE.RenderOptions_GpuName_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = LumaSWIGWrapperPINVOKE.RenderOptions_GpuName_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }
}

}
