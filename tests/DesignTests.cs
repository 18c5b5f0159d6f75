/*
 * Runs the dock manager on a System.ComponentModel.Design design surface. ManagerOnDesignSurface
 * creates the manager and text boxes through the designer host, then checks that docking sites the
 * new windows in the host's container, that the selection and the active pane follow each other,
 * that a floating window shows only while its surface is active, that deleting components cleans
 * up panes and areas, and what C# the manager's CodeDOM serializer writes.
 * ReopenedFormOnDesignSurface loads, through FormLoader, statements shaped like that output and
 * checks the manager builds its areas once loading ends.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinDock.Design;
using Xunit;

namespace Tests
{
	public class DesignTests
	{
		[Fact]
		public void ManagerOnDesignSurface()
		{
			// A surface manager is used so the active surface can be switched later, for the
			// floating-window check.
			DesignSurfaceManager surfaces = new DesignSurfaceManager();
			DesignSurface surface = surfaces.CreateDesignSurface();
			// Loading with typeof(Form) makes a Form the root component.
			surface.BeginLoad(typeof(Form));
			IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			Form root = (Form)host.RootComponent;
			// Created through the host, so the manager is sited in the surface's container.
			UltraDockManager m = (UltraDockManager)host.CreateComponent(typeof(UltraDockManager), "ultraDockManager1");
			try
			{
				// A new manager gets the root form as its host.
				Assert.Same(root, m.HostControl);
				TextBox tb1 = (TextBox)host.CreateComponent(typeof(TextBox), "textBox1");
				TextBox tb2 = (TextBox)host.CreateComponent(typeof(TextBox), "textBox2");
				TextBox tb3 = (TextBox)host.CreateComponent(typeof(TextBox), "textBox3");
				root.Controls.AddRange(new Control[] { tb1, tb2, tb3 });

				// Docking makes the docking area and the window through the designer host.
				DockAreaPane area1 = m.DockControls(new Control[] { tb1 }, DockedLocation.DockedLeft, ChildPaneStyle.VerticalSplit);
				m.DockControls(new Control[] { tb2 }, DockedLocation.DockedRight, ChildPaneStyle.VerticalSplit);
				DockableControlPane pane1 = m.PaneFromControl(tb1), pane2 = m.PaneFromControl(tb2);
				Control window1 = pane1.Container, dockingArea1 = area1.Container;
				Assert.Same(host.Container, window1.Site.Container);
				Assert.Same(host.Container, dockingArea1.Site.Container);
				// The pane's window is created through the host, so it gets a site and a designer.
				Assert.IsType<DockableControlDesignerBase>(host.GetDesigner(window1));
				Assert.Same(root, dockingArea1.Parent);

				// The selection decides the active pane; activating a pane selects its control.
				ISelectionService selection = (ISelectionService)surface.GetService(typeof(ISelectionService));
				// Selecting a docked control makes its pane active; selecting the root clears
				// ActivePane.
				selection.SetSelectedComponents(new object[] { tb2 });
				Assert.Same(pane2, m.ActivePane);
				selection.SetSelectedComponents(new object[] { root });
				Assert.Null(m.ActivePane);
				pane1.Activate();
				Assert.Same(tb1, selection.PrimarySelection);
				Assert.Same(pane1, m.ActivePane);
				// The property tab exposes the pane's Closed property for a docked control.
				Assert.NotNull(new ControlPanePropertyTab().GetProperties(tb1, null)["Closed"]);

				// Text set after docking sizes the pane's unpinned tab (at design time docked panes
				// start with an empty text: Mono's Control.Name does not fall back to the site's name).
				pane2.Unpin();
				UnpinnedTabArea tabArea = root.Controls.OfType<UnpinnedTabArea>().Single(a => a.Dock == DockStyle.Right);
				// The result is discarded; the call only brings the tab area's elements up to date
				// before and after the text changes.
				tabArea.MainUIElement.ElementFromPoint(Point.Empty);
				pane2.Text = "Second pane";
				tabArea.MainUIElement.ElementFromPoint(Point.Empty);
				// On the right area the text runs vertically, so the tab's height must exceed the
				// measured text width.
				Assert.True(UI.All(tabArea.MainUIElement).OfType<TabItemUIElement>().Single().Rect.Height > TextRenderer.MeasureText(pane2.Text, tabArea.Font).Width);
				pane2.Pin();

				// Floating windows hide while another designer is active.
				pane2.Float();
				// The floating window is the parent of the float's dock area container.
				Control floating = pane2.DockAreaPane.Container.Parent;
				surfaces.ActiveDesignSurface = surface;
				Assert.True(floating.Visible);
				// Making a fresh surface active hides the window; returning to the first surface
				// shows it again.
				surfaces.ActiveDesignSurface = surfaces.CreateDesignSurface();
				Assert.False(floating.Visible);
				surfaces.ActiveDesignSurface = surface;
				Assert.True(floating.Visible);

				// Deleting a docked control through the host removes its pane and its emptied area.
				Control dockingArea3 = m.DockControls(new Control[] { tb3 }, DockedLocation.DockedBottom, ChildPaneStyle.VerticalSplit).Container;
				// Destroying tb3 through the host removes its pane and disposes the emptied bottom
				// area.
				host.DestroyComponent(tb3);
				Assert.Null(m.PaneFromControl(tb3));
				Assert.True(dockingArea3.IsDisposed);
				// Left, right and floating remain.
				Assert.Equal(3, m.DockAreas.Count);

				// The manager's serializer writes the panes and the manager.
				DesignerSerializationManager serialization = new DesignerSerializationManager(surface);
				IDesignerSerializationManager sm = serialization;
				StringWriter code = new StringWriter();
				using (serialization.CreateSession())
				{
					// The provider the IDE's CodeDomDesignerLoader registers.
					sm.AddSerializationProvider((IDesignerSerializationProvider)Activator.CreateInstance(
						Type.GetType("System.ComponentModel.Design.Serialization.CodeDomSerializationProvider, System.Design"), true));
					// The root context makes the serializer refer to the root form as "this".
					sm.Context.Push(new RootContext(new CodeThisReferenceExpression(), root));
					CodeDomSerializer serializer = (CodeDomSerializer)sm.GetSerializer(typeof(UltraDockManager), typeof(CodeDomSerializer));
					Assert.IsType<DockManagerSerializer>(serializer);
					// Each statement is turned into C# text so the test can search it.
					foreach (CodeStatement statement in (CodeStatementCollection)serializer.Serialize(sm, m))
						new Microsoft.CSharp.CSharpCodeProvider().GenerateCodeFromStatement(statement, code, null);
					Assert.Empty(serialization.Errors);
				}
				string text = code.ToString();
				// The floated area is written third, with DockedLocation.Floating.
				Assert.Contains("DockAreaPane dockAreaPane3 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.Floating);", text);
				Assert.Contains("dockableControlPane1.Control = this.textBox1;", text);
				Assert.Contains("dockAreaPane1.Panes.Add(dockableControlPane1);", text);
				Assert.Contains("this.ultraDockManager1.DockAreas.Add(dockAreaPane1);", text);
				Assert.Contains("this.ultraDockManager1.HostControl = this;", text);
				// tb3 was destroyed, so nothing refers to it.
				Assert.DoesNotContain("textBox3", text);

				// Removing the pane destroys its window and its emptied docking area through the host.
				m.ControlPanes.Remove(pane1);
				Assert.True(window1.IsDisposed);
				Assert.True(dockingArea1.IsDisposed);
				Assert.Null(window1.Site);
				Assert.Null(dockingArea1.Site);
				Assert.Same(root, tb1.Parent);
			}
			finally
			{
				// Mono's DesignSurface removes its components without disposing them.
				m.Dispose();
				root.Dispose();
				surfaces.Dispose();
			}
		}

		/// <summary>Runs what the designer writes for a form with a docked text box.</summary>
		private class FormLoader : BasicDesignerLoader
		{
			/// <summary>
			/// Filled in by PerformLoad so the test can reach the objects after BeginLoad returns.
			/// </summary>
			public UltraDockManager Manager;
			public TextBox TextBox1;

			protected override void PerformLoad(IDesignerSerializationManager serializationManager)
			{
				Form form = (Form)this.LoaderHost.CreateComponent(typeof(Form), "Form1");
				TextBox textBox1 = this.TextBox1 = (TextBox)this.LoaderHost.CreateComponent(typeof(TextBox), "textBox1");
				this.Manager = (UltraDockManager)this.LoaderHost.CreateComponent(typeof(UltraDockManager), "ultraDockManager1");
				DockAreaPane dockAreaPane1 = new DockAreaPane(DockedLocation.DockedLeft);
				DockableControlPane dockableControlPane1 = new DockableControlPane();
				((ISupportInitialize)this.Manager).BeginInit();
				dockableControlPane1.Control = textBox1;
				dockAreaPane1.Panes.Add(dockableControlPane1);
				this.Manager.DockAreas.Add(dockAreaPane1);
				this.Manager.HostControl = form;
				((ISupportInitialize)this.Manager).EndInit();
				// The text box joins the form only after EndInit.
				form.Controls.Add(textBox1);
			}

			/// <summary>
			/// Left empty: the test never saves.
			/// </summary>
			protected override void PerformFlush(IDesignerSerializationManager serializationManager)
			{
			}
		}

		[Fact]
		public void ReopenedFormOnDesignSurface()
		{
			DesignSurface surface = new DesignSurface();
			FormLoader loader = new FormLoader();
			surface.BeginLoad(loader);
			Assert.Empty(surface.LoadErrors);
			Form root = (Form)((IDesignerHost)surface.GetService(typeof(IDesignerHost))).RootComponent;
			try
			{
				// The designer initializes the manager once the host has loaded.
				DockableControlPane pane = loader.Manager.ControlPanes[0];
				Assert.Same(loader.TextBox1, pane.Control);
				// Once loading ends, the pane's area has a WindowDockingArea parented by the root.
				Assert.IsType<WindowDockingArea>(pane.DockAreaPane.Container);
				Assert.Same(root, pane.DockAreaPane.Container.Parent);
				// One unpinned tab area for each of the four sides.
				Assert.Equal(4, root.Controls.OfType<UnpinnedTabArea>().Count());
				Assert.NotNull(pane.Container);
			}
			finally
			{
				loader.Manager.Dispose();
				root.Dispose();
				surface.Dispose();
			}
		}
	}
}
