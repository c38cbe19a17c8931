// Replacement of the J# runtime (vjslib): java.util.zip.ZipOutputStream over System.IO.Compression.
// The archive is built in memory and written to the stream beneath when closed.
namespace java.util.zip
{
    using System.IO;
    using System.IO.Compression;

    public class ZipOutputStream : java.io.OutputStream
    {
        private readonly java.io.OutputStream _out;
        private readonly MemoryStream _buffer = new MemoryStream();
        private ZipArchive _archive;
        private Stream _entry;

        public ZipOutputStream(java.io.OutputStream o)
        {
            _out = o;
            _archive = new ZipArchive(_buffer, ZipArchiveMode.Create, true);
        }

        public virtual void putNextEntry(ZipEntry e)
        {
            if (_archive == null) throw new java.io.IOException("Stream closed");
            _entry?.Dispose();
            // A duplicate entry name is accepted here, where Java's putNextEntry throws a
            // ZipException.
            _entry = _archive.CreateEntry(e.getName()).Open();
        }

        public override void write(sbyte[] b, int off, int len)
        {
            // After close, _entry stays set, so a write hits a disposed stream instead of Java's
            // IOException.
            if (_entry == null) throw new java.io.IOException("no current ZIP entry");
            _entry.Write((byte[])(object)b, off, len);
        }

        public override void close()
        {
            if (_archive == null) return;
            _entry?.Dispose();
            _archive.Dispose();
            _archive = null;
            byte[] bytes = _buffer.ToArray();
            _out.write((sbyte[])(object)bytes, 0, bytes.Length);
            _out.close();
        }
    }
}
