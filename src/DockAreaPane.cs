using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The top group of a pane tree: docked to a side of the host (in a
	/// <see cref="WindowDockingArea"/>) or floating (in a <see cref="FloatingWindowContainer"/>).
	/// </summary>
	[Serializable]
	public class DockAreaPane : DockableGroupPane
	{
		#region Member Variables

		private DockedLocation dockedLocation;
		private Point floatingLocation;
		private Size unfilledSize;

		private WindowDockingArea container;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Creates a dock area docked to the left.
		/// </summary>
		public DockAreaPane() : this( DockedLocation.DockedLeft )
		{
		}

		/// <summary>
		/// Creates a dock area at the location.
		/// </summary>
		public DockAreaPane( DockedLocation location )
		{
			if ( !Enum.IsDefined( typeof( DockedLocation ), location ) )
				throw new InvalidEnumArgumentException( "location", (int)location, typeof( DockedLocation ) );

			this.dockedLocation = location;
		}

		/// <summary>
		/// Restores a dock area written by <see cref="GetObjectData"/>.
		/// </summary>
		protected DockAreaPane( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "DockedLocation":
						this.dockedLocation = Get( entry, this.dockedLocation );
						break;
					case "FloatingLocation":
						this.floatingLocation = Get( entry, this.floatingLocation );
						break;
					case "UnfilledSize":
						this.unfilledSize = Get( entry, this.unfilledSize );
						break;
				}
			}
		}

		/// <summary>
		/// Writes the area's values that differ from their defaults.
		/// </summary>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
			Put( info, "DockedLocation", this.dockedLocation, DockedLocation.DockedLeft );
			Put( info, "FloatingLocation", this.floatingLocation, Point.Empty );
			Put( info, "UnfilledSize", this.unfilledSize, Size.Empty );
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The side the area is docked to, or Floating.
		/// </summary>
		public DockedLocation DockedLocation
		{
			get { return this.dockedLocation; }
		}

		/// <summary>
		/// The screen location of the floating window.
		/// </summary>
		public Point FloatingLocation
		{
			get { return this.floatingLocation; }
			set
			{
				if ( this.floatingLocation == value )
					return;

				this.floatingLocation = value;

				Form floater = this.container != null ? this.container.Parent as FloatingWindowContainer : null;

				if ( floater != null && floater.Location != value )
					floater.Location = value;

				this.NotifyPropChange( PanePropIds.FloatingLocation );
			}
		}

		/// <summary>
		/// The control that shows the area.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public WindowDockingArea Container
		{
			get { return this.container; }
			set { this.container = value; }
		}

		/// <summary>
		/// The size the area had before it filled the host (else its <see cref="DockablePaneBase.Size"/>).
		/// </summary>
		[Browsable( false )]
		public Size UnfilledSize
		{
			get { return this.unfilledSize.IsEmpty ? this.Size : this.unfilledSize; }
			set { this.unfilledSize = value; }
		}

		/// <summary>
		/// The first pane of the area that is shown.
		/// </summary>
		[Browsable( false )]
		public DockablePaneBase FirstVisiblePane
		{
			get
			{
				foreach ( DockablePaneBase pane in this.Panes )
				{
					if ( pane.IsShown )
						return pane;
				}

				return null;
			}
		}

		/// <summary>
		/// The area's text or, when it has none (a floating window's caption), that of its
		/// selected pane, going down through groups without text.
		/// </summary>
		public override string TextResolved
		{
			get
			{
				string text = base.TextResolved;

				for ( DockablePaneBase pane = this.SelectedTabPane; text.Length == 0 && pane != null; pane = pane is DockableGroupPane ? ( (DockableGroupPane)pane ).SelectedTabPane : null )
					text = pane.TextResolved;

				return text;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Forgets the size before filling.
		/// </summary>
		public void ResetUnfilledSize()
		{
			this.unfilledSize = Size.Empty;
		}

		/// <summary>
		/// Lays the area out again: the visibility of its controls, the fill pane and its elements.
		/// </summary>
		public void ResumeLayout()
		{
			UltraDockManager m = this.Manager;
			WindowDockingArea area = this.container;

			if ( m == null || area == null || area.IsDisposed || m.IsInitializing || m.IsDisposing || m.IsLayoutSuspended )
				return;

			bool visible = m.IsWindowDockingAreaVisible( area );

			if ( area.Visible != visible )
				area.Visible = visible;

			FloatingWindowContainer floater = area.Parent as FloatingWindowContainer;

			if ( floater != null )
			{
				visible = m.IsFloatingWindowVisible( floater );

				if ( floater.Visible != visible )
					floater.Visible = visible;

				floater.MainUIElement.DirtyChildElements();
				floater.Invalidate();
			}
			else
				m.VerifyFillPane( false );

			area.DirtyElements();
		}

		/// <summary>
		/// Closes the area; a floating one (its window's close button) closes its panes instead,
		/// so that showing one of them shows the window again.
		/// </summary>
		public override void Close()
		{
			if ( this.dockedLocation == DockedLocation.Floating )
				this.Close( true );
			else
				base.Close();
		}

		/// <summary>
		/// Unpins the panes of a docked area.
		/// </summary>
		public override void Unpin()
		{
			if ( this.dockedLocation != DockedLocation.Floating )
				base.Unpin();
		}

		/// <summary>
		/// Called by the manager once its layout is deserialized: the panes of the area get their
		/// parents and settings handlers back.
		/// </summary>
		public void DeserializationCallback( object sender )
		{
			this.RestoreHandlers();
		}

		/// <summary>
		/// The location of a dock area docked to the side.
		/// </summary>
		public static DockedLocation DockedSideToDockedLocation( DockedSide side )
		{
			switch ( side )
			{
				case DockedSide.Right:
					return DockedLocation.DockedRight;
				case DockedSide.Top:
					return DockedLocation.DockedTop;
				case DockedSide.Bottom:
					return DockedLocation.DockedBottom;
				default:
					return DockedLocation.DockedLeft;
			}
		}

		/// <summary>
		/// The side of a docked location (Left for Floating).
		/// </summary>
		internal static DockedSide DockedLocationToDockedSide( DockedLocation location )
		{
			return UltraDockManager.DockStyleToDockedSide( DockedLocationToDockStyle( location ) );
		}

		/// <summary>
		/// The DockStyle of a dock area's control at the location (Fill for a floating one, which
		/// fills its window).
		/// </summary>
		public static DockStyle DockedLocationToDockStyle( DockedLocation location )
		{
			switch ( location )
			{
				case DockedLocation.DockedLeft:
					return DockStyle.Left;
				case DockedLocation.DockedRight:
					return DockStyle.Right;
				case DockedLocation.DockedTop:
					return DockStyle.Top;
				case DockedLocation.DockedBottom:
					return DockStyle.Bottom;
				default:
					return DockStyle.Fill;
			}
		}

		#endregion // Methods
	}
}
