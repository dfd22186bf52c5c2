namespace FenreVio.Shared
{
    using System;

    /// <summary>
    /// Represents a size associated with an ad placement.
    /// </summary>
    internal struct AdPlacementSize
    {
        /// <summary>
        /// Constructs a size with an associated width and height.
        /// </summary>
        /// <param name="width">The width of the ad.</param>
        /// <param name="height">The height of the ad.</param>
        public AdPlacementSize(int width, int height) : this()
        {
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Gets the height of the ad.
        /// </summary>
        public int Height { get; private set; }

        /// <summary>
        /// Gets the width of the ad.
        /// </summary>
        public int Width { get; private set; }

        /// <summary>
        /// Determines if the specified object is equal to the <see cref="FenreVio.Shared.AdPlacementSize"/>.
        /// </summary>
        /// <param name="obj">The object to compare with the <see cref="FenreVio.Shared.AdPlacementSize"/>.</param>
        /// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="FenreVio.Shared.AdPlacementSize"/>; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is AdPlacementSize))
            {
                return false;
            }

            // Equality compares width and height only, matching the hash code below.
            AdPlacementSize other = (AdPlacementSize)obj;
            return other.Width == this.Width && other.Height == this.Height;
        }

        /// <summary>
        /// Gets a hashcode to identify the specific <see cref="FenreVio.Shared.AdPlacementSize"/>.
        /// </summary>
        /// <returns>The hashcode.</returns>
        public override int GetHashCode()
        {
            // XOR makes sizes with swapped dimensions, such as 300x250 and 250x300, share a hash;
            // they stay unequal through Equals.
            return this.Width ^ this.Height;
        }
    }
}
