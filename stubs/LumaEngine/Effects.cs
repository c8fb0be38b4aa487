// Stand-in for the native engine's effects and their parameters (see LumaSWIGWrapperPINVOKE.cs).
// An effect keeps its parameters by name; a parameter keeps its value and keyframes. Number
// parameters interpolate linearly between keyframes, text parameters hold the value of the last
// keyframe at or before the time asked for. The stand-in renders no effects, so it offers no
// effect names.
namespace ObsaDex.Luma {

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

internal static partial class LumaSWIGWrapperPINVOKE {

  private class Keyframes<T> {
    private readonly SortedList<long, T> keys = new SortedList<long, T>();
    private readonly Func<T, T, double, T> between;
    private T value;

    /// <summary>between gives the value at a fraction between two keyframes; null holds the earlier one.</summary>
    public Keyframes(Func<T, T, double, T> between) {
      this.between = between;
    }

    public T ValueAtTime(long time) {
      if (keys.Count == 0)
        return value;
      int after = 0;
      while (after < keys.Count && keys.Keys[after] <= time)
        after++;
      if (after == 0)
        return keys.Values[0];
      if (after == keys.Count || between == null)
        return keys.Values[after - 1];
      long t0 = keys.Keys[after - 1], t1 = keys.Keys[after];
      return between(keys.Values[after - 1], keys.Values[after], (double)(time - t0) / (t1 - t0));
    }

    /// <summary>Without keyframes this sets the value at every time; with them, the keyframe at time.</summary>
    public void SetValueAtTime(long time, T v) {
      if (keys.Count == 0)
        value = v;
      else
        keys[time] = v;
    }

    public void AddKeyFrame(long time, T v) {
      keys[time] = v;
    }
  }

  private sealed class NumberParameter : Keyframes<double> {
    public NumberParameter() : base((a, b, fraction) => a + (b - a) * fraction) {
    }
  }

  private sealed class TextParameter : Keyframes<string> {
    public TextParameter() : base(null) {
      SetValueAtTime(0, "");
    }
  }

  private sealed class TimeRange {
    public long Start;
    public long Duration;
  }

  private sealed class EffectState {
    public string Name = "";
    public TimeRange Range = new TimeRange();
    public readonly List<string> ParameterNames = new List<string>();
    public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();

    public T Parameter<T>(string name) where T : new() {
      object parameter;
      if (!Parameters.TryGetValue(name, out parameter)) {
        Parameters[name] = parameter = new T();
        ParameterNames.Add(name);
      }
      return (T)parameter;
    }
  }

  private static void AddKeyFrame(HandleRef p, long time) {
    var parameter = Get<NumberParameter>(p);
    parameter.AddKeyFrame(time, parameter.ValueAtTime(time));
  }

  public static IntPtr new_Effect__SWIG_0() => Guard(() => Add(new EffectState()));
  public static IntPtr new_Effect__SWIG_1(HandleRef effect, HandleRef commands) => Guard(() => Add(Get<EffectState>(effect)));
  public static void delete_Effect(HandleRef e) => Guard(() => Delete(e));
  public static string Effect_Name(HandleRef e) => Guard(() => Get<EffectState>(e).Name);
  public static IntPtr Effect_ParameterWithName(HandleRef e, string name) => Guard(() => Add(Get<EffectState>(e).Parameter<NumberParameter>(name)));
  public static IntPtr Effect_StringParameterWithName(HandleRef e, string name) => Guard(() => Add(Get<EffectState>(e).Parameter<TextParameter>(name)));
  public static int Effect_NumParameterNames(HandleRef e) => Guard(() => Get<EffectState>(e).ParameterNames.Count);
  public static string Effect_ParameterNameAtIndex(HandleRef e, int index) => Guard(() => Get<EffectState>(e).ParameterNames[index]);
  public static IntPtr Effect_ParameterNamesVector(HandleRef e) => Guard(() => Add(Get<EffectState>(e).ParameterNames.Cast<object>().ToList()));
  public static IntPtr Effect_TimeRange(HandleRef e) => Guard(() => { var r = Get<EffectState>(e).Range; return Add(new TimeRange { Start = r.Start, Duration = r.Duration }); });
  public static void Effect_SetTimeRange(HandleRef e, HandleRef r) => Guard(() => { var range = Get<TimeRange>(r); Get<EffectState>(e).Range = new TimeRange { Start = range.Start, Duration = range.Duration }; });
  public static IntPtr Effect_ValidVisualEffectNames() => Guard(() => Add(new List<object>()));
  public static IntPtr Effect_ValidAudioEffectNames() => Guard(() => Add(new List<object>()));

