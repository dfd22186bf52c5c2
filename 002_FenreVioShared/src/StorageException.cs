/*
 * Wraps a lower-level failure with the fixed message "Storage failed", kept as InnerException;
 * AdvertisingOverride treats this exception as having no override file.
 */
using System;
namespace FenreVio.Shared
{
    internal class StorageException : Exception
    {
        internal static readonly string DefaultMessage = "Storage failed";        
        
        public StorageException(Exception innerException) : base(StorageException.DefaultMessage, innerException)
        {
            
        }
        
    }
}
