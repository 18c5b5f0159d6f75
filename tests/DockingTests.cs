/*
 * Covers docked panes: how each ChildPaneStyle lays out on each side, caption buttons, splitters,
 * activation and focus, hot tracking and tooltips, events and their cancelling, settings
 * precedence, images, and cleanup. NewHost gives a form filled by a "document" panel and waits
 * until it is active. Elements refreshes a pane's docking area and returns its laid-out elements,
 * which Find, Button and RectOf search; Click sends a press, move and release to the control's
 * main element; Pixel draws an element into a bitmap; and RealClick moves the X server's real
 * pointer. Most layout checks compare rectangles offset by SplitterBarWidth.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Xunit;

using static Tests.UI;

namespace Tests
{
	public class DockingTests
	{
		#region Helpers

		/// <summary>A host whose client area is filled by a control of its own, as a document area.</summary>
		private static Host NewHost()
		{
			Host host = new Host();
			host.Form.Controls.Add(new Panel { Dock = DockStyle.Fill, Name = "document" });
			host.Form.Activate();

			// panes are active only in the active form, which the window manager makes it
			for (int i = 0; i < 100 && Form.ActiveForm != host.Form; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}

			return host;
		}

		private static TextBox[] Boxes(Host host, params string[] names)
		{
			// Multiline text boxes let the layout set any height; a single-line TextBox keeps a
			// height fixed by its font.
			TextBox[] boxes = names.Select(n => new TextBox { Name = n, Multiline = true }).ToArray();
			host.Form.Controls.AddRange(boxes);
			return boxes;
		}

		/// <summary>The elements of the pane's dock area control, laid out as shown.</summary>
		private static IEnumerable<UIElement> Elements(DockablePaneBase pane)
		{
			WindowDockingArea c = pane.DockAreaPane.Container;
			// DoEvents runs queued layout messages and Refresh repaints, so the elements hold
			// their current positions.
			Application.DoEvents();
			c.Refresh();
			return All(c.MainUIElement);
		}

		private static T Find<T>(DockablePaneBase pane) where T : UIElement
		{
			return Elements(pane).OfType<T>().FirstOrDefault(e => e.GetContext(typeof(DockablePaneBase), true) == pane);
		}

		private static PaneCaptionButtonUIElement Button(DockablePaneBase pane, PaneButton button)
		{
			// Null when the button is not shown, which the tests use to check that a button is
			// hidden.
			return Elements(pane).OfType<PaneCaptionButtonUIElement>().FirstOrDefault(e => e.Pane == pane && e.Button == button);
		}

		private static Rectangle RectOf(DockablePaneBase pane)
		{
			// First throws when the pane has no PaneUIElement, that is, when it is not laid out.
			return Elements(pane).OfType<PaneUIElement>().First(e => e.Pane == pane).Rect;
		}

		private static MouseEventArgs Args(Point p, MouseButtons b)
		{
			return new MouseEventArgs(b, 1, p.X, p.Y, 0);
		}

		/// <summary>Presses the element at its centre, moves by (dx, dy) on the screen and releases, the way the control routes the mouse.</summary>
		private static void Click(UIElement e, int dx = 0, int dy = 0)
		{
			ControlUIElementBase root = e.ControlElement;
			Control c = root.Control;
			// Everything works in the control's client coordinates; the offset is applied, then
			// turned into a screen point.
			Point p = Middle(e.Rect);
			Point screen = c.PointToScreen(new Point(p.X + dx, p.Y + dy));
			// A move with no button first makes the element the hot one, as a real pointer
			// arriving would.
			root.ProcessMouseMove(Args(p, MouseButtons.None));
			root.ProcessMouseDown(Args(p, MouseButtons.Left));
			// The release point goes through screen coordinates, so a control that moves or
			// resizes during the drag still gets the right spot. For example, Click(splitter, -60)
			// releases 60 pixels left of the splitter's centre.
			root.ProcessMouseMove(Args(c.PointToClient(screen), MouseButtons.Left));
			root.ProcessMouseUp(Args(c.PointToClient(screen), MouseButtons.Left));
			Application.DoEvents();
		}

		/// <summary>The colour the element draws at the point.</summary>
		private static Color Pixel(UIElement e, Point p)
		{
			// Element rectangles are in control coordinates, so the bitmap covers the whole
			// control.
			using (Bitmap bmp = new Bitmap(e.Control.Width, e.Control.Height))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				e.Draw(g);
				return bmp.GetPixel(p.X, p.Y);
			}
		}

		/// <summary>Clicks the middle of the control with the X server's own mouse, as a user does.</summary>
		private static void RealClick(Control c)
		{
			Point p = c.PointToScreen(Middle(c.ClientRectangle));
			// Runs the external xdotool, which needs an X server, waits for it, then pumps
			// messages for about 200 ms so the click is handled.
			using (var xdotool = System.Diagnostics.Process.Start("xdotool", string.Format("mousemove {0} {1} click 1", p.X, p.Y)))
				xdotool.WaitForExit();
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
		}

		private static Point Middle(Rectangle r)
		{
			return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
		}

		#endregion // Helpers

		[Fact]
		public void DockControlsLaysOutEachStyleOnEachSide()
		{
			// Each side gets a fresh host so the areas of one side do not affect another.
			foreach (DockedLocation side in new[] { DockedLocation.DockedLeft, DockedLocation.DockedRight, DockedLocation.DockedTop, DockedLocation.DockedBottom })
			{
				using (Host host = NewHost())
				{
					List<object> initialized = new List<object>();
					host.Manager.InitializePane += (s, e) => initialized.Add(e.Pane);
					bool across = side == DockedLocation.DockedLeft || side == DockedLocation.DockedRight;
					int w = host.Manager.SplitterBarWidth;

					foreach (ChildPaneStyle style in Enum.GetValues(typeof(ChildPaneStyle)))
					{
						// Names are unique per side and style, such as "DockedLeftTabGroup1".
						string n = side + "" + style;
						DockAreaPane area = Dock(host, side, style, n + "1", n + "2");
						DockableControlPane a = Pane(host, n + "1"), b = Pane(host, n + "2");
						Assert.Equal(DockAreaPane.DockedLocationToDockStyle(side), area.Container.Dock);
						Assert.Same(host.Form, area.Container.Parent);
						Assert.Same(a.Container, a.Control.Parent);
						// InitializePane is raised for a, then b, then the area, so the last three
						// entries must be these.
						Assert.Equal(new object[] { a, b, area }, initialized.Skip(initialized.Count - 3));
						Rectangle ra = RectOf(a), rb, inner = area.Container.ClientRectangle;
						// On the left and right the area splitter takes width from the inner
						// rectangle; on the top and bottom it takes height, so the full width
						// remains.
						Assert.Equal(across ? inner.Width - w : inner.Width, Elements(area).OfType<PaneUIElement>().First(e => e.Pane == area).Rect.Width);

						switch (style)
						{
							case ChildPaneStyle.HorizontalSplit:
								rb = RectOf(b);
								// Side by side: same top and height, and b starts one splitter
								// width after a's right edge.
								Assert.Equal(new[] { ra.Y, ra.Height, ra.Right + w }, new[] { rb.Y, rb.Height, rb.X });
								break;
							case ChildPaneStyle.VerticalSplit:
								rb = RectOf(b);
								// Stacked: same left and width, and b starts one splitter width
								// below a.
								Assert.Equal(new[] { ra.X, ra.Width, ra.Bottom + w }, new[] { rb.X, rb.Width, rb.Y });
								break;
							case ChildPaneStyle.TabGroup:
								// A tab group shows one tab per pane under the selected pane, and
								// only the first pane's control is visible.
								PaneTabItemUIElement[] tabs = Elements(area).OfType<PaneTabItemUIElement>().ToArray();
								Assert.Equal(new DockablePaneBase[] { a, b }, tabs.Select(t => t.Pane));
								Assert.Equal(ra.Bottom, tabs[0].Rect.Y);
								Assert.True(a.Container.Visible && !b.Container.Visible);
								Assert.Null(Find<PaneUIElement>(b));
								break;
							default:
								// The remaining style, a sliding group, puts b's header right
								// under a.
								Assert.Equal(ra.Bottom, Find<PaneSlidingGroupUIElement>(b).Rect.Y);
								Assert.True(a.Container.Visible && !b.Container.Visible);
								break;
						}

						// The control's window lies wholly inside the pane's rectangle, under its
						// caption.
						Assert.Equal(Rectangle.Intersect(ra, a.Container.Bounds), a.Container.Bounds);
						Assert.True(a.Container.Bounds.Y > ra.Y, "the caption is above the control");
					}

					// Four styles, each docking two panes and one area, raise 12 events.
					Assert.Equal(12, initialized.Count);
				}
			}
		}

		[Fact]
		public void DockControlsRefusesBadInput()
		{
			// A manager with no host control cannot dock.
			using (UltraDockManager unhosted = new UltraDockManager())
				Assert.Throws<InvalidOperationException>(() => unhosted.DockControls(new Control[] { new TextBox() }, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup));

			using (Host host = NewHost())
			{
				UltraDockManager m = host.Manager;
				TextBox[] boxes = Boxes(host, "a");
				// A null array, or one holding only null, returns null without throwing.
				Assert.Null(m.DockControls(null, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup));
				Assert.Null(m.DockControls(new Control[] { null }, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup));
				Assert.Throws<InvalidEnumArgumentException>(() => m.DockControls(boxes, (DockedLocation)99, ChildPaneStyle.TabGroup));
				Assert.Throws<InvalidEnumArgumentException>(() => m.DockControls(boxes, DockedLocation.DockedLeft, (ChildPaneStyle)99));
				Assert.Throws<InvalidEnumArgumentException>(() => new DockAreaPane((DockedLocation)99));
				m.DockControls(boxes, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup);
				// Docking controls that are already docked throws, and no second area is made.
				Assert.Throws<NotSupportedException>(() => m.DockControls(boxes, DockedLocation.DockedRight, ChildPaneStyle.TabGroup));
				Assert.Equal(1, m.DockAreas.Count);
			}
		}

		[Fact]
		public void PanesAddedTheDesignersWayAreShownAndFollowTheirCollection()
		{
			using (Form form = new Form())
			using (UltraDockManager m = new UltraDockManager())
			{
				TextBox one = new TextBox(), two = new TextBox(), three = new TextBox();
				((ISupportInitialize)m).BeginInit();
				form.Controls.AddRange(new Control[] { one, two, three });
				m.HostControl = form;
				DockAreaPane area = new DockAreaPane(DockedLocation.DockedRight);
				area.ChildPaneStyle = ChildPaneStyle.VerticalSplit;
				area.Panes.AddRange(new DockablePaneBase[] { new DockableControlPane("one", "One", one), new DockableControlPane("two", "Two", two) });
				m.DockAreas.Add(area);
				((ISupportInitialize)m).EndInit();
				form.Show();
				Application.DoEvents();

				Assert.Same(form, area.Container.Parent);
				Assert.Equal(DockStyle.Fill, area.Container.Dock);
				Assert.Equal(2, m.ControlPanes.Count);
				// Each control sits in its pane's window, whose parent is the area's container.
				Assert.Same(area.Container, one.Parent.Parent);

				DockableControlPane added = new DockableControlPane("three", "Three", three);
				// Inserting at index 0 puts the new pane above "one".
				area.Panes.Insert(added, 0);
				Application.DoEvents();
				Assert.Same(added, m.PaneFromControl(three));
				Assert.True(three.Parent.Visible);
				Assert.True(RectOf(added).Bottom < RectOf(m.PaneFromKey("one")).Y);
			}
		}

		[Fact]
		public void PanesAreFoundByControlKeyPositionAndFocus()
		{
			using (Host host = NewHost())
			{
				UltraDockManager m = host.Manager;
				Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.HorizontalSplit, "a", "b");
				DockableControlPane a = Pane(host, "a"), b = Pane(host, "b");
				a.Key = "key-a";
				Assert.Same(b, m.PaneFromControl(b.Control));
				Assert.Same(a, m.PaneFromKey("key-a"));
				Assert.Null(m.PaneFromKey("none"));

				PaneCaptionUIElement caption = Find<PaneCaptionUIElement>(b);
				Point screen = caption.Control.PointToScreen(Middle(caption.Rect));
				Assert.Same(b, m.PaneFromPosition(screen, false));
				Assert.Same(caption, m.ElementFromPoint(screen));
				// (700, 300) lies in the document panel, where no pane is found.
				Assert.Null(m.PaneFromPosition(host.Form.PointToScreen(new Point(700, 300)), false));

				b.Activate();
				Application.DoEvents();
				Assert.Same(b, m.ActivePane);
				Assert.True(b.Control.Focused);
			}
		}

		[Fact]
		public void CloseButtonAndHideAllHidePanesShowAllBringsThemBack()
		{
			using (Host host = NewHost())
			{
				DockAreaPane left = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.VerticalSplit, "a", "b");
				DockAreaPane bottom = Dock(host, DockedLocation.DockedBottom, ChildPaneStyle.TabGroup, "c");
				DockableControlPane a = Pane(host, "a"), b = Pane(host, "b");
				Click(Button(a, PaneButton.Close));

				Assert.True(a.Closed);
				Assert.False(a.Container.Visible);
				Assert.Null(Find<PaneUIElement>(a));
				// With a closed, b takes the area's whole client height.
				Assert.Equal(left.Container.ClientSize.Height, RectOf(b).Height);

				host.Manager.HideAll();
				Application.DoEvents();
				Assert.True(b.Closed && Pane(host, "c").Closed);
				Assert.False(left.Container.Visible || bottom.Container.Visible);

				host.Manager.ShowAll();
				Application.DoEvents();
				Assert.True(left.Container.Visible && bottom.Container.Visible && a.Container.Visible && b.Container.Visible);
				// ShowAll brings both panes back in their old order.
				Assert.True(RectOf(a).Bottom < RectOf(b).Y);
			}
		}

		[Fact]
		public void ClickingATabOrHeaderSelectsItsPane()
		{
			using (Host host = NewHost())
			{
				DockAreaPane tabs = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup, "a", "b");
				Dock(host, DockedLocation.DockedRight, ChildPaneStyle.SlidingGroup, "c", "d");
				List<object> activated = new List<object>();
				host.Manager.PaneActivate += (s, e) => activated.Add(e.Pane);
				DockableControlPane a = Pane(host, "a"), b = Pane(host, "b"), d = Pane(host, "d");

				// Clicking b's tab selects it, shows only its control and activates it.
				Click(Find<PaneTabItemUIElement>(b));
				Assert.Same(b, tabs.SelectedTabPane);
				Assert.True(b.Container.Visible && !a.Container.Visible);
				Assert.Same(b, host.Manager.ActivePane);

				Click(Find<PaneSlidingGroupUIElement>(d));
				Assert.True(d.IsSelectedTab && d.Container.Visible && !Pane(host, "c").Container.Visible);
				// Only b and d were activated; clicking a header raises PaneActivate once.
				Assert.Equal(new object[] { b, d }, activated);
			}
		}

		[Fact]
		public void DraggingSplittersResizesTheAreaAndThePanes()
		{
			using (Host host = NewHost())
			{
				DockAreaPane area = Dock(host, DockedLocation.DockedRight, ChildPaneStyle.HorizontalSplit, "a", "b");
				DockableControlPane a = Pane(host, "a"), b = Pane(host, "b");
				List<object> after = new List<object>();
				host.Manager.AfterSplitterDrag += (s, e) => after.Add(e.Panes.Length);
				int width = area.Container.Width, aWidth = RectOf(a).Width, bWidth = RectOf(b).Width;

				// Dragging the right area's splitter 60 pixels left widens the area by 60, and the
				// area's Size records it.
				Click(Elements(area).OfType<DockAreaSplitterUIElement>().Single(), -60);
				Assert.Equal(width + 60, area.Container.Width);
				Assert.Equal(width + 60, area.Size.Width);

				// aWidth was measured before the area grew, so the expected 69 to 71 covers both
				// that growth and the 40 pixel drag.
				Click(Elements(area).OfType<PaneSplitterUIElement>().Single(), 40);
				Assert.InRange(RectOf(a).Width - aWidth, 69, 71);
				Assert.Equal(RectOf(a).Right + host.Manager.SplitterBarWidth, RectOf(b).X);
				// Each entry is the number of panes the drag reports: 1 for the area splitter, 2
				// for the splitter between a and b.
				Assert.Equal(new object[] { 1, 2 }, after);
			}
		}

		[Fact]
		public void MaximizeAndMinimizeButtonsShareASplitGroup()
		{
			using (Host host = NewHost())
			{
				host.Manager.ShowMaximizeButton = host.Manager.ShowMinimizeButton = true;
				DockAreaPane area = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.VerticalSplit, "a", "b", "c");
				Dock(host, DockedLocation.DockedRight, ChildPaneStyle.TabGroup, "t");
				DockableControlPane a = Pane(host, "a"), b = Pane(host, "b");
				int caption = Find<PaneCaptionUIElement>(a).Rect.Height;

				// A minimized pane shrinks to its caption height, and a and c share what remains
				// within a pixel.
				Click(Button(b, PaneButton.Minimize));
				Assert.True(b.Minimized);
				Assert.Equal(caption, RectOf(b).Height);
				Assert.InRange(RectOf(a).Height - RectOf(Pane(host, "c")).Height, -1, 1);

				Click(Button(a, PaneButton.Maximize));
				Assert.True(a.Maximized);
				// Maximizing a shrinks the other panes to their captions.
				Assert.Equal(caption, RectOf(Pane(host, "c")).Height);
				Assert.True(RectOf(a).Height > area.Container.Height / 2);
				Click(Button(a, PaneButton.Maximize));
				Assert.False(a.Maximized);

				// a tab group's panes cannot be maximized: the button is shown disabled
				Click(Button(Pane(host, "t"), PaneButton.Maximize));
				Assert.False(Pane(host, "t").Maximized);
			}
		}

		[Fact]
		public void SuspendedLayoutWaitsForResume()
		{
			using (Host host = NewHost())
			{
				DockAreaPane area = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup, "a");
				Dock(host, DockedLocation.DockedRight, ChildPaneStyle.VerticalSplit, "b", "c");
				Control c = Pane(host, "c").Container;
				Rectangle bounds = c.Bounds;
				// The first call returns false, and the layout is then suspended.
				Assert.False(host.Manager.SuspendLayout());
				Assert.True(host.Manager.IsLayoutSuspended);
				Pane(host, "b").Close();
				c.Parent.Refresh();
				Application.DoEvents();
				// While suspended, closing b does not move c.
				Assert.Equal(bounds, c.Bounds);
				host.Manager.ResumeLayout();
				Application.DoEvents();
				// After resuming, c grows into the space b left.
				Assert.True(c.Height > bounds.Height);

				host.Manager.SuspendLayout();
				host.Manager.HideAll();
				Application.DoEvents();
				// HideAll is deferred as well: the area stays visible until layout resumes.
				Assert.True(area.Container.Visible);
				host.Manager.ResumeLayout();
				Application.DoEvents();
				Assert.False(host.Manager.IsLayoutSuspended);
				Assert.False(area.Container.Visible);
			}
		}

		[Fact]
		public void ChangingASettingLaysTheCaptionsAndSplittersOutAgain()
		{
			using (Host host = NewHost())
			{
				DockAreaPane area = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.HorizontalSplit, "a", "b");
				DockableControlPane a = Pane(host, "a");
				Assert.NotNull(Button(a, PaneButton.Close));

				host.Manager.SplitterBarWidth = 12;
				host.Manager.ShowCloseButton = false;
				host.Manager.ImageSizeCaption = new Size(32, 32);

				// Both kinds of splitter take the new width.
				Assert.Equal(12, Elements(area).OfType<PaneSplitterUIElement>().Single().Rect.Width);
				Assert.Equal(12, Elements(area).OfType<DockAreaSplitterUIElement>().Single().Rect.Width);
				Assert.Null(Button(a, PaneButton.Close));
				Assert.NotNull(Button(a, PaneButton.Pin));
				// A 32 pixel caption image gives a caption 36 pixels high, and the control's
				// window starts right below it.
				Assert.Equal(36, Find<PaneCaptionUIElement>(a).Rect.Height);
				Assert.Equal(36, a.Container.Top);
			}
		}

		[Fact]
		public void AltMnemonicActivatesItsPane()
		{
			using (Host host = NewHost())
			{
				Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup, "a", "b");
				DockableControlPane a = Pane(host, "a"), b = Pane(host, "b");
				b.Text = "&Beta";
				a.Activate();
				Application.DoEvents();

				// 0x106 is WM_SYSCHAR; 'b' matches the "&Beta" mnemonic, and PreProcessMessage
				// returns true when it handles the key.
				Message msg = Message.Create(a.Control.Handle, 0x106 /* WM_SYSCHAR */, (IntPtr)'b', IntPtr.Zero);
				Assert.True(a.Control.PreProcessMessage(ref msg));
				Application.DoEvents();
				Assert.Same(b, host.Manager.ActivePane);
				Assert.True(b.IsSelectedTab && b.Control.Focused);
			}
		}

		[Fact]
		public void FocusEnteringAPaneActivatesItWithEventsAndTheActiveLook()
		{
			using (Host host = NewHost())
			{
				Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.VerticalSplit, "a");
				Dock(host, DockedLocation.DockedRight, ChildPaneStyle.VerticalSplit, "b");
				DockableControlPane a = Pane(host, "a"), b = Pane(host, "b");
				List<string> log = new List<string>();
				host.Manager.PaneActivate += (s, e) => log.Add("+" + e.Pane.Text);
				host.Manager.PaneDeactivate += (s, e) => log.Add("-" + e.Pane.Text);

				a.Control.Focus();
				Application.DoEvents();
				// A real click makes the focus move as a user's would.
				RealClick(b.Control);

				// the look and the events come without anyone reading ActivePane, whose getter checks
				Assert.Equal(new[] { "+a", "-a", "+b" }, log);
				PaneCaptionUIElement active = Find<PaneCaptionUIElement>(b), inactive = Find<PaneCaptionUIElement>(a);
				// The active caption draws in ActiveCaption and the inactive one in Control.
				Assert.Equal(SystemColors.ActiveCaption.ToArgb(), Pixel(active, Middle(active.Rect)).ToArgb());
				Assert.Equal(SystemColors.Control.ToArgb(), Pixel(inactive, Middle(inactive.Rect)).ToArgb());
				Assert.Same(b, host.Manager.ActivePane);
			}
		}

		[Fact]
		public void HoveringHotTracksAndTruncatedTextGetsATooltip()
		{
			using (Host host = NewHost())
			{
				DockAreaPane area = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup, "a", "b");
				DockableControlPane a = Pane(host, "a"), b = Pane(host, "b");
				List<UIElement> entered = new List<UIElement>();
				host.Manager.MouseEnterElement += (s, e) => entered.Add(e.Element);
				host.Form.Controls.Add(new Button());
				// Focusing a new button takes focus away from every pane, so the captions draw in
				// their inactive colours.
				host.Form.Controls[host.Form.Controls.Count - 1].Focus();
				Cursor.Position = host.Form.PointToScreen(new Point(-30, -30)); // the real pointer, left by an earlier test, off the host

				PaneCaptionUIElement caption = Find<PaneCaptionUIElement>(a);
				Point middle = Middle(caption.Rect);
				// Entering the caption raises MouseEnterElement and hot tracks it in
				// ControlLightLight; leaving restores Control.
				caption.ControlElement.ProcessMouseMove(Args(middle, MouseButtons.None));
				Assert.Contains(caption, entered);
				Assert.Equal(SystemColors.ControlLightLight.ToArgb(), Pixel(caption, middle).ToArgb());
				caption.ControlElement.ProcessMouseLeave();
				Assert.Equal(SystemColors.Control.ToArgb(), Pixel(caption, middle).ToArgb());

				Assert.Null(caption.ToolTipText);
				Assert.Null(Find<PaneTabItemUIElement>(b).ToolTipText);
				// 80 wide letters cannot fit, so the text is truncated and the tooltips carry the
				// full text.
				a.Text = b.Text = new string('W', 80);
				Application.DoEvents();
				caption = Find<PaneCaptionUIElement>(a);
				Assert.Equal(a.Text, caption.ToolTipText);
				Assert.Equal(b.Text, Find<PaneTabItemUIElement>(b).ToolTipText);

				// the real pointer over the caption shows the tooltip, which keeps the program running
				Cursor.Position = host.Form.PointToScreen(Point.Empty);
				Cursor.Position = caption.Control.PointToScreen(Middle(caption.Rect));
				for (int i = 0; i < 30; i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}

				// The caption is still the element under the mouse after the tooltip has shown.
				Assert.Same(caption, caption.ControlElement.ElementWithMouse);
			}
		}

		[Fact]
		public void EachEventReachesItsOwnHandlersOnly()
		{
			using (Host host = NewHost())
			{
				UltraDockManager m = host.Manager;
				List<string> log = new List<string>();
				m.BeforePaneButtonClick += (s, e) => log.Add("BeforePaneButtonClick " + e.Button);
				m.AfterPaneButtonClick += (s, e) => log.Add("AfterPaneButtonClick " + e.Button);
				m.BeforeSplitterDrag += (s, e) => log.Add("BeforeSplitterDrag");
				m.AfterSplitterDrag += (s, e) => log.Add("AfterSplitterDrag");
				m.DoubleClickSplitterBar += (s, e) => log.Add("DoubleClickSplitterBar");
				m.InitializePane += (s, e) => log.Add("InitializePane " + e.Pane.Text);
				m.PaneActivate += (s, e) => log.Add("PaneActivate");
				m.PaneDeactivate += (s, e) => log.Add("PaneDeactivate");
				m.BeforeDockChange += (s, e) => log.Add("BeforeDockChange");
				m.AfterDockChange += (s, e) => log.Add("AfterDockChange");
				m.BeforeDockChangeStart += (s, e) => log.Add("BeforeDockChangeStart");
				m.BeforeToggleDockState += (s, e) => log.Add("BeforeToggleDockState");
				m.AfterToggleDockState += (s, e) => log.Add("AfterToggleDockState");
				m.BeforeShowFlyout += (s, e) => log.Add("BeforeShowFlyout");
				m.AfterHideFlyout += (s, e) => log.Add("AfterHideFlyout");

				DockAreaPane area = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.HorizontalSplit, "a", "b");
				// The area's text is empty, so its entry ends in a space.
				Assert.Equal(new[] { "InitializePane a", "InitializePane b", "InitializePane " }, log);
				log.Clear();
				Click(Button(Pane(host, "a"), PaneButton.Close));
				// Closing through the button raises only the button events, not the dock change or
				// toggle events.
				Assert.Equal(new[] { "BeforePaneButtonClick Close", "AfterPaneButtonClick Close" }, log);
				log.Clear();
				// A 10 pixel area splitter drag raises only the splitter events.
				Click(Elements(area).OfType<DockAreaSplitterUIElement>().Single(), 10);
				Assert.Equal(new[] { "BeforeSplitterDrag", "AfterSplitterDrag" }, log);
			}
		}

		[Fact]
		public void CancelledBeforeEventsStopTheButtonAndTheDrag()
		{
			using (Host host = NewHost())
			{
				DockAreaPane area = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.HorizontalSplit, "a", "b");
				DockableControlPane a = Pane(host, "a");
				bool afterRaised = false;
				// Every button click is cancelled.
				host.Manager.BeforePaneButtonClick += (s, e) => e.Cancel = true;
				host.Manager.AfterPaneButtonClick += (s, e) => afterRaised = true;
				// Cancels only the area splitter drag, which reports one pane; the pane splitter
				// reports two and goes ahead.
				host.Manager.BeforeSplitterDrag += (s, e) => e.Cancel = e.Panes.Length == 1;
				host.Manager.AfterSplitterDrag += (s, e) => afterRaised = true;
				int width = area.Container.Width, aWidth = RectOf(a).Width;

				Click(Button(a, PaneButton.Close));
				Assert.False(a.Closed);
				Click(Elements(area).OfType<DockAreaSplitterUIElement>().Single(), 50);
				Assert.Equal(width, area.Container.Width);
				// No After event was raised for either cancelled action.
				Assert.False(afterRaised);
				Click(Elements(area).OfType<PaneSplitterUIElement>().Single(), 30);
				// The area keeps its width, so a gains exactly the 30 pixel drag.
				Assert.Equal(aWidth + 30, RectOf(a).Width);
			}
		}

		[Fact]
		public void SettingsResolveFromPaneThenGroupThenManager()
		{
			using (Host host = NewHost())
			{
				UltraDockManager m = host.Manager;
				DockAreaPane area = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.HorizontalSplit, "a", "b");
				DockableControlPane a = Pane(host, "a");
				// A pane shows its caption by default, while its area does not.
				Assert.Equal(DefaultableBoolean.True, a.SettingsResolved.ShowCaption);
				Assert.Equal(DefaultableBoolean.False, area.SettingsResolved.ShowCaption);

				// The pane's setting wins over its area's, and the area's over the manager's; b
				// has no own setting, so it follows the area's True.
				m.DefaultPaneSettings.AllowClose = DefaultableBoolean.False;
				Assert.False(a.IsButtonEnabled(PaneButton.Close));
				area.Settings.AllowClose = DefaultableBoolean.True;
				Assert.True(a.IsButtonEnabled(PaneButton.Close));
				a.Settings.AllowClose = DefaultableBoolean.False;
				Assert.False(a.IsButtonEnabled(PaneButton.Close));
				Assert.True(Pane(host, "b").IsButtonEnabled(PaneButton.Close));

				a.Settings.ShowCaption = DefaultableBoolean.False;
				Assert.Null(Find<PaneCaptionUIElement>(a));
				// With no caption, the control's window fills the pane's whole rectangle.
				Assert.Equal(RectOf(a), a.Container.Bounds);
			}
		}

		[Fact]
		public void PaneImagesComeFromTheAppearanceOrTheImageList()
		{
			using (Host host = NewHost())
			using (Bitmap red = new Bitmap(16, 16))
			using (Bitmap green = new Bitmap(16, 16))
			{
				// Solid colours make the image pixels easy to check; Lime is pure green.
				using (Graphics g = Graphics.FromImage(red))
					g.Clear(Color.Red);
				using (Graphics g = Graphics.FromImage(green))
					g.Clear(Color.Lime);
				host.Manager.ImageList = new ImageList();
				host.Manager.ImageList.Images.Add("green", green);
				Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup, "a", "b");
				DockableControlPane a = Pane(host, "a"), b = Pane(host, "b");

				// The manager's default names the "green" image by key, and a overrides it with
				// the red bitmap.
				host.Manager.DefaultPaneSettings.TabAppearance.Image = "green";
				a.Settings.TabAppearance.Image = red;
				Application.DoEvents();

				PaneCaptionUIElement caption = Find<PaneCaptionUIElement>(a);
				Point image = new Point(caption.Rect.X + 10, Middle(caption.Rect).Y);
				Assert.Equal(Color.Red.ToArgb(), Pixel(caption, image).ToArgb());
				PaneTabItemUIElement tab = Find<PaneTabItemUIElement>(b);
				// b has no image of its own, so its tab draws the green default.
				Assert.Equal(Color.Lime.ToArgb(), Pixel(tab, new Point(tab.Rect.X + 10, Middle(tab.Rect).Y)).ToArgb());

				// Index 0 is the same green image; with its own image cleared, a falls back to the
				// default, drawn at 24 pixels.
				host.Manager.DefaultPaneSettings.TabAppearance.Image = 0;
				a.Settings.TabAppearance.Image = null;
				host.Manager.ImageSizeCaption = new Size(24, 24);
				caption = Find<PaneCaptionUIElement>(a);
				Assert.Equal(Color.Lime.ToArgb(), Pixel(caption, new Point(caption.Rect.X + 25, Middle(caption.Rect).Y)).ToArgb());
			}
		}

		[Fact]
		public void AnAreaEmptiedOfItsPanesIsRemoved()
		{
			using (Form form = new Form())
			using (UltraDockManager m = new UltraDockManager())
			{
				// A new manager has no panes.
				Assert.Equal(0, m.ControlPanes.Count);
				((ISupportInitialize)m).BeginInit();
				m.HostControl = form;
				((ISupportInitialize)m).EndInit();
				TextBox a = new TextBox(), b = new TextBox(), c = new TextBox();
				form.Controls.AddRange(new Control[] { new Panel { Dock = DockStyle.Fill }, a, b, c });
				DockAreaPane left = m.DockControls(new Control[] { a, b }, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup);
				DockAreaPane right = m.DockControls(new Control[] { c }, DockedLocation.DockedRight, ChildPaneStyle.TabGroup);
				WindowDockingArea container = left.Container;

				m.ControlPanes.Remove(m.PaneFromControl(a));
				// An area stays while it still holds a pane.
				Assert.True(m.DockAreas.Contains(left));
				m.ControlPanes.Remove(m.PaneFromControl(b));
				// Once its last pane is removed the area leaves DockAreas, its container leaves
				// the form, and the control goes back to the form.
				Assert.False(m.DockAreas.Contains(left));
				Assert.True(m.DockAreas.Contains(right));
				Assert.False(form.Controls.Contains(container));
				Assert.Same(form, a.Parent);
			}
		}

		[Fact]
		public void DisposeRemovesTheManagersControlsAndLeavesTheUsers()
		{
			using (Host host = NewHost())
			{
				Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup, "a", "b", "c");
				Dock(host, DockedLocation.DockedBottom, ChildPaneStyle.HorizontalSplit, "d", "e");
				// Disposing the manager must remove the controls it created.
				host.Manager.Dispose();
				Application.DoEvents();

				Control[] left = host.Form.Controls.Cast<Control>().ToArray();
				// None of the manager's own controls remain on the form.
				Assert.DoesNotContain(left, c => c is DockControlBase);
				// The user's controls all remain, listed in name order.
				Assert.Equal(new[] { "a", "b", "c", "d", "document", "e" }, left.Select(c => c.Name).OrderBy(n => n));
				// The user's controls are not disposed.
				Assert.DoesNotContain(left, c => c.IsDisposed);
			}
		}
	}
}
