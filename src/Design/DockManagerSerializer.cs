using System.ComponentModel.Design.Serialization;

namespace Infragistics.Win.UltraWinDock.Design
{
	/// <summary>
	/// Code serializer of the <see cref="UltraDockManager"/>: hands on to the serializer of its base class.
	/// </summary>
	public class DockManagerSerializer : CodeDomSerializer
	{
		#region Methods

		// Null when no provider serves the base type (Mono adds its provider in CodeDomDesignerLoader).
		private static CodeDomSerializer GetBaseSerializer( IDesignerSerializationManager manager )
		{
			return (CodeDomSerializer)manager.GetSerializer( typeof( UltraDockManager ).BaseType, typeof( CodeDomSerializer ) );
		}

		/// <summary>
		/// Deserializes the code of the dock manager.
		/// </summary>
		/// <param name="manager">Serialization manager.</param>
		/// <param name="codeObject">Code to deserialize.</param>
		public override object Deserialize( IDesignerSerializationManager manager, object codeObject )
		{
			CodeDomSerializer serializer = GetBaseSerializer( manager );
			return null != serializer ? serializer.Deserialize( manager, codeObject ) : null;
		}

		/// <summary>
		/// Serializes the dock manager to code.
		/// </summary>
		/// <param name="manager">Serialization manager.</param>
		/// <param name="value">The dock manager.</param>
		public override object Serialize( IDesignerSerializationManager manager, object value )
		{
			CodeDomSerializer serializer = GetBaseSerializer( manager );
			return null != serializer ? serializer.Serialize( manager, value ) : null;
		}

		#endregion Methods
	}
}
