/*
 * P/Invoke declarations for the comctl32 image-list drag functions, which draw a dragged image
 * over a window: a drag begins with ImageList_BeginDrag, enters a locked window, moves, leaves,
 * and ends with ImageList_EndDrag.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    /// <summary>
    /// Image list drag functions of the common controls.
    /// </summary>
    internal static class DragImageAPIHelper
    {
        [DllImport("comctl32.dll")]
        public static extern bool ImageList_BeginDrag(IntPtr himlTrack, int iTrack, int dxHotspot, int dyHotspot);

        [DllImport("comctl32.dll")]
        public static extern bool ImageList_DragEnter(IntPtr hwndLock, int x, int y);

        [DllImport("comctl32.dll")]
        public static extern bool ImageList_DragMove(int x, int y);

        [DllImport("comctl32.dll")]
        public static extern bool ImageList_DragLeave(IntPtr hwndLock);

        [DllImport("comctl32.dll")]
        public static extern void ImageList_EndDrag();
    }
}
