/*
 * Declares a disposable exporter: callers set a range and a progress callback, start, cancel or
 * wait, and read the progress percentage, error message and VST library.
 */
namespace ObsaDex.Luma {

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

public interface IExporter : IDisposable {
    /// <summary>
    /// The attribute hides this handle accessor from editor completion lists.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    HandleRef GetInterfaceCPtr();
    void SetRangeToExport(SWIGTYPE_p_CSMediaLib__CSTimeRange rangeToExport);
    void SetProgressHandler(SWIGTYPE_p_std__functionT_void_fintF_t progressHandlerFunc);
    int CurrentProgressPercentage();
    void Start();
    void Cancel();
    void WaitUntilFinished();
    string CurrentErrorMessage();
    SimpleVSTLibrary VstLibrary();
}

}
