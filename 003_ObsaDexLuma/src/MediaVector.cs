/*
 * Presents a native vector of Media objects as a list-like .NET collection. Size, capacity,
 * element access and the range operations each forward to LumaSWIGWrapperPINVOKE and rethrow any
 * pending native exception. CopyTo, ToArray and the enumerable constructors are built here on top
 * of those calls. Reads through the indexer give non-owning wrappers, while CopyTo and ToArray
 * give owning ones. The nested enumerator records Count when it is created and stops once the size
 * changes, which is its only check for modification.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

namespace ObsaDex.Luma {

public class MediaVector : IDisposable, IEnumerable, IEnumerable<Media> {
  private HandleRef swigCPtr;
  /// <summary>
  /// True for vectors made by the public constructors, GetRange and Repeat; Dispose deletes the
  /// native vector only when it is owned.
  /// </summary>
  protected bool swigCMemOwn;

  internal MediaVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(MediaVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MediaVector() {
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
          LumaSWIGWrapperPINVOKE.delete_MediaVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public MediaVector(System.Collections.IEnumerable c) : this() {
    if (c == null)
      throw new ArgumentNullException("c");
    // The explicitly typed foreach casts each element, so a non-Media item throws
    // InvalidCastException after the earlier items were already added.
    foreach (Media element in c) {
      this.Add(element);
    }
  }

  public MediaVector(System.Collections.Generic.IEnumerable<Media> c) : this() {
    if (c == null)
      throw new ArgumentNullException("c");
    foreach (Media element in c) {
      this.Add(element);
    }
  }

  public bool IsFixedSize {
    get {
      return false;
    }
  }

  public bool IsReadOnly {
    get {
      return false;
    }
  }

  public Media this[int index]  {
    get {
      // Returns the non-owning wrapper from getitem, unlike CopyTo, which produces owning
      // wrappers.
      return getitem(index);
    }
    set {
      // Passes the value's handle to the native setitem; a null value goes as a zero pointer.
      setitem(index, value);
    }
  }

  public int Capacity {
    get {
      return (int)capacity();
    }
    set {
      // size() is uint, so the comparison is done in long and any negative value throws; with
      // Count 3, setting 2 throws and setting 10 reserves 10.
      if (value < size())
        throw new ArgumentOutOfRangeException("Capacity");
      reserve((uint)value);
    }
  }

  public int Count {
    get {
      // The native uint size is cast to int; CopyTo and the enumerator compare against this value.
      return (int)size();
    }
  }

  public bool IsSynchronized {
    get {
      return false;
    }
  }

  public void CopyTo(Media[] array)
  {
    // Copies the whole vector to the start of the array; an array shorter than Count fails the
    // length check below.
    CopyTo(0, array, 0, this.Count);
  }

  public void CopyTo(Media[] array, int arrayIndex)
  {
    CopyTo(0, array, arrayIndex, this.Count);
  }

  public void CopyTo(int index, Media[] array, int arrayIndex, int count)
  {
    if (array == null)
      throw new ArgumentNullException("array");
    if (index < 0)
      throw new ArgumentOutOfRangeException("index", "Value is less than zero");
    if (arrayIndex < 0)
      throw new ArgumentOutOfRangeException("arrayIndex", "Value is less than zero");
    if (count < 0)
      throw new ArgumentOutOfRangeException("count", "Value is less than zero");
    if (array.Rank > 1)
      throw new ArgumentException("Multi dimensional array.", "array");
    // Both ranges are checked before anything is copied: with Count 5, index 3 and count 3 give 6
    // > 5, so it throws and nothing is written.
    if (index+count > this.Count || arrayIndex+count > array.Length)
      throw new ArgumentException("Number of elements to copy is too large.");
    // getitemcopy wraps each result with ownership, so disposing an array entry deletes that
    // native Media object, which does not happen for wrappers from the indexer.
    for (int i=0; i<count; i++)
      array.SetValue(getitemcopy(index+i), arrayIndex+i);
  }

  public Media[] ToArray() {
    // An empty vector yields an empty array, since count 0 passes every check and the loop does
    // not run.
    Media[] array = new Media[this.Count];
    this.CopyTo(array);
    return array;
  }

  IEnumerator<Media> IEnumerable<Media>.GetEnumerator() {
    return new MediaVectorEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new MediaVectorEnumerator(this);
  }

  /// <summary>
  /// foreach on a MediaVector binds to this public method; the two explicit ones serve callers that
  /// hold an interface type.
  /// </summary>
  public MediaVectorEnumerator GetEnumerator() {
    return new MediaVectorEnumerator(this);
  }

  // Type-safe enumerator
  /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
  /// whenever the collection is modified. This has been done for changes in the size of the
  /// collection but not when one of the elements of the collection is modified as it is a bit
  /// tricky to detect unmanaged code that modifies the collection under our feet.
  public sealed class MediaVectorEnumerator : System.Collections.IEnumerator,
    global::System.Collections.Generic.IEnumerator<Media>
  {
    /// <summary>
    /// The vector being walked; elements are read through its indexer, so each Current is a
    /// non-owning wrapper.
    /// </summary>
    private MediaVector collectionRef;
    /// <summary>
    /// -1 before the first MoveNext and after Reset or Dispose.
    /// </summary>
    private int currentIndex;
    /// <summary>
    /// Null means there is no valid current element: not started, finished, reset, or the size
    /// changed.
    /// </summary>
    private object currentObject;
    private int currentSize;
    // Clone of collection size -- To detect changes to the collection size

    public MediaVectorEnumerator(MediaVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
      currentSize = collectionRef.Count;
    }

    // Type-safe iterator Current
    public Media Current {
      get {
        if (currentIndex == -1)
        {
          throw new InvalidOperationException("Enumeration not started.");
        }
        if (currentIndex > currentSize - 1)
        {
          throw new InvalidOperationException("Enumeration finished.");
        }
        // A false MoveNext clears currentObject without moving currentIndex, so after the last
        // element or a size change Current throws here.
        if (currentObject == null)
        {
          throw new InvalidOperationException("Collection modified.");
        }
        return (Media)currentObject;
      }
    }

    // Type-unsafe IEnumerator.Current
    object IEnumerator.Current {
      get {
        return Current;
      }
    }

    public bool MoveNext() {
      int size = collectionRef.Count;
      // Moves only if another element exists and Count still equals the stored size; with 3
      // stored, an Add that makes Count 4 ends enumeration with false, not an exception.
      bool moveOkay = (currentIndex+1 < size) && (size == currentSize);
      if (moveOkay)
      {
        currentIndex++;
        // The element is fetched at each step, so Current is the element at this index now, not
        // when enumeration began.
        currentObject = collectionRef[currentIndex];
      }
      else
      {
        currentObject = null;
      }
      return moveOkay;
    }

    public void Reset() {
      currentIndex = -1;
      currentObject = null;
      // The position is cleared before the size check, so even when this throws the enumerator is
      // back at the start.
      if (collectionRef.Count != currentSize)
      {
        throw new InvalidOperationException("Collection modified.");
      }
    }

    public void Dispose() {
        currentIndex = -1;
        currentObject = null;
    }
  }

  public void Clear() {
    LumaSWIGWrapperPINVOKE.MediaVector_Clear(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Add(Media x) {
    // A null Media is sent as a zero pointer via getCPtr.
    LumaSWIGWrapperPINVOKE.MediaVector_Add(swigCPtr, Media.getCPtr(x));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  private uint size() {
    uint ret = LumaSWIGWrapperPINVOKE.MediaVector_size(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private uint capacity() {
    uint ret = LumaSWIGWrapperPINVOKE.MediaVector_capacity(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private void reserve(uint n) {
    LumaSWIGWrapperPINVOKE.MediaVector_reserve(swigCPtr, n);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The enumerable constructors chain to this one and then fill the vector with Add.
  /// </summary>
  public MediaVector() : this(LumaSWIGWrapperPINVOKE.new_MediaVector__SWIG_0(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Builds a new owned native vector from other; a null other is passed as a zero pointer.
  /// </summary>
  public MediaVector(MediaVector other) : this(LumaSWIGWrapperPINVOKE.new_MediaVector__SWIG_1(MediaVector.getCPtr(other)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// capacity is handed to native code unchanged; this constructor does no range check of its own.
  /// </summary>
  public MediaVector(int capacity) : this(LumaSWIGWrapperPINVOKE.new_MediaVector__SWIG_2(capacity), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  private Media getitemcopy(int index) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.MediaVector_getitemcopy(swigCPtr, index), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private Media getitem(int index) {
    // Ownership false: disposing the returned Media never deletes the native element.
    Media ret = new Media(LumaSWIGWrapperPINVOKE.MediaVector_getitem(swigCPtr, index), false);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private void setitem(int index, Media val) {
    LumaSWIGWrapperPINVOKE.MediaVector_setitem(swigCPtr, index, Media.getCPtr(val));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddRange(MediaVector values) {
    LumaSWIGWrapperPINVOKE.MediaVector_AddRange(swigCPtr, MediaVector.getCPtr(values));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public MediaVector GetRange(int index, int count) {
    IntPtr cPtr = LumaSWIGWrapperPINVOKE.MediaVector_GetRange(swigCPtr, index, count);
    // A zero pointer from native code yields null instead of a wrapper; otherwise the caller gets
    // a new owned vector.
    MediaVector ret = (cPtr == IntPtr.Zero) ? null : new MediaVector(cPtr, true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void Insert(int index, Media x) {
    LumaSWIGWrapperPINVOKE.MediaVector_Insert(swigCPtr, index, Media.getCPtr(x));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void InsertRange(int index, MediaVector values) {
    LumaSWIGWrapperPINVOKE.MediaVector_InsertRange(swigCPtr, index, MediaVector.getCPtr(values));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RemoveAt(int index) {
    LumaSWIGWrapperPINVOKE.MediaVector_RemoveAt(swigCPtr, index);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RemoveRange(int index, int count) {
    LumaSWIGWrapperPINVOKE.MediaVector_RemoveRange(swigCPtr, index, count);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public static MediaVector Repeat(Media value, int count) {
    IntPtr cPtr = LumaSWIGWrapperPINVOKE.MediaVector_Repeat(Media.getCPtr(value), count);
    // Same null-or-owned rule as GetRange.
    MediaVector ret = (cPtr == IntPtr.Zero) ? null : new MediaVector(cPtr, true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void Reverse() {
    LumaSWIGWrapperPINVOKE.MediaVector_Reverse__SWIG_0(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Reverse(int index, int count) {
    LumaSWIGWrapperPINVOKE.MediaVector_Reverse__SWIG_1(swigCPtr, index, count);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetRange(int index, MediaVector values) {
    LumaSWIGWrapperPINVOKE.MediaVector_SetRange(swigCPtr, index, MediaVector.getCPtr(values));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
