/*
 * Wraps a native MP4 exporter. Every call goes through LumaSWIGWrapperPINVOKE with the stored
 * handle and is followed by a check that rethrows any exception the native side left pending. The
 * public constructors create an owned native exporter from a ProjectInternal, an output path and
 * MP4ExporterSettings, optionally with RenderOptions, and Dispose or the finalizer deletes it
 * once. Export control and the progress and error queries share that handle, which is zero after
 * Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma {

public class MP4Exporter : IExporter, IDisposable {
  /// <summary>
  /// Native pointer paired with this wrapper; the HandleRef keeps the wrapper reachable during each
  /// P/Invoke call that takes it.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Decides whether Dispose deletes the native exporter; it is true for objects built through the
  /// public constructors.
  /// </summary>
  protected bool swigCMemOwn;

  internal MP4Exporter(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(MP4Exporter obj) {
    // Maps null to a zero handle, which is what native code receives for a null argument.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MP4Exporter() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      // A zero handle means the object is already disposed or was never set, so repeated Dispose
      // calls do nothing.
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_MP4Exporter(swigCPtr);
        }
        // Reached for owned and non-owned handles alike, so a non-owning wrapper drops its pointer
        // without freeing it.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  HandleRef IExporter.GetInterfaceCPtr() {
    // Wraps the IExporter-interface pointer that native code returns for this exporter's raw
    // handle; the attribute above keeps the member out of IntelliSense.
    return new HandleRef(this, LumaSWIGWrapperPINVOKE.MP4Exporter_IExporter_GetInterfaceCPtr(swigCPtr.Handle));
  }

  /// <summary>
  /// The RenderOptions overload; a null RenderOptions is passed as a zero pointer through getCPtr.
  /// </summary>
  public MP4Exporter(ProjectInternal project, string outputFilePath, MP4ExporterSettings exporterSettings, RenderOptions renderOptions) : this(LumaSWIGWrapperPINVOKE.new_MP4Exporter__SWIG_0(ProjectInternal.getCPtr(project), outputFilePath, MP4ExporterSettings.getCPtr(exporterSettings), RenderOptions.getCPtr(renderOptions)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public MP4Exporter(ProjectInternal project, string outputFilePath, MP4ExporterSettings exporterSettings) : this(LumaSWIGWrapperPINVOKE.new_MP4Exporter__SWIG_1(ProjectInternal.getCPtr(project), outputFilePath, MP4ExporterSettings.getCPtr(exporterSettings)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void SetRangeToExport(SWIGTYPE_p_CSMediaLib__CSTimeRange rangeToExport) {
    LumaSWIGWrapperPINVOKE.MP4Exporter_SetRangeToExport(swigCPtr, SWIGTYPE_p_CSMediaLib__CSTimeRange.getCPtr(rangeToExport));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void SetProgressHandler(SWIGTYPE_p_std__functionT_void_fintF_t progressHandlerFunc) {
    LumaSWIGWrapperPINVOKE.MP4Exporter_SetProgressHandler(swigCPtr, SWIGTYPE_p_std__functionT_void_fintF_t.getCPtr(progressHandlerFunc));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns whatever percentage the native exporter reports at the moment of the call; nothing is
  /// cached on this side.
  /// </summary>
  public virtual int CurrentProgressPercentage() {
    int ret = LumaSWIGWrapperPINVOKE.MP4Exporter_CurrentProgressPercentage(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void Start() {
    LumaSWIGWrapperPINVOKE.MP4Exporter_Start(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void Cancel() {
    LumaSWIGWrapperPINVOKE.MP4Exporter_Cancel(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void WaitUntilFinished() {
    LumaSWIGWrapperPINVOKE.MP4Exporter_WaitUntilFinished(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string CurrentErrorMessage() {
    string ret = LumaSWIGWrapperPINVOKE.MP4Exporter_CurrentErrorMessage(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SimpleVSTLibrary VstLibrary() {
    // Owning wrapper: disposing it deletes the native object that MP4Exporter_VstLibrary returned.
    SimpleVSTLibrary ret = new SimpleVSTLibrary(LumaSWIGWrapperPINVOKE.MP4Exporter_VstLibrary(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
