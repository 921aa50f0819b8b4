// Host stand-in: plain replacement of the absent host program's torneTec.Common.Interop.Win32Native types, only what the plug-in calls.
using System;
using System.IO;
using Marshal = System.Runtime.InteropServices.Marshal;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;

namespace torneTec.Common.Interop.Win32Native;

// The Windows calls, done in managed code.
public static class User32
{
    /// <summary>
    /// Win32 InvalidateRect marks the given rectangle of a window and honors bErase; this stub
    /// reaches only windows of managed controls, returning false for any other handle, and ignores
    /// lpRect and bErase.
    /// </summary>
    public static bool InvalidateRect(IntPtr hWnd, IntPtr lpRect, bool bErase)
    {
        Control control = Control.FromHandle(hWnd);
        control?.Invalidate();
        return control != null;
    }

    // The icon's own Dispose frees it.
    public static bool DestroyIcon(IntPtr hIcon) => true;
}

public static class Ole32
{
    // A stream over memory; hGlobal and fDeleteOnRelease do not apply.
    public static int CreateStreamOnHGlobal(IntPtr hGlobal, bool fDeleteOnRelease, out IStream ppstm)
    {
        ppstm = new MemoryComStream(new MemoryStream());
        return 0;
    }
}

internal sealed class MemoryComStream : IStream
{
    private readonly MemoryStream stream;

    public MemoryComStream(MemoryStream stream) { this.stream = stream; }

    public void Read(byte[] pv, int cb, IntPtr pcbRead)
    {
        int read = stream.Read(pv, 0, cb);
        if (pcbRead != IntPtr.Zero) Marshal.WriteInt32(pcbRead, read);
    }

    public void Write(byte[] pv, int cb, IntPtr pcbWritten)
    {
        stream.Write(pv, 0, cb);
        if (pcbWritten != IntPtr.Zero) Marshal.WriteInt32(pcbWritten, cb);
    }

    public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
    {
        long position = stream.Seek(dlibMove, (SeekOrigin)dwOrigin);
        if (plibNewPosition != IntPtr.Zero) Marshal.WriteInt64(plibNewPosition, position);
    }

    public void SetSize(long libNewSize) => stream.SetLength(libNewSize);

    public void Stat(out STATSTG pstatstg, int grfStatFlag)
    {
        pstatstg = new STATSTG { type = 2 /* STGTY_STREAM */, cbSize = stream.Length };
    }

    public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
    {
        byte[] buffer = new byte[Math.Max(0, Math.Min(cb, stream.Length - stream.Position))];
        int read = stream.Read(buffer, 0, buffer.Length);
        pstm.Write(buffer, read, IntPtr.Zero);
        if (pcbRead != IntPtr.Zero) Marshal.WriteInt64(pcbRead, read);
        if (pcbWritten != IntPtr.Zero) Marshal.WriteInt64(pcbWritten, read);
    }

    public void Clone(out IStream ppstm)
    {
        MemoryStream copy = new MemoryStream();
        stream.WriteTo(copy);
        copy.Position = stream.Position;
        ppstm = new MemoryComStream(copy);
    }

    public void Commit(int grfCommitFlags) { }
    public void Revert() { }
    public void LockRegion(long libOffset, long cb, int dwLockType) { }
    public void UnlockRegion(long libOffset, long cb, int dwLockType) { }
}
