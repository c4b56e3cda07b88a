namespace Zallavio.RapidSpell.Compression.Wpf
{
    /// <summary>
    /// Describes how the flush should proceed.
    /// </summary>
    public enum FlushType
    {
        /// <summary>
        /// Has no zlib equivalent listed among these values.
        /// </summary>
        None,
        /// <summary>
        /// This can be read as the equivalent of <see cref="Zlib.Z_NO_FLUSH"/>.
        /// </summary>
        Partial,

        /// <summary>
        /// This can be read as the equivalent of <see cref="Zlib.Z_SYNC_FLUSH"/>.
        /// </summary>
        Sync,

        /// <summary>
        /// This can be read as the equivalent of <see cref="Zlib.Z_FULL_FLUSH"/>.
        /// </summary>
        Full,

        /// <summary>
        /// This can be read as the regular close operation performed on zlib streams. It is the
        /// equivalent of <see cref="Zlib.Z_FINISH"/>.
        /// </summary>
        Finish,
    }

    /// <summary>
    /// Describes the mode with which the <see cref="DeflateStream"/> class should be initialized. Using
    /// this, the <see cref="ZLibStream"/> class can also be used for decompression.
    /// </summary>
    public enum CompressionMode
    {
        /// <summary>
        /// Specifies that the stream should be initialized in compression mode.
        /// </summary>
        Compress,

        /// <summary>
        /// Specifies that the stream should be initialized in decompression mode.
        /// </summary>
        Decompress,
    }

    /// <summary>
    /// Describes the compression level passed to zlib, which controls the amount of compression-time
    /// used to produced the most efficient compression possible. Please use values between <see cref="Zlib.Z_NO_COMPRESSION"/> and
    /// <see cref="Zlib.Z_BEST_COMPRESSION"/> instead of the enum values if possible.
    /// </summary>
    public enum CompressionLevel
    { None = 0, Level0 = 0, BestSpeed = 1, Level1 = 1, Level2 = 2, Level3 = 3, Level4 = 4, Level5 = 5, Default = 6, Level6 = 6, Level7 = 7, Level8 = 8, BestCompression = 9, Level9 = 9 }

    /// <summary>
    /// Describes how compression should be performed on the data.
    /// </summary>
    public enum CompressionStrategy
    {
        /// <summary>
        /// The order of these values gives their integer codes, 0 to 2; reordering them changes
        /// those codes.
        /// </summary>
        Default,
        Filtered,
        HuffmanOnly,
    }

    /// <summary>
    /// Holds the current state of the deflate stream.
    /// </summary>
    internal enum DeflateFlavor { Store, Fast, Slow }

    /// <summary>
    /// The result of running one of the functions that produce deflate steaming. We treat Z_STREAM_END
    /// as an exception.
    /// </summary>
    internal enum BlockState
    {
        NeedMore,
        BlockDone,
        FinishStarted,
        FinishDone,
    }
}
