/*
 * Reads DXF text as pairs of lines, a group-code line followed by a value line, into a DxfRecord,
 * and counts every line read in a per-thread counter. FindNextSection builds on ReadRecord to skip
 * forward to the next section header and classify it by name, or to report end of file. DxfRecords
 * exposes an array of records to COM clients and treats a missing list as empty.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdObjects;

namespace talveRia
{
	[ComDefaultInterface(typeof(IDxfRecords))]
    [ComVisible(true)]
    [Guid("C0BC799B-3FCE-4712-B633-4871C3E82C58")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DxfRecords : IDxfRecords
    {
        /// <summary>
        /// The constructor replaces this initial array with its argument, which may be null; Count
        /// and the indexer both check for that.
        /// </summary>
        MiviTro.Generics.vdArray<DxfRecord> mList = new MiviTro.Generics.vdArray<DxfRecord>();
        internal DxfRecords(MiviTro.Generics.vdArray<DxfRecord> list)
        {
            mList = list;
        }
        
        public int Count
        {
            get
            {
                if (mList == null)
                    return 0;
                return mList.Count;
            }
        }
        /// <summary>
        /// With a non-null list the index goes straight to the underlying array, so range checking
        /// is left to vdArray.
        /// </summary>
        public IDxfRecord this[int index]
        {
            get
            {
                if (mList == null)
                    return null;
                return mList[index];
            }
        }
    }

    [ComDefaultInterface(typeof(IDxfRecord))]
    [ComVisible(true)]
    [Guid("15AFBD9F-FB89-439a-AA1B-574AEB2CB156")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DxfRecord : IDxfRecord
    {
        short mCodeStr;
        string mValueStr;
        /// <summary>
        /// Each thread keeps its own count, starting at 0, so parallel reads on different threads
        /// do not mix their line positions; nothing here resets it.
        /// </summary>
        [ThreadStatic]
        internal static uint linepos;
		
        /// <summery>
        /// Gets the Record code value.
        /// </summery>  
        public short CodeStr
        {
            get
            {
                return mCodeStr;
            }
        }
        /// <summery>
        /// Gets the Record string value.
        /// </summery>  
        public string ValueStr
        {
            get
            {
                return mValueStr;
            }
        }
        internal DxfRecord()
        {
            mCodeStr = 0;
            mValueStr = "";
        }

        internal DxfRecord(DxfRecord rec)
        {
            mCodeStr = rec.mCodeStr;
            mValueStr = rec.mValueStr;
        }
        internal static string ReadLine(System.IO.StreamReader file) //reads a line from file
        {
            string str = file.ReadLine();
            // Every line read through this helper is counted, so one record advances linepos by
            // two.
            linepos++;
            return str;
        }
        /// <summary>
        /// Fills an existing record instead of allocating a new one, which lets callers reuse one
        /// object for a whole scan.
        /// </summary>
        internal static void ReadRecord(System.IO.StreamReader file, DxfRecord rec) //reads a record from file
        {
            // The code line is trimmed and cut at its first space, so "  8 extra" is reduced to
            // "8" and parses as code 8.
            string str = ReadLine(file).Trim();
            if (str.Contains(" "))
                str = str.Substring(0, str.IndexOf(' '));
            // If parsing fails, TryParse writes 0 into the code, so a malformed code line reads as
            // code 0.
            Int16.TryParse(str, out rec.mCodeStr);
            // The value line is kept exactly as read, untrimmed, so comparisons such as "SECTION"
            // require an exact match.
            rec.mValueStr = ReadLine(file);
        }

        internal static Section FindNextSection(System.IO.StreamReader file)
        {
            // One record is reused for the whole scan; each ReadRecord overwrites both its code
            // and value.
            DxfRecord rec = new DxfRecord();
            while (!file.EndOfStream)
            {
                ReadRecord(file, rec);
                if (rec.CodeStr == 0 && rec.ValueStr == "SECTION")
                {
                    // The record after 0/SECTION carries the section name; only its value is
                    // checked, not its code.
                    ReadRecord(file, rec);
                    switch (rec.ValueStr)
                    {
                        case "HEADER":
                            return Section.Header;
                        case "TABLES":
                            return Section.Tables;
                        case "BLOCKS":
                            return Section.Blocks;
                        case "ENTITIES":
                            return Section.Entities;
                        case "OBJECTS":
                            return Section.Objects;
                        default:
                            // Any other section name still counts as a section found, so the
                            // caller can skip it rather than stop.
                            return Section.Unknown;
                    }
                }
                else if(rec.CodeStr==0 && rec.ValueStr=="EOF")
                {
                    // Both an explicit 0/EOF record and running out of stream end the search with
                    // the same result.
                    return Section.EndOfFile;
                }
            }
            return Section.EndOfFile;
        }
    }
}
