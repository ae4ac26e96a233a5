using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel; // para el atributo de la clase del control
using System.ComponentModel.Design; // para los verbs

namespace QuareLix
{
	/// <summary>
	/// Summary description for BaseControlDesigner.
	/// </summary>
	/// <remarks>
	/// Based on DesignerSample.cs file from Visual Studio Automation samples.
	/// </remarks>
	public class BaseControlDesigner : System.Windows.Forms.Design.ControlDesigner
	{
		private DesignerVerbCollection m_Verbs;

		/// <summary>
		/// Override of Verbs property to add some sample verbs.
		/// </summary>
		public override System.ComponentModel.Design.DesignerVerbCollection Verbs 
		{
			get 
			{
				// The collection is built once, on first read, and the same instance is returned
				// after that.
				if ( m_Verbs == null )
				{
					m_Verbs = new DesignerVerbCollection();
					// These verbs carry no handler, so choosing one does nothing.
					m_Verbs.Add( new DesignerVerb("Auto Format", null) );
					m_Verbs.Add( new DesignerVerb("Something Else", null) );
				}

				return m_Verbs;
			}
		}

		/// <summary>
		/// Helper function to return the BaseControl instance.
		/// </summary>
		public BaseControl BaseControl
		{
			// Casts the designed component. It throws if the designer is attached to something
			// other than a BaseControl.
			get { return (BaseControl)Control; }
		}
	}
}
