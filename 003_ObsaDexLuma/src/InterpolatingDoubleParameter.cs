/*
 * Wraps a native keyframed double parameter. Its value can be read or set at a time, and keyframes
 * can be added at a time with or without an explicit value. Normalized values can also be
 * converted to and from string values. Instances come from Effect.ParameterWithName, or from the
 * constructor that takes shared native parameter, parametric and command executor handles. An
 * owned native object is deleted once, on dispose or finalization, and the handle is then zeroed.
 * Any native-side error is rethrown after the call that raised it.
 */
namespace ObsaDex.Luma
{
	using System;
	using System.Runtime.InteropServices;

	public class InterpolatingDoubleParameter : IDisposable
	{
		private HandleRef swigCPtr;
		protected bool swigCMemOwn;

		internal InterpolatingDoubleParameter(IntPtr cPtr, bool cMemoryOwn)
		{
			swigCMemOwn = cMemoryOwn;
			// HandleRef ties the pointer to this wrapper, so the garbage collector keeps the
			// wrapper alive while a native call is using the pointer.
			swigCPtr = new HandleRef(this, cPtr);
		}

		internal static HandleRef getCPtr(InterpolatingDoubleParameter obj)
		{
			return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
		}

		~InterpolatingDoubleParameter()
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
			// Locked so that the finalizer thread and a caller of Dispose cannot both delete the
			// owned object. After one pass, the zero handle skips all further work.
			lock(this)
			{
				if(swigCPtr.Handle != IntPtr.Zero)
				{
					if (swigCMemOwn)
					{
						swigCMemOwn = false;
						LumaSWIGWrapperPINVOKE.delete_InterpolatingDoubleParameter(swigCPtr);
					}
					swigCPtr = new HandleRef(null, IntPtr.Zero);
				}
			}
		}

		public InterpolatingDoubleParameter() : this(LumaSWIGWrapperPINVOKE.new_InterpolatingDoubleParameter__SWIG_0(), true) {
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
		}

		/// <summary>
		/// Each shared handle is unwrapped with its own getCPtr, and this wrapper owns the new
		/// native object.
		/// </summary>
		public InterpolatingDoubleParameter(SWIGTYPE_p_boost__shared_ptrT_InterpolatingParamT_double_t_const_t interpolatingParam, SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Parametric_const_t parametric, SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__CommandExecutor_t commandExecutor) : this(LumaSWIGWrapperPINVOKE.new_InterpolatingDoubleParameter__SWIG_1(SWIGTYPE_p_boost__shared_ptrT_InterpolatingParamT_double_t_const_t.getCPtr(interpolatingParam), SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Parametric_const_t.getCPtr(parametric), SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__CommandExecutor_t.getCPtr(commandExecutor)), true) {
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
		}

		public SWIGTYPE_p_boost__shared_ptrT_InterpolatingParamT_double_t_const_t Parameter() {
			// Returns a new owning wrapper around the shared native parameter handle, to be
			// disposed separately from this object.
			SWIGTYPE_p_boost__shared_ptrT_InterpolatingParamT_double_t_const_t ret = new SWIGTYPE_p_boost__shared_ptrT_InterpolatingParamT_double_t_const_t(LumaSWIGWrapperPINVOKE.InterpolatingDoubleParameter_Parameter(swigCPtr), true);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public double ValueAtTime(long time) {
			double ret = LumaSWIGWrapperPINVOKE.InterpolatingDoubleParameter_ValueAtTime(swigCPtr, time);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public void SetValueAtTime(long time, double value) {
			LumaSWIGWrapperPINVOKE.InterpolatingDoubleParameter_SetValueAtTime(swigCPtr, time, value);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
		}

		/// <summary>
		/// Passes only the time. AddKeyFrameAtTimeWithValue passes the value as well.
		/// </summary>
		public void AddKeyFrameAtTime(long time) {
			LumaSWIGWrapperPINVOKE.InterpolatingDoubleParameter_AddKeyFrameAtTime(swigCPtr, time);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
		}

		public void AddKeyFrameAtTimeWithValue(long time, double value) {
			LumaSWIGWrapperPINVOKE.InterpolatingDoubleParameter_AddKeyFrameAtTimeWithValue(swigCPtr, time, value);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
		}

		public bool HasParameterValueConverter() {
			bool ret = LumaSWIGWrapperPINVOKE.InterpolatingDoubleParameter_HasParameterValueConverter(swigCPtr);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public double ConvertStringToNormalizedValue(string stringValue) {
			double ret = LumaSWIGWrapperPINVOKE.InterpolatingDoubleParameter_ConvertStringToNormalizedValue(swigCPtr, stringValue);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public string ConvertNormalizedToStringValue(double normalizedValue) {
			string ret = LumaSWIGWrapperPINVOKE.InterpolatingDoubleParameter_ConvertNormalizedToStringValue(swigCPtr, normalizedValue);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

	}

}
