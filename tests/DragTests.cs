using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Xunit;

using static Tests.UI;

namespace Tests
{
	public class DragTests
	{
		#region Helpers

		private static Host NewHost()
		{
			Host host = new Host();
			host.Form.Controls.Add(new Panel { Dock = DockStyle.Fill });
			return host;
		}

		/// <summary>The control that shows the pane: its docking area, or for a dock area its floating window.</summary>
		private static Control ControlOf(DockablePaneBase pane)
		{
			Control c = pane.DockAreaPane.Container;
			return pane is DockAreaPane && c.Parent is FloatingWindowContainer ? c.Parent : c;
		}

		/// <summary>The first element of the type the pane's control shows for the pane, laid out as drawn.</summary>
		private static T Find<T>(DockablePaneBase pane, DockablePaneBase of = null) where T : UIElement
		{
			Control c = ControlOf(pane);
			Application.DoEvents();
			c.Refresh();
			return All(((IUltraControlElement)c).MainUIElement).OfType<T>().First(e => e.Context == (of ?? pane));
		}

		private static Point Screen(UIElement e, double fx = 0.5, double fy = 0.5)
		{
			Control c = e is PaneCaptionUIElement && e.Context is DockAreaPane ? e.Control.Parent : e.Control;
			return c.PointToScreen(new Point(e.Rect.X + (int)(e.Rect.Width * fx), e.Rect.Y + (int)(e.Rect.Height * fy)));
		}

		private static MouseEventArgs Args(Control c, Point screen, MouseButtons b)
		{
			Point p = c.PointToClient(screen);
			return new MouseEventArgs(b, 1, p.X, p.Y, 0);
		}

		/// <summary>Presses the element of the pane (its caption unless given), moves through the screen points and releases unless the last step says otherwise.</summary>
		private static void Drag(UIElement e, DockablePaneBase pane, bool release, params Point[] to)
		{
			Control c = ControlOf(pane);
			ControlUIElementBase root = ((IUltraControlElement)c).MainUIElement;
			Point from = Screen(e);
			root.ProcessMouseMove(Args(c, from, MouseButtons.None));
			root.ProcessMouseDown(Args(c, from, MouseButtons.Left));

			foreach (Point p in to)
				root.ProcessMouseMove(Args(c, p, MouseButtons.Left));

			if (release)
				root.ProcessMouseUp(Args(c, to.Length > 0 ? to.Last() : from, MouseButtons.Left));

			Application.DoEvents();
		}

		private static void Release(DockablePaneBase pane, Point screen)
		{
			Control c = ControlOf(pane);
			((IUltraControlElement)c).MainUIElement.ProcessMouseUp(Args(c, screen, MouseButtons.Left));
			Application.DoEvents();
		}

		private static void Drag(DockablePaneBase pane, params Point[] to)
		{
			Drag(Find<PaneCaptionUIElement>(pane), pane, true, to);
		}

		private static Rectangle HostRect(Host host)
		{
			return host.Form.RectangleToScreen(host.Form.ClientRectangle);
		}

		/// <summary>Every dock area with panes: location, style and pane texts.</summary>
		private static string Layout(Host host)
		{
			return string.Join(" | ", host.Manager.DockAreas.Cast<DockAreaPane>().Where(a => a.Panes.Count > 0)
				.Select(a => a.DockedLocation + ":" + string.Join(",", a.Panes.Cast<DockablePaneBase>().Select(p => p.Text))));
		}

