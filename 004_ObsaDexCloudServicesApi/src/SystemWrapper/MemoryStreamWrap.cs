namespace ObsaDex.CloudServices.Api.SystemWrapper
{
    using System;
    using System.IO;

    /// <summary>
    /// Read-only view over a MemoryStream exposing only Length and Read. Each Initialize overload
    /// replaces the wrapped stream without disposing the previous one.
    /// </summary>
    public class MemoryStreamWrap : IReadOnlyStreamWrap, IDisposable
    {
        /// <summary>
        ///   The default constructor.
        /// </summary>
        /// <remarks>This constructor initializes the wrap with a <see cref="MemoryStream" />.</remarks>
        public MemoryStreamWrap()
        {
            // Starts with an empty, growable stream.
            Initialize();
        }

        /// <summary>
        /// This method initializes the wrap with a <see cref="MemoryStream" />.
        /// </summary>
        public void Initialize()
        {
            // The earlier stream, if any, is dropped without disposal.
            MemoryStreamInstance = new MemoryStream();
        }


        /// <summary>
        ///   The constructor that allows you to pass in your own <see cref="System.IO.Stream" /> to
        ///   wrap.
        /// </summary>
        /// <param name="stream">The <see cref="System.IO.Stream" /> to wrap.</param>
        /// <remarks>
        ///   You can pass in any instance that inherits from <see cref="System.IO.Stream" />. However, some
        ///   calls will not work unless the underlying <see cref="System.IO.Stream" /> is a <see
        ///   cref="System.IO.MemoryStream" />.
        /// </remarks>
        public MemoryStreamWrap(Stream stream)
        {
            // Non-MemoryStream arguments give a null instance, so Length and Read then throw
            // NullReferenceException.
            Initialize(stream);
        }


        /// <summary>
        /// This method initializes the wrap with a provided <see cref="System.IO.Stream" />.
        /// </summary>
        /// <param name="stream">The <see cref="System.IO.Stream" /> to wrap.</param>
        public void Initialize(Stream stream)
        {
            // The "as" cast yields null for any stream that is not a MemoryStream, and no error is
            // raised here.
            MemoryStreamInstance = stream as MemoryStream;
        }


        /// <summary>
        ///   The constructor that allows you to pass in your own <see cref="System.IO.MemoryStream" />
        ///   to wrap.
        /// </summary>
        /// <param name="memoryStream">The <see cref="System.IO.MemoryStream" /> to wrap.</param>
        public MemoryStreamWrap(MemoryStream memoryStream)
        {
            Initialize(memoryStream);
        }

        /// <summary>
        /// This method initializes the wrap with a provided <see cref="System.IO.Stream" />.
        /// </summary>
        /// <param name="memoryStream">The <see cref="System.IO.Stream" /> to wrap.</param>
        public void Initialize(MemoryStream memoryStream)
        {
            // The caller's stream is wrapped as is, and Dispose will dispose it.
            MemoryStreamInstance = memoryStream;
        }


        /// <summary>
        ///   The constructor creates a non-resizable <see cref="System.IO.MemoryStream" /> based on a
        ///   provided byte array.
        /// </summary>
        /// <param name="buffer">
        ///   The byte array from which the current stream is created.
        /// </param>
        public MemoryStreamWrap(byte[] buffer)
        {
            Initialize(buffer);
        }

        /// <summary>
        /// This method initializes the wrap with a provided byte array.
        /// </summary>
        /// <param name="buffer">The byte array from which the current stream is created.</param>
        public void Initialize(byte[] buffer)
        {
            // The stream uses the caller's array and cannot grow beyond it.
            MemoryStreamInstance = new MemoryStream(buffer);
        }


        /// <summary>
        ///   Creates a stream with an initial capacity specified.
        /// </summary>
        /// <param name="capacity">The initial size of the internal array, in bytes.</param>
        public MemoryStreamWrap(int capacity)
        {
            Initialize(capacity);
        }

        /// <summary>
        ///   Creates a stream with an initial capacity specified.
        /// </summary>
        /// <param name="capacity">The initial size of the internal array, in bytes.</param>
        /// <remarks>This method initializes the wrap with a new <see cref="MemoryStream" />.</remarks>
        public void Initialize(int capacity)
        {
            // A negative capacity throws ArgumentOutOfRangeException from MemoryStream.
            MemoryStreamInstance = new MemoryStream(capacity);
        }


        /// <summary>
        ///   The constructor allows you to set the permission level of the <see
        ///   cref="System.IO.MemoryStream" />.
        /// </summary>
        /// <param name="buffer">The byte array from which the current stream is created.</param>
        /// <param name="writable">
        ///   The setting of the Switch.System.IO.MemoryStream.CanWrite property, which determines
        ///   whether the stream supports writing.
        /// </param>
        public MemoryStreamWrap(byte[] buffer, bool writable)
        {
            Initialize(buffer, writable);
        }

        /// <summary>
        /// This method allows you to set the permission level of the <see cref="System.IO.MemoryStream" />.
        /// </summary>
        /// <param name="buffer">The byte array from which the current stream is created.</param>
        /// <param name="writable">
        /// The setting of the Switch.System.IO.MemoryStream.CanWrite property, which determines
        ///   whether the stream supports writing.
        /// </param>
        public void Initialize(byte[] buffer, bool writable)
        {
            // With writable false, writes through the underlying stream throw
            // NotSupportedException.
            MemoryStreamInstance = new MemoryStream(buffer, writable);
        }


        /// <summary>
        ///   The constructor allows you to create a new view of the given byte array.
        /// </summary>
        /// <param name="buffer">The byte array from which the current stream is created.</param>
        /// <param name="index">
        ///   The index into buffer at which the stream begins.
        /// </param>
        /// <param name="count">
        ///   The length of the stream in bytes.
        /// </param>
        public MemoryStreamWrap(byte[] buffer, int index, int count)
        {
            Initialize(buffer, index, count);
        }

        /// <summary>
        /// This method allows you to create a new view of the given byte array.
        /// </summary>
        /// <param name="buffer">The byte array from which the current stream is created.</param>
        /// <param name="index">
        ///   The index into buffer at which the stream begins.</param>
        /// <param name="count">
        ///   The length of the stream in bytes.
        /// </param>
        public void Initialize(byte[] buffer, int index, int count)
        {
            // The view covers buffer[index .. index + count - 1]; e.g. index 2, count 3 on a
            // 10-byte array reads bytes 2 to 4, and Length is 3.
            MemoryStreamInstance = new MemoryStream(buffer, index, count);
        }


        /// <summary>
        ///   The constructor allows you to create a new view of the given byte array, and to set the
        ///   permissions.
        /// </summary>
        /// <param name="buffer">The byte array from which the current stream is created.</param>
        /// <param name="index">
        ///   The index into buffer at which the stream begins.
        /// </param>
        /// <param name="count">
        ///   The length of the stream in bytes.
        /// </param>
        /// <param name="writable">
        ///   A value of <c>true</c> indicating that the stream supports writing, or <c>false</c>
        ///   otherwise.
        /// </param>
        public MemoryStreamWrap(byte[] buffer, int index, int count, bool writable)
        {
            Initialize(buffer, index, count, writable);
        }

        /// <summary>
        /// This method allows you to create a new view of the given byte array, and to set the
        ///   permissions.
        /// </summary>
        /// <param name="buffer">The byte array from which the current stream is created.</param>
        /// <param name="index">
        ///   The index into buffer at which the stream begins.
        /// </param>
        /// <param name="count">
        ///   The length of the stream in bytes.
        /// </param>
        /// <param name="writable">
        /// A value of <c>true</c> indicating that the stream supports writing, or <c>false</c>
        /// otherwise.
        /// </param>
        public void Initialize(byte[] buffer, int index, int count, bool writable)
        {
            // index + count must not exceed the buffer length, or MemoryStream throws
            // ArgumentException.
            MemoryStreamInstance = new MemoryStream(buffer, index, count, writable);
        }

        /// <summary>
        /// The underlying <see cref="MemoryStream"/>.
        /// </summary>
        MemoryStream MemoryStreamInstance { get; set; }

        /// <inheritdoc />
        public long Length => MemoryStreamInstance.Length;


        /// <inheritdoc />
        public int Read(byte[] buffer, int offset, int count)
        {
            // Returns 0 at end of stream. Throws NullReferenceException after Dispose or when a
            // non-MemoryStream was passed.
            return MemoryStreamInstance.Read(buffer, offset, count);
        }

        /// <inheritdoc />
        public void Close() { }

        /// <inheritdoc />
        /// <summary>
        /// This method closes the <see cref="IStreamWrap" /> instance.
        /// </summary>
        public void Dispose()
        {
            // Disposing twice is harmless because the instance is set to null the first time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Dispose the stream if disposing is true.
        /// This method closes the <see cref="IStreamWrap" /> instance.
        /// </summary>
        /// <param name="disposing">whether the stream should be disposed.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Already disposed or never wrapped a MemoryStream, so there is nothing to release.
            if (null == MemoryStreamInstance)
            {
                return;
            }
            if (disposing)
            {
                MemoryStreamInstance.Dispose();
            }
            // Cleared even when disposing is false, so later calls find nothing to release.
            MemoryStreamInstance = null;
        }
    }
}
