// Stand-in for the maker's Infragistics.Win UltraComponentControlManagerBase: a small working replacement (called members only).
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>Base of a component that creates and manages controls.</summary>
	public abstract class UltraComponentControlManagerBase : Component
	{
		private Cursor cursor;
		private bool supportThemes = true;
		private bool flatMode;
		private AlphaBlendMode alphaBlendMode = AlphaBlendMode.Optimized;
		private bool visible = true;
		private bool enabled = true;
		private int updateCount;

		/// <summary>Creates the component.</summary>
		protected UltraComponentControlManagerBase() { }

		#region Events

		/// <summary>Raised after a property (or a sub object's) changed.</summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Raised when the mouse enters an element of a managed control.</summary>
		public event UIElementEventHandler MouseEnterElement;

		/// <summary>Raised when the mouse leaves an element of a managed control.</summary>
		public event UIElementEventHandler MouseLeaveElement;

		#endregion Events

		#region Properties

		/// <summary>The cursor over the managed controls; null for the default.</summary>
		[DefaultValue(null)]
		public virtual Cursor Cursor
		{
			get { return this.cursor; }
			set
			{
				if (Set(ref this.cursor, value))
					this.NotifyPropChange(BasePropIds.Cursor);
			}
		}

		/// <summary>Whether the managed controls may draw with the system theme.</summary>
		[DefaultValue(true)]
		public virtual bool SupportThemes
		{
			get { return this.supportThemes; }
			set
			{
				if (Set(ref this.supportThemes, value))
					this.OnLookChanged(BasePropIds.SupportThemes);
			}
		}

		/// <summary>Whether 3D borders and buttons are drawn flat.</summary>
		[DefaultValue(false)]
		public virtual bool FlatMode
		{
			get { return this.flatMode; }
			set
			{
				if (Set(ref this.flatMode, value))
					this.OnLookChanged(BasePropIds.FlatMode);
			}
		}

		/// <summary>How alpha blending is done.</summary>
		[DefaultValue(AlphaBlendMode.Optimized)]
		public virtual AlphaBlendMode AlphaBlendMode
		{
			get { return this.alphaBlendMode; }
			set
			{
				if (!Enum.IsDefined(typeof(AlphaBlendMode), value))
					throw new InvalidEnumArgumentException("value", (int)value, typeof(AlphaBlendMode));

				if (Set(ref this.alphaBlendMode, value))
					this.OnLookChanged(BasePropIds.AlphaBlendMode);
			}
		}

		/// <summary>Whether the managed controls are shown.</summary>
		[DefaultValue(true)]
		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if (Set(ref this.visible, value))
				{
					this.ChangeControlsVisibleState();
					this.NotifyPropChange(BasePropIds.Visible);
				}
			}
		}

		/// <summary>Whether the managed controls are enabled.</summary>
		[DefaultValue(true)]
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				if (Set(ref this.enabled, value))
				{
					this.ChangeControlsEnabledState();
					this.NotifyPropChange(BasePropIds.Enabled);
				}
			}
		}

		/// <summary>True between <see cref="BeginUpdate"/> and the matching <see cref="EndUpdate"/>.</summary>
		[Browsable(false)]
		public bool IsUpdating => this.updateCount > 0;

		#endregion Properties

		#region Methods

		/// <summary>Starts a batch of changes; calls nest.</summary>
		public void BeginUpdate()
		{
			this.updateCount++;
		}

		/// <summary>Ends a batch of changes started by <see cref="BeginUpdate"/>.</summary>
		public void EndUpdate()
		{
			if (this.updateCount > 0)
				this.updateCount--;
		}

		/// <summary>True when a cursor is set.</summary>
		protected bool ShouldSerializeCursor()
		{
			return this.cursor != null;
		}

		/// <summary>Tells the designer (when sited) that the component changed.</summary>
		protected void NotifyDesignEnvironmentOfChange()
		{
			(this.GetService(typeof(IComponentChangeService)) as IComponentChangeService)?.OnComponentChanged(this, null, null, null);
		}

		/// <summary>Reports a change of the property <paramref name="propId"/>.</summary>
		protected void NotifyPropChange(Enum propId)
		{
			this.NotifyPropChange(propId, null);
		}

		/// <summary>Reports a change of <paramref name="propId"/> caused by <paramref name="trigger"/>.</summary>
		protected void NotifyPropChange(Enum propId, PropChangeInfo trigger)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(new PropChangeInfo(this, propId, trigger)));
		}

		/// <summary>Raises <see cref="PropertyChanged"/>.</summary>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			this.PropertyChanged?.Invoke(this, e);
		}

		/// <summary>Raises <see cref="MouseEnterElement"/>, for the managed controls' root elements.</summary>
		protected internal virtual void OnMouseEnterElement(UIElementEventArgs e)
		{
			this.MouseEnterElement?.Invoke(this, e);
		}

		/// <summary>Raises <see cref="MouseLeaveElement"/>, for the managed controls' root elements.</summary>
		protected internal virtual void OnMouseLeaveElement(UIElementEventArgs e)
		{
			this.MouseLeaveElement?.Invoke(this, e);
		}

		private static bool Set<T>(ref T field, T value)
		{
			if (Equals(field, value))
				return false;

			field = value;
			return true;
		}

		private void OnLookChanged(BasePropIds propId)
		{
			this.DirtyChildElements();
			this.NotifyPropChange(propId);
		}

		#endregion Methods

		#region Abstract

		/// <summary>Shows or hides the managed controls after <see cref="Visible"/> changed.</summary>
		protected abstract void ChangeControlsVisibleState();

		/// <summary>Enables or disables the managed controls after <see cref="Enabled"/> changed.</summary>
		protected abstract void ChangeControlsEnabledState();

		/// <summary>Dirties the elements of the managed controls.</summary>
		protected abstract void DirtyChildElements();

		/// <summary>Invalidates the managed controls.</summary>
		protected abstract void InvalidateControls();

		/// <summary>Called when a managed control has been initialized.</summary>
		protected abstract void ManagedControlInitialized(Control control);

		#endregion Abstract
	}
}
