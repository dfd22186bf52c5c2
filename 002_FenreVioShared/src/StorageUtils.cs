/*
 * Saves a string as the entire contents of a file in a given storage folder, and loads it back,
 * using WinRT data writer and reader streams. Both methods route file-not-found, access-denied and
 * other I/O exceptions through HandleStorageError, so callers see a StorageException for those
 * failures, while other exceptions pass through unchanged.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Streams;

namespace FenreVio.Shared
{
    internal sealed class StorageUtils
    {
        public async static Task<bool> WriteText(StorageFolder folder, string filename, string text)
        {
            try
            {
                // ReplaceExisting starts the file fresh, so shorter text leaves no bytes from an
                // earlier write.
                StorageFile storageFile = await folder.CreateFileAsync(filename, CreationCollisionOption.ReplaceExisting);

                using var outputStream = await storageFile.OpenAsync(FileAccessMode.ReadWrite);

                using var output = outputStream.GetOutputStreamAt(0);
                using var dataWriter = new DataWriter(output);
                dataWriter.WriteString(text);

                // StoreAsync commits the buffered string to the stream, and FlushAsync then pushes
                // it to the file before the streams are disposed.
                await dataWriter.StoreAsync();
                await output.FlushAsync();

                return true;
            }
            catch (FileNotFoundException ex)
            {
                // FileNotFoundException derives from IOException, so its clause must come before
                // the IOException one.
                HandleStorageError(ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                HandleStorageError(ex);
            }
            catch (IOException ex)
            {
                HandleStorageError(ex);
            }

            return false;
        }

        static void HandleStorageError(Exception innerException)
        {
            // Always throws, keeping the caught exception as the inner exception.
            throw new StorageException(innerException);
        }

        public async static Task<string> ReadText(StorageFolder folder, string filename)
        {
            string text = null;
            try
            {
                StorageFile storageFile = await folder.GetFileAsync(filename);
                using var storageFileStream = await storageFile.OpenReadAsync();
                using (var stream = storageFileStream.GetInputStreamAt(0))
                {
                    using (DataReader dataReader = new DataReader(stream))
                    {
                        // Loads the file's whole byte count in one call; for an empty file it
                        // loads zero bytes and ReadString returns an empty string.
                        await dataReader.LoadAsync((uint)storageFileStream.Size);
                        text = dataReader.ReadString(dataReader.UnconsumedBufferLength);
                    }
                }
            }
            catch (FileNotFoundException ex)
            {
                HandleStorageError(ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                HandleStorageError(ex);
            }
            catch (IOException ex)
            {
                HandleStorageError(ex);
            }
            return text;
        }
    }
}
