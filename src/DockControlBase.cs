using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Base of the controls an <see cref="UltraDockManager"/> puts on its host: a double-buffered
	/// container whose painting and mouse input go to its main element.
	/// </summary>
	[System.ComponentModel.ToolboxItem( false )]
	[System.ComponentModel.Designer( typeof( Infragistics.Win.UltraWinDock.Design.DockableControlDesignerBase ) )]
	public abstract class DockControlBase : ContainerControl, IUltraControlElement
	{
		#region Member Variables

		private UltraDockManager owner;
		private ControlUIElementBase mainElement;
		private bool isParentWindowVerified;
		private static readonly bool isMono = Type.GetType( "Mono.Runtime" ) != null;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a double-buffered, user-painted container.
		/// </summary>
		protected DockControlBase()
		{
			this.SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The manager that made this control.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		public UltraDockManager Owner
		{
			get { return this.owner; }
			set
			{
				if ( this.owner == value )
					return;

				this.owner = value;
				this.mainElement = null;
				this.Invalidate();
			}
		}

		/// <summary>
		/// The element that covers the client area.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		public ControlUIElementBase MainUIElement
		{
			get
			{
				if ( this.mainElement == null )
					this.mainElement = new DockControlUIElement( this, this.owner, this.PositionElements );

				return this.mainElement;
			}
		}

		#endregion // Properties

		#region PositionElements

		/// <summary>
		/// Creates the child elements of the main element, whose Rect is the client area.
		/// </summary>
		internal abstract void PositionElements( DockControlUIElement mainElement );

		/// <summary>
		/// Has the main element lay out again and redraws.
		/// </summary>
		internal void DirtyElements()
		{
			if ( this.mainElement != null )
				this.mainElement.DirtyChildElements();

			this.Invalidate();
		}

		/// <summary>
		/// Under Mono, the window of a control created before its parent had a window stays
		/// under a hidden foster window; adding the control to its parent again, once the parent
		/// has its window, moves it there.
		/// </summary>
		private void VerifyParentWindow()
		{
			Control parent = this.Parent;

			if ( !isMono || this.isParentWindowVerified || parent == null || !parent.IsHandleCreated || !this.IsHandleCreated )
				return;

			int index = parent.Controls.GetChildIndex( this );

			parent.Controls.Remove( this );
			parent.Controls.Add( this );
			parent.Controls.SetChildIndex( this, index );
			this.isParentWindowVerified = true;
		}

		#endregion // PositionElements

		#region Base Class Overrides

		/// <summary>Paints the elements.</summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			this.MainUIElement.ProcessPaint( e );
		}

		/// <summary>Lays the elements out again.</summary>
		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );
			this.DirtyElements();
		}

		/// <summary>Moves the window into its parent's under Mono when the control is shown.</summary>
		protected override void OnVisibleChanged( EventArgs e )
		{
			base.OnVisibleChanged( e );

			if ( this.Visible )
				this.VerifyParentWindow();
		}

		/// <summary>Verifies the parent window again for the new parent.</summary>
		protected override void OnParentChanged( EventArgs e )
		{
			base.OnParentChanged( e );
			this.isParentWindowVerified = false;
		}

		/// <summary>Passes the mouse to the elements.</summary>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );
			this.MainUIElement.ProcessMouseDown( e );
		}

		/// <summary>Passes the mouse to the elements.</summary>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			base.OnMouseUp( e );
			this.MainUIElement.ProcessMouseUp( e );
		}

		/// <summary>Passes the mouse to the elements.</summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove( e );
			this.MainUIElement.ProcessMouseMove( e );
		}

		/// <summary>Passes the mouse to the elements.</summary>
		protected override void OnMouseLeave( EventArgs e )
		{
			base.OnMouseLeave( e );
			this.MainUIElement.ProcessMouseLeave();
		}

		/// <summary>Passes the mouse to the elements.</summary>
		protected override void OnMouseDoubleClick( MouseEventArgs e )
		{
			base.OnMouseDoubleClick( e );
			this.MainUIElement.ProcessDoubleClick( e );
		}

		/// <summary>Gives the manager the mnemonic.</summary>
		protected override bool ProcessMnemonic( char charCode )
		{
			if ( this.owner != null && this.owner.ProcessMnemonic( charCode, this ) )
				return true;

			return base.ProcessMnemonic( charCode );
		}

		/// <summary>Tells the manager that data is dragged over.</summary>
		protected override void OnDragEnter( DragEventArgs e )
		{
			base.OnDragEnter( e );
			this.ProcessDragDrop( e, DragDropAction.DragEnter );
		}

		/// <summary>Tells the manager that data is dragged over.</summary>
		protected override void OnDragOver( DragEventArgs e )
		{
			base.OnDragOver( e );
			this.ProcessDragDrop( e, DragDropAction.DragOver );
		}

		/// <summary>Tells the manager that the data left.</summary>
		protected override void OnDragLeave( EventArgs e )
		{
			base.OnDragLeave( e );
			this.ProcessDragDrop( null, DragDropAction.DragLeave );
		}

		/// <summary>Tells the manager that the data was dropped.</summary>
		protected override void OnDragDrop( DragEventArgs e )
		{
			base.OnDragDrop( e );
			this.ProcessDragDrop( e, DragDropAction.DragDrop );
		}

		#endregion // Base Class Overrides

		#region Private Methods

		private void ProcessDragDrop( DragEventArgs e, DragDropAction action )
		{
			if ( this.owner != null )
				this.owner.ProcessDragDropAction( this, e, action );
		}

		#endregion // Private Methods
	}
}
