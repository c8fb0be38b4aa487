// Stand-in for the native engine's media file reader, bitmaps and vectors (see
// LumaSWIGWrapperPINVOKE.cs). File facts are read from the file's header: WAV gives the sample
// rate and duration, PNG the width and height; other files are refused. Vectors are lists.
namespace ObsaDex.Luma {

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

internal static partial class LumaSWIGWrapperPINVOKE {

  private sealed class MediaFacts {
    public double Duration;
    public int Width;
    public int Height;
    public int AudioSampleRate;
  }

  private static readonly byte[] PngSignature = { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A };

  private static MediaFacts ReadMediaFacts(string path) {
    var facts = new MediaFacts();
    using (var reader = new BinaryReader(File.OpenRead(path))) {
      byte[] head = reader.ReadBytes(12);
      if (head.Take(8).SequenceEqual(PngSignature)) {
        reader.ReadBytes(4); // "IHDR", then the size, big-endian
        facts.Width = BigEndian(reader.ReadBytes(4));
        facts.Height = BigEndian(reader.ReadBytes(4));
      } else if (head.Length == 12 && Encoding.ASCII.GetString(head, 0, 4) == "RIFF" && Encoding.ASCII.GetString(head, 8, 4) == "WAVE") {
        int bytesPerSecond = 0;
        while (reader.BaseStream.Length - reader.BaseStream.Position >= 8) {
          string chunk = Encoding.ASCII.GetString(reader.ReadBytes(4));
          uint size = reader.ReadUInt32();
          long next = reader.BaseStream.Position + size + (size & 1);
          if (chunk == "fmt ") {
            reader.ReadInt32(); // format and channels
            facts.AudioSampleRate = reader.ReadInt32();
            bytesPerSecond = reader.ReadInt32();
          } else if (chunk == "data" && bytesPerSecond > 0) {
            facts.Duration = (double)size / bytesPerSecond;
            break;
          }
          reader.BaseStream.Seek(next, SeekOrigin.Begin);
        }
      } else {
        throw new NotSupportedException("Not a media file that the engine reads: " + path);
      }
    }
    return facts;
  }

  private static int BigEndian(byte[] b) {
    return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
  }

  public static IntPtr new_MediaFileStatsInternal(string path) => Guard(() => Add(ReadMediaFacts(path)));
  public static void delete_MediaFileStatsInternal(HandleRef f) => Guard(() => Delete(f));
  public static double MediaFileStatsInternal_Duration(HandleRef f) => Guard(() => Get<MediaFacts>(f).Duration);
  public static int MediaFileStatsInternal_Width(HandleRef f) => Guard(() => Get<MediaFacts>(f).Width);
  public static int MediaFileStatsInternal_Height(HandleRef f) => Guard(() => Get<MediaFacts>(f).Height);
  public static int MediaFileStatsInternal_AudioSampleRate(HandleRef f) => Guard(() => Get<MediaFacts>(f).AudioSampleRate);

  /// <summary>A bitmap of the renderer; the stand-in renders nothing, so its bitmaps are empty.</summary>
  private sealed class Bitmap {
    public uint Width;
    public uint Height;
    public int Stride;
    public IntPtr Buffer;
  }

  public static IntPtr new_MetaBitmap__SWIG_0() => Guard(() => Add(new Bitmap()));
  public static IntPtr new_MetaBitmap__SWIG_1(HandleRef b) => Guard(() => Add(Get<Bitmap>(b)));
  public static void delete_MetaBitmap(HandleRef b) => Guard(() => Delete(b));
  public static IntPtr MetaBitmap_Buffer(HandleRef b) => Guard(() => Get<Bitmap>(b).Buffer);
  public static uint MetaBitmap_GetWidth(HandleRef b) => Guard(() => Get<Bitmap>(b).Width);
  public static uint MetaBitmap_GetHeight(HandleRef b) => Guard(() => Get<Bitmap>(b).Height);
  public static int MetaBitmap_GetStride(HandleRef b) => Guard(() => Get<Bitmap>(b).Stride);
  public static uint MetaBitmap_Width_get(HandleRef b) => Guard(() => Get<Bitmap>(b).Width);
  public static uint MetaBitmap_Height_get(HandleRef b) => Guard(() => Get<Bitmap>(b).Height);
  public static int MetaBitmap_Stride_get(HandleRef b) => Guard(() => Get<Bitmap>(b).Stride);

