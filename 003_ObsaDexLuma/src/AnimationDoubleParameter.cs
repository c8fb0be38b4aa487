/*
 * Wraps a native animated double parameter so managed code can read or set its value at a given
 * time, fetch the underlying shared parameter handle, and add a left-edge fade-in for a media
 * item. Each instance holds a native pointer and a flag saying whether it owns that object.
 * Disposing or finalizing deletes an owned object once. After each native call, any error recorded
 * on the native side is rethrown as a managed exception.
 */
namespace ObsaDex.Luma
{
	using System;
	using System.Runtime.InteropServices;

	public class AnimationDoubleParameter : IDisposable
	{
		/// <summary>
		/// Native object address; HandleRef keeps this wrapper reachable for as long as a native
		/// call is using it.
		/// </summary>
		private HandleRef swigCPtr;
		protected bool swigCMemOwn;

		internal AnimationDoubleParameter(IntPtr cPtr, bool cMemoryOwn)
		{
			swigCMemOwn = cMemoryOwn;
			swigCPtr = new HandleRef(this, cPtr);
		}

		/// <summary>
		/// A null wrapper maps to a zero handle, so an absent argument can still be passed to
		/// native calls.
		/// </summary>
		internal static HandleRef getCPtr(AnimationDoubleParameter obj)
		{
			return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
		}

		~AnimationDoubleParameter()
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
			// The lock stops the finalizer and an explicit Dispose from both deleting the native
			// object. Clearing the owner flag and zeroing the handle make any later pass do
			// nothing.
			lock(this)
			{
				if(swigCPtr.Handle != IntPtr.Zero)
				{
					if (swigCMemOwn)
					{
						swigCMemOwn = false;
						LumaSWIGWrapperPINVOKE.delete_AnimationDoubleParameter(swigCPtr);
					}
					swigCPtr = new HandleRef(null, IntPtr.Zero);
				}
			}
		}

		public AnimationDoubleParameter() : this(LumaSWIGWrapperPINVOKE.new_AnimationDoubleParameter__SWIG_0(), true) {
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
		}

		public AnimationDoubleParameter(SWIGTYPE_p_boost__shared_ptrT_AnimationParamT_double_t_const_t animationParam, SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Parametric_const_t parametric, SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__CommandExecutor_t commandExecutor) : this(LumaSWIGWrapperPINVOKE.new_AnimationDoubleParameter__SWIG_1(SWIGTYPE_p_boost__shared_ptrT_AnimationParamT_double_t_const_t.getCPtr(animationParam), SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Parametric_const_t.getCPtr(parametric), SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__CommandExecutor_t.getCPtr(commandExecutor)), true) {
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
		}

		public double ValueAtTime(long time) {
			double ret = LumaSWIGWrapperPINVOKE.AnimationDoubleParameter_ValueAtTime(swigCPtr, time);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public void SetValueAtTime(long time, double value) {
			LumaSWIGWrapperPINVOKE.AnimationDoubleParameter_SetValueAtTime(swigCPtr, time, value);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
		}

		public SWIGTYPE_p_boost__shared_ptrT_AnimationParamT_double_t_const_t AnimationParam() {
			// The returned handle wrapper is marked as owning, so disposing it frees the native
			// result of this call.
			SWIGTYPE_p_boost__shared_ptrT_AnimationParamT_double_t_const_t ret = new SWIGTYPE_p_boost__shared_ptrT_AnimationParamT_double_t_const_t(LumaSWIGWrapperPINVOKE.AnimationDoubleParameter_AnimationParam(swigCPtr), true);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
			return ret;
		}

		public void AddLeftEdgeModFadeIn(Media media, string edgeModGroupName) {
			LumaSWIGWrapperPINVOKE.AnimationDoubleParameter_AddLeftEdgeModFadeIn(swigCPtr, Media.getCPtr(media), edgeModGroupName);
			if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
		}

	}

}
