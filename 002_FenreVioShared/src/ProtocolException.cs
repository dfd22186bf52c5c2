/*
 * The exception the ad factory throws when a server response cannot be parsed as JSON or has no
 * renderer list; the parameterless constructor gives an empty message.
 */
using System;

namespace FenreVio.Shared
{
    internal class ProtocolException : Exception
    {
        public ProtocolException()
            : base(String.Empty)
        {
        }

        public ProtocolException(string message)
            : base(message)
        {
        }
    }
}
