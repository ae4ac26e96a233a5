/*
 * Picks the trace display logic for a settings object: mode 17 with raw measurement type 3 or 8
 * gives VIDWaveFormBLL, type 9 gives VIDVectorScopeBLL.
 */
using AvSettings;

namespace ModesBLL
{
	public class WindowslessControlFactory
	{
		public WindowslessControlFactory()
		{
		}

		public static ITraceDisplayBLL CreateBLL(IBaseSettings settings, System.Drawing.Rectangle InitialWindowRectangle)
		{
			ITraceDisplayBLL retVal = null;
			short mode = settings.Mode;

			switch (mode)
			{
				case 17:
					switch ((short)settings.GetRawMeasurementsType())
					{
						case 3:
						case 8:
							retVal = new VIDWaveFormBLL(settings, InitialWindowRectangle);
							break;
						case 9:
							retVal = new VIDVectorScopeBLL(settings, InitialWindowRectangle);
							break;
					}
					break;
			}
			// Any other combination returns null.
			return retVal;
		}
	}
}
