/*
 * Defines ad type flags; PolymorphicAd is the only non-zero flag, so All equals it.
 */
using System;
using System.ComponentModel;

namespace FenreVio.Shared
{
    /// <summary>Ad types.</summary>
    [FlagsAttribute]
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    internal enum AdType : int
    {
        Unknown = 0,

        PolymorphicAd = 0x8,

        All = PolymorphicAd
    };
}
