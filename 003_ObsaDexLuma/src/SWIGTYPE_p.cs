/*
 * Gives each kind of native pointer its own managed class. Every class here keeps only a HandleRef
 * in the shared base. The internal constructors wrap a pointer received from native code, the
 * protected parameterless ones leave a zero handle, and getCPtr turns any instance, or null, into
 * the handle passed back to native code. No class here deletes the native object it points to,
 * unlike Media, ProjectInternal or String_Vector, which delete on Dispose when they own it.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Opaque native pointer handed between engine calls. The SWIGTYPE_p_* classes below only carry
/// the pointer; callers get them from the engine, never build them.
/// </summary>
public class SWIGTYPE_p {
  /// <summary>
  /// The HandleRef keeps this wrapper reachable while its pointer is inside a native call, so the
  /// garbage collector cannot collect the wrapper mid-call.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// Takes no ownership flag, because the wrapper only carries the pointer and never releases it.
  /// </summary>
  internal SWIGTYPE_p(IntPtr cPtr) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets a subclass be built without a native pointer; its handle is zero, the same value getCPtr
  /// gives for null.
  /// </summary>
  protected SWIGTYPE_p() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// A null argument becomes a zero handle, so obj is never dereferenced and native code receives a
  /// null pointer.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

/// <summary>
/// Each subclass below repeats this shape under its own type: the internal constructor hands the
/// pointer to the base, and the protected one leaves a zero handle. Because getCPtr takes the base
/// type, that one method serves every subclass.
/// </summary>
public class SWIGTYPE_p_CSEncodeLib__MP3ExporterSettings : SWIGTYPE_p {
  internal SWIGTYPE_p_CSEncodeLib__MP3ExporterSettings(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_CSEncodeLib__MP3ExporterSettings() {}
}

public class SWIGTYPE_p_CSEncodeLib__MP4ExporterSettings : SWIGTYPE_p {
  internal SWIGTYPE_p_CSEncodeLib__MP4ExporterSettings(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_CSEncodeLib__MP4ExporterSettings() {}
}

public class SWIGTYPE_p_CSEncodeLib__M4AExporterSettings : SWIGTYPE_p {
  internal SWIGTYPE_p_CSEncodeLib__M4AExporterSettings(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_CSEncodeLib__M4AExporterSettings() {}
}

public class SWIGTYPE_p_CSMediaLib__CSTimeRange : SWIGTYPE_p {
  internal SWIGTYPE_p_CSMediaLib__CSTimeRange(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_CSMediaLib__CSTimeRange() {}
}

public class SWIGTYPE_p_CSMediaLib__RangeT_long_long_t : SWIGTYPE_p {
  internal SWIGTYPE_p_CSMediaLib__RangeT_long_long_t(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_CSMediaLib__RangeT_long_long_t() {}
}

public class SWIGTYPE_p_CSRenderLib__RenderOptions : SWIGTYPE_p {
  internal SWIGTYPE_p_CSRenderLib__RenderOptions(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_CSRenderLib__RenderOptions() {}
}

public class SWIGTYPE_p_SimpleVSTLibrary : SWIGTYPE_p {
  internal SWIGTYPE_p_SimpleVSTLibrary(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_SimpleVSTLibrary() {}
}

public class SWIGTYPE_p_std__functionT_void_fintF_t : SWIGTYPE_p {
  internal SWIGTYPE_p_std__functionT_void_fintF_t(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_std__functionT_void_fintF_t() {}
}

public class SWIGTYPE_p_std__shared_ptrT_CSRenderLib__MetaBitmap_t : SWIGTYPE_p {
  internal SWIGTYPE_p_std__shared_ptrT_CSRenderLib__MetaBitmap_t(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_std__shared_ptrT_CSRenderLib__MetaBitmap_t() {}
}

public class SWIGTYPE_p_boost__shared_ptrT_AnimationParamT_double_t_const_t : SWIGTYPE_p {
  internal SWIGTYPE_p_boost__shared_ptrT_AnimationParamT_double_t_const_t(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_boost__shared_ptrT_AnimationParamT_double_t_const_t() {}
}

public class SWIGTYPE_p_boost__shared_ptrT_InterpolatingParamT_double_t_const_t : SWIGTYPE_p {
  internal SWIGTYPE_p_boost__shared_ptrT_InterpolatingParamT_double_t_const_t(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_boost__shared_ptrT_InterpolatingParamT_double_t_const_t() {}
}

public class SWIGTYPE_p_boost__shared_ptrT_LeftParameterT_std__string_t_const_t : SWIGTYPE_p {
  internal SWIGTYPE_p_boost__shared_ptrT_LeftParameterT_std__string_t_const_t(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_boost__shared_ptrT_LeftParameterT_std__string_t_const_t() {}
}

public class SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__CommandExecutor_t : SWIGTYPE_p {
  internal SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__CommandExecutor_t(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__CommandExecutor_t() {}
}

public class SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Effect_const_t : SWIGTYPE_p {
  internal SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Effect_const_t(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Effect_const_t() {}
}

public class SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Parametric_const_t : SWIGTYPE_p {
  internal SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Parametric_const_t(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Parametric_const_t() {}
}

public class SWIGTYPE_p_boost__shared_ptrT_TSCVST__IVSTLibrary_t : SWIGTYPE_p {
  internal SWIGTYPE_p_boost__shared_ptrT_TSCVST__IVSTLibrary_t(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_boost__shared_ptrT_TSCVST__IVSTLibrary_t() {}
}

public class SWIGTYPE_p_boost__shared_ptrT_std__functionT_void_fint_int_float_ppF_t_t : SWIGTYPE_p {
  internal SWIGTYPE_p_boost__shared_ptrT_std__functionT_void_fint_int_float_ppF_t_t(IntPtr cPtr, bool futureUse) : base(cPtr) {}
  protected SWIGTYPE_p_boost__shared_ptrT_std__functionT_void_fint_int_float_ppF_t_t() {}
}

}
