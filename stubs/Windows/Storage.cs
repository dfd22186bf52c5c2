// Stand-in for the Windows Runtime storage API (Windows.Storage, Windows.Storage.Streams) over
// real files: the app's local folder is the folder LocalState beside the running app.
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage.Streams;

namespace Windows.Storage
{
    public enum CreationCollisionOption
    {
        ReplaceExisting = 1
    }

    public enum FileAccessMode
    {
        Read = 0,
        ReadWrite = 1
    }

    public sealed class ApplicationData
    {
        private static readonly ApplicationData current = new ApplicationData();

        private readonly StorageFolder localFolder = new StorageFolder(Path.Combine(AppContext.BaseDirectory, "LocalState"));

        public static ApplicationData Current
        {
            get { return current; }
        }

        public StorageFolder LocalFolder
        {
            get { return this.localFolder; }
        }
    }

    public sealed class StorageFolder
    {
        private readonly string path;

        internal StorageFolder(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Throws FileNotFoundException for a missing file.
        /// </summary>
        public Task<StorageFile> GetFileAsync(string name)
        {
            string filePath = Path.Combine(this.path, name);
            if (!File.Exists(filePath))
            {
                // The exception leaves the call itself instead of a faulted task. In the Windows
                // method the error appears only when the operation is awaited.
                throw new FileNotFoundException("The file was not found.", filePath);
            }

            return Task.FromResult(new StorageFile(filePath));
        }

        /// <summary>
        /// Makes the folder when it does not exist yet; an existing file is replaced by an empty
        /// one.
        /// </summary>
        public Task<StorageFile> CreateFileAsync(string desiredName, CreationCollisionOption options)
        {
            Directory.CreateDirectory(this.path);
            string filePath = Path.Combine(this.path, desiredName);
            File.WriteAllBytes(filePath, new byte[0]);
            return Task.FromResult(new StorageFile(filePath));
        }
    }

    public sealed class StorageFile
    {
        private readonly string path;

        internal StorageFile(string path)
        {
            this.path = path;
        }

        public Task<IRandomAccessStream> OpenAsync(FileAccessMode accessMode)
        {
            // The access mode is ignored, so a stream opened for Read can still be written through
            // a DataWriter. Windows gives a read-only stream for Read.
            return Task.FromResult<IRandomAccessStream>(new FileRandomAccessStream(this.path));
        }

        public Task<IRandomAccessStream> OpenReadAsync()
        {
            return this.OpenAsync(FileAccessMode.Read);
        }
    }
}

namespace Windows.Storage.Streams
{
    public interface IRandomAccessStream : IDisposable
    {
        ulong Size { get; }

        IInputStream GetInputStreamAt(ulong position);

        IOutputStream GetOutputStreamAt(ulong position);
    }

    public interface IInputStream : IDisposable
    {
    }

    public interface IOutputStream : IDisposable
    {
        Task<bool> FlushAsync();
    }

    /// <summary>
    /// A file's stream; each read or write opens the file, so no handle stays open.
    /// </summary>
    internal sealed class FileRandomAccessStream : IRandomAccessStream, IInputStream, IOutputStream
    {
        private long position;

        internal FileRandomAccessStream(string path)
        {
            this.Path = path;
        }

        internal string Path { get; private set; }

        public ulong Size
        {
            get { return (ulong)new FileInfo(this.Path).Length; }
        }

        public IInputStream GetInputStreamAt(ulong position)
        {
            return new FileRandomAccessStream(this.Path) { position = (long)position };
        }

        public IOutputStream GetOutputStreamAt(ulong position)
        {
            return new FileRandomAccessStream(this.Path) { position = (long)position };
        }

        internal byte[] Read(uint count)
        {
            using (FileStream file = new FileStream(this.Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                file.Position = this.position;
                byte[] buffer = new byte[count];
                int read = file.Read(buffer, 0, buffer.Length);
                this.position += read;
                Array.Resize(ref buffer, read);
                return buffer;
            }
        }

        internal void Write(byte[] data)
        {
            using (FileStream file = new FileStream(this.Path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
            {
                file.Position = this.position;
                file.Write(data, 0, data.Length);
                this.position += data.Length;
            }
        }

        /// <summary>
        /// Every write has reached the file already.
        /// </summary>
        public Task<bool> FlushAsync()
        {
            return Task.FromResult(true);
        }

        public void Dispose()
        {
        }
    }

    public sealed class DataWriter : IDisposable
    {
        private readonly FileRandomAccessStream stream;
        private readonly MemoryStream buffer = new MemoryStream();

        public DataWriter(IOutputStream outputStream)
        {
            this.stream = (FileRandomAccessStream)outputStream;
        }

        /// <summary>
        /// Buffers the text as UTF-8 until StoreAsync.
        /// </summary>
        public uint WriteString(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            this.buffer.Write(bytes, 0, bytes.Length);
            return (uint)bytes.Length;
        }

        public Task<uint> StoreAsync()
        {
            byte[] bytes = this.buffer.ToArray();
            this.stream.Write(bytes);
            this.buffer.SetLength(0);
            return Task.FromResult((uint)bytes.Length);
        }

        public void Dispose()
        {
        }
    }

    public sealed class DataReader : IDisposable
    {
        private readonly FileRandomAccessStream stream;
        private readonly MemoryStream buffer = new MemoryStream();

        public DataReader(IInputStream inputStream)
        {
            this.stream = (FileRandomAccessStream)inputStream;
        }

        public uint UnconsumedBufferLength
        {
            get { return (uint)(this.buffer.Length - this.buffer.Position); }
        }

        public Task<uint> LoadAsync(uint count)
        {
            byte[] bytes = this.stream.Read(count);
            long readPosition = this.buffer.Position;
            this.buffer.Seek(0, SeekOrigin.End);
            this.buffer.Write(bytes, 0, bytes.Length);
            this.buffer.Position = readPosition;
            return Task.FromResult((uint)bytes.Length);
        }

        /// <summary>
        /// Reads that many bytes of the loaded data as UTF-8 text.
        /// </summary>
        public string ReadString(uint codeUnitCount)
        {
            byte[] bytes = new byte[codeUnitCount];
            // Asking for more bytes than are loaded returns the shorter text. The Windows reader
            // throws instead.
            int read = this.buffer.Read(bytes, 0, bytes.Length);
            return Encoding.UTF8.GetString(bytes, 0, read);
        }

        public void Dispose()
        {
        }
    }
}

namespace System.IO
{
    public static class WindowsRuntimeStreamExtensions
    {
        public static Stream AsStreamForRead(this IRandomAccessStream windowsRuntimeStream)
        {
            // The whole file is copied once into a read-only memory stream starting at byte 0, so
            // later writes are not seen. The library's version wraps the live stream instead.
            return new MemoryStream(File.ReadAllBytes(((FileRandomAccessStream)windowsRuntimeStream).Path), false);
        }
    }
}
