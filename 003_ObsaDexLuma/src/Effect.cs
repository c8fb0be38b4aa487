/*
 * Wraps a native effect so managed code can list its parameters and fetch them by name as numeric
 * or string parameter wrappers. It can also read or set the time range the effect covers.
 * Parameter names come either as one string vector or one at a time through a count and an index.
 * Two static calls list the names accepted for visual and audio effects, without needing an
 * instance. Each native call is followed by a check that rethrows any error recorded on the native
 * side.
 */
namespace ObsaDex.Luma
{
	using System;
	using System.Runtime.InteropServices;

	public class Effect : IDisposable
	{
		private HandleRef swigCPtr;
		protected bool swigCMemOwn;

		internal Effect(IntPtr cPtr, bool cMemoryOwn)
		{
			swigCMemOwn = cMemoryOwn;
			swigCPtr = new HandleRef(this, cPtr);
		}

		internal static HandleRef getCPtr(Effect obj)
		{
			return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
		}

		~Effect()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Runs from both Dispose and the finalizer. An unowned native object is only detached,
			// never deleted, and the zeroed handle makes a second run do nothing.
			lock(this)
			{
				if(swigCPtr.Handle != IntPtr.Zero)
				{
					if (swigCMemOwn)
					{
						swigCMemOwn = false;
						LumaSWIGWrapperPINVOKE.delete_Effect(swigCPtr);
					}
					swigCPtr = new HandleRef(null, IntPtr.Zero);
				}
			}
		}

		public Effect() : this(LumaSWIGWrapperPINVOKE.new_Effect__SWIG_0(), true) {
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
		}

		/// <summary>
		/// Builds a native effect from shared native effect and command executor handles. A null
		/// argument becomes a zero handle through getCPtr.
		/// </summary>
		public Effect(SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Effect_const_t effect, SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__CommandExecutor_t commandExecutor) : this(LumaSWIGWrapperPINVOKE.new_Effect__SWIG_1(SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Effect_const_t.getCPtr(effect), SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__CommandExecutor_t.getCPtr(commandExecutor)), true) {
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
		}

		public String_Vector ParameterNamesVector() {
			// The vector is marked as owned, so disposing it frees the native result this call
			// returned.
			String_Vector ret = new String_Vector(LumaSWIGWrapperPINVOKE.Effect_ParameterNamesVector(swigCPtr), true);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public InterpolatingDoubleParameter ParameterWithName(string parameterName) {
			// Each call wraps a new native result in an owning wrapper. Two lookups of one name
			// therefore give two wrappers, each to be disposed on its own.
			InterpolatingDoubleParameter ret = new InterpolatingDoubleParameter(LumaSWIGWrapperPINVOKE.Effect_ParameterWithName(swigCPtr, parameterName), true);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public LeftStringParameter StringParameterWithName(string parameterName) {
			LeftStringParameter ret = new LeftStringParameter(LumaSWIGWrapperPINVOKE.Effect_StringParameterWithName(swigCPtr, parameterName), true);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public int NumParameterNames() {
			int ret = LumaSWIGWrapperPINVOKE.Effect_NumParameterNames(swigCPtr);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public string ParameterNameAtIndex(int index) {
			string ret = LumaSWIGWrapperPINVOKE.Effect_ParameterNameAtIndex(swigCPtr, index);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public string Name() {
			string ret = LumaSWIGWrapperPINVOKE.Effect_Name(swigCPtr);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public SWIGTYPE_p_CSMediaLib__RangeT_long_long_t TimeRange() {
			// The range comes back as an opaque owned handle, and a handle of the same type is
			// what SetTimeRange accepts.
			SWIGTYPE_p_CSMediaLib__RangeT_long_long_t ret = new SWIGTYPE_p_CSMediaLib__RangeT_long_long_t(LumaSWIGWrapperPINVOKE.Effect_TimeRange(swigCPtr), true);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public void SetTimeRange(SWIGTYPE_p_CSMediaLib__RangeT_long_long_t timeRange) {
			LumaSWIGWrapperPINVOKE.Effect_SetTimeRange(swigCPtr, SWIGTYPE_p_CSMediaLib__RangeT_long_long_t.getCPtr(timeRange));
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
		}

		public static String_Vector ValidVisualEffectNames() {
			// Static, so the native call is made with no effect handle at all.
			String_Vector ret = new String_Vector(LumaSWIGWrapperPINVOKE.Effect_ValidVisualEffectNames(), true);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public static String_Vector ValidAudioEffectNames() {
			String_Vector ret = new String_Vector(LumaSWIGWrapperPINVOKE.Effect_ValidAudioEffectNames(), true);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

	}

}
