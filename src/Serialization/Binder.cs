using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock.Serialization
{
	/// <summary>
	/// Binds the types of a saved layout to this assembly, whatever the version it was saved with,
	/// and refuses any type that a layout does not hold.
	/// </summary>
	public class Binder : SerializationBinder
	{
		#region Base Class Overrides

		/// <summary>
		/// Returns the type to create for a saved type; throws a <see cref="SerializationException"/>
		/// for a type other than this assembly's, the appearances' and the images and cursors they hold.
		/// </summary>
		/// <param name="assemblyName">Full name of the saved assembly.</param>
		/// <param name="typeName">Full name of the saved type.</param>
		public override Type BindToType( string assemblyName, string typeName )
		{
			Assembly assembly = typeof( Binder ).Assembly;
			string name = new AssemblyName( assemblyName ).Name;
			Type type = null;

			// No other assembly than those of a layout's types is asked for a type.
			if ( name == assembly.GetName().Name )
				type = assembly.GetType( typeName, false );
			else if ( name == typeof( Appearance ).Assembly.GetName().Name || name == typeof( Image ).Assembly.GetName().Name ||
				name == typeof( Cursor ).Assembly.GetName().Name )
				type = Type.GetType( typeName + ", " + assemblyName, false );

			if ( type == null || !( type.Assembly == assembly || type.Assembly == typeof( Appearance ).Assembly ||
				typeof( Image ).IsAssignableFrom( type ) || type == typeof( Cursor ) ) )
				throw new SerializationException( "A layout does not hold the type " + typeName + ", " + assemblyName + "." );

			return type;
		}

		#endregion Base Class Overrides
	}
}
