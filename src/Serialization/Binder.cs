using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinDock.Serialization
{
	/// <summary>
	/// Binds the types of a saved layout to this assembly, whatever the version it was saved with.
	/// </summary>
	public class Binder : SerializationBinder
	{
		#region Base Class Overrides

		/// <summary>
		/// Returns the type to create for a saved type, or null to let the formatter decide.
		/// </summary>
		/// <param name="assemblyName">Full name of the saved assembly.</param>
		/// <param name="typeName">Full name of the saved type.</param>
		public override Type BindToType( string assemblyName, string typeName )
		{
			Assembly assembly = typeof( Binder ).Assembly;

			if ( new AssemblyName( assemblyName ).Name == assembly.GetName().Name )
				return assembly.GetType( typeName, false );

			return Type.GetType( typeName + ", " + assemblyName, false );
		}

		#endregion Base Class Overrides
	}
}
