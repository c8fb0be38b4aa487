/*
 * Wraps a native string-valued parameter, letting managed code read and set its string value at a
 * given time. Effect.StringParameterWithName hands these out as owning wrappers, and the
 * constructors build a new owned native object. Disposing or finalizing deletes an owned object
 * once and zeroes the handle. Each call rethrows any error recorded on the native side.
 */
namespace ObsaDex.Luma
{
	using System;
	using System.Runtime.InteropServices;

	public class LeftStringParameter : IDisposable
	{
		private HandleRef swigCPtr;
		protected bool swigCMemOwn;

		internal LeftStringParameter(IntPtr cPtr, bool cMemoryOwn)
		{
			swigCMemOwn = cMemoryOwn;
			swigCPtr = new HandleRef(this, cPtr);
		}

		internal static HandleRef getCPtr(LeftStringParameter obj)
		{
			// A null wrapper becomes a zero handle, which is what gets passed when an argument is
			// absent.
			return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
		}

		~LeftStringParameter()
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
			// Holding the lock while checking and clearing the handle stops concurrent dispose
			// paths from freeing the native object twice.
			lock(this)
			{
				if(swigCPtr.Handle != IntPtr.Zero)
				{
					if (swigCMemOwn)
					{
						swigCMemOwn = false;
						LumaSWIGWrapperPINVOKE.delete_LeftStringParameter(swigCPtr);
					}
					swigCPtr = new HandleRef(null, IntPtr.Zero);
				}
			}
		}

		public LeftStringParameter() : this(LumaSWIGWrapperPINVOKE.new_LeftStringParameter__SWIG_0(), true) {
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
		}

		public LeftStringParameter(SWIGTYPE_p_boost__shared_ptrT_LeftParameterT_std__string_t_const_t leftParam, SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Parametric_const_t parametric, SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__CommandExecutor_t commandExecutor) : this(LumaSWIGWrapperPINVOKE.new_LeftStringParameter__SWIG_1(SWIGTYPE_p_boost__shared_ptrT_LeftParameterT_std__string_t_const_t.getCPtr(leftParam), SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Parametric_const_t.getCPtr(parametric), SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__CommandExecutor_t.getCPtr(commandExecutor)), true) {
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
		}

		public string ValueAtTime(long time) {
			string ret = LumaSWIGWrapperPINVOKE.LeftStringParameter_ValueAtTime(swigCPtr, time);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public void SetValueAtTime(long time, string value) {
			// The interop layer marshals the string in both directions, and the time is passed
			// through unchanged as a long.
			LumaSWIGWrapperPINVOKE.LeftStringParameter_SetValueAtTime(swigCPtr, time, value);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
		}

	}

}
