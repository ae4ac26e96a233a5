/*
 * Host contract exposing its child windowless controls and a way to create Graphics.
 */
using System.Drawing;

namespace QuareLix.WindowlessControls
{
	public interface IWindowlessControlContainer
	{
		WindowlessControl.WindowlessControlCollection ChildControls{get;}
		
		Graphics CreateGraphics();
	}
}