  public static IntPtr new_InterpolatingDoubleParameter__SWIG_0() => Guard(() => Add(new NumberParameter()));
  public static IntPtr new_InterpolatingDoubleParameter__SWIG_1(HandleRef p, HandleRef parametric, HandleRef commands) => Guard(() => Add(Get<NumberParameter>(p)));
  public static void delete_InterpolatingDoubleParameter(HandleRef p) => Guard(() => Delete(p));
  public static IntPtr InterpolatingDoubleParameter_Parameter(HandleRef p) => Guard(() => Add(Get<NumberParameter>(p)));
  public static double InterpolatingDoubleParameter_ValueAtTime(HandleRef p, long time) => Guard(() => Get<NumberParameter>(p).ValueAtTime(time));
  public static void InterpolatingDoubleParameter_SetValueAtTime(HandleRef p, long time, double v) => Guard(() => Get<NumberParameter>(p).SetValueAtTime(time, v));
  public static void InterpolatingDoubleParameter_AddKeyFrameAtTime(HandleRef p, long time) => Guard(() => AddKeyFrame(p, time));
  public static void InterpolatingDoubleParameter_AddKeyFrameAtTimeWithValue(HandleRef p, long time, double v) => Guard(() => Get<NumberParameter>(p).AddKeyFrame(time, v));
  // The stand-in's parameters have no display converter: text is the plain invariant number.
  public static bool InterpolatingDoubleParameter_HasParameterValueConverter(HandleRef p) => Guard(() => { Get<NumberParameter>(p); return false; });
  public static double InterpolatingDoubleParameter_ConvertStringToNormalizedValue(HandleRef p, string s) => Guard(() => double.Parse(s, CultureInfo.InvariantCulture));
  public static string InterpolatingDoubleParameter_ConvertNormalizedToStringValue(HandleRef p, double v) => Guard(() => v.ToString(CultureInfo.InvariantCulture));

  public static IntPtr new_AnimationDoubleParameter__SWIG_0() => Guard(() => Add(new NumberParameter()));
  public static IntPtr new_AnimationDoubleParameter__SWIG_1(HandleRef p, HandleRef parametric, HandleRef commands) => Guard(() => Add(Get<NumberParameter>(p)));
  public static void delete_AnimationDoubleParameter(HandleRef p) => Guard(() => Delete(p));
  public static IntPtr AnimationDoubleParameter_AnimationParam(HandleRef p) => Guard(() => Add(Get<NumberParameter>(p)));
  public static double AnimationDoubleParameter_ValueAtTime(HandleRef p, long time) => Guard(() => Get<NumberParameter>(p).ValueAtTime(time));
  public static void AnimationDoubleParameter_SetValueAtTime(HandleRef p, long time, double v) => Guard(() => Get<NumberParameter>(p).SetValueAtTime(time, v));
  public static void AnimationDoubleParameter_AddLeftEdgeModFadeIn(HandleRef p, HandleRef media, string group) => Guard(() => { Get<NumberParameter>(p); Get<object>(media); });

  public static IntPtr new_LeftStringParameter__SWIG_0() => Guard(() => Add(new TextParameter()));
  public static IntPtr new_LeftStringParameter__SWIG_1(HandleRef p, HandleRef parametric, HandleRef commands) => Guard(() => Add(Get<TextParameter>(p)));
  public static void delete_LeftStringParameter(HandleRef p) => Guard(() => Delete(p));
  public static string LeftStringParameter_ValueAtTime(HandleRef p, long time) => Guard(() => Get<TextParameter>(p).ValueAtTime(time));
  public static void LeftStringParameter_SetValueAtTime(HandleRef p, long time, string v) => Guard(() => Get<TextParameter>(p).SetValueAtTime(time, v));
}

}
