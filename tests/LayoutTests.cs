/*
 * Tests that a dock manager's layout survives saving to a binary or XML stream and loading into
 * another host, down to areas, pane states, appearances and settings. Each test builds one or two
 * Host forms that hold text boxes and a fill-docked "document" panel, then docks the boxes by
 * name. It then compares the Describe text of source and target, or checks single panes and ids.
 * Pump runs the message loop after changes so that sizes and visibility settle before anything is
 * read. Save and Load wrap the manager's four stream calls, and Load pumps again once the layout
 * is applied.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Xunit;

namespace Tests
{
	public class LayoutTests
	{
		#region Helpers

		/// <summary>A host with a document panel and text boxes named after the given names.</summary>
		private static Host NewHost(params string[] names)
		{
			Host host = new Host();
			// The document panel fills whatever room the docked areas leave, so its bounds in
			// Describe show whether the loaded areas take the same room.
			host.Form.Controls.Add(new Panel { Dock = DockStyle.Fill, Name = "document" });
			// Each box is named after its string, and the tests check that a loaded layout
			// attaches panes to the target form's controls of the same name.
			host.Form.Controls.AddRange(names.Select(n => (Control)new TextBox { Name = n, Multiline = true }).ToArray());
			Pump();
			return host;
		}

		/// <summary>
		/// Runs twenty rounds of DoEvents with 5 ms sleeps, about 100 ms in all, so queued layout
		/// and paint messages run before bounds or visibility are read.
		/// </summary>
		private static void Pump()
		{
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
		}

		private static DockAreaPane Dock(Host host, DockedLocation location, ChildPaneStyle style, params string[] names)
		{
			// Names are looked up only among the form's direct controls, and all of them go into
			// one new area.
			DockAreaPane area = host.Manager.DockControls(names.Select(n => host.Form.Controls[n]).ToArray(), location, style);

			// Setting Key and Text to the control name lets Pane and Describe address panes by the
			// names the test passed.
			foreach (DockableControlPane pane in area.Panes)
				pane.Key = pane.Text = pane.Control.Name;

			return area;
		}

		private static DockableControlPane Pane(Host host, string key)
		{
			// Finds the pane by Key, which Dock has set to the control's name.
			return host.Manager.ControlPanes[key];
		}

		private static byte[] Save(UltraDockManager m, bool xml)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				if (xml)
					m.SaveAsXML(stream);
				else
					m.SaveAsBinary(stream);

				// ToArray copies the bytes, so they outlive the disposed stream and can feed Load
				// on another manager.
				return stream.ToArray();
			}
		}

		private static void Load(UltraDockManager m, byte[] layout, bool xml)
		{
			using (MemoryStream stream = new MemoryStream(layout))
			{
				if (xml)
					m.LoadFromXML(stream);
				else
					m.LoadFromBinary(stream);
			}

			Pump();
		}

		private static string Id(DockablePaneBase pane)
		{
			// Uses the internal id string, so two descriptions match only if the load keeps every
			// pane's and area's id. A null pane prints as a dash.
			return pane == null ? "-" : pane.InternalIdString;
		}

		/// <summary>What a user sees and a program reads of the layout: areas, panes, their places and states, settings.</summary>
		private static string Describe(Host host)
		{
			UltraDockManager m = host.Manager;
			StringBuilder s = new StringBuilder();
			// One line of manager settings and document bounds comes first, then one line per area
			// and one per control pane in collection order. Any value or order that differs after
			// a load fails the comparison.
			s.AppendLine(string.Join(" ", m.SplitterBarWidth, m.ShowCloseButton, m.AutoHideDelay, m.WindowStyle, m.SplitterBarAppearance.BackColor,
				m.Appearances.Count, m.DefaultPaneSettings.AllowClose, host.Form.Controls["document"].Bounds));

			foreach (DockAreaPane a in m.DockAreas)
			{
				// Only a floating area sits on a form of its own, whose visibility and location
				// are added; a docked area prints an empty field there.
				Form floater = a.DockedLocation == DockedLocation.Floating ? a.Container.FindForm() : null;
				s.AppendLine(string.Join(" ", Id(a), a.DockedLocation, a.ChildPaneStyle, a.Size, a.Container.Visible, a.Container.Bounds,
					floater != null ? floater.Visible + " " + floater.Location : "", Id(a.SelectedTabPane), string.Join(",", a.Panes.Cast<DockablePaneBase>().Select(Id))));
			}

			foreach (DockableControlPane p in m.ControlPanes)
			{
				// Visibility counts only for a container not under the AutoHideControl, so an
				// unpinned pane reads false. Settings are printed only when HasSettings is true.
				s.AppendLine(string.Join(" ", Id(p), p.Key, p.Text, p.Control.Name, p.Closed, p.IsUnpinned, p.IsMdiChild, p.DockedState, Id(p.Parent),
					Id(p.ParentDocked), p.ParentDockedIndex, Id(p.ParentFloating), p.ParentFloatingIndex, p.Container.Visible && !(p.Container.Parent is AutoHideControl),
					p.HasSettings ? p.Settings.AllowPin + " " + p.Settings.TabAppearance.BackColor : ""));
			}

			return s.ToString();
		}

		#endregion // Helpers

		/// <summary>
		/// Runs once with binary streams and once with XML streams.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void LayoutSavedOnOneFormLoadsOnAnother(bool xml)
		{
			using (Host a = NewHost("a", "b", "c", "d", "e", "f", "g"))
			using (Host b = NewHost("a", "b", "c", "d", "e", "f", "g"))
			{
				// Four areas, one per side, cover all three child pane styles.
				Dock(a, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup, "a", "b");
				Dock(a, DockedLocation.DockedBottom, ChildPaneStyle.HorizontalSplit, "c", "d");
				Dock(a, DockedLocation.DockedRight, ChildPaneStyle.VerticalSplit, "e", "f");
				Dock(a, DockedLocation.DockedTop, ChildPaneStyle.HorizontalSplit, "g");
				Pump();
				// Gives the layout one pane in each state: b selected though not first, d
				// unpinned, f closed and g floating at a fixed place.
				Pane(a, "b").IsSelectedTab = true;
				Pane(a, "d").Unpin();
				Pane(a, "f").Close();
				Pane(a, "g").Float();
				Pane(a, "g").DockAreaPane.FloatingLocation = new Point(500, 300);
				a.Manager.SplitterBarWidth = 9;
				a.Manager.ShowCloseButton = false;
				a.Manager.AutoHideDelay = 1234;
				a.Manager.ScaleImages = ScaleImage.OnlyWhenNeeded;
				// b starts with a different value, so the later check shows that ScaleImages comes
				// from the stream.
				b.Manager.ScaleImages = ScaleImage.Always;
				a.Manager.WindowStyle = WindowStyle.VC6;
				a.Manager.Appearances.Add("red").BackColor = Color.Red;
				a.Manager.SplitterBarAppearance = a.Manager.Appearances["red"];
				// The image is set after the appearance is assigned; the 3 by 2 size check below
				// shows that images are stored too.
				a.Manager.Appearances["red"].Image = new Bitmap(3, 2);
				a.Manager.DefaultPaneSettings.AllowClose = DefaultableBoolean.False;
				Pane(a, "a").Settings.AllowPin = DefaultableBoolean.False;
				Pane(a, "a").Settings.TabAppearance.BackColor = Color.Yellow;
				Pump();
				// Taken after pumping, so a's sizes have settled.
				string expected = Describe(a);

				Load(b.Manager, Save(a.Manager, xml), xml);

				Assert.Equal(expected, Describe(b));
				// The loaded pane holds b's own control, not a copy of a's.
				Assert.Equal(b.Form.Controls.Find("a", true)[0], Pane(b, "a").Control);
				Assert.Same(b.Manager.Appearances["red"], b.Manager.SplitterBarAppearance);
				Assert.Equal(new Size(3, 2), ((Image)b.Manager.Appearances["red"].Image).Size);
				Assert.Equal(ScaleImage.OnlyWhenNeeded, b.Manager.ScaleImages);
				Assert.True(Pane(b, "d").IsUnpinned && Pane(b, "f").Closed && !Pane(b, "f").Container.Visible);
				// The floating form keeps its location and is owned by b's form.
				Assert.Equal(new Point(500, 300), Pane(b, "g").Container.FindForm().Location);
				Assert.Same(b.Form, Pane(b, "g").Container.FindForm().Owner);

				// the loaded panes work: g docks back into the top area, f shows, d pins
				Pane(b, "g").Dock(true);
				Pane(b, "f").Show();
				Pane(b, "d").Pin();
				Pump();
				// Index 3 is the fourth area made, the top one, so docking back used the
				// remembered docked parent.
				Assert.Same(b.Manager.DockAreas[3], Pane(b, "g").DockAreaPane);
				Assert.True(Pane(b, "f").Container.Visible);
				// Once pinned, the container sits in a WindowDockingArea rather than under the
				// auto-hide control.
				Assert.IsType<WindowDockingArea>(Pane(b, "d").Container.Parent);
			}
		}

		[Fact]
		public void OnlyValuesOtherThanTheirDefaultsAreWritten()
		{
			using (Host host = NewHost("a", "b"))
			{
				DockAreaPane area = Dock(host, DockedLocation.DockedLeft, ChildPaneStyle.HorizontalSplit, "a", "b");
				DockableControlPane b = Pane(host, "b");
				// Reading Settings here does not count as setting a value, as the first check
				// below shows.
				Assert.Equal(DefaultableBoolean.Default, b.Settings.AllowClose);
				string[] names = { "Closed", "Unpinned", "IsMdiChild", "Maximized", "ChildPaneStyle", "DockedLocation", "FloatingLocation", "Settings", "AllowClose", "TabAppearance", "ParentFloatingId" };
				// A fresh layout writes none of these names.
				Assert.Empty(names.Where(Written(host)));

				b.Close();
				area.ChildPaneStyle = ChildPaneStyle.TabGroup;
				b.Settings.AllowClose = DefaultableBoolean.False;
				// Three changes yield four names. Closing writes Closed, the area's style writes
				// ChildPaneStyle, and one setting writes both Settings and AllowClose. The order
				// follows names, not the changes.
				Assert.Equal(new[] { "Closed", "ChildPaneStyle", "Settings", "AllowClose" }, names.Where(Written(host)));
			}
		}

		private static Func<string, bool> Written(Host host)
		{
			string xml = Encoding.UTF8.GetString(Save(host.Manager, true));
			// Matches "<Closed>" or "<Closed " so elements with attributes count, while a name
			// that is only the start of a longer one, such as "<ClosedX", does not.
			return name => xml.Contains("<" + name + ">") || xml.Contains("<" + name + " ");
		}

		[Fact]
		public void RememberedGroupsAreFoundAgainByTheirIds()
		{
			using (Host a = NewHost("a", "b", "c"))
			using (Host b = NewHost("a", "b", "c"))
			{
				Dock(a, DockedLocation.DockedLeft, ChildPaneStyle.HorizontalSplit, "a", "b");
				Dock(a, DockedLocation.DockedRight, ChildPaneStyle.HorizontalSplit, "c");
				Pump();
				// Floating b and c gives each a floating area; docking back below makes each pane
				// remember that area.
				Pane(a, "b").Float();
				Pane(a, "c").Float();
				Pump();
				DockAreaPane floatedB = Pane(a, "b").DockAreaPane, floatedC = Pane(a, "c").DockAreaPane;
				Pane(a, "b").Dock(true);
				Pane(a, "c").Dock(true);
				// c's floating area is removed, so only c's remembered id is left of it.
				a.Manager.DockAreas.Remove(floatedC);
				Pump();

				Load(b.Manager, Save(a.Manager, false), false);

				DockableControlPane loadedB = Pane(b, "b"), loadedC = Pane(b, "c");
				// Both the pane's id and its remembered floating area's id survive a binary load.
				Assert.Equal(Pane(a, "b").InternalId, loadedB.InternalId);
				Assert.Equal(floatedB.InternalId, loadedB.ParentFloating.InternalId);
				// The remembered id resolves to the very area object that the load created in b.
				Assert.Same(b.Manager.DockAreas.Cast<DockAreaPane>().Single(x => x.InternalId == floatedB.InternalId), loadedB.ParentFloating);
				Assert.Same(b.Manager.DockAreas[0], loadedB.ParentDocked);
				// Floating again reuses the remembered area rather than making a new one.
				loadedB.Float();
				Assert.Same(loadedB.ParentFloating, loadedB.DockAreaPane);

				// a group no longer in the layout stays unresolved, and the pane floats in a new one
				Assert.Null(loadedC.ParentFloating);
				// The id is still kept, though no area carries it.
				Assert.Equal(floatedC.InternalId, loadedC.ParentFloatingId);
				loadedC.Float();
				Assert.Equal(DockedState.Floating, loadedC.DockedState);
				Assert.NotEqual(floatedC.InternalId, loadedC.DockAreaPane.InternalId);
			}
		}

		[Fact]
		public void LoadRefusesANullStreamAndDropsPanesWhoseControlIsMissing()
		{
			using (Host a = NewHost("a", "b", "c"))
			using (Host b = NewHost("a", "c"))
			{
				Dock(a, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup, "a", "b", "c");
				Assert.Throws<ArgumentNullException>(() => b.Manager.LoadFromBinary(null));
				Assert.Throws<ArgumentNullException>(() => b.Manager.LoadFromXML(null));
				Assert.Throws<ArgumentNullException>(() => a.Manager.SaveAsXML(null));

				// a stream holding another type than a layout's is refused before the type is made, and the layout stays
				foreach (bool xml in new[] { false, true })
				{
					using (MemoryStream stream = new MemoryStream())
					{
						// A foreign object is written in each of the two stream formats.
						IFormatter formatter = xml ? (IFormatter)new SoapFormatter() : new BinaryFormatter();
						formatter.Serialize(stream, new NotALayout());
						Assert.Throws<SerializationException>(() => Load(a.Manager, stream.ToArray(), xml));
					}
				}

				// Made counts runs of the deserialization constructor, so zero shows that neither
				// load built the object.
				Assert.Equal(0, NotALayout.Made);
				// Both refused loads leave a's area with its three panes.
				Assert.Equal(3, a.Manager.DockAreas[0].Panes.Count);

				// b has no control named b, so the XML layout names a pane that b cannot attach.
				Load(b.Manager, Save(a.Manager, true), true);

				// Pane b is dropped from both the pane collection and its area, and the other
				// panes keep their order.
				Assert.Equal(new[] { "a", "c" }, b.Manager.ControlPanes.Cast<DockableControlPane>().Select(p => p.Key));
				Assert.Equal(new[] { "a", "c" }, b.Manager.DockAreas[0].Panes.Cast<DockablePaneBase>().Select(p => p.Key));
				Assert.True(Pane(b, "a").Container.Visible);
			}
		}

		[Serializable]
		public class NotALayout : ISerializable
		{
			/// <summary>
			/// Static and never reset, so it counts across all tests in the run.
			/// </summary>
			public static int Made;

			public NotALayout()
			{
			}

			protected NotALayout(SerializationInfo info, StreamingContext context)
			{
				Made++;
			}

			public void GetObjectData(SerializationInfo info, StreamingContext context)
			{
			}
		}

		[Fact]
		public void EndInitSnapshotHoldsTheDesignedLayout()
		{
			using (Form form = new Form())
			using (UltraDockManager m = new UltraDockManager())
			using (Host b = NewHost("x", "y"))
			{
				((ISupportInitialize)m).BeginInit();
				// Controls, host and area are set up between BeginInit and EndInit, as designer
				// code does.
				form.Controls.AddRange(new Control[] { new TextBox { Name = "x" }, new TextBox { Name = "y" } });
				m.HostControl = form;
				DockAreaPane area = new DockAreaPane(DockedLocation.DockedRight) { ChildPaneStyle = ChildPaneStyle.TabGroup };
				area.Panes.Add(new DockableControlPane("x", "X", form.Controls["x"]));
				area.Panes.Add(new DockableControlPane("y", "Y", form.Controls["y"]));
				m.DockAreas.Add(area);
				((ISupportInitialize)m).EndInit();
				// Reads the non-public msDockManager stream by reflection; it holds the layout as
				// of EndInit and is loaded as binary.
				MemoryStream snapshot = (MemoryStream)typeof(UltraDockManager).GetField("msDockManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m);

				Load(b.Manager, snapshot.ToArray(), false);

				DockAreaPane loaded = b.Manager.DockAreas[0];
				Assert.Equal(DockedLocation.DockedRight, loaded.DockedLocation);
				Assert.Equal(ChildPaneStyle.TabGroup, loaded.ChildPaneStyle);
				// Panes keep their order and captions, X then Y, through the snapshot.
				Assert.Equal(new[] { "X", "Y" }, loaded.Panes.Cast<DockablePaneBase>().Select(p => p.Text));
				// The loaded pane y attaches to b's own box named y.
				Assert.Same(b.Form.Controls.Find("y", true)[0], Pane(b, "y").Control);
			}
		}
	}
}
