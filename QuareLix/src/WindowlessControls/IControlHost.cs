using System;

namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Each container housing a windowless control must implement this interface.
	/// </summary>
	public interface IControlHost
	{
		/// <summary>
		/// This method handles an request for mouse captureing.
		/// </summary>
		/// <param name="e">Object that requests for mouse captureing.</param>
		/// <remarks>
		/// Controls shouldn't call this method, they must call <see cref="WindowlessControl.CaptureMouse()"/> method of <see cref="WindowlessControl"/> class, instead.
		/// </remarks>
		void OnCaptureMouse(IMouseEventHandler e);
		
		/// <summary>
		/// This method handles an request for releasing a previosly captured mouse.
		/// </summary>
		/// <param name="e">Object that requests for mouse releasing.</param>
		/// <remarks>
		/// Controls shouldn't call this method, they must call <see cref="WindowlessControl.ReleaseMouse()"/> method of <see cref="WindowlessControl"/> class, instead.
		/// </remarks>
		void OnReleaseMouse(IMouseEventHandler e);
	}
}
