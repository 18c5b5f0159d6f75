// Stand-in for the maker's Infragistics.Win UIElement: a small working replacement (called members only).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>A rectangle of a control with a parent, child elements and a context; lays out its children when dirty.</summary>
	public abstract class UIElement
	{
		private Rectangle rect;
		private bool childElementsDirty = true;

		/// <summary>Creates an element inside <paramref name="parent"/> (null only for a control's root element).</summary>
		protected UIElement(UIElement parent)
		{
			this.Parent = parent;
		}

		#region Properties

		/// <summary>The parent element, null for the root.</summary>
		public UIElement Parent { get; }

		/// <summary>The rectangle in the control's client coordinates. A new size or place dirties the children.</summary>
		public Rectangle Rect
		{
			get { return this.rect; }
			set
			{
				if (value == this.rect)
					return;

				this.rect = value;
				this.childElementsDirty = true;
			}
		}

		/// <summary>The child elements.</summary>
		public UIElementsCollection ChildElements { get; } = new UIElementsCollection();

		/// <summary>The control the element tree draws on.</summary>
		public virtual Control Control => this.Parent == null ? null : this.Parent.Control;

		/// <summary>The root element of the tree.</summary>
		public virtual ControlUIElementBase ControlElement => this.Parent == null ? this as ControlUIElementBase : this.Parent.ControlElement;

		/// <summary>The object this element shows, e.g. a pane.</summary>
		public virtual object Context { get; set; }

		/// <summary>False makes the element ignored where disabled elements are skipped.</summary>
		public bool Enabled { get; set; } = true;

		/// <summary>False hides the element and its children from drawing and hit testing.</summary>
		public bool Visible { get; set; } = true;

		/// <summary>The cursor over this element; null leaves it to the parents.</summary>
		public virtual Cursor Cursor => null;

		/// <summary>Tooltip text; null for none.</summary>
		public virtual string ToolTipText => null;

		#endregion Properties

		#region Context and tree

		/// <summary>The context if it is a <paramref name="type"/>, else null.</summary>
		public object GetContext(Type type)
		{
			return this.GetContext(type, false);
		}

		/// <summary>The context if it is a <paramref name="type"/>; else, with the flag, a parent's.</summary>
		public object GetContext(Type type, bool checkParentElementContexts)
		{
			for (UIElement element = this; element != null; element = element.Parent)
			{
				object value = element.Context;

				if (value != null && (type == null || type.IsInstanceOfType(value)))
					return value;

				if (!checkParentElementContexts)
					break;
			}

			return null;
		}

		/// <summary>True when the context (or, with the flag, a parent's) is <paramref name="context"/>.</summary>
		public bool HasContext(object context, bool checkParentElementContexts)
		{
			for (UIElement element = this; element != null; element = element.Parent)
			{
				if (element.Context == context)
					return true;

				if (!checkParentElementContexts)
					break;
			}

			return false;
		}

		/// <summary>This element or the nearest parent that is a <paramref name="type"/>, else null.</summary>
		public UIElement GetAncestor(Type type)
		{
			UIElement element = this;

			while (element != null && !type.IsInstanceOfType(element))
				element = element.Parent;

			return element;
		}

		/// <summary>The deepest visible element at <paramref name="point"/> (last added child first), else this or null.</summary>
		public virtual UIElement ElementFromPoint(Point point)
		{
			if (!this.Visible)
				return null;

			this.VerifyChildElements();

			for (int i = this.ChildElements.Count - 1; i >= 0; i--)
			{
				UIElement element = this.ChildElements[i].ElementFromPoint(point);

				if (element != null)
					return element;
			}

			return this.rect.Contains(point) ? this : null;
		}

		#endregion Context and tree

		#region Layout and drawing

		/// <summary>Invalidates the element's rectangle on the control.</summary>
		public void Invalidate()
		{
			Control control = this.Control;

			if (control != null && !control.IsDisposed)
				control.Invalidate(this.rect);
		}

		/// <summary>Marks this element and its descendants for a new layout before the next draw or hit test.</summary>
		public void DirtyChildElements()
		{
			this.childElementsDirty = true;

			foreach (UIElement element in this.ChildElements)
				element.DirtyChildElements();
		}

		/// <summary>Runs <see cref="PositionChildElements"/> when the element is dirty.</summary>
		public void VerifyChildElements()
		{
			if (!this.childElementsDirty)
				return;

			this.childElementsDirty = false;
			this.PositionChildElements();
		}

		/// <summary>Creates and places the child elements (ChildElements.Clear, then Add).</summary>
		protected virtual void PositionChildElements() { }

		/// <summary>Lays out if dirty, draws the back colour, borders, image and foreground, then the visible children.</summary>
		public virtual void Draw(Graphics g)
		{
			if (!this.Visible)
				return;

			this.VerifyChildElements();
			this.DrawBackColor(g);
			this.DrawBorders(g);
			this.DrawImage(g);
			this.DrawForeground(g);

			foreach (UIElement element in this.ChildElements)
				element.Draw(g);
		}

		/// <summary>Draws the background.</summary>
		protected virtual void DrawBackColor(Graphics g) { }

		/// <summary>Draws the borders.</summary>
		protected virtual void DrawBorders(Graphics g) { }

		/// <summary>Draws the image.</summary>
		protected virtual void DrawImage(Graphics g) { }

		/// <summary>Draws the foreground (text...).</summary>
		protected virtual void DrawForeground(Graphics g) { }

		#endregion Layout and drawing

		#region Mouse

		/// <summary>A button went down over the element; true when handled .</summary>
		protected internal virtual bool OnMouseDown(MouseEventArgs e) => false;

		/// <summary>The button went up; sent to the element that received the down. True when handled.</summary>
		protected internal virtual bool OnMouseUp(MouseEventArgs e) => false;

		/// <summary>The mouse moved: sent to the captured element while a button is down, else to the hovered one.</summary>
		protected internal virtual void OnMouseMove(MouseEventArgs e) { }

		/// <summary>A double click over the element; true when handled.</summary>
		protected internal virtual bool OnDoubleClick(MouseEventArgs e) => false;

		/// <summary>The mouse entered the element (or one of its children).</summary>
		protected internal virtual void OnMouseEnter() { }

		/// <summary>The mouse left the element and its children.</summary>
		protected internal virtual void OnMouseLeave() { }

		#endregion Mouse
	}
}
