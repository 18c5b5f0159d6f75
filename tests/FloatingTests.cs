/*
 * Tests for UltraDockManager on a Host form, covering floating and docking back, events and
 * cancelling, closing, remembered parent areas, context menus and MDI children, checked through
 * pane state and the manager's dock areas. Each test builds its own Host in a using block and sets
 * up panes with the statically imported Dock and Pane helpers. The helpers find a pane's caption
 * by refreshing its control and searching the control's element tree. They send double-clicks
 * straight to the control's main element and raise a context menu's popup through reflection, so
 * no real mouse input is needed.
 */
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
	public class FloatingTests
	{
		#region Helpers

		/// <summary>Lets the window manager and the forms handle their messages for a while.</summary>
		private static void Pump(int milliseconds)
		{
			// Calls DoEvents, then sleeps 10 ms, until the deadline passes; with zero or a
			// negative duration the condition fails at once and nothing is pumped.
			for (DateTime end = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < end; System.Threading.Thread.Sleep(10))
				Application.DoEvents();
		}

		/// <summary>The caption the control shows for the pane, laid out as drawn.</summary>
		private static PaneCaptionUIElement Caption(Control control, DockablePaneBase pane)
		{
			// Pending messages are handled and the control repainted first, so the element tree
			// and its rectangles match what is on screen before the search.
			Application.DoEvents();
			control.Refresh();
			// Matches the caption by pane reference; First throws InvalidOperationException when
			// the control draws no caption for that pane.
			return All(((IUltraControlElement)control).MainUIElement).OfType<PaneCaptionUIElement>().First(c => c.Pane == pane);
		}

		private static Point Center(Rectangle r)
		{
			// Integer division rounds toward zero: a rectangle at (10,20) sized 31x9 gives
			// (25,24).
			return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
		}

		private static void DoubleClick(Control control, DockablePaneBase pane)
		{
			// The point is in the control's client coordinates, as element rectangles are, and the
			// event carries a click count of 2.
			Point p = Center(Caption(control, pane).Rect);
			((IUltraControlElement)control).MainUIElement.ProcessDoubleClick(new MouseEventArgs(MouseButtons.Left, 2, p.X, p.Y, 0));
			Application.DoEvents();
		}

		/// <summary>Pops the control's context menu up as a right-click at the point (client coordinates) does.</summary>
		private static MenuItem[] Menu(Control control, Point point)
		{
			ContextMenu menu = control.ContextMenu;

			// A control without a context menu, for example after UseDefaultContextMenus is turned
			// off, yields no items and nothing pops up.
			if (menu == null)
				return new MenuItem[0];

			// Moves the real cursor to the point, as a right-click there would leave it.
			Cursor.Position = control.PointToScreen(point);
			Application.DoEvents();
			// Sets the menu's first non-public instance field of type Control to the control, so
			// the menu is tied to its source control as when shown over it.
			typeof(ContextMenu).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).First(f => f.FieldType == typeof(Control)).SetValue(menu, control);
			// OnPopup raises the Popup event, so handlers fill in and update the items before
			// MenuItems is read.
			typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { EventArgs.Empty });
			return menu.MenuItems.Cast<MenuItem>().ToArray();
		}

		private static MenuItem[] CaptionMenu(DockablePaneBase pane)
		{
			Control area = pane.DockAreaPane.Container;
			// Looks in the pane's dock area container, not in any floating window around it.
			return Menu(area, Center(Caption(area, pane).Rect));
		}

		/// <summary>The items as the user reads them: text, * when checked, - when disabled.</summary>
		private static string Show(MenuItem[] items)
		{
			// A checked item shows as "Floating*", a disabled one as "Hide-", and an item both
			// checked and disabled as "Name*-".
			return string.Join(",", items.Select(i => i.Text + (i.Checked ? "*" : "") + (i.Enabled ? "" : "-")));
		}

		private static void Click(MenuItem[] items, string text)
		{
			// The item must match its text exactly, or First throws; PerformClick raises the
			// item's Click event.
			items.First(i => i.Text == text).PerformClick();
			Application.DoEvents();
		}

		private static FloatingWindowContainer Window(DockablePaneBase pane)
		{
			// Null while the pane's area is docked rather than hosted in a floating window.
			return pane.DockAreaPane.Container.Parent as FloatingWindowContainer;
		}

		#endregion // Helpers

		[Fact]
		public void FloatAndDockBackRaiseEventsInOrderAndCancelKeepsThePane()
		{
			using (Host host = new Host())
			{
				DockAreaPane left = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup, "Tree", "Notes");
				DockableControlPane notes = Pane(host, "Notes");
				List<string> log = new List<string>();
				bool cancel = false;
				host.Manager.BeforeDockChange += (s, e) => { log.Add("before " + e.Pane.Text + " " + e.ProposedPosition); e.Cancel = cancel; };
				host.Manager.AfterDockChange += (s, e) => log.Add("after " + e.Pane.Text + " " + e.Pane.DockedState);

				// Floating creates a window owned by the host form and titled with the pane's
				// text.
				notes.Float();
				Application.DoEvents();
				FloatingWindowContainer window = Window(notes);
				Assert.Equal(DockedState.Floating, notes.DockedState);
				Assert.True(window.Visible);
				Assert.Same(host.Form, window.Owner);
				Assert.Equal("Notes", window.Text);

				// Docking back returns the pane to its old area at its old index 1, after Tree.
				notes.Dock(true);
				Assert.Same(left, notes.DockAreaPane);
				Assert.Equal(1, left.Panes.IndexOf(notes));
				Assert.False(window.Visible);

				// A canceled BeforeDockChange still appears in the log but gets no matching after
				// entry, and the pane stays put.
				cancel = true;
				notes.Float();
				Assert.Same(left, notes.DockAreaPane);
				Assert.Equal(new[] { "before Notes Floating", "after Notes Floating", "before Notes DockedLeft", "after Notes Docked", "before Notes Floating" }, log);
			}
		}

		[Fact]
		public void CaptionDoubleClickFloatsAndTheWindowCaptionDocksBack()
		{
			using (Host host = new Host())
			{
				DockAreaPane left = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.VerticalSplit, "Tree", "Notes");
				DockableControlPane tree = Pane(host, "Tree");
				// With AllowFloating False, a caption double-click leaves the pane docked; Default
				// lets it float.
				tree.Settings.AllowFloating = DefaultableBoolean.False;
				DoubleClick(left.Container, tree);
				Assert.Equal(DockedState.Docked, tree.DockedState);

				tree.Settings.AllowFloating = DefaultableBoolean.Default;
				DoubleClick(left.Container, tree);
				Assert.Equal(DockedState.Floating, tree.DockedState);

				// one caption, the pane's, stands in for the window's; double-clicking it docks the pane back
				FloatingWindowContainer window = Window(tree);
				List<DockablePaneBase> moved = new List<DockablePaneBase>();
				host.Manager.AfterDockChange += (s, e) => moved.Add(e.Pane);
				// The window draws no caption of its own; the pane's caption lives in the area
				// container.
				Assert.Empty(All(window.MainUIElement).OfType<PaneCaptionUIElement>());
				Assert.Equal(3, tree.DockAreaPane.Container.Top);
				DoubleClick(tree.DockAreaPane.Container, tree);
				Assert.Same(left, tree.DockAreaPane);
				Assert.Equal(new DockablePaneBase[] { tree }, moved);

				// a dock area whose ShowCaption is True shows the window's caption, which names the pane and docks the whole window back
				tree.Float();
				tree.DockAreaPane.Settings.ShowCaption = DefaultableBoolean.True;
				window = Window(tree);
				// Lays the window out now that its caption is turned on, so the caption element
				// exists to be clicked.
				window.PerformLayout();
				Assert.Equal("Tree", tree.DockAreaPane.TextResolved);
				// This caption belongs to the dock area, so the whole area docks back and Tree
				// returns at index 0.
				DoubleClick(window, tree.DockAreaPane);
				Assert.Same(left, tree.DockAreaPane);
				Assert.Equal(0, left.Panes.IndexOf(tree));
			}
		}

		[Fact]
		public void FloatingWindowFollowsShowFloatingWindowsAndItsCloseButtonHidesItsPanes()
		{
			using (Host host = new Host())
			{
				host.Form.Controls.Add(new Panel { Dock = DockStyle.Fill });
				Dock(host, DockedLocation.DockedRight, ChildPaneStyle.TabGroup, "Tree");
				DockableControlPane tree = Pane(host, "Tree");
				tree.Float();
				FloatingWindowContainer window = Window(tree);
				tree.DockAreaPane.FloatingLocation = new Point(300, 200);

				// a window manager places a window shown again (with an active host): it must come back where it was
				host.Form.Activate();
				// Waits up to 100 short pumps for the host to become active, the condition under
				// which a reshown window gets placed by the window manager.
				for (int i = 0; i < 100 && Form.ActiveForm != host.Form; i++)
					Pump(10);
				host.Manager.ShowFloatingWindows = false;
				Assert.False(window.Visible);
				Pump(100);
				host.Manager.ShowFloatingWindows = true;
				// The long pump lets any placement by the window manager finish before the
				// location is compared with the stored FloatingLocation.
				Pump(500);
				Assert.True(window.Visible);
				Assert.Equal(new Point(300, 200), window.Location);

				// Closing the floating area closes its pane and hides the window; showing the pane
				// shows the window again.
				tree.DockAreaPane.ProcessButtonClick(PaneButton.Close);
				Assert.False(window.Visible);
				Assert.True(tree.Closed);
				tree.Show();
				Assert.True(window.Visible);
			}
		}

		[Fact]
		public void TabGroupFloatsAndDocksBackWhole()
		{
			using (Host host = new Host())
			{
				DockAreaPane left = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup, "Tree", "Notes", "Log");
				// Floating the whole area keeps its tab style and the pane order.
				left.Float();
				DockAreaPane floating = Pane(host, "Tree").DockAreaPane;
				Assert.Equal(DockedLocation.Floating, floating.DockedLocation);
				Assert.Equal(ChildPaneStyle.TabGroup, floating.ChildPaneStyle);
				Assert.Equal(new[] { "Tree", "Notes", "Log" }, floating.Panes.Cast<DockablePaneBase>().Select(p => p.Text));

				floating.Dock(true);
				Assert.Equal(new[] { "Tree", "Notes", "Log" }, left.Panes.Cast<DockablePaneBase>().Select(p => p.Text));

				// a closed first pane stays behind; the others still go back
				left.Float();
				// The closed pane is left in the floating area while the others dock back.
				Pane(host, "Tree").Close();
				floating.Dock(true);
				Assert.Equal(new[] { "Notes", "Log" }, left.Panes.Cast<DockablePaneBase>().Select(p => p.Text));
				Assert.Same(floating, Pane(host, "Tree").DockAreaPane);

				// panes that were never docked dock into a new area in their order
				Dock(host, DockedLocation.Floating, ChildPaneStyle.TabGroup, "One", "Two", "Three").Dock(true);
				Assert.Equal(DockedLocation.DockedLeft, Pane(host, "One").DockAreaPane.DockedLocation);
				Assert.Equal(new[] { "One", "Two", "Three" }, Pane(host, "One").DockAreaPane.Panes.Cast<DockablePaneBase>().Select(p => p.Text));
			}
		}

		[Fact]
		public void PanesTakenOutWithTheirGroupForgetIt()
		{
			using (Host host = new Host())
			{
				DockAreaPane left = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.HorizontalSplit, "Tree", "Notes");
				DockableControlPane tree = Pane(host, "Tree");
				DockableGroupPane group = new DockableGroupPane(ChildPaneStyle.TabGroup);
				left.Panes.Add(group);
				group.Panes.Add(tree);
				// The pane's group is gone from the layout after this, so docking back cannot
				// reuse it.
				left.Panes.Remove(group);

				// floated elsewhere and docked back, the pane gets a new area rather than the removed group
				Dock(host, DockedLocation.Floating, ChildPaneStyle.HorizontalSplit, "Log").Panes.Add(tree);
				tree.Dock(true);
				Assert.Contains(tree.DockAreaPane, host.Manager.DockAreas.Cast<DockAreaPane>());
				Assert.Equal(DockedState.Docked, tree.DockedState);
				Assert.True(tree.Container.Visible);
			}
		}

		[Fact]
		public void PanesRememberTheirParentsAndUnreferencedAreasGo()
		{
			using (Host host = new Host())
			{
				DockAreaPane left = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup, "Tree");
				DockableControlPane tree = Pane(host, "Tree");
				tree.Float();
				DockAreaPane floating = tree.DockAreaPane;
				FloatingWindowContainer window = Window(tree);
				// The pane remembers both its docked and its floating area.
				Assert.Same(left, tree.ParentDocked);
				Assert.Same(floating, tree.ParentFloating);

				// both areas stay while a pane remembers them, the emptied one too
				tree.Dock(true);
				Assert.Same(left, tree.DockAreaPane);
				Assert.Contains(floating, host.Manager.DockAreas.Cast<DockAreaPane>());
				tree.Float();
				// The emptied floating area and its window are reused on the second float.
				Assert.Same(floating, tree.DockAreaPane);
				Assert.Same(window, Window(tree));

				// docked elsewhere, the old docked area is forgotten and removed
				tree.Dock(false);
				Assert.NotSame(left, tree.DockAreaPane);
				Assert.DoesNotContain(left, host.Manager.DockAreas.Cast<DockAreaPane>());
				Assert.Contains(floating, host.Manager.DockAreas.Cast<DockAreaPane>());

				host.Manager.ControlPanes.Remove(tree);
				Application.DoEvents();
				// With the last pane gone, the floating area is removed and its window disposed
				// once messages are pumped.
				Assert.DoesNotContain(floating, host.Manager.DockAreas.Cast<DockAreaPane>());
				Assert.True(window.IsDisposed);
			}
		}

		[Fact]
		public void ContextMenusShowStatesAndDoTheirAction()
		{
			using (Host host = new Host())
			{
				DockAreaPane left = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup, "Tree", "Notes");
				DockableControlPane tree = Pane(host, "Tree"), notes = Pane(host, "Notes");
				MenuItem[] items = CaptionMenu(tree);
				Assert.Equal("Hide,Floating,Auto Hide", Show(items));
				Click(items, "Floating");
				Assert.Equal(DockedState.Floating, tree.DockedState);

				items = CaptionMenu(tree);
				// While floating, Floating is checked and Auto Hide is not offered; clicking
				// Floating again docks back.
				Assert.Equal("Hide,Floating*", Show(items));
				Click(items, "Floating");
				Assert.Same(left, tree.DockAreaPane);

				// the tab of a pane: its own menu
				PaneTabItemUIElement tab = All(left.Container.MainUIElement).OfType<PaneTabItemUIElement>().First(t => t.Pane == notes);
				notes.Settings.AllowFloating = DefaultableBoolean.False;
				notes.Settings.AllowClose = DefaultableBoolean.False;
				host.Manager.ShowPinButton = false;
				items = Menu(left.Container, Center(tab.Rect));
				// AllowClose and AllowFloating False disable their items, and with the pin button
				// hidden Auto Hide is not listed; the pin button is restored for the next step.
				Assert.Equal("Hide-,Floating-", Show(items));
				host.Manager.ShowPinButton = true;

				Dock(host, DockedLocation.DockedBottom, ChildPaneStyle.HorizontalSplit, "Log");
				Click(CaptionMenu(Pane(host, "Log")), "Auto Hide");
				Assert.True(Pane(host, "Log").IsUnpinned);
				Control tabArea = host.Form.Controls.OfType<UnpinnedTabArea>().First(a => a.Dock == DockStyle.Bottom);
				// The bottom unpinned tab area's menu lists its unpinned panes; choosing one flies
				// it out.
				items = Menu(tabArea, new Point(2, 2));
				Assert.Equal("Log", Show(items));
				Click(items, "Log");
				Assert.Same(Pane(host, "Log"), host.Manager.FlyoutPane);
				host.Manager.FlyIn();

				host.Manager.UseDefaultContextMenus = false;
				// Turning off the default menus removes them from both the dock area and the
				// unpinned tab area.
				Assert.Null(left.Container.ContextMenu);
				Assert.Null(tabArea.ContextMenu);
			}
		}

		[Fact]
		public void MdiHostShowsAPaneAsMdiChildAndBack()
		{
			using (Host host = new Host())
			{
				host.Form.IsMdiContainer = true;
				DockAreaPane left = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup, "Tree", "Notes");
				DockableControlPane notes = Pane(host, "Notes");
				// On an MDI container, a checked Dockable item is added at the front of the
				// caption menu.
				Assert.Equal("Dockable*,Hide,Floating,Auto Hide", Show(CaptionMenu(Pane(host, "Tree"))));

				notes.IsMdiChild = true;
				Application.DoEvents();
				// As an MDI child, the pane's container is reparented into a visible MDI child
				// form of the host, and the pane's control stays inside that container.
				MdiChildFormBase child = notes.Container.Parent as MdiChildFormBase;
				Assert.NotNull(child);
				Assert.Same(host.Form, child.MdiParent);
				Assert.Same(notes, child.Pane);
				Assert.True(child.Visible);
				Assert.Same(notes.Container, notes.Control.Parent);

				MenuItem[] items = Menu(child, Point.Empty);
				// The child's menu lists Dockable unchecked and last; clicking it returns the
				// container to the left area and disposes the child form.
				Assert.Equal("Hide,Floating,Dockable", Show(items));
				Click(items, "Dockable");
				Assert.False(notes.IsMdiChild);
				Assert.Same(left.Container, notes.Container.Parent);
				Assert.True(child.IsDisposed);
			}
		}
	}
}
