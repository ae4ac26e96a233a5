/*
 * Design-time support. ContainerDeigner draws a dashed outline around its control.
 * UserControlDesigner builds on it: it exposes child controls published through properties marked
 * with DesignableAttribute as separately designable parts, and it refuses new children dropped
 * onto the control itself. Initialize must run before the internal-designer methods, because it
 * fills the control list and fetches the designer host that those methods read.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;

namespace SystemEditor.Controls
{
	public class ContainerDeigner : ParentControlDesigner
	{
		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			base.OnPaintAdornments (pe);
			// A dark back color gets a lighter border and a light one gets a darker border, so the
			// outline stays visible; black, with brightness 0, takes the lightened color.
			Color color1 = (Control.BackColor.GetBrightness() < .5)	? ControlPaint.Light(Control.BackColor) : ControlPaint.Dark(Control.BackColor);
			Pen pen = new Pen(color1);
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			Rectangle rcBorder = Control.ClientRectangle;
			// DrawRectangle covers one pixel beyond the width and height, so shrinking both by one
			// keeps the right and bottom edges inside the client area.
			rcBorder.Width -= 1;
			rcBorder.Height -= 1;
			pe.Graphics.DrawRectangle( pen, rcBorder ); 
			pen.Dispose();
		}
	}

	public class UserControlDesigner : ContainerDeigner
	{
		System.Collections.Generic.List<Control> controls = new System.Collections.Generic.List<Control>();
		IDesignerHost designerHost;

		protected override bool AllowControlLasso
		{
			get
			{
				return true;
			}
		}

		public override bool CanParent(Control control)
		{
			return false;
		}

		public override void Initialize(IComponent component)
		{
			base.Initialize (component);

			designerHost = (IDesignerHost)component.Site.GetService(typeof(IDesignerHost));

			System.Reflection.PropertyInfo[] props =  component.GetType().GetProperties();
			foreach(System.Reflection.PropertyInfo prop in props)
			{
				if(prop.IsDefined(typeof(DesignableAttribute), true))
				{
					Control propControl = prop.GetValue(component, null) as Control;
					if(propControl != null)
					{
						controls.Add(propControl);
						EnableDesignMode(propControl, prop.Name);
					}
				}
			}
		}

		protected override IComponent[] CreateToolCore(ToolboxItem tool, int x, int y, int width, int height, bool hasLocation, bool hasSize)
		{
			return null;
		}

		public override System.Windows.Forms.Design.ControlDesigner InternalControlDesigner(int internalControlIndex)
		{
			Control control = controls[internalControlIndex];
			return designerHost.GetDesigner(control) as ControlDesigner;
		}

		public override int NumberOfInternalControlDesigners()
		{
			return controls.Count;
		}
	}
}