  // Media vectors hold the objects behind Media pointers, string vectors hold strings; List<T>
  // raises the index and range errors that std::vector's wrappers report.
  private static List<object> Vec(HandleRef v) => Get<List<object>>(v);

  private static void SetRange(List<object> list, int index, List<object> values) {
    if (index < 0 || index + values.Count > list.Count)
      throw new ArgumentOutOfRangeException("index");
    for (int i = 0; i < values.Count; i++)
      list[index + i] = values[i];
  }

  private static void Reserve(List<object> list, uint capacity) {
    if (capacity > list.Capacity)
      list.Capacity = (int)capacity;
  }

  public static IntPtr new_MediaVector__SWIG_0() => Guard(() => Add(new List<object>()));
  public static IntPtr new_MediaVector__SWIG_1(HandleRef other) => Guard(() => Add(new List<object>(Vec(other))));
  public static IntPtr new_MediaVector__SWIG_2(int capacity) => Guard(() => Add(new List<object>(capacity)));
  public static void delete_MediaVector(HandleRef v) => Guard(() => Delete(v));
  public static void MediaVector_Clear(HandleRef v) => Guard(() => Vec(v).Clear());
  public static void MediaVector_Add(HandleRef v, HandleRef m) => Guard(() => Vec(v).Add(Get<object>(m)));
  public static uint MediaVector_size(HandleRef v) => Guard(() => (uint)Vec(v).Count);
  public static uint MediaVector_capacity(HandleRef v) => Guard(() => (uint)Vec(v).Capacity);
  public static void MediaVector_reserve(HandleRef v, uint n) => Guard(() => Reserve(Vec(v), n));
  public static IntPtr MediaVector_getitemcopy(HandleRef v, int i) => Guard(() => Add(Vec(v)[i]));
  public static IntPtr MediaVector_getitem(HandleRef v, int i) => Guard(() => Ptr(Vec(v)[i]));
  public static void MediaVector_setitem(HandleRef v, int i, HandleRef m) => Guard(() => Vec(v)[i] = Get<object>(m));
  public static void MediaVector_AddRange(HandleRef v, HandleRef values) => Guard(() => Vec(v).AddRange(Vec(values)));
  public static IntPtr MediaVector_GetRange(HandleRef v, int i, int n) => Guard(() => Add(Vec(v).GetRange(i, n)));
  public static void MediaVector_Insert(HandleRef v, int i, HandleRef m) => Guard(() => Vec(v).Insert(i, Get<object>(m)));
  public static void MediaVector_InsertRange(HandleRef v, int i, HandleRef values) => Guard(() => Vec(v).InsertRange(i, Vec(values)));
  public static void MediaVector_RemoveAt(HandleRef v, int i) => Guard(() => Vec(v).RemoveAt(i));
  public static void MediaVector_RemoveRange(HandleRef v, int i, int n) => Guard(() => Vec(v).RemoveRange(i, n));
  public static IntPtr MediaVector_Repeat(HandleRef m, int n) => Guard(() => Add(Enumerable.Repeat(Get<object>(m), n).ToList()));
  public static void MediaVector_Reverse__SWIG_0(HandleRef v) => Guard(() => Vec(v).Reverse());
  public static void MediaVector_Reverse__SWIG_1(HandleRef v, int i, int n) => Guard(() => Vec(v).Reverse(i, n));
  public static void MediaVector_SetRange(HandleRef v, int i, HandleRef values) => Guard(() => SetRange(Vec(v), i, Vec(values)));

  public static IntPtr new_String_Vector() => Guard(() => Add(new List<object>()));
  public static void delete_String_Vector(HandleRef v) => Guard(() => Delete(v));
  public static void String_Vector_Clear(HandleRef v) => Guard(() => Vec(v).Clear());
  public static void String_Vector_Add(HandleRef v, string s) => Guard(() => Vec(v).Add(s));
  public static uint String_Vector_size(HandleRef v) => Guard(() => (uint)Vec(v).Count);
  public static string String_Vector_getitem(HandleRef v, int i) => Guard(() => (string)Vec(v)[i]);
  public static void String_Vector_setitem(HandleRef v, int i, string s) => Guard(() => Vec(v)[i] = s);
  public static void String_Vector_Insert(HandleRef v, int i, string s) => Guard(() => Vec(v).Insert(i, s));
  public static void String_Vector_RemoveAt(HandleRef v, int i) => Guard(() => Vec(v).RemoveAt(i));
}

}
