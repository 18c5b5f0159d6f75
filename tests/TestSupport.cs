using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>A manager on a shown host form, built the way designer code builds it.</summary>
	internal sealed class Host : System.IDisposable
	{
		public readonly Form Form = new Form();
		public readonly UltraDockManager Manager;
		public readonly List<object> Changes = new List<object>();

		public Host()
		{
			this.Form.ClientSize = new System.Drawing.Size(800, 600);
			this.Manager = new UltraDockManager();
			((ISupportInitialize)this.Manager).BeginInit();
			this.Manager.HostControl = this.Form;
			((ISupportInitialize)this.Manager).EndInit();
			this.Manager.PropertyChanged += (s, e) => this.Changes.Add(e.ChangeInfo.PropId);
			this.Form.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			this.Manager.Dispose();
			this.Form.Dispose();
		}
	}
}
