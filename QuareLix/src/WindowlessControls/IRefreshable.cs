using System.Drawing;

namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Container objects that store controls and want to improve performance in drawing, must implement this object.
	/// </summary>
	/// <remarks>
	/// In windowless controls, when a new control is added or an existing one is removed, and the control has no global implementation of this interface this error shows in the Output window:
	/// WindowlessControl.Invalidate: Couldn't obtain Region for control: XXXXXX
	/// </remarks>
	public interface IRefreshable
	{
		/// <summary>
		/// Gets the region occupied by the object.
		/// </summary>
		Region Region{get;}
		
		/// <summary>
		/// This method causes the target control to redraw ALL its context.
		/// </summary>
		/// <param name="toRefreshRegion">Defines the invalidated region. No need to check the intersecton of this region with the region returned by <see cref="IRefreshable.Region"/> property, check only for the intersecton between <paramref name="toRefreshRegion"/> and visible region of the target object.</param>
		/// <remarks>If the target objects has an animation that must be updated, it's up to the target control to notify the container. Animations that evolve only in time, must provide a way to activate a few of them in the same control. This way, animations of all controls will be in sync.</remarks>
		void Refresh(Region toRefreshRegion);
	}
}
