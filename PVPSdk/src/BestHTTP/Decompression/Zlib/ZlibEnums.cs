/*
 * Enums and constants shared by a zlib-style compressor and decompressor: block progress states,
 * compression levels and strategies, deflate variants, flush modes, stream formats, and the
 * numeric limits and return codes they use.
 */
namespace BestHTTP.Decompression.Zlib
{
    internal enum BlockState
    {
        NeedMore = 0,
        BlockDone = 1,
        FinishStarted = 2,
        FinishDone = 3,
    }

    /// <summary>
    /// Several names share a number (None and Level0 are 0, Default and Level6 are 6,
    /// BestCompression and Level9 are 9), so aliases compare equal and ToString may print either
    /// name.
    /// </summary>
    internal enum CompressionLevel
    {
        None = 0,
        Level0 = 0,
        BestSpeed = 1,
        Level1 = 1,
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Level5 = 5,
        Default = 6,
        Level6 = 6,
        Level7 = 7,
        Level8 = 8,
        BestCompression = 9,
        Level9 = 9,
    }

    internal enum CompressionMode
    {
        Compress = 0,
        Decompress = 1,
    }

    internal enum CompressionStrategy
    {
        Default = 0,
        Filtered = 1,
        HuffmanOnly = 2,
    }

    internal enum DeflateFlavor
    {
        Store = 0,
        Fast = 1,
        Slow = 2,
    }

    internal enum FlushType
    {
        None = 0,
        Partial = 1,
        Sync = 2,
        Full = 3,
        Finish = 4,
    }

    internal static class ZlibConstants
    {
        /// <summary>
        /// 15 window bits means a history window of 2^15 = 32768 bytes.
        /// </summary>
        internal const int WindowBitsMax = 15;
        internal const int WindowBitsDefault = 15;
        /// <summary>
        /// Return codes follow zlib's values, with every error negative.
        /// </summary>
        internal const int Z_OK = 0;
        internal const int Z_STREAM_END = 1;
        internal const int Z_NEED_DICT = 2;
        internal const int Z_STREAM_ERROR = -2;
        internal const int Z_DATA_ERROR = -3;
        internal const int Z_BUF_ERROR = -5;
        internal const int WorkingBufferSizeDefault = 16384;
        internal const int WorkingBufferSizeMin = 1024;
    }

    /// <summary>
    /// Values start at 1950, so a default 0 matches no flavor.
    /// </summary>
    internal enum ZlibStreamFlavor
    {
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952,
    }
}
