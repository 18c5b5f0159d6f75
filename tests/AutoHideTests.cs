/*
 * Drives unpinned (auto-hide) docked panes: their tabs in the tab area on each form edge, and the
 * single flyout control that slides a pane out over the form. NewHost builds a form with a fill
 * panel, "a" and "b" stacked on the left and "c" at the bottom. Tests then act either through
 * manager and pane methods or through synthetic mouse events sent to the tab area's or flyout's
 * MainUIElement. Log records the toggle and flyout events in order and can cancel them. Timing
 * rests on Pump running the real message loop and on the real cursor, which NewHost parks at a
 * fixed screen point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTabs;
using Xunit;

using static Tests.UI;

namespace Tests
{
	public class AutoHideTests
	{
		#region Helpers

		/// <summary>An active host with a document filling it, "a" and "b" docked left (stacked), "c" at the bottom.</summary>
		private static Host NewHost()
		{
			// Each test disposes the host through its using block, so no state carries over from
			// one test to the next.
			Host host = new Host();
			// The fill panel plays the document area, so the docked areas take the edges around
			// it.
			host.Form.Controls.Add(new Panel { Dock = DockStyle.Fill });
			// Both boxes go into one left dock area, so later they form one tab group in the left
			// tab area.
			host.Manager.DockControls(Boxes(host, "a", "b"), DockedLocation.DockedLeft, ChildPaneStyle.VerticalSplit);
			host.Manager.DockControls(Boxes(host, "c"), DockedLocation.DockedBottom, ChildPaneStyle.VerticalSplit);
			host.Form.Activate();
			// The tests treat this screen point as lying outside the tabs and the flyout, and the
			// hover test moves the pointer back here to let the flyout close.
			Cursor.Position = new Point(1270, 1010);

			// Returns as soon as the form is active; after one second it gives up without failing.
			Pump(1000, () => Form.ActiveForm == host.Form);

			return host;
		}

		private static Control[] Boxes(Host host, params string[] names)
		{
			// The boxes are added to the form's controls before the caller docks them.
			Control[] boxes = names.Select(n => new TextBox { Name = n }).ToArray();
			host.Form.Controls.AddRange(boxes);
			return boxes;
		}

		private static UnpinnedTabArea Area(Host host, DockStyle side)
		{
			// Single throws unless exactly one tab area sits on that side.
			return host.Form.Controls.OfType<UnpinnedTabArea>().Single(a => a.Dock == side);
		}

		private static AutoHideControl Flyout(Host host)
		{
			// Every unpinned pane shares this one flyout control; Single throws if there is none
			// or more than one.
			return host.Form.Controls.OfType<AutoHideControl>().Single();
		}

		/// <summary>Runs the message loop for the time given, or until the condition holds.</summary>
		private static void Pump(int ms, Func<bool> until = null)
		{
			// Checks the time first, then the condition; with no condition it runs the full time.
			// For example, Pump(50) makes about ten passes of DoEvents plus a 5 ms sleep, which
			// lets timers and queued layout messages run.
			for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end && (until == null || !until()); )
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
		}

		private static UIElement Tab(UnpinnedTabArea area, DockablePaneBase pane)
		{
			// Brings the element tree up to date first, so tabs that were just added or resized
			// are found.
			area.MainUIElement.VerifyChildElements();
			// Returns null when the pane has no tab in this area; the tests rely on that to assert
			// a tab is gone.
			return All(area.MainUIElement).OfType<TabItemUIElement>().FirstOrDefault(t => t.GetContext(typeof(DockablePaneBase)) == pane);
		}

		private static MouseEventArgs At(Rectangle r, MouseButtons button = MouseButtons.None)
		{
			// Targets the centre of the rectangle. Rectangle.Empty gives (0, 0), which moves the
			// mouse off every tab.
			return new MouseEventArgs(button, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
		}

		private static void Hover(UnpinnedTabArea area, DockablePaneBase pane)
		{
			// A move with no button held; under the default hover action this alone flies the pane
			// out, and the tests assert that at once.
			area.MainUIElement.ProcessMouseMove(At(Tab(area, pane).Rect));
		}

		private static List<string> Log(UltraDockManager m, Func<DockablePaneBase, bool> cancel = null)
		{
			List<string> log = new List<string>();
			// Only the Before events can be cancelled, and a null predicate never cancels; the
			// After events are only logged.
			m.BeforeToggleDockState += (s, e) => { log.Add("BeforeToggle " + e.Pane.Text); e.Cancel = cancel != null && cancel(e.Pane); };
			m.AfterToggleDockState += (s, e) => log.Add("AfterToggle " + e.Pane.Text);
			m.BeforeShowFlyout += (s, e) => { log.Add("BeforeShow " + e.Pane.Text); e.Cancel = cancel != null && cancel(e.Pane); };
			m.AfterHideFlyout += (s, e) => log.Add("AfterHide " + e.Pane.Text);
			return log;
		}

		#endregion // Helpers

		[Fact]
		public void PinButtonSendsThePaneToATabAndBackToItsPlace()
		{
			using (Host host = NewHost())
			{
				DockableControlPane a = Pane(host, "a"), b = Pane(host, "b");
				// Captured before unpinning, because the pane's container is moved into the
				// flyout.
				Control dockArea = a.Container.Parent;
				// Saved so the test can check that pinning again restores the exact layout of both
				// panes.
				Rectangle docked = a.Container.Bounds, bDocked = b.Container.Bounds;
				UnpinnedTabArea left = Area(host, DockStyle.Left);
				Assert.False(left.Visible);

				a.ProcessButtonClick(PaneButton.Pin);
				Pump(50);
				Assert.True(a.IsUnpinned);
				// Unpinning leaves DockedState at Docked; IsUnpinned alone records the change.
				Assert.Equal(DockedState.Docked, a.DockedState);
				Assert.True(left.Visible && left.Width > 0);
				Assert.NotNull(Tab(left, a));
				Assert.Null(Tab(left, b));
				Assert.Same(Flyout(host), a.Container.Parent);
				// Refresh lets the docking area lay b out again before its height is compared.
				dockArea.Refresh();
				Assert.True(b.Container.Height > bDocked.Height, "b takes the space a left");
				// The tab area takes the outer edge, and the docking area starts right where it
				// ends.
				Assert.Equal(left.Right, dockArea.Left);

				// Hides the flyout that unpinning leaves open, so the hover below shows it again.
				host.Manager.FlyIn();
				Hover(left, a);
				Assert.Same(a, host.Manager.FlyoutPane);
				// Pin clicked on the flown-out pane docks it back, clears FlyoutPane and hides the
				// tab area, which is now empty.
				a.ProcessButtonClick(PaneButton.Pin);
				Pump(50);
				dockArea.Refresh();
				Assert.False(a.IsUnpinned);
				Assert.Null(host.Manager.FlyoutPane);
				Assert.False(left.Visible);
				Assert.Same(dockArea, a.Container.Parent);
				Assert.Equal(docked, a.Container.Bounds);
				Assert.Equal(bDocked, b.Container.Bounds);
			}
		}

		[Fact]
		public void HoverFliesThePaneOutAndItFliesBackAfterTheDelay()
		{
			using (Host host = NewHost())
			{
				UltraDockManager m = host.Manager;
				DockableControlPane a = Pane(host, "a");
				List<string> log = Log(m);
				// Kept short so the wait below stays quick; the test later checks that at least
				// this long passed.
				m.AutoHideDelay = 300;
				a.Unpin();
				m.FlyIn();
				// Unpin and FlyIn have already logged their events; clearing leaves only what the
				// hover causes.
				log.Clear();
				UnpinnedTabArea left = Area(host, DockStyle.Left);
				AutoHideControl flyout = Flyout(host);

				Hover(left, a);
				Assert.Same(a, m.FlyoutPane);
				Assert.True(flyout.Visible && a.Container.Visible);
				// For a left-side pane the flyout starts at the tab area's right edge, takes the
				// pane's stored width and spans the form's full client height.
				Assert.Equal(new Rectangle(left.Right, 0, a.Size.Width, host.Form.ClientSize.Height), flyout.Bounds);
				Assert.Contains(All(flyout.MainUIElement), e => e is PaneCaptionUIElement && ((PaneCaptionUIElement)e).Pane == a);

				// the mouse over the flyout keeps it out
				Cursor.Position = flyout.PointToScreen(new Point(50, 100));
				// 700 ms is more than twice the 300 ms delay, so the flyout would have closed if
				// the pointer over it did not hold it open.
				Pump(700);
				Assert.Same(a, m.FlyoutPane);

				Cursor.Position = new Point(1270, 1010);
				// Time the pointer left, used to check that the flyout waited at least
				// AutoHideDelay before closing.
				DateTime left2 = DateTime.Now;

				Pump(2000, () => m.FlyoutPane == null);

				Assert.Null(m.FlyoutPane);
				Assert.True((DateTime.Now - left2).TotalMilliseconds >= 300);
				Assert.False(flyout.Visible);
				// Exactly one show and one hide; no toggle events, since the pin state did not
				// change after the log was cleared.
				Assert.Equal(new[] { "BeforeShow a", "AfterHide a" }, log);
			}
		}

		[Fact]
		public void UnpinAllAndPinAllToggleEveryPaneInOrderAndHonourACancel()
		{
			using (Host host = NewHost())
			{
				UltraDockManager m = host.Manager;
				// Cancels only while b is still pinned, so b refuses to unpin and PinAll later has
				// nothing to ask about b.
				List<string> log = Log(m, p => p.Text == "b" && !p.IsUnpinned);
				m.UnpinAll();
				// The order follows the panes a, b, c; the cancelled b gets no AfterToggle. The
				// filter drops the flyout entries.
				Assert.Equal(new[] { "BeforeToggle a", "AfterToggle a", "BeforeToggle b", "BeforeToggle c", "AfterToggle c" },
					log.Where(s => s.Contains("Toggle")));
				Assert.True(Pane(host, "a").IsUnpinned && !Pane(host, "b").IsUnpinned && Pane(host, "c").IsUnpinned);
				Assert.True(Area(host, DockStyle.Left).Visible && Area(host, DockStyle.Bottom).Visible);
				// No pane is docked at the top or right, so those areas stay hidden.
				Assert.False(Area(host, DockStyle.Top).Visible || Area(host, DockStyle.Right).Visible);

				log.Clear();
				m.PinAll();
				Assert.Equal(new[] { "BeforeToggle a", "AfterToggle a", "BeforeToggle c", "AfterToggle c" }, log.Where(s => s.Contains("Toggle")));
				Assert.Null(m.FlyoutPane);
				Assert.DoesNotContain(m.ControlPanes.Cast<DockableControlPane>(), p => p.IsUnpinned);
				Assert.False(Area(host, DockStyle.Left).Visible || Area(host, DockStyle.Bottom).Visible);
			}
		}

		[Fact]
		public void FlyoutShowsUnlessCanceledAndFlyInHidesIt()
		{
			using (Host host = NewHost())
			{
				UltraDockManager m = host.Manager;
				DockableControlPane a = Pane(host, "a"), b = Pane(host, "b");
				// The closure reads cancel at every event, so the test can switch it between
				// steps; UnpinAll runs with cancel false, so both panes unpin.
				bool cancel = true;
				List<string> log = Log(m, p => cancel);
				cancel = false;
				m.UnpinAll();
				m.FlyIn();
				log.Clear();
				cancel = true;
				UnpinnedTabArea left = Area(host, DockStyle.Left);

				// With cancel true, BeforeShow is refused, so the hover shows nothing.
				Hover(left, a);
				Assert.Null(m.FlyoutPane);
				Assert.False(Flyout(host).Visible);

				cancel = false;
				int steps = 0;
				// Counts the flyout's size changes: more than two means it slid in steps instead
				// of jumping to its size.
				Flyout(host).SizeChanged += (s, e) => steps++;
				a.Flyout(false, true);
				Assert.Same(a, m.FlyoutPane);
				Assert.True(steps > 2, "the flyout slides out");
				// b's BeforeShow comes before a's AfterHide in the log, so a new pane is asked
				// about first and the old one is hidden after.
				Hover(left, b);
				Assert.Same(b, m.FlyoutPane);
				m.AnimationEnabled = false;
				steps = 0;
				// AnimationEnabled is false, so steps rising above two shows that FlyIn(true)
				// animates regardless of it.
				m.FlyIn(true);
				m.FlyIn();
				Assert.True(steps > 2, "FlyIn(true) slides whatever AnimationEnabled says");
				Assert.Null(m.FlyoutPane);
				// The second FlyIn added nothing to the log, since no pane was flown out anymore.
				Assert.Equal(new[] { "BeforeShow a", "BeforeShow a", "BeforeShow b", "AfterHide a", "AfterHide b" }, log);

				// with no hover action only a click flies the pane out, activating it
				m.UnpinnedTabHoverAction = UnpinnedTabHoverAction.None;
				// Moves the pointer to (0, 0), off a's tab, so the following Hover is a fresh
				// entry onto the tab.
				left.MainUIElement.ProcessMouseMove(At(Rectangle.Empty));
				Hover(left, a);
				Assert.Null(m.FlyoutPane);
				// A press followed by a release over the tab makes a click.
				left.MainUIElement.ProcessMouseDown(At(Tab(left, a).Rect, MouseButtons.Left));
				left.MainUIElement.ProcessMouseUp(At(Tab(left, a).Rect, MouseButtons.Left));
				Pump(50);
				Assert.Same(a, m.FlyoutPane);
				Assert.Same(a, m.ActivePane);
			}
		}

		[Fact]
		public void EachSideHasItsTabAreaWithATabGroupPerDockedGroup()
		{
			using (Host host = NewHost())
			{
				UltraDockManager m = host.Manager;
				// d becomes a second left dock area, so the left tab area gets two tab groups.
				m.DockControls(Boxes(host, "d"), DockedLocation.DockedLeft, ChildPaneStyle.VerticalSplit);
				m.DockControls(Boxes(host, "e"), DockedLocation.DockedRight, ChildPaneStyle.VerticalSplit);
				m.DockControls(Boxes(host, "f"), DockedLocation.DockedTop, ChildPaneStyle.VerticalSplit);
				m.UnpinAll();
				m.FlyIn();

				// The first entry of each array is the DockStyle name parsed below, and the rest
				// are the panes expected on that side.
				foreach (string[] side in new[] { new[] { "Left", "a", "b", "d" }, new[] { "Right", "e" }, new[] { "Top", "f" }, new[] { "Bottom", "c" } })
				{
					UnpinnedTabArea area = Area(host, (DockStyle)Enum.Parse(typeof(DockStyle), side[0]));
					Assert.True(area.Visible);
					Assert.True(side.Skip(1).All(n => Tab(area, Pane(host, n)) != null));
					// The count matches the listed panes, so no extra tabs appear.
					Assert.Equal(side.Length - 1, All(area.MainUIElement).OfType<TabItemUIElement>().Count());
				}

				UnpinnedTabArea left = Area(host, DockStyle.Left);
				Rectangle ra = Tab(left, Pane(host, "a")).Rect, rb = Tab(left, Pane(host, "b")).Rect, rd = Tab(left, Pane(host, "d")).Rect;
				// a and b share a group, so their tabs touch; d belongs to another group and
				// starts lower.
				Assert.Equal(ra.Bottom, rb.Y);
				Assert.True(rd.Y > rb.Bottom, "a gap parts the tab groups");
				Assert.Equal(new[] { ra.X, ra.X }, new[] { rb.X, rd.X });
				// The bottom area starts at the left area's right edge, so the side areas run the
				// full height and the bottom area fits between them.
				Assert.Equal(Area(host, DockStyle.Left).Right, Area(host, DockStyle.Bottom).Left);

				// a short text stands upright on the top and bottom areas and turns on the sides
				foreach (DockableControlPane p in m.ControlPanes)
				{
					// A one-character red text lets the drawn ink be found by its colour.
					p.Text = "-";
					p.Settings.TabAppearance.ForeColor = Color.Red;
				}

				foreach (UnpinnedTabArea area in host.Form.Controls.OfType<UnpinnedTabArea>())
				{
					// Marks the elements dirty so the next lookup lays them out with the new text.
					area.MainUIElement.DirtyChildElements();
					// Picks the first pane that has a tab in this area.
					UIElement tab = Tab(area, m.ControlPanes.Cast<DockableControlPane>().First(p => Tab(area, p) != null));
					Rectangle ink = Rectangle.Empty;

					using (Bitmap bmp = new Bitmap(area.Width, area.Height))
					using (Graphics g = Graphics.FromImage(bmp))
					{
						tab.Draw(g);
						// Grows ink into the bounding box of every reddish pixel (R above 150, G
						// below 100) inside the tab.
						for (int x = tab.Rect.Left; x < tab.Rect.Right; x++)
							for (int y = tab.Rect.Top; y < tab.Rect.Bottom; y++)
								if (bmp.GetPixel(x, y).R > 150 && bmp.GetPixel(x, y).G < 100)
									ink = ink.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(ink, new Rectangle(x, y, 1, 1));
					}

					// A horizontal "-" gives ink wider than it is tall; on the left and right
					// areas the text is turned, so the ink is taller.
					Assert.Equal(area.Dock == DockStyle.Left || area.Dock == DockStyle.Right, ink.Height > ink.Width);
				}
			}
		}

		[Fact]
		public void CompressedTabsShowOnlyTheImageOfTabsOtherThanTheSelectedOne()
		{
			using (Host host = NewHost())
			{
				UltraDockManager m = host.Manager;
				DockableControlPane a = Pane(host, "a"), b = Pane(host, "b");
				m.ImageList = new ImageList();
				m.ImageList.Images.Add(new Bitmap(16, 16));
				// Index 0 into the manager's ImageList; a has no image.
				b.Settings.TabAppearance.Image = 0;
				m.UnpinAll();
				m.FlyIn();
				UnpinnedTabArea left = Area(host, DockStyle.Left);
				// Measures both tabs at full size first.
				m.CompressUnpinnedTabs = false;
				int full = Tab(left, b).Rect.Height, fullA = Tab(left, a).Rect.Height;

				m.CompressUnpinnedTabs = true;
				// Compressed, b shows only its image, so its tab is shorter, and the tooltip
				// carries the hidden text; a has no image, so it gets no tooltip.
				Assert.True(Tab(left, b).Rect.Height < full);
				Assert.Equal("b", Tab(left, b).ToolTipText);
				Assert.Null(Tab(left, a).ToolTipText);

				// b becomes the flown-out pane, and the test expects it to regain its full size
				// and lose the tooltip.
				b.Flyout(false, false);
				Assert.Equal(full, Tab(left, b).Rect.Height);
				Assert.Equal(fullA, Tab(left, a).Rect.Height);
				Assert.Null(Tab(left, b).ToolTipText);

				m.CompressUnpinnedTabs = false;
				Assert.Equal(full, Tab(left, b).Rect.Height);
			}
		}

		[Fact]
		public void TabAreasDrawTheirAppearanceAndBorderAndHideWhenAsked()
		{
			using (Host host = NewHost())
			{
				UltraDockManager m = host.Manager;
				Pane(host, "a").Unpin();
				m.FlyIn();
				UnpinnedTabArea left = Area(host, DockStyle.Left);
				int width = left.Width;
				m.UnpinnedTabAreaAppearance.BackColor = Color.Red;
				m.BorderStyleUnpinnedTabArea = UIElementBorderStyle.Solid;
				// The solid border adds 4 pixels to the area's width.
				Assert.Equal(width + 4, left.Width);

				using (Bitmap bmp = new Bitmap(left.Width, left.Height))
				using (Graphics g = Graphics.FromImage(bmp))
				{
					left.Refresh();
					// CopyFromScreen reads what the screen shows, so the form must be on screen
					// and not covered.
					g.CopyFromScreen(left.PointToScreen(Point.Empty), Point.Empty, bmp.Size);
					// A point near the bottom, below the tab, shows the red background; column 0
					// shows the border in ControlDark.
					Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(left.Width / 2, left.Height - 10).ToArgb());
					Assert.Equal(SystemColors.ControlDark.ToArgb(), bmp.GetPixel(0, left.Height / 2).ToArgb());
				}

				// False hides the area even while a pane is unpinned; Default shows it again.
				m.ShowUnpinnedTabAreas = DefaultableBoolean.False;
				Assert.False(left.Visible);
				m.ShowUnpinnedTabAreas = DefaultableBoolean.Default;
				Assert.True(left.Visible);
			}
		}

		[Fact]
		public void UnpinnedStateSurvivesCloseAndShowAllPinsWhenAsked()
		{
			using (Host host = NewHost())
			{
				UltraDockManager m = host.Manager;
				DockableControlPane a = Pane(host, "a");
				UnpinnedTabArea left = Area(host, DockStyle.Left);
				List<object> triggers = new List<object>();
				// Keeps the PropId of each change's trigger, to check that unpinning reports
				// Pinned.
				m.PropertyChanged += (s, e) => triggers.Add(e.ChangeInfo.FindTrigger(null).PropId);

				a.Unpin();
				Assert.Contains(PropertyIds.Pinned, triggers);
				// Unpin leaves the pane flown out.
				Assert.Same(a, m.FlyoutPane);
				// Closing removes the tab and, since a was its only pane, hides the left area.
				a.Close();
				Assert.Null(m.FlyoutPane);
				Assert.Null(Tab(left, a));
				Assert.False(left.Visible);

				// ShowAll reopens the pane and keeps it unpinned.
				m.ShowAll();
				Assert.True(a.IsUnpinned && !a.Closed);
				Assert.NotNull(Tab(left, a));

				a.Close();
				// ShowAll(true) also pins the pane, so its tab goes away and its container shows
				// docked.
				m.ShowAll(true);
				Assert.False(a.IsUnpinned || a.Closed);
				Assert.Null(Tab(left, a));
				Assert.True(a.Container.Visible);
			}
		}

		[Fact]
		public void TheFlyoutSplitterResizesThePane()
		{
			using (Host host = NewHost())
			{
				UltraDockManager m = host.Manager;
				DockableControlPane c = Pane(host, "c");
				c.Unpin();
				Size size = c.Size;
				AutoHideControl flyout = Flyout(host);
				// A bottom-side flyout rests on the top edge of the bottom tab area.
				Assert.Equal(Area(host, DockStyle.Bottom).Top, flyout.Bottom);
				flyout.MainUIElement.VerifyChildElements();
				// The splitter is the only element with the HSplit cursor; at Y 0 it runs along
				// the top edge, the edge facing the form.
				UIElement splitter = All(flyout.MainUIElement).Single(e => e.Cursor == Cursors.HSplit);
				Assert.Equal(0, splitter.Rect.Y);

				// A screen point 40 pixels above the flyout's top, taken before the drag moves the
				// flyout.
				Point to = flyout.PointToScreen(new Point(10, -40));
				flyout.MainUIElement.ProcessMouseDown(At(splitter.Rect, MouseButtons.Left));
				// The point is converted back to client coordinates, so the move and the release
				// land on the same screen spot.
				flyout.MainUIElement.ProcessMouseMove(At(new Rectangle(flyout.PointToClient(to), Size.Empty), MouseButtons.Left));
				flyout.MainUIElement.ProcessMouseUp(At(new Rectangle(flyout.PointToClient(to), Size.Empty), MouseButtons.Left));
				// The pane's stored height follows the flyout, and its width stays the same.
				Assert.Equal(new Size(size.Width, flyout.Height), c.Size);
				// The 40 pixel drag may land a couple of pixels off.
				Assert.InRange(flyout.Height - size.Height, 38, 42);
				Assert.Equal(Area(host, DockStyle.Bottom).Top, flyout.Bottom);
			}
		}
	}
}
