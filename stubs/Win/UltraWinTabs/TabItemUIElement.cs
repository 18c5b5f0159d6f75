// Stand-in for the maker's Infragistics.Win.UltraWinTabs TabItemUIElement: a small working replacement (called members only).
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>The element of one tab: its context is the tab item, and it draws the tab's text.</summary>
	public class TabItemUIElement : UIElement
	{
		/// <summary>Creates the element of <paramref name="tab"/> inside <paramref name="parent"/>.</summary>
		public TabItemUIElement(UIElement parent, ITabItem tab)
			: base(parent)
		{
			this.Tab = tab;
		}

		/// <summary>The tab item.</summary>
		public ITabItem Tab { get; }

		/// <summary>The context set, else the tab item.</summary>
		public override object Context
		{
			get { return base.Context ?? this.Tab; }
			set { base.Context = value; }
		}

		/// <summary>Draws the tab's text centred, cut with an ellipsis when too long.</summary>
		protected override void DrawForeground(Graphics g)
		{
			string text = this.Tab == null ? null : this.Tab.Text;

			if (string.IsNullOrEmpty(text))
				return;

			Control control = this.Control;
			Font font = control != null ? control.Font : Control.DefaultFont;
			TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter |
				TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;

			TextRenderer.DrawText(g, text, font, this.Rect, SystemColors.ControlText, flags);
		}
	}
}
