/*
 * Wraps a native MP3 exporter object. Each method forwards to a LumaSWIGWrapperPINVOKE entry point
 * with the stored handle, then checks SWIGPendingException and rethrows any exception the native
 * call left pending. The public constructors create the native exporter from a ProjectInternal, an
 * output path and MP3ExporterSettings, optionally with a SimpleVSTLibrary, and mark it as owned.
 * Dispose or the finalizer then deletes it once. The range, progress handler, Start, Cancel and
 * WaitUntilFinished calls and the progress and error queries all go through that one handle.
 */
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma {

public class MP3Exporter : IExporter, IDisposable {
  /// <summary>
  /// Native pointer held in a HandleRef tied to this wrapper, which keeps the wrapper from being
  /// collected while a P/Invoke call that uses it is running.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// When true, this wrapper deletes the native exporter on disposal; both public constructors set
  /// it.
  /// </summary>
  protected bool swigCMemOwn;

  internal MP3Exporter(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(MP3Exporter obj) {
    // A null wrapper becomes a zero handle, so native code receives a null pointer and no
    // NullReferenceException is raised here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MP3Exporter() {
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
          // The flag is cleared before the delete call so the native object is deleted at most
          // once; later calls find a zero handle and skip the block.
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_MP3Exporter(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  HandleRef IExporter.GetInterfaceCPtr() {
    // Passes the raw pointer rather than the HandleRef, and wraps the pointer that native code
    // returns for the IExporter interface in a HandleRef tied to this wrapper.
    return new HandleRef(this, LumaSWIGWrapperPINVOKE.MP3Exporter_IExporter_GetInterfaceCPtr(swigCPtr.Handle));
  }

  public static string Extension() {
    string ret = LumaSWIGWrapperPINVOKE.MP3Exporter_Extension();
    // Native errors are reported by leaving a pending exception; it is retrieved and thrown here,
    // so in that case the string is never returned.
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A null project, settings or library argument is sent as a zero pointer by getCPtr. The chained
  /// constructor has already stored the owned handle by the time the pending-exception check runs.
  /// </summary>
  public MP3Exporter(ProjectInternal project, string outputFilePath, MP3ExporterSettings exporterSettings, SimpleVSTLibrary vstLibrary) : this(LumaSWIGWrapperPINVOKE.new_MP3Exporter__SWIG_0(ProjectInternal.getCPtr(project), outputFilePath, MP3ExporterSettings.getCPtr(exporterSettings), SimpleVSTLibrary.getCPtr(vstLibrary)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public MP3Exporter(ProjectInternal project, string outputFilePath, MP3ExporterSettings exporterSettings) : this(LumaSWIGWrapperPINVOKE.new_MP3Exporter__SWIG_1(ProjectInternal.getCPtr(project), outputFilePath, MP3ExporterSettings.getCPtr(exporterSettings)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void SetRangeToExport(SWIGTYPE_p_CSMediaLib__CSTimeRange rangeToExport) {
    LumaSWIGWrapperPINVOKE.MP3Exporter_SetRangeToExport(swigCPtr, SWIGTYPE_p_CSMediaLib__CSTimeRange.getCPtr(rangeToExport));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void SetProgressHandler(SWIGTYPE_p_std__functionT_void_fintF_t progressHandlerFunc) {
    LumaSWIGWrapperPINVOKE.MP3Exporter_SetProgressHandler(swigCPtr, SWIGTYPE_p_std__functionT_void_fintF_t.getCPtr(progressHandlerFunc));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual int CurrentProgressPercentage() {
    int ret = LumaSWIGWrapperPINVOKE.MP3Exporter_CurrentProgressPercentage(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void Start() {
    LumaSWIGWrapperPINVOKE.MP3Exporter_Start(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void Cancel() {
    LumaSWIGWrapperPINVOKE.MP3Exporter_Cancel(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void WaitUntilFinished() {
    LumaSWIGWrapperPINVOKE.MP3Exporter_WaitUntilFinished(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string CurrentErrorMessage() {
    string ret = LumaSWIGWrapperPINVOKE.MP3Exporter_CurrentErrorMessage(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SimpleVSTLibrary VstLibrary() {
    // Created with ownership true, so disposing the returned wrapper deletes the native object
    // that MP3Exporter_VstLibrary returned.
    SimpleVSTLibrary ret = new SimpleVSTLibrary(LumaSWIGWrapperPINVOKE.MP3Exporter_VstLibrary(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
