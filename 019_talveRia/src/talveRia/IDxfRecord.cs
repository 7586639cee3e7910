using System.Runtime.InteropServices;

namespace talveRia
{
    /// <summary>
    /// A dxf record as COM clients see it (default interface of DxfRecord).
    /// </summary>
    [ComVisible(true)]
    public interface IDxfRecord
    {
        /// <summary>
        /// Despite its name this is the numeric group code; ValueStr is the record's raw text,
        /// which the reader parses.
        /// </summary>
        short CodeStr { get; }
        string ValueStr { get; }
    }

    /// <summary>
    /// The dxf records of an unknown object as COM clients see them (default interface of DxfRecords).
    /// </summary>
    [ComVisible(true)]
    public interface IDxfRecords
    {
        int Count { get; }
        IDxfRecord this[int index] { get; }
    }
}
