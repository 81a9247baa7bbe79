using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	/// <summary>
	/// Where a control's text sits relative to its image; 0 draws one over the other.
	/// </summary>
	[Guid("C0DE1920-1D2C-44CA-8C48-6C28BFBCC32C")]
	public enum TextImageRelationStyle
	{
		xtpOverlay,
		xtpImageAboveText,
		xtpTextAboveImage,
		xtpImageBeforeText,
		xtpTextBeforeImage
	}
}
