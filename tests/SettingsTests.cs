/*
 * Tests the dock manager's settings: licence checks, clamping or refusing out-of-range numbers,
 * which changes raise PropertyChanged, refusing undefined enum values, image sizes with designer
 * reset and serialization, and resolved values that fall back on defaults and the window style.
 * Tests that read Changes use a Host, whose handler records each change's property id in order;
 * the others use a bare manager.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Xunit;

namespace Tests
{
	public class SettingsTests
	{
		[Fact]
		public void LicenceIsNeverGranted()
		{
			// The component reports no licence object.
			using (UltraDockManager manager = new UltraDockManager())
				Assert.Null(((IUltraLicensedComponent)manager).License);

			// Validating the type through LicenseManager fails with FileNotFoundException.
			Assert.Throws<FileNotFoundException>(() => LicenseManager.Validate(typeof(UltraDockManager), null));
		}

		[Fact]
		public void NumericSettingsClampOrRefuseAndNotify()
		{
			using (Host host = new Host())
			{
				UltraDockManager m = host.Manager;
				// Negative widths and delays are clamped to zero rather than refused.
				m.SplitterBarWidth = -3;
				Assert.Equal(0, m.SplitterBarWidth);
				m.AutoHideDelay = -200;
				Assert.Equal(0, m.AutoHideDelay);
				// Opacity above 1 and NaN are refused and leave the default 0.5 in place.
				Assert.Throws<ArgumentOutOfRangeException>(() => m.DragWindowOpacity = 1.5);
				Assert.Throws<ArgumentOutOfRangeException>(() => m.DragWindowOpacity = double.NaN);
				Assert.Equal(0.5, m.DragWindowOpacity);
				m.DragWindowOpacity = 0.25;
				// Only changes that took effect are notified, in order: the two clamped sets and
				// 0.25, not the two refused ones.
				Assert.Equal(new object[] { PropertyIds.SplitterBarWidth, PropertyIds.AutoHideDelay, PropertyIds.DragWindowOpacity }, host.Changes);
			}
		}

		[Fact]
		public void AllowDropSetBeforeTheHostReachesWhatTheManagerMakes()
		{
			using (Form form = new Form())
			using (UltraDockManager m = new UltraDockManager())
			{
				// AllowDrop is set before any host or area exists, yet the container made later
				// still gets false.
				m.AllowDrop = false;
				m.HostControl = form;
				TextBox box = new TextBox();
				form.Controls.Add(box);
				Assert.False(m.DockControls(new Control[] { box }, DockedLocation.DockedLeft, ChildPaneStyle.TabGroup).Container.AllowDrop);
				m.AllowDrop = true;
				// A later change reaches the container that already exists.
				Assert.True(m.DockAreas[0].Container.AllowDrop);
			}
		}

		[Fact]
		public void EnumSettingsRefuseUndefinedValues()
		{
			using (UltraDockManager m = new UltraDockManager())
			{
				// 999 is outside each enum's defined values, so every setter throws
				// InvalidEnumArgumentException.
				Assert.Throws<InvalidEnumArgumentException>(() => m.BorderStyleSplitterBars = (UIElementBorderStyle)999);
				Assert.Throws<InvalidEnumArgumentException>(() => m.BorderStyleUnpinnedTabArea = (UIElementBorderStyle)999);
				Assert.Throws<InvalidEnumArgumentException>(() => m.DragWindowStyle = (DragWindowStyle)999);
				Assert.Throws<InvalidEnumArgumentException>(() => m.ScaleImages = (ScaleImage)999);
				Assert.Throws<InvalidEnumArgumentException>(() => m.ShowUnpinnedTabAreas = (DefaultableBoolean)999);
				Assert.Throws<InvalidEnumArgumentException>(() => m.CaptionButtonStyle = (UIElementButtonStyle)999);
				Assert.Throws<InvalidEnumArgumentException>(() => m.CaptionButtonAlignment = (CaptionButtonAlignment)999);
				Assert.Throws<InvalidEnumArgumentException>(() => m.AnimationSpeed = (AnimationSpeed)999);
				Assert.Throws<InvalidEnumArgumentException>(() => m.UnpinnedTabStyle = (Infragistics.Win.UltraWinTabs.TabStyle)999);
				Assert.Throws<InvalidEnumArgumentException>(() => m.UnpinnedTabHoverAction = (UnpinnedTabHoverAction)999);
				Assert.Throws<InvalidEnumArgumentException>(() => m.LayoutStyle = (DockAreaLayoutStyle)999);
			}
		}

		[Fact]
		public void ImageSizesAndScalingResolveResetAndSerialize()
		{
			using (UltraDockManager m = new UltraDockManager())
			{
				// The descriptor gives the designer's view, through ShouldSerializeValue and
				// ResetValue.
				PropertyDescriptor caption = TypeDescriptor.GetProperties(m)["ImageSizeCaption"];
				// Unset sizes resolve to 16 by 16 and are not serialized.
				Assert.Equal(new Size(16, 16), m.ImageSizeCaptionResolved);
				Assert.Equal(new Size(16, 16), m.ImageSizeTabResolved);
				Assert.False(caption.ShouldSerializeValue(m));

				m.ImageSizeCaption = new Size(24, 20);
				Assert.Equal(new Size(24, 20), m.ImageSizeCaptionResolved);
				Assert.True(caption.ShouldSerializeValue(m));
				// A negative width is refused, and the message includes the text of Size.Empty.
				ArgumentOutOfRangeException e = Assert.Throws<ArgumentOutOfRangeException>(() => m.ImageSizeTab = new Size(-1, 8));
				Assert.Contains(Size.Empty.ToString(), e.Message);

				// Resetting through the descriptor returns to the unset state, so the resolved
				// size is 16 by 16 again.
				caption.ResetValue(m);
				Assert.Equal(new Size(16, 16), m.ImageSizeCaptionResolved);
				Assert.False(caption.ShouldSerializeValue(m));
				// ScaleImages at its default is not serialized either.
				Assert.False(TypeDescriptor.GetProperties(m)["ScaleImages"].ShouldSerializeValue(m));
			}
		}

		[Fact]
		public void ResolvedStylesFollowTheirDefaults()
		{
			using (Host host = new Host())
			{
				UltraDockManager m = host.Manager;
				Assert.Equal(CaptionStyle.VSNet, m.CaptionStyleResolved);
				Assert.Equal(UIElementButtonStyle.FlatBorderless, m.CaptionButtonStyleResolved);
				Assert.Equal(UIElementBorderStyle.None, m.BorderStyleUnpinnedTabAreaResolved);
				Assert.Equal(Infragistics.Win.UltraWinTabs.TabStyle.VSNetAlternate, m.UnpinnedTabStyleResolved);
				Assert.Equal(DefaultableBoolean.True, m.ShowUnpinnedTabAreasResolved);

				// VC6 changes the resolved caption and button styles, and hiding the pin button
				// resolves unpinned tab areas to False.
				m.WindowStyle = WindowStyle.VC6;
				m.ShowPinButton = false;
				Assert.Equal(CaptionStyle.VC6, m.CaptionStyleResolved);
				Assert.Equal(UIElementButtonStyle.WindowsXPToolbarButton, m.CaptionButtonStyleResolved);
				Assert.Equal(DefaultableBoolean.False, m.ShowUnpinnedTabAreasResolved);

				// An explicit caption style overrides the window style, and it is the last change
				// notified.
				m.CaptionStyle = CaptionStyle.VSNet;
				Assert.Equal(CaptionStyle.VSNet, m.CaptionStyleResolved);
				Assert.Equal(PropertyIds.CaptionStyle, host.Changes[host.Changes.Count - 1]);
				// layered windows are a Windows feature: elsewhere the outline is used
				m.DragWindowStyle = DragWindowStyle.LayeredWindow;
				Assert.Equal(DragWindowStyle.Outline, m.DragWindowStyleResolved);
			}
		}
	}
}
