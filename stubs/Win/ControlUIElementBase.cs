// Stand-in for the maker's Infragistics.Win ControlUIElementBase: a small working replacement (called members only).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The root element of a control, which hands it its paint and mouse messages. Keeps its rectangle equal to the
	/// client area, routes the mouse (capture on down, bubbling to the parents until one handles it), tracks the
	/// elements the mouse is in (telling the component) and sets the control's cursor from the hovered element.
	/// </summary>
	public abstract class ControlUIElementBase : UIElement
	{
		private UIElement captureElement;
		private Cursor lastCursor;

		/// <summary>Creates the root element of <paramref name="control"/>; <paramref name="component"/> may be null.</summary>
		protected ControlUIElementBase(Control control, UltraComponentControlManagerBase component)
			: base(null)
		{
			this.Control = control;
			this.Component = component;
		}

		#region Properties

		/// <summary>The control this element draws.</summary>
		public override Control Control { get; }

		/// <summary>The component that manages the control, or null.</summary>
		public UltraComponentControlManagerBase Component { get; }

		/// <summary>The deepest element the mouse was last over, or null.</summary>
		public UIElement ElementWithMouse { get; private set; }

		#endregion Properties

		#region Hit testing

		/// <summary>Hit tests after matching the rectangle to the client area.</summary>
		public override UIElement ElementFromPoint(Point point)
		{
			if (this.Control != null)
				this.Rect = this.Control.ClientRectangle;

			return base.ElementFromPoint(point);
		}

		/// <summary>The element at <paramref name="point"/>; with <paramref name="ignoreDisabled"/>, a disabled one gives way to its nearest enabled parent.</summary>
		public UIElement ElementFromPoint(Point point, bool ignoreDisabled)
		{
			UIElement element = this.ElementFromPoint(point);

			while (ignoreDisabled && element != null && !element.Enabled)
				element = element.Parent;

			return element;
		}

		#endregion Hit testing

		#region Process messages

		/// <summary>Lays out and draws the tree; called from the control's OnPaint.</summary>
		public void ProcessPaint(PaintEventArgs e)
		{
			this.Rect = this.Control.ClientRectangle;
			this.Draw(e.Graphics);
		}

		/// <summary>Sends the move to the capturing element, else updates the hovered elements and sends it to the hovered one.</summary>
		public void ProcessMouseMove(MouseEventArgs e)
		{
			UIElement element = this.captureElement ?? this.UpdateElementWithMouse(e.Location);

			if (element != null)
				element.OnMouseMove(e);
		}

		/// <summary>Bubbles the down from the element under the mouse; the handler (else the hit element) captures the mouse.</summary>
		public void ProcessMouseDown(MouseEventArgs e)
		{
			UIElement element = this.UpdateElementWithMouse(e.Location);
			this.captureElement = Bubble(element, x => x.OnMouseDown(e)) ?? element;
		}

		/// <summary>Bubbles the up from the capturing element and releases the capture.</summary>
		public void ProcessMouseUp(MouseEventArgs e)
		{
			UIElement element = this.captureElement ?? this.ElementFromPoint(e.Location, true);
			this.captureElement = null;
			Bubble(element, x => x.OnMouseUp(e));
			this.UpdateElementWithMouse(e.Location);
		}

		/// <summary>Bubbles the double click from the element under the mouse.</summary>
		public void ProcessDoubleClick(MouseEventArgs e)
		{
			Bubble(this.ElementFromPoint(e.Location, true), x => x.OnDoubleClick(e));
		}

		/// <summary>The mouse left the control: every element it was in is left (unless captured).</summary>
		public void ProcessMouseLeave()
		{
			if (this.captureElement == null)
				this.SetElementWithMouse(null);
		}

		private static UIElement Bubble(UIElement element, Func<UIElement, bool> handler)
		{
			while (element != null && !handler(element))
				element = element.Parent;

			return element;
		}

		#endregion Process messages

		#region Enter / leave

		private UIElement UpdateElementWithMouse(Point point)
		{
			UIElement element = this.ElementFromPoint(point, true);
			this.SetElementWithMouse(element);

			Cursor cursor = null;

			for (UIElement e = element; e != null && cursor == null; e = e.Parent)
				cursor = e.Cursor;

			cursor = cursor ?? Cursors.Default;

			if (cursor != this.lastCursor)
			{
				this.lastCursor = cursor;
				this.Control.Cursor = cursor;
			}

			return element;
		}

		private void SetElementWithMouse(UIElement element)
		{
			if (element == this.ElementWithMouse)
				return;

			List<UIElement> oldChain = Chain(this.ElementWithMouse);
			List<UIElement> newChain = Chain(element);
			this.ElementWithMouse = element;

			// Left: the old elements, deepest first, that are not in the new chain.
			foreach (UIElement e in oldChain)
			{
				if (newChain.Contains(e))
					continue;

				e.OnMouseLeave();

				if (this.Component != null)
					this.Component.OnMouseLeaveElement(new UIElementEventArgs(e));
			}

			// Entered: the new elements, outermost first, that were not in the old chain.
			for (int i = newChain.Count - 1; i >= 0; i--)
			{
				UIElement e = newChain[i];

				if (oldChain.Contains(e))
					continue;

				e.OnMouseEnter();

				if (this.Component != null)
					this.Component.OnMouseEnterElement(new UIElementEventArgs(e));
			}
		}

		private static List<UIElement> Chain(UIElement element)
		{
			List<UIElement> chain = new List<UIElement>();

			for (; element != null; element = element.Parent)
				chain.Add(element);

			return chain;
		}

		#endregion Enter / leave
	}
}
