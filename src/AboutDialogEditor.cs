using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Editor of the About property: shows the assembly name and version.
	/// </summary>
	public class AboutDialogEditor : UITypeEditor
	{
		#region Base Class Overrides

		/// <summary>
		/// The About box is a modal dialog.
		/// </summary>
		/// <param name="context">Context of the edit.</param>
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Shows the About box and returns the value unchanged.
		/// </summary>
		/// <param name="context">Context of the edit.</param>
		/// <param name="provider">Service provider.</param>
		/// <param name="value">The property value.</param>
		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			AssemblyName name = typeof( UltraDockManager ).Assembly.GetName();
			MessageBox.Show( name.Name + " " + name.Version, "About" );
			return value;
		}

		#endregion Base Class Overrides
	}
}
