using System;
using System.ComponentModel;
using System.Drawing;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	public partial class UltraDockManager
	{
		#region Static constructor

		static UltraDockManager()
		{
			// an empty size marks ImageSizeCaption and ImageSizeTab as unset; the minimum only
			// refuses negative sizes, so the Reset methods pass the check in the setters
			DefaultImageSize = Size.Empty;
			MinimumImageSize = Size.Empty;
			DefaultResolvedImageSize = DefaultImageSizeCaption;

			DragWindowColorDefault = SystemColors.Highlight;

			// layered windows need Windows 2000 or later; the XP images need Windows XP or later
			OperatingSystem os = Environment.OSVersion;
			areLayeredWindowsSupported = os.Platform == PlatformID.Win32NT && os.Version.Major >= 5;
			isXP = areLayeredWindowsSupported && os.Version >= new Version(5, 1);

			// each event gets its own key in the Events list
			EventAfterDockChange = new object();
			EventAfterPaneButtonClick = new object();
			EventAfterSplitterDrag = new object();
			EventBeforeDockChange = new object();
			EventBeforeDockChangeStart = new object();
			EventBeforePaneButtonClick = new object();
			EventBeforeSplitterDrag = new object();
			EventDoubleClickSplitterBar = new object();
			EventInitializePane = new object();
			EventPaneActivate = new object();
			EventPaneDeactivate = new object();
			EventBeforeToggleDockState = new object();
			EventAfterToggleDockState = new object();
			EventBeforeShowFlyout = new object();
			EventAfterHideFlyout = new object();
		}

		#endregion // Static constructor

		#region AlphaBlendEnabled

		/// <summary>
		/// Returns or sets whether alpha blending is used, that is whether the
		/// <see cref="UltraComponentControlManagerBase.AlphaBlendMode"/> is other than Disabled.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AlphaBlendEnabled
		{
			get { return this.AlphaBlendMode != AlphaBlendMode.Disabled; }
			set
			{
				if ( value != this.AlphaBlendEnabled )
					this.AlphaBlendMode = value ? AlphaBlendMode.Optimized : AlphaBlendMode.Disabled;
			}
		}

		#endregion // AlphaBlendEnabled
	}
}
