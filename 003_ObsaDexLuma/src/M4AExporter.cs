/*
 * Wraps a native M4A export object in a managed handle, so C# code can build an exporter from a
 * project, an output path, settings and an optional VST library, then set its range and progress
 * handler and start, cancel or wait on it. Each method passes the stored pointer to the interop
 * layer, then rethrows any exception the native side left pending. Dispose deletes the native
 * object only when this wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma {

public class M4AExporter : global::System.IDisposable, IExporter {
  /// <summary>
  /// Holds the native pointer together with this object, so the object stays alive during interop
  /// calls; it becomes a zero handle after disposal.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object; the public constructors set it to true,
  /// and the internal constructor takes it from the caller.
  /// </summary>
  protected bool swigCMemOwn;

  internal M4AExporter(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(M4AExporter obj) {
    // A null wrapper maps to a zero handle, so a native call can receive an absent argument.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~M4AExporter() {
    // Runs only when Dispose was never called, because Dispose suppresses finalization.
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    global::System.GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    // Serializes concurrent disposal so that the native object is deleted at most once.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Cleared before the delete call, so a later Dispose cannot delete the object again.
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_M4AExporter(swigCPtr);
        }
        // A zero handle turns later Dispose calls into no-ops, and any method called afterwards
        // passes a zero pointer to native code.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  HandleRef IExporter.GetInterfaceCPtr() {
    // Asks the native side for this object's IExporter view, which may be a different pointer from
    // swigCPtr.
    return new HandleRef(this, LumaSWIGWrapperPINVOKE.M4AExporter_IExporter_GetInterfaceCPtr(swigCPtr.Handle));
  }

  public static string Extension() {
    string ret = LumaSWIGWrapperPINVOKE.M4AExporter_Extension();
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native constructor runs before this body, so the wrapper already holds the returned
  /// pointer with ownership when a pending native error is thrown here.
  /// </summary>
  public M4AExporter(ProjectInternal project, string outputFilePath, M4AExporterSettings exporterSettings, SimpleVSTLibrary vstLibrary) : this(LumaSWIGWrapperPINVOKE.new_M4AExporter__SWIG_0(ProjectInternal.getCPtr(project), outputFilePath, M4AExporterSettings.getCPtr(exporterSettings), SimpleVSTLibrary.getCPtr(vstLibrary)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same as the constructor above, but with no VST library argument.
  /// </summary>
  public M4AExporter(ProjectInternal project, string outputFilePath, M4AExporterSettings exporterSettings) : this(LumaSWIGWrapperPINVOKE.new_M4AExporter__SWIG_1(ProjectInternal.getCPtr(project), outputFilePath, M4AExporterSettings.getCPtr(exporterSettings)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void SetRangeToExport(SWIGTYPE_p_CSMediaLib__CSTimeRange rangeToExport) {
    LumaSWIGWrapperPINVOKE.M4AExporter_SetRangeToExport(swigCPtr, SWIGTYPE_p_CSMediaLib__CSTimeRange.getCPtr(rangeToExport));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void SetProgressHandler(SWIGTYPE_p_std__functionT_void_fintF_t progressHandlerFunc) {
    LumaSWIGWrapperPINVOKE.M4AExporter_SetProgressHandler(swigCPtr, SWIGTYPE_p_std__functionT_void_fintF_t.getCPtr(progressHandlerFunc));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual int CurrentProgressPercentage() {
    int ret = LumaSWIGWrapperPINVOKE.M4AExporter_CurrentProgressPercentage(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void Start() {
    LumaSWIGWrapperPINVOKE.M4AExporter_Start(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void Cancel() {
    LumaSWIGWrapperPINVOKE.M4AExporter_Cancel(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void WaitUntilFinished() {
    LumaSWIGWrapperPINVOKE.M4AExporter_WaitUntilFinished(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string CurrentErrorMessage() {
    string ret = LumaSWIGWrapperPINVOKE.M4AExporter_CurrentErrorMessage(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SimpleVSTLibrary VstLibrary() {
    // The returned wrapper is marked as owner of its pointer, so disposing it deletes that native
    // object.
    SimpleVSTLibrary ret = new SimpleVSTLibrary(LumaSWIGWrapperPINVOKE.M4AExporter_VstLibrary(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
