// Stand-in for the native engine's exporters (see LumaSWIGWrapperPINVOKE.cs). An export runs on a
// worker thread, advances its progress to 100 and writes its output file: a text record of the
// exporter's kind and of the settings, render options and audio plug-ins it was given. It renders
// no media.
namespace ObsaDex.Luma {

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

internal static partial class LumaSWIGWrapperPINVOKE {

  /// <summary>Pause between two percent steps of an export.</summary>
  private const int ExportStepMilliseconds = 20;

  private sealed class Exporter {
    private readonly string kind;
    private readonly string outputFilePath;
    private readonly Settings settings;
    private readonly Settings renderOptions;
    private Thread worker;
    private volatile int progress;
    private volatile string errorMessage = "";
    private volatile bool cancelled;

    public Exporter(string kind, string outputFilePath, Settings settings, Settings renderOptions, Plugins plugins) {
      this.kind = kind;
      this.outputFilePath = outputFilePath;
      lock (objects) {
        this.settings = new Settings(settings);
        this.renderOptions = renderOptions == null ? null : new Settings(renderOptions);
      }
      Plugins = plugins ?? new Plugins(null);
    }

    public Plugins Plugins { get; }
    public int Progress => progress;
    public string ErrorMessage => errorMessage;

    public void Start() {
      worker = new Thread(Run) { IsBackground = true };
      worker.Start();
    }

    public void Cancel() {
      cancelled = true;
      worker?.Join(); // the worker deletes the output file before the cancel returns
    }

    public void WaitUntilFinished() {
      worker?.Join();
    }

    private void Run() {
      try {
        // The output file is opened first, so a missing folder fails the export at once.
        using (var output = new StreamWriter(outputFilePath)) {
          for (int percent = 1; percent < 100 && !cancelled; percent++) {
            Thread.Sleep(ExportStepMilliseconds);
            progress = percent;
          }
          if (!cancelled) {
            foreach (string line in Record())
              output.WriteLine(line);
          }
        }
        if (cancelled)
          File.Delete(outputFilePath);
        else
          progress = 100;
      } catch (Exception e) {
        errorMessage = e.Message;
      }
    }

    private IEnumerable<string> Record() {
      yield return "kind=" + kind;
      foreach (var setting in settings)
        yield return string.Format(CultureInfo.InvariantCulture, "{0}={1}", setting.Key, setting.Value);
      if (renderOptions != null) {
        foreach (var option in renderOptions)
          yield return string.Format(CultureInfo.InvariantCulture, "RenderOptions.{0}={1}", option.Key, option.Value);
      }
      yield return "AudioPlugins=" + string.Join(",", Plugins.Ids);
    }
  }

  private static IntPtr NewExporter(string kind, HandleRef project, string outputFilePath, HandleRef settings, Settings renderOptions, Plugins plugins) {
    Get<Project>(project); // a null or deleted project fails here
    return Add(new Exporter(kind, outputFilePath, Get<Settings>(settings), renderOptions, plugins));
  }

  public static IntPtr new_MP3Exporter__SWIG_0(HandleRef p, string path, HandleRef s, HandleRef vst) => Guard(() => NewExporter("MP3", p, path, s, null, Opt<Plugins>(vst)));
  public static IntPtr new_MP3Exporter__SWIG_1(HandleRef p, string path, HandleRef s) => Guard(() => NewExporter("MP3", p, path, s, null, null));
  public static string MP3Exporter_Extension() => ".mp3";
  public static IntPtr new_M4AExporter__SWIG_0(HandleRef p, string path, HandleRef s, HandleRef vst) => Guard(() => NewExporter("M4A", p, path, s, null, Opt<Plugins>(vst)));
  public static IntPtr new_M4AExporter__SWIG_1(HandleRef p, string path, HandleRef s) => Guard(() => NewExporter("M4A", p, path, s, null, null));
  public static string M4AExporter_Extension() => ".m4a";
  public static IntPtr new_MP4Exporter__SWIG_0(HandleRef p, string path, HandleRef s, HandleRef o) => Guard(() => NewExporter("MP4", p, path, s, Opt<Settings>(o), null));
  public static IntPtr new_MP4Exporter__SWIG_1(HandleRef p, string path, HandleRef s) => Guard(() => NewExporter("MP4", p, path, s, null, null));

  // The calls below are the same for the four exporter kinds: the handle says which exporter.
  private static void DeleteExporter(HandleRef e) {
    Get<Exporter>(e).Cancel();
    Delete(e);
  }

