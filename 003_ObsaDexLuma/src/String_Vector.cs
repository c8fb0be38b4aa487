/*
 * Presents a native vector of strings as a managed collection. Every read and write goes straight
 * to native code through the handle, and nothing is cached on the managed side. After each call
 * the wrapper checks for a pending native exception and rethrows it, so a native failure surfaces
 * at the call that caused it. Ownership decides whether Dispose deletes the native vector.
 */
namespace ObsaDex.Luma {

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Managed view of a native vector of strings. The native storage is deleted by Dispose only when
/// swigCMemOwn is true.
/// </summary>
public class String_Vector : IDisposable, IEnumerable<string> {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// With cMemoryOwn false the wrapper is only a view, and Dispose clears the handle without
  /// deleting the vector.
  /// </summary>
  internal String_Vector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(String_Vector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~String_Vector() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// The lock and the zero check make repeated calls harmless: a second Dispose finds a zero handle
  /// and does nothing.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // The flag is cleared before the native delete, so the vector is deleted at most once,
          // even if the delete throws and leaves the handle set.
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_String_Vector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Creates a new native vector owned by this wrapper, so Dispose deletes it.
  /// </summary>
  public String_Vector() : this(LumaSWIGWrapperPINVOKE.new_String_Vector(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public string this[int index] {
    get {
      string ret = LumaSWIGWrapperPINVOKE.String_Vector_getitem(swigCPtr, index);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    set {
      LumaSWIGWrapperPINVOKE.String_Vector_setitem(swigCPtr, index, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    }
  }

  public int Count {
    get {
      // The native size is unsigned, and the unchecked cast below turns a size above int.MaxValue
      // into a negative count.
      uint ret = LumaSWIGWrapperPINVOKE.String_Vector_size(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return (int)ret;
    }
  }

  public IEnumerator<string> GetEnumerator() {
    // The size is read on every step, so the enumeration sees the vector as it is at that step.
    for (int i = 0; i < Count; i++)
      yield return this[i];
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return GetEnumerator();
  }

  public void Clear() {
    LumaSWIGWrapperPINVOKE.String_Vector_Clear(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Add(string x) {
    LumaSWIGWrapperPINVOKE.String_Vector_Add(swigCPtr, x);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Insert(int index, string x) {
    LumaSWIGWrapperPINVOKE.String_Vector_Insert(swigCPtr, index, x);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RemoveAt(int index) {
    LumaSWIGWrapperPINVOKE.String_Vector_RemoveAt(swigCPtr, index);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
