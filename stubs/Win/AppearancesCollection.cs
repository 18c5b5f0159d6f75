// Stand-in for the maker's Infragistics.Win AppearancesCollection: a small working replacement (called members only).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>Named appearances; their changes are reported with this collection as Source and the change as Trigger.</summary>
	[Serializable]
	public class AppearancesCollection : IEnumerable, IDisposable, ISerializable, IDeserializationCallback
	{
		private readonly ArrayList list = new ArrayList();
		private object owner;
		private bool disposed;

		/// <summary>Creates an empty collection owned by <paramref name="owner"/>.</summary>
		public AppearancesCollection(object owner)
		{
			this.owner = owner;
		}

		/// <summary>Restores the appearances written by <see cref="GetObjectData"/>; they are hooked once deserialized.</summary>
		protected AppearancesCollection(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name.StartsWith("Item"))
					this.list.Add(entry.Value);
			}
		}

		/// <summary>Raised when the collection or one of its appearances changes.</summary>
		public event SubObjectPropChangeEventHandler SubObjectPropChanged;

		#region Properties

		/// <summary>The number of appearances.</summary>
		public int Count => this.list.Count;

		/// <summary>True after <see cref="Dispose"/>.</summary>
		public bool Disposed => this.disposed;

		/// <summary>The appearance at <paramref name="index"/>.</summary>
		public Appearance this[int index] => (Appearance)this.list[index];

		/// <summary>The appearance with the key <paramref name="key"/> (case-insensitive), or null.</summary>
		public Appearance this[string key]
		{
			get
			{
				foreach (Appearance appearance in this.list)
				{
					if (string.Equals(appearance.Key, key, StringComparison.OrdinalIgnoreCase))
						return appearance;
				}

				return null;
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>Creates an appearance with <paramref name="key"/>, adds it and returns it.</summary>
		public Appearance Add(string key)
		{
			Appearance appearance = new Appearance(key);
			this.Add(appearance);
			return appearance;
		}

		/// <summary>Adds <paramref name="appearance"/> and returns its index.</summary>
		public int Add(Appearance appearance)
		{
			if (appearance == null)
				throw new ArgumentNullException("appearance");

			int index = this.list.Add(appearance);
			appearance.SubObjectPropChanged += this.OnItemPropChanged;
			this.Notify(BasePropIds.Add, null);
			return index;
		}

		/// <summary>Binds the collection to a new owner (after it was taken from another component).</summary>
		public void Initialize(object owner)
		{
			this.owner = owner;
		}

		/// <summary>Unhooks the appearances and marks the collection disposed.</summary>
		public void Dispose()
		{
			foreach (Appearance appearance in this.list)
				appearance.SubObjectPropChanged -= this.OnItemPropChanged;

			this.disposed = true;
		}

		/// <summary>Enumerates the appearances.</summary>
		public IEnumerator GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		/// <summary>Writes the appearances as Item0, Item1...</summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			for (int i = 0; i < this.list.Count; i++)
				info.AddValue("Item" + i, this.list[i]);
		}

		void IDeserializationCallback.OnDeserialization(object sender)
		{
			foreach (Appearance appearance in this.list)
			{
				appearance.SubObjectPropChanged -= this.OnItemPropChanged;
				appearance.SubObjectPropChanged += this.OnItemPropChanged;
			}
		}

		private void OnItemPropChanged(PropChangeInfo propChange)
		{
			this.Notify(BasePropIds.Item, propChange);
		}

		private void Notify(Enum propId, PropChangeInfo trigger)
		{
			this.SubObjectPropChanged?.Invoke(new PropChangeInfo(this, propId, trigger));
		}

		#endregion Methods
	}
}