  public static void delete_SimpleExporter(HandleRef e) => Guard(() => DeleteExporter(e));
  public static IntPtr SimpleExporter_IExporter_GetInterfaceCPtr(IntPtr e) => e;
  public static void SimpleExporter_SetRangeToExport(HandleRef e, HandleRef r) => Guard(() => { Get<Exporter>(e); Opt<object>(r); });
  public static void SimpleExporter_SetProgressHandler(HandleRef e, HandleRef f) => Guard(() => { Get<Exporter>(e); Opt<object>(f); });
  public static int SimpleExporter_CurrentProgressPercentage(HandleRef e) => Guard(() => Get<Exporter>(e).Progress);
  public static void SimpleExporter_Start(HandleRef e) => Guard(() => Get<Exporter>(e).Start());
  public static void SimpleExporter_Cancel(HandleRef e) => Guard(() => Get<Exporter>(e).Cancel());
  public static void SimpleExporter_WaitUntilFinished(HandleRef e) => Guard(() => Get<Exporter>(e).WaitUntilFinished());
  public static string SimpleExporter_CurrentErrorMessage(HandleRef e) => Guard(() => Get<Exporter>(e).ErrorMessage);
  public static IntPtr SimpleExporter_VstLibrary(HandleRef e) => Guard(() => Add(Get<Exporter>(e).Plugins));

  public static void delete_MP3Exporter(HandleRef e) => delete_SimpleExporter(e);
  public static IntPtr MP3Exporter_IExporter_GetInterfaceCPtr(IntPtr e) => e;
  public static void MP3Exporter_SetRangeToExport(HandleRef e, HandleRef r) => SimpleExporter_SetRangeToExport(e, r);
  public static void MP3Exporter_SetProgressHandler(HandleRef e, HandleRef f) => SimpleExporter_SetProgressHandler(e, f);
  public static int MP3Exporter_CurrentProgressPercentage(HandleRef e) => SimpleExporter_CurrentProgressPercentage(e);
  public static void MP3Exporter_Start(HandleRef e) => SimpleExporter_Start(e);
  public static void MP3Exporter_Cancel(HandleRef e) => SimpleExporter_Cancel(e);
  public static void MP3Exporter_WaitUntilFinished(HandleRef e) => SimpleExporter_WaitUntilFinished(e);
  public static string MP3Exporter_CurrentErrorMessage(HandleRef e) => SimpleExporter_CurrentErrorMessage(e);
  public static IntPtr MP3Exporter_VstLibrary(HandleRef e) => SimpleExporter_VstLibrary(e);

  public static void delete_M4AExporter(HandleRef e) => delete_SimpleExporter(e);
  public static IntPtr M4AExporter_IExporter_GetInterfaceCPtr(IntPtr e) => e;
  public static void M4AExporter_SetRangeToExport(HandleRef e, HandleRef r) => SimpleExporter_SetRangeToExport(e, r);
  public static void M4AExporter_SetProgressHandler(HandleRef e, HandleRef f) => SimpleExporter_SetProgressHandler(e, f);
  public static int M4AExporter_CurrentProgressPercentage(HandleRef e) => SimpleExporter_CurrentProgressPercentage(e);
  public static void M4AExporter_Start(HandleRef e) => SimpleExporter_Start(e);
  public static void M4AExporter_Cancel(HandleRef e) => SimpleExporter_Cancel(e);
  public static void M4AExporter_WaitUntilFinished(HandleRef e) => SimpleExporter_WaitUntilFinished(e);
  public static string M4AExporter_CurrentErrorMessage(HandleRef e) => SimpleExporter_CurrentErrorMessage(e);
  public static IntPtr M4AExporter_VstLibrary(HandleRef e) => SimpleExporter_VstLibrary(e);

  public static void delete_MP4Exporter(HandleRef e) => delete_SimpleExporter(e);
  public static IntPtr MP4Exporter_IExporter_GetInterfaceCPtr(IntPtr e) => e;
  public static void MP4Exporter_SetRangeToExport(HandleRef e, HandleRef r) => SimpleExporter_SetRangeToExport(e, r);
  public static void MP4Exporter_SetProgressHandler(HandleRef e, HandleRef f) => SimpleExporter_SetProgressHandler(e, f);
  public static int MP4Exporter_CurrentProgressPercentage(HandleRef e) => SimpleExporter_CurrentProgressPercentage(e);
  public static void MP4Exporter_Start(HandleRef e) => SimpleExporter_Start(e);
  public static void MP4Exporter_Cancel(HandleRef e) => SimpleExporter_Cancel(e);
  public static void MP4Exporter_WaitUntilFinished(HandleRef e) => SimpleExporter_WaitUntilFinished(e);
  public static string MP4Exporter_CurrentErrorMessage(HandleRef e) => SimpleExporter_CurrentErrorMessage(e);
  public static IntPtr MP4Exporter_VstLibrary(HandleRef e) => SimpleExporter_VstLibrary(e);
}

}
