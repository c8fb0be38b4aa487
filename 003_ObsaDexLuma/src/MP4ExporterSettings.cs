/*
 * Wraps a native MP4 exporter settings object behind a handle, so managed code can read and change
 * encoder options such as frame rate, keyframes, output size, video profile, level, bitrate and
 * audio bitrate. Every method and property accessor passes the stored handle to a matching
 * LumaSWIGWrapperPINVOKE entry point, then checks the pending-exception slot and rethrows anything
 * the native side recorded. Enum-typed values cross the boundary as plain ints. The native object
 * is deleted only when this wrapper owns it, either through Dispose or through the finalizer,
 * whichever runs first.
 */
namespace ObsaDex.Luma {

using System;

public class MP4ExporterSettings : IDisposable {
  /// <summary>
  /// Pairs the native pointer with this wrapper; HandleRef keeps the wrapper reachable for the
  /// length of each native call, so the finalizer cannot free the object while a call is still
  /// using it. It is reset to a zero handle once released.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native object: the public constructor passes true.
  /// It is cleared just before the delete, so a second release cannot free the same pointer again.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Adopts a raw pointer made elsewhere; with cMemoryOwn false, disposing this wrapper only drops
  /// the handle and leaves the native memory to its other owner.
  /// </summary>
  internal MP4ExporterSettings(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// Returns a zero handle for a null wrapper, so callers passing null send a null pointer to
  /// native code instead of throwing NullReferenceException here.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(MP4ExporterSettings obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, since Dispose suppresses finalization; it releases an
  /// owned native object that would otherwise leak.
  /// </summary>
  ~MP4ExporterSettings() {
    Dispose(false);
  }

  /// <summary>
  /// Finalization is suppressed after the release so the finalizer does not repeat the work.
  /// </summary>
  public void Dispose() {
    Dispose(true);
    global::System.GC.SuppressFinalize(this);
  }

  /// <summary>
  /// The lock serializes an explicit Dispose against any other thread disposing the same object.
  /// The zero-handle check makes repeated calls no-ops. The disposing flag is not consulted, so the
  /// explicit and finalizer paths release in the same way.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          // Ownership is dropped before the delete call, so even if that call throws, a later
          // Dispose will not try to free the pointer a second time.
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_MP4ExporterSettings(swigCPtr);
        }
        // The handle is zeroed whether or not this wrapper owned it, which marks the wrapper as
        // released in both cases.
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Creates a new native object and takes ownership of it. If the native constructor recorded an
  /// exception, the wrapper already holds the pointer when the throw happens, so the finalizer can
  /// still release it.
  /// </summary>
  public MP4ExporterSettings() : this(LumaSWIGWrapperPINVOKE.new_MP4ExporterSettings(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The returned wrapper is built with cMemoryOwn false, so disposing it never frees the memory it
  /// points to; the lifetime of that memory is managed on the native side, not by the returned
  /// object.
  /// </summary>
  public SWIGTYPE_p_CSEncodeLib__MP4ExporterSettings ExporterSettings() {
    SWIGTYPE_p_CSEncodeLib__MP4ExporterSettings ret = new SWIGTYPE_p_CSEncodeLib__MP4ExporterSettings(LumaSWIGWrapperPINVOKE.MP4ExporterSettings_ExporterSettings(swigCPtr), false);
    // Native code records errors in this slot instead of unwinding across the interop boundary, so
    // every call checks it afterwards; Retrieve supplies the recorded exception, which is thrown
    // here.
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The float is passed straight through; no range check is done on the managed side.
  /// </summary>
  public void SetOutputFrameRate(float outputFrameRate) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetOutputFrameRate(swigCPtr, outputFrameRate);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public float GetOutputFrameRate() {
    float ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetOutputFrameRate(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The interval is forwarded unchecked, so zero or negative values reach native code as they are.
  /// </summary>
  public void SetKeyframeInterval(int keyframeInterval) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetKeyframeInterval(swigCPtr, keyframeInterval);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetKeyframeInterval() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetKeyframeInterval(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The time is passed as a 64-bit integer without conversion. This class has no matching getter
  /// for it.
  /// </summary>
  public void AddKeyframeTime(long csTime) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_AddKeyframeTime(swigCPtr, csTime);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native int is cast to the enum without a check, so a value that matches no member still
  /// comes back as an OutputSizeOptions value without any error.
  /// </summary>
  public OutputSizeOptions GetOutputSizeOptions() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetOutputSizeOptions(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (OutputSizeOptions)ret;
  }

  /// <summary>
  /// The enum is cast to its int value, so the managed member values must match what the native
  /// side expects.
  /// </summary>
  public void SetOutputSizeOptions(OutputSizeOptions outputSizeOptions) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetOutputSizeOptions(swigCPtr, (int)outputSizeOptions);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The width is read back as a raw int, with no unit conversion.
  /// </summary>
  public int GetOutputWidth() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetOutputWidth(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The width is forwarded unchecked; any check against OutputSizeOptions happens, if at all, in
  /// native code.
  /// </summary>
  public void SetOutputWidth(int width) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetOutputWidth(swigCPtr, width);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetOutputHeight() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetOutputHeight(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The height is forwarded unchecked, the same way as SetOutputWidth.
  /// </summary>
  public void SetOutputHeight(int height) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetOutputHeight(swigCPtr, height);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The int is cast to MP4VideoProfile without validation, the same way as GetOutputSizeOptions.
  /// </summary>
  public MP4VideoProfile GetVideoProfile() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetVideoProfile(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (MP4VideoProfile)ret;
  }

  public void SetVideoProfile(MP4VideoProfile videoProfile) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetVideoProfile(swigCPtr, (int)videoProfile);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The int is cast to MP4VideoLevel with no check that the level fits the chosen profile.
  /// </summary>
  public MP4VideoLevel GetVideoLevel() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetVideoLevel(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (MP4VideoLevel)ret;
  }

  public void SetVideoLevel(MP4VideoLevel videoLevel) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetVideoLevel(swigCPtr, (int)videoLevel);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The mode comes back as an unchecked cast from int.
  /// </summary>
  public MP4VideoBitrateMode GetVideoBitrateMode() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetVideoBitrateMode(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (MP4VideoBitrateMode)ret;
  }

  public void SetVideoBitrateMode(MP4VideoBitrateMode videoBitrateMode) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetVideoBitrateMode(swigCPtr, (int)videoBitrateMode);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetVideoBitrate() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetVideoBitrate(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The bitrate is forwarded as a raw int; its unit is not set or converted here.
  /// </summary>
  public void SetVideoBitrate(int videoBitrate) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetVideoBitrate(swigCPtr, videoBitrate);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetVideoMaxBitrate() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetVideoMaxBitrate(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// No managed check keeps the maximum at or above VideoMinBitrate or VideoBitrate.
  /// </summary>
  public void SetVideoMaxBitrate(int videoMaxBitrate) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetVideoMaxBitrate(swigCPtr, videoMaxBitrate);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetVideoMinBitrate() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetVideoMinBitrate(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The minimum is forwarded as is, with no ordering check against the maximum.
  /// </summary>
  public void SetVideoMinBitrate(int videoMinBitrate) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetVideoMinBitrate(swigCPtr, videoMinBitrate);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetVideoQuality() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetVideoQuality(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The quality value is passed through with no range enforced here.
  /// </summary>
  public void SetVideoQuality(int videoQuality) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetVideoQuality(swigCPtr, videoQuality);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetVideoMaxBFrames() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetVideoMaxBFrames(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The count is forwarded unchecked, so a negative value reaches native code unchanged.
  /// </summary>
  public void SetVideoMaxBFrames(int videoMaxBFrame) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetVideoMaxBFrames(swigCPtr, videoMaxBFrame);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The int is cast to MP4AudioBitrateAverage without validation.
  /// </summary>
  public MP4AudioBitrateAverage GetAudioBitrateAverage() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetAudioBitrateAverage(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (MP4AudioBitrateAverage)ret;
  }

  public void SetAudioBitrateAverage(MP4AudioBitrateAverage audioBitrateAverage) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetAudioBitrateAverage(swigCPtr, (int)audioBitrateAverage);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// These properties call separate native _get and _set entry points instead of the Get and Set
  /// methods above. Nothing in this class links the two paths, so a change to one accessor does not
  /// update the other.
  /// </summary>
  public float OutputFrameRate {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_OutputFrameRate_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      float ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_OutputFrameRate_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// The same pass-through as SetKeyframeInterval, through its own native field accessors.
  /// </summary>
  public int KeyframeInterval {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_KeyframeInterval_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_KeyframeInterval_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// The enum goes out as an int and comes back as an unchecked cast, in both directions.
  /// </summary>
  public OutputSizeOptions OutputSizeOptions {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_OutputSizeOptions_set(swigCPtr, (int)value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_OutputSizeOptions_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return (OutputSizeOptions)ret;
    } 
  }

  /// <summary>
  /// The width is read and written as a raw int through the field accessors.
  /// </summary>
  public int OutputWidth {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_OutputWidth_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_OutputWidth_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public int OutputHeight {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_OutputHeight_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_OutputHeight_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Profile values are cast to and from int with no validation on either side of the call.
  /// </summary>
  public MP4VideoProfile VideoProfile {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoProfile_set(swigCPtr, (int)value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoProfile_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return (MP4VideoProfile)ret;
    } 
  }

  /// <summary>
  /// The level is cast to and from int; no profile consistency is checked here.
  /// </summary>
  public MP4VideoLevel VideoLevel {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoLevel_set(swigCPtr, (int)value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoLevel_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return (MP4VideoLevel)ret;
    } 
  }

  public MP4VideoBitrateMode VideoBitrateMode {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoBitrateMode_set(swigCPtr, (int)value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoBitrateMode_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return (MP4VideoBitrateMode)ret;
    } 
  }

  /// <summary>
  /// The bitrate is stored as a raw int; nothing here orders it against the minimum and maximum.
  /// </summary>
  public int VideoBitrate {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoBitrate_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoBitrate_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public int VideoMaxBitrate {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoMaxBitrate_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoMaxBitrate_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Setting the minimum does not touch or check VideoMaxBitrate.
  /// </summary>
  public int VideoMinBitrate {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoMinBitrate_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoMinBitrate_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Quality values are forwarded with no managed clamping.
  /// </summary>
  public int VideoQuality {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoQuality_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoQuality_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// The B-frame count is set and read as a raw int.
  /// </summary>
  public int VideoMaxBFrames {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoMaxBFrames_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoMaxBFrames_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// The audio average is cast to and from int, so any value the native side returns, defined
  /// member or not, comes back as this enum.
  /// </summary>
  public MP4AudioBitrateAverage AudioBitrateAverage {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_AudioBitrateAverage_set(swigCPtr, (int)value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_AudioBitrateAverage_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return (MP4AudioBitrateAverage)ret;
    } 
  }

}

}
