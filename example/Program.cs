/*
 * Builds a form holding a tree, a text box and a list, sets the form as the dock manager's host
 * between BeginInit and EndInit, then docks the tree and text box as a tab group on the left and
 * the list at the bottom.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;

namespace Example
{
	/// <summary>
	/// A host form that docks three controls the way designer-generated code does.
	/// </summary>
	public class MainForm : Form
	{
		private IContainer components = new Container();
		private UltraDockManager dockManager;

		public MainForm()
		{
			TreeView tree = new TreeView();
			tree.Name = "Tree";
			tree.Nodes.Add("Solution").Nodes.Add("Project");
			TextBox text = new TextBox();
			text.Name = "Notes";
			text.Multiline = true;
			text.Text = "Some notes";
			ListBox list = new ListBox();
			list.Name = "Output";
			list.Items.AddRange(new object[] { "Build started", "Build succeeded" });

			// Passing components lets Dispose release the manager along with the form.
			this.dockManager = new UltraDockManager(this.components);
			((ISupportInitialize)this.dockManager).BeginInit();
			this.SuspendLayout();
			this.Text = "Docking example";
			this.ClientSize = new Size(800, 600);
			this.Controls.AddRange(new Control[] { tree, text, list });
			this.dockManager.HostControl = this;
			((ISupportInitialize)this.dockManager).EndInit();
			this.ResumeLayout(false);

			// Docking comes after EndInit, once HostControl is set and the controls are already
			// children of the form.
			this.dockManager.DockControls(new Control[] { tree, text }, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup);
			this.dockManager.DockControls(new Control[] { list }, DockedLocation.DockedBottom, ChildPaneStyle.HorizontalSplit);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		[STAThread]
		public static void Main()
		{
			Application.Run(new MainForm());
		}
	}
}
