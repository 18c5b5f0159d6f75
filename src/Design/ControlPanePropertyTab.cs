using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Win.UltraWinDock.Design
{
	/// <summary>
	/// Property grid tab showing the properties of the pane that holds the selected control.
	/// </summary>
	public class ControlPanePropertyTab : PropertyTab
	{
		#region Member Variables

		private Bitmap bitmap;

		#endregion Member Variables

		#region Base Class Overrides

		/// <summary>
		/// Name of the tab.
		/// </summary>
		public override string TabName
		{
			get { return "Pane"; }
		}

		/// <summary>
		/// Image of the tab (the property grid needs one).
		/// </summary>
		public override Bitmap Bitmap
		{
			get
			{
				if ( null == this.bitmap )
					this.bitmap = new Bitmap( 16, 16 );

				return this.bitmap;
			}
		}

		/// <summary>
		/// Returns the properties of the pane of the control when a dock manager of the same
		/// container holds it, else the component's own properties.
		/// </summary>
		/// <param name="component">The selected component.</param>
		/// <param name="attributes">Filter attributes.</param>
		public override PropertyDescriptorCollection GetProperties( object component, Attribute[] attributes )
		{
			Control control = component as Control;
			ISite site = null != control ? control.Site : null;

			if ( null != site && null != site.Container )
			{
				foreach ( IComponent item in site.Container.Components )
				{
					UltraDockManager manager = item as UltraDockManager;
					DockableControlPane pane = null != manager ? manager.PaneFromControl( control ) : null;

					if ( null != pane )
						return TypeDescriptor.GetProperties( pane, attributes );
				}
			}

			return TypeDescriptor.GetProperties( component, attributes );
		}

		#endregion Base Class Overrides
	}
}
