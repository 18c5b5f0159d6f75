using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// The floating window the manager creates where it has full trust.
	/// </summary>
	[System.ComponentModel.ToolboxItem( false )]
	public class FloatingWindowContainerEx : FloatingWindowContainer
	{
	}
}