		/// <summary>The screen rectangle the drag window covers, empty when it is not shown.</summary>
		private static Rectangle DragWindow(Host host)
		{
			object drag = typeof(UltraDockManager).GetProperty("DragManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.Manager);
			Control[] windows = (Control[])drag.GetType().GetField("windows", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(drag);
			return windows == null || !windows.All(w => w.Visible) ? Rectangle.Empty : windows.Select(w => w.Bounds).Aggregate(Rectangle.Union);
		}

		#endregion // Helpers

		[Fact]
		public void DraggingCaptionsAndTabsDocksJoinsFloatsAndDocksFloatingWindows()
		{
			using (Host host = NewHost())
			{
				DockAreaPane left = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup, "Tree", "Notes");
				Dock(host, DockedLocation.DockedBottom, ChildPaneStyle.HorizontalSplit, "Output");
				DockableControlPane tree = Pane(host, "Tree"), notes = Pane(host, "Notes"), output = Pane(host, "Output");
				List<string> log = new List<string>();
				Func<DockablePaneBase, string> name = p => p is DockAreaPane ? "window" : p.Text;
				host.Manager.BeforeDockChangeStart += (s, e) => log.Add("start " + name(e.Pane));
				host.Manager.BeforeDockChange += (s, e) => log.Add("before " + name(e.Pane) + " " + e.ProposedPosition);
				host.Manager.AfterDockChange += (s, e) => log.Add("after " + name(e.Pane));
				Rectangle h = HostRect(host);

				// onto the tab row of another dock area (at the host's bottom edge): joins its tab group
				Drag(output, Screen(Find<Infragistics.Win.UltraWinTabs.TabRowUIElement>(left, left), 0.9));
				Assert.Equal("DockedLeft:Tree,Notes,Output", Layout(host));
				Assert.Same(output, left.SelectedTabPane);

				// a tab dragged to the opposite edge: the drag window outlines that side, the drop docks there
				Point edge = new Point(h.Right - 3, h.Y + h.Height / 2);
				Drag(Find<PaneTabItemUIElement>(left, tree), left, false, edge);
				Rectangle outline = DragWindow(host);
				Assert.True(outline.Width > 0 && outline.Right == h.Right && outline.Height == h.Height, outline.ToString());
				Release(left, edge);
				Assert.Equal(Rectangle.Empty, DragWindow(host));
				Assert.Equal("DockedRight:Tree | DockedLeft:Notes,Output", Layout(host));

				// into the middle of the form: floats where it was dragged to
				Point middle = new Point(h.X + h.Width / 2, h.Y + h.Height / 2);
				Drag(notes, middle);
				FloatingWindowContainer window = (FloatingWindowContainer)notes.DockAreaPane.Container.Parent;
				Assert.Equal(DockedState.Floating, notes.DockedState);
				Assert.True(window.Visible && window.Bounds.Contains(middle), window.Bounds + " " + middle);

				// the pane's caption stands in for the window's: dragging it moves the window, to an edge docks it there
				DockAreaPane floating = notes.DockAreaPane;
				Point at = window.Location, from = Screen(Find<PaneCaptionUIElement>(notes));
				Drag(notes, new Point(from.X + 40, from.Y + 30));
				Assert.Equal(new Point(at.X + 40, at.Y + 30), window.Location);
				Assert.Same(floating, notes.DockAreaPane);
				Drag(notes, new Point(h.X + h.Width / 2, h.Y + 3));
				Assert.Equal("DockedTop:Notes | DockedRight:Tree | DockedLeft:Output", Layout(host));
				Assert.False(window.Visible);

				Assert.Equal(new[] { "start Output", "before Output DockedLeft", "after Output", "start Tree", "before Tree DockedRight", "after Tree",
					"start Notes", "before Notes Floating", "after Notes", "start window", "start window", "before window DockedTop", "after window" }, log);
			}
		}

		[Fact]
		public void DropTargetFollowsThePointer()
		{
			using (Host host = NewHost())
			{
				DockAreaPane left = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.VerticalSplit, "A", "B");
				DockAreaPane right = Dock(host, DockedLocation.DockedRight, ChildPaneStyle.TabGroup, "C", "D");
				DockableControlPane a = Pane(host, "A"), b = Pane(host, "B"), c = Pane(host, "C"), d = Pane(host, "D");
				int changes = 0;
				host.Manager.BeforeDockChange += (s, e) => changes++;

				// over the lower half of a pane of a split group: after it; over the upper half: before it
				Drag(c, Screen(Find<PaneUIElement>(a), 0.5, 0.8));
				Assert.Equal("DockedLeft:A,C,B | DockedRight:D", Layout(host));
				Drag(c, Screen(Find<PaneUIElement>(a), 0.5, 0.2));
				Assert.Equal("DockedLeft:C,A,B | DockedRight:D", Layout(host));

				// over the caption of a pane whose group is a tab group: a tab of that group
				Drag(a, Screen(Find<PaneCaptionUIElement>(d), 0.3));
				Assert.Equal("DockedLeft:C,B | DockedRight:D,A", Layout(host));

				// over its own pane: nothing moves
				changes = 0;
				Drag(b, Screen(Find<PaneUIElement>(b), 0.5, 0.7));
				Assert.Equal(0, changes);

				// a pane that may not float stays where it is when dropped in the middle
				b.Settings.AllowFloating = DefaultableBoolean.False;
				Rectangle h = HostRect(host);
				Drag(b, new Point(h.X + h.Width / 2, h.Y + h.Height / 2));
				Assert.Equal("DockedLeft:C,B | DockedRight:D,A", Layout(host));
				Assert.Equal(0, changes);
			}
		}

		[Fact]
		public void ClickCancelEscapeAndCanceledDropLeaveTheLayout()
		{
			using (Host host = NewHost())
			{
				Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup, "Tree", "Notes");
				DockableControlPane tree = Pane(host, "Tree");
				string layout = Layout(host);
				Rectangle h = HostRect(host);
				Point edge = new Point(h.Right - 3, h.Y + h.Height / 2), from = Screen(Find<PaneCaptionUIElement>(tree));
				int starts = 0;
				bool cancelStart = true, cancelDrop = false;
				host.Manager.BeforeDockChangeStart += (s, e) => { starts++; e.Cancel = cancelStart; };
				host.Manager.BeforeDockChange += (s, e) => e.Cancel = cancelDrop;

				// a move within the drag size is a click: no drag starts
				Drag(tree, new Point(from.X + 1, from.Y + 1));
				Assert.Equal(0, starts);

				// BeforeDockChangeStart canceled: asked once, no drag window, nothing moves
				Drag(Find<PaneCaptionUIElement>(tree), tree, false, new Point(h.X + h.Width / 2, h.Y + h.Height / 2), edge);
				Assert.Equal(Rectangle.Empty, DragWindow(host));
				Release(tree, edge);
				Assert.Equal(1, starts);
				Assert.Equal(layout, Layout(host));

				// Escape while dragging (the key as the message loop sees it): the drag window goes and the release drops nothing
				cancelStart = false;
				Drag(Find<PaneCaptionUIElement>(tree), tree, false, edge);
				Assert.NotEqual(Rectangle.Empty, DragWindow(host));
				Message escape = Message.Create(host.Form.Handle, 0x100, (IntPtr)(int)Keys.Escape, IntPtr.Zero);
				Assert.True(Application.FilterMessage(ref escape));
				Assert.Equal(Rectangle.Empty, DragWindow(host));
				Release(tree, edge);
				Assert.Equal(layout, Layout(host));

				// BeforeDockChange canceled at the drop
				cancelDrop = true;
				Drag(tree, edge);
				Assert.Equal(layout, Layout(host));
				Assert.Equal(3, starts);
			}
		}
	}
}
