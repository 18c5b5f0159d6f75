using System;
using System.CodeDom;
using System.Collections;
using System.ComponentModel.Design.Serialization;

namespace Infragistics.Win.UltraWinDock.Design
{
	/// <summary>
	/// Code serializer of the <see cref="UltraDockManager"/>: declares a variable per pane, writes
	/// the panes' properties, then hands on to the serializer of its base class.
	/// </summary>
	public class DockManagerSerializer : CodeDomSerializer
	{
		#region Methods

		// Null when no provider serves the base type (Mono adds its provider in CodeDomDesignerLoader).
		private static CodeDomSerializer GetBaseSerializer( IDesignerSerializationManager manager )
		{
			return (CodeDomSerializer)manager.GetSerializer( typeof( UltraDockManager ).BaseType, typeof( CodeDomSerializer ) );
		}

		private static void AddPanes( ArrayList panes, DockablePaneBase pane )
		{
			if ( !panes.Contains( pane ) )
				panes.Add( pane );

			if ( pane is DockableGroupPane )
			{
				foreach ( DockablePaneBase child in ( (DockableGroupPane)pane ).Panes )
					AddPanes( panes, child );
			}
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
			UltraDockManager dockManager = value as UltraDockManager;

			if ( null == serializer || null == dockManager )
				return null;

			ArrayList panes = new ArrayList();

			foreach ( DockablePaneBase pane in dockManager.ControlPanes )
				AddPanes( panes, pane );

			foreach ( DockablePaneBase pane in dockManager.DockAreas )
				AddPanes( panes, pane );

			// Every pane gets its variable before any property is written, so that properties and
			// collections refer to the variables (panes are not components and have no field).
			CodeStatementCollection statements = new CodeStatementCollection();
			ArrayList declared = new ArrayList();

			foreach ( DockablePaneBase pane in panes )
			{
				if ( null != this.GetExpression( manager, pane ) )
					continue;

				declared.Add( pane );

				string name = Char.ToLower( pane.GetType().Name[ 0 ] ) + pane.GetType().Name.Substring( 1 );
				int number = 1;

				while ( null != manager.GetInstance( name + number ) )
					number++;

				name += number;
				manager.SetName( pane, name );

				CodeObjectCreateExpression create = new CodeObjectCreateExpression( pane.GetType() );

				if ( pane is DockAreaPane )
					create.Parameters.Add( this.SerializeToExpression( manager, ( (DockAreaPane)pane ).DockedLocation ) );

				statements.Add( new CodeVariableDeclarationStatement( pane.GetType(), name, create ) );
				this.SetExpression( manager, pane, new CodeVariableReferenceExpression( name ) );
			}

			foreach ( DockablePaneBase pane in declared )
				this.SerializeProperties( manager, statements, pane, new Attribute[ 0 ] );

			object code = serializer.Serialize( manager, value );

			if ( code is CodeStatementCollection )
				statements.AddRange( (CodeStatementCollection)code );

			return statements;
		}

		#endregion Methods
	}
}
