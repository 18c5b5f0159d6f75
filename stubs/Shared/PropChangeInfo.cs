// Stand-in for the maker's Infragistics.Shared PropChangeInfo: a small working replacement (called members only).
using System;

namespace Infragistics.Shared
{
	/// <summary>Describes a property change: the object that changed, the property id and the change that caused it.</summary>
	public class PropChangeInfo
	{
		/// <summary>Creates the description of a change.</summary>
		public PropChangeInfo(object source, Enum propId, PropChangeInfo trigger)
		{
			this.Source = source;
			this.PropId = propId;
			this.Trigger = trigger;
		}

		/// <summary>The id of the changed property.</summary>
		public Enum PropId { get; }

		/// <summary>The object whose property changed.</summary>
		public object Source { get; }

		/// <summary>The change of a sub object that caused this one, or null.</summary>
		public PropChangeInfo Trigger { get; }

		/// <summary>
		/// Walks the trigger chain from this change: with a null source returns the innermost change
		/// (this one when there is no trigger), else the first whose Source is <paramref name="source"/>, or null.
		/// </summary>
		public PropChangeInfo FindTrigger(object source)
		{
			for (PropChangeInfo info = this; info != null; info = info.Trigger)
			{
				if (source == null ? info.Trigger == null : info.Source == source)
					return info;
			}

			return null;
		}
	}
}
