using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace Infragistics.Win.UltraWinDock.Design
{
	/// <summary>
	/// Base designer of the dock controls.
	/// </summary>
	public class DockableControlDesignerBase : ControlDesigner
	{
		#region Properties

		/// <summary>
		/// Returns true if the control comes from an inherited form or control.
		/// </summary>
		public bool IsInheritedControl
		{
			get
			{
				// Mono's ControlDesigner does not implement InheritanceAttribute: ask the service.
				IInheritanceService service = this.GetService( typeof( IInheritanceService ) ) as IInheritanceService;
				object attribute = null != service
					? service.GetInheritanceAttribute( this.Component )
					: TypeDescriptor.GetAttributes( this.Component )[ typeof( System.ComponentModel.InheritanceAttribute ) ];

				return null != attribute && !System.ComponentModel.InheritanceAttribute.NotInherited.Equals( attribute );
			}
		}

		#endregion Properties
	}
}
