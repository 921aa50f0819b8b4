// Plotter control replacement: stands in for the absent COM plotter control (torneTec.PlotterLib4).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace torneTec.PlotterLib4;

// The set values of one plotter object, by property name; written to and read from a stream as they are.
internal sealed class Bag
{
    private readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public T Get<T>(string name, T def)
    {
        if (!values.TryGetValue(name, out object o)) return def;
        return typeof(T).IsEnum ? (T)Enum.ToObject(typeof(T), o) : (T)o;
    }

    // Returns whether the value changed.
    public bool Set<T>(string name, T value)
    {
        object o = value is Enum ? Convert.ToInt32(value) : (object)value;
        bool had = values.TryGetValue(name, out object old);
        values[name] = o;
        // A first value equal to the type's default counts as no change (defaults are default(T) where it matters).
        return had ? !Equals(old, o) : !Equals(o, value is Enum ? 0 : (object)default(T));
    }

    public void Write(BinaryWriter w)
    {
        w.Write(values.Count);
        foreach (var kv in values)
        {
            w.Write(kv.Key);
            switch (kv.Value)
            {
                case bool b: w.Write((byte)1); w.Write(b); break;
                case int i: w.Write((byte)2); w.Write(i); break;
                case uint u: w.Write((byte)3); w.Write(u); break;
                case double d: w.Write((byte)4); w.Write(d); break;
                case string s: w.Write((byte)5); w.Write(s); break;
                default: w.Write((byte)0); break;
            }
        }
    }

    public void Read(BinaryReader r)
    {
        values.Clear();
        int n = r.ReadInt32();
        for (int k = 0; k < n; k++)
        {
            string name = r.ReadString();
            switch (r.ReadByte())
            {
                case 1: values[name] = r.ReadBoolean(); break;
                case 2: values[name] = r.ReadInt32(); break;
                case 3: values[name] = r.ReadUInt32(); break;
                case 4: values[name] = r.ReadDouble(); break;
                case 5: values[name] = r.ReadString(); break;
            }
        }
    }
}

// A System.IO.Stream over a COM IStream, so BinaryReader/BinaryWriter read exactly what they need.
internal sealed class ComStream : Stream
{
    private readonly IStream stream;
    public ComStream(IStream stream) { this.stream = stream; }

    public static BinaryWriter Writer(IStream s) => new BinaryWriter(new ComStream(s), Encoding.UTF8, true);
    public static BinaryReader Reader(IStream s) => new BinaryReader(new ComStream(s), Encoding.UTF8, true);

    public override int Read(byte[] buffer, int offset, int count)
    {
        byte[] tmp = offset == 0 ? buffer : new byte[count];
        IntPtr read = Marshal.AllocHGlobal(4);
        try
        {
            Marshal.WriteInt32(read, -1);
            stream.Read(tmp, count, read);
            int n = Marshal.ReadInt32(read);
            if (n < 0) n = count;
            if (offset != 0) Array.Copy(tmp, 0, buffer, offset, n);
            return n;
        }
        finally { Marshal.FreeHGlobal(read); }
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (offset != 0 || buffer.Length != count)
        {
            byte[] tmp = new byte[count];
            Array.Copy(buffer, offset, tmp, 0, count);
            buffer = tmp;
        }
        stream.Write(buffer, count, IntPtr.Zero);
    }

    public override bool CanRead => true;
    public override bool CanSeek => false;
    public override bool CanWrite => true;
    public override long Length => throw new NotSupportedException();
    public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
    public override void Flush() { }
    public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
    public override void SetLength(long value) => throw new NotSupportedException();
}
