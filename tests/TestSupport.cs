/*
 * Shared test support. Host puts a dock manager on a shown 800 by 600 form and records each
 * PropertyChanged id. UI docks fresh text boxes and finds panes and UI elements. The assembly
 * attribute runs tests one at a time, so tests that pump the message loop or share static counters
 * such as NotALayout.Made do not overlap.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>A manager on a shown host form, built the way designer code builds it.</summary>
	internal sealed class Host : System.IDisposable
	{
		public readonly Form Form = new Form();
		public readonly UltraDockManager Manager;
		/// <summary>
		/// Property ids from PropertyChanged, in order. The handler is added after EndInit, so
		/// setup changes are not recorded.
		/// </summary>
		public readonly List<object> Changes = new List<object>();

		public Host()
		{
			this.Form.ClientSize = new System.Drawing.Size(800, 600);
			this.Manager = new UltraDockManager();
			((ISupportInitialize)this.Manager).BeginInit();
			// The host is assigned between BeginInit and EndInit, as designer code does.
			this.Manager.HostControl = this.Form;
			((ISupportInitialize)this.Manager).EndInit();
			this.Manager.PropertyChanged += (s, e) => this.Changes.Add(e.ChangeInfo.PropId);
			// Showing the form creates handles, so docked containers get real bounds and
			// visibility.
			this.Form.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			// The manager is disposed first, while the form it docks on still exists.
			this.Manager.Dispose();
			this.Form.Dispose();
		}
	}
}

namespace Tests
{
	/// <summary>Helpers the test classes share.</summary>
	internal static class UI
	{
		/// <summary>Docks new text boxes of those names on the host.</summary>
		public static DockAreaPane Dock(Host host, DockedLocation location, ChildPaneStyle style, params string[] names)
		{
			// Unlike the dock helper in LayoutTests, this one makes new boxes and leaves pane keys
			// unset, so Pane below matches on Text.
			TextBox[] boxes = names.Select(n => new TextBox { Name = n, Multiline = true }).ToArray();
			host.Form.Controls.AddRange(boxes);
			DockAreaPane area = host.Manager.DockControls(boxes, location, style);
			Application.DoEvents();
			return area;
		}

		public static DockableControlPane Pane(Host host, string name)
		{
			// Takes the first pane whose Text matches; First throws InvalidOperationException when
			// none does.
			return host.Manager.ControlPanes.Cast<DockableControlPane>().First(p => p.Text == name);
		}

		/// <summary>The element and all its descendants.</summary>
		public static IEnumerable<UIElement> All(UIElement e)
		{
			// Yields the element first, then each child's subtree in turn, depth first.
			return new[] { e }.Concat(e.ChildElements.Cast<UIElement>().SelectMany(All));
		}
	}
}
