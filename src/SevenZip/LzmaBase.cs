using System;

namespace SevenZip
{
    /// <summary>
    /// Defines function that will be called from coders to indicate progress.
    /// </summary>
    public interface ICodeProgress
    {
        /// <summary>
        /// Callback progress function.
        /// </summary>
        /// <param name="inSize">
        /// Size of the data that were already processed.
        /// </param>
        /// <param name="outSize">
        /// Size of the data that were already processed.
        /// </param>
        void SetProgress(Int64 inSize, Int64 outSize);
    }

    /// <summary>
    /// Stores coder properties.
    /// </summary>
    public interface ISetCoderProperties
    {
        /// <summary>
        /// Set decoder properties.
        /// </summary>
        /// <param name="propIDs">
        /// Array of property IDs, where each elemnet is ID of corresponding property containing in properties array.
        /// </param>
        /// <param name="properties">Array of properties stored in PROPVARIANT structures.</param>
        void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
    }

    /// <summary>
    /// Stores decoder properties.
    /// </summary>
    public interface ISetDecoderProperties
    {
        /// <summary>
        /// Set decoder properties.
        /// </summary>
        /// <param name="properties">Encoded properties of decoder.</param>
        void SetDecoderProperties(byte[] properties);
    }

    /// <summary>
    /// Interface for writing encoder properties made by encoder.
    /// </summary>
    public interface IWriteCoderProperties
    {
        /// <summary>
        /// Writes the properties that was made by encoder to output stream.
        /// </summary>
        /// <param name="outStream">Stream where properties will be written.</param>
        void WriteCoderProperties(System.IO.Stream outStream);
    }
}
