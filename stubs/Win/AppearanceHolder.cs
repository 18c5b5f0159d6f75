// Stand-in for the maker's Infragistics.Win AppearanceHolder: a small working replacement (called members only).
using System;
using System.Runtime.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>Holds the appearance of one property (created when first read) and forwards its changes unchanged.</summary>
	[Serializable]
	public class AppearanceHolder : ISerializable, IDeserializationCallback
	{
		private AppearanceBase appearance;
		private AppearancesCollection collection;

		/// <summary>Raised when a property of the held appearance changes.</summary>
		public event SubObjectPropChangeEventHandler SubObjectPropChanged;

		/// <summary>Creates a holder without an appearance.</summary>
		public AppearanceHolder() { }

		/// <summary>Restores a holder written by <see cref="GetObjectData"/>; the appearance is hooked once deserialized.</summary>
		protected AppearanceHolder(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name == "Appearance")
					this.appearance = entry.Value as AppearanceBase;
			}
		}

		/// <summary>Writes the held appearance.</summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (this.appearance != null)
				info.AddValue("Appearance", this.appearance);
		}

		/// <summary>The appearances collection of the owning component.</summary>
		public AppearancesCollection Collection
		{
			get { return this.collection; }
			set { this.collection = value; }
		}

		/// <summary>The held appearance; reading it creates one when there is none.</summary>
		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearance == null)
					this.Attach(new Appearance());

				return this.appearance;
			}
			set
			{
				if (value != this.appearance)
					this.Attach(value);
			}
		}

		/// <summary>True when an appearance is held.</summary>
		public bool HasAppearance => this.appearance != null;

		/// <summary>The appearance that is the Source of the changes this holder forwards (null when none).</summary>
		public object RootAppearance => this.appearance;

		/// <summary>True when an appearance is held that has a value set or belongs to a collection.</summary>
		public bool ShouldSerialize()
		{
			Appearance app = this.appearance as Appearance;

			return this.appearance != null &&
				(app == null || app.ShouldSerialize() || app.Key != null);
		}

		/// <summary>Releases the held appearance.</summary>
		public void Reset()
		{
			this.Attach(null);
		}

		void IDeserializationCallback.OnDeserialization(object sender)
		{
			AppearanceBase app = this.appearance;
			this.appearance = null;
			this.Attach(app);
		}

		private void Attach(AppearanceBase value)
		{
			if (this.appearance != null)
				this.appearance.SubObjectPropChanged -= this.OnAppearancePropChanged;

			this.appearance = value;

			if (value != null)
				value.SubObjectPropChanged += this.OnAppearancePropChanged;
		}

		private void OnAppearancePropChanged(PropChangeInfo propChange)
		{
			this.SubObjectPropChanged?.Invoke(propChange);
		}
	}
}
