/*
 * Lists the sticker styles as COM-visible enum values. With no explicit numbers they run from 0
 * for StickerStyleWhidbey to 7 for StickerStyleVisualStudio2015Dark, so reordering the members
 * changes their numeric values.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeDockingPane
{
    /// <summary>
    /// StickerStyle Enum
    /// </summary>
    [Guid("C0DE1920-0509-40B0-BDE6-B694E75AD867")]
    public enum DockingContextStickerStyle
    {
        StickerStyleWhidbey,
        StickerStyleVisualStudio2005,
        StickerStyleVisualStudio2008,
        StickerStyleVisualStudio2010,
        StickerStyleVisualStudio2012Light,
        StickerStyleVisualStudio2012Dark,
        StickerStyleVisualStudio2015Light,
        StickerStyleVisualStudio2015Dark,
    }
}
