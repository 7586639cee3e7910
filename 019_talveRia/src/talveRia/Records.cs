/*
 * Converts a binary DXF file into the text form of DXF, a group code line followed by a value
 * line, held in memory. LoadRecords skips a fixed 22-byte header and reads one 16-bit value to
 * choose a reader: zero selects the layout with 16-bit group codes, anything else the layout with
 * one-byte codes. Each reader loops over code/value pairs. It uses Checkcode2000 or Checkcode12 to
 * map a group code to a value kind, calls a Read* helper to turn the value bytes into a string,
 * and appends one Recordbin per value to a Records list. LoadRecords then writes that list to a
 * MemoryStream and returns it rewound as a StreamReader.
 */
using System;
using System.IO;

using System.IO.Compression;

using MiviTro.Geometry;
using MiviTro.Generics;

namespace talveRia
{
	/// <summary>
	/// A dynamic size array of DXF temporary object 
	/// handier after a through accurate inspection of the dxf assures that 
	/// the remained entities will be kept.
	/// </summary>
    class Records : vdArray<Recordbin>
    {
        #region for read
        public Records() { }
        public Records(int capacity) : base(capacity) { }
        /// <summary>
        /// Builds its records in a fresh local list, not in this instance. The file is closed
        /// before returning, while the returned reader owns the memory stream.
        /// </summary>
        public StreamReader LoadRecords(string cFilename)
        {
            FileStream fs;
            Records recs = new Records(2048);

            fs = File.OpenRead(cFilename);
            BinaryReader reader = new BinaryReader(fs);
            // Skips the fixed 22-byte header, so the next read starts at the first group code.
            reader.ReadBytes(22);
            int code = reader.ReadInt16();
            // A zero here is a whole 16-bit group code 0. With one-byte codes the first byte is
            // code 0 and the second byte already belongs to its string, so Read12Binary steps back
            // one byte to reread it.
            if (code == 0)
                Read2000Binary(reader, recs, code);
            else
                Read12Binary(reader, recs);

            MemoryStream mem = new MemoryStream();
            StreamWriter writer = new StreamWriter(mem);
            // Each WriteLine reaches mem at once, so nothing is left in the writer's buffer when
            // the stream is rewound and handed out.
            writer.AutoFlush = true;
            foreach (Recordbin rdbin in recs)
            {
                writer.WriteLine(rdbin.CodeStr.ToString());
                writer.WriteLine(rdbin.ValueStr);
            }
            mem.Flush();
            writer.BaseStream.Flush();
            fs.Close();
            // Rewinds so the returned reader starts at the first code line.
            writer.BaseStream.Seek(0, SeekOrigin.Begin);
            return new StreamReader(mem);
        }
        /// <summary>
        /// Maps a group code to a value kind by its tens (code / 10): 2 string, 3 double, 4 16-bit
        /// integer, 5 32-bit integer, 7 length-prefixed binary, 8 single byte, 0 anything else. For
        /// example, 1004 gives 100 and returns 7, 40 gives 4 in the 1-5 range and returns 3, and
        /// 370 gives 37 and returns 4.
        /// </summary>
        internal static int Checkcode2000(int code)
        {
            switch (code / 10)
            {
                case 0:
                case 10:
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                case 35:
                case 36:
                case 39:
                case 41:
                case 43:
                case 100:
                    // Among the string groups, 1004 and 310-319 carry binary chunks rather than
                    // text.
                    if (code == 1004 || code / 10 == 31)
                        return 7;
                    else
                        return 2;
            }
            if ((code / 10 >= 1 && code / 10 < 6) ||
                (code / 10 >= 11 && code / 10 < 15) ||
                (code / 10 >= 21 && code / 10 < 24) ||
                code / 10 == 46 || code / 10 == 47 ||
                (code / 10 >= 101 && code / 10 < 106))
                return 3;

            if (code / 10 == 6 || code / 10 == 7 || code / 10 == 17 ||
                 code / 10 == 27 || code / 10 == 28 || code / 10 == 37 ||
				code / 10 == 38 || code / 10 == 40 || 
                code / 10 == 45 || code / 10 == 106 || code == 1070)
                return 4;
            if (code / 10 == 9 || code / 10 == 42 || code / 10 == 44 ||
                code == 1071)
                return 5;
            if (code / 10 == 29)
                return 8;

            if (code == 100)
                return 1;
            return 0;
        }
        /// <summary>
        /// Does the same mapping for one-byte codes over fewer ranges. For 255, 255 / 10 is 25,
        /// which is outside every range, so the last test returns 6 and the entry goes to
        /// Read12Xprops.
        /// </summary>
        internal static int Checkcode12(byte code)
        {
            switch (code / 10)
            {
                case 0:
                case 10:
                case 100:
                    return 2;
            }
            if ((code / 10 >= 1 && code / 10 < 6) ||
                (code / 10 >= 11 && code / 10 < 15) ||
                (code / 10 >= 21 && code / 10 < 24))
                return 3;

            if (code / 10 == 6 || code / 10 == 7 || code / 10 == 17)
                return 4;
            if (code / 10 == 9)
                return 5;
            if (code == 255)
                return 6;
            if (code == 100)
                return 1;
            return 0;
        }
        /// <summary>
        /// Counts bytes up to and including the NUL, rewinds, decodes all but the NUL as UTF-8,
        /// then consumes the NUL. For 'A','B',0 len is 3 and two bytes are decoded, and a lone NUL
        /// gives an empty string. With no NUL before the end, ReadByte throws EndOfStreamException.
        /// </summary>
        internal static string ReadString(BinaryReader reader)
        {

            Byte ch;
            int len = 0;
            long pos = reader.BaseStream.Position;
            do
            {
                ch = reader.ReadByte();
                len++;
            }while(ch!=0);
            reader.BaseStream.Seek(pos, SeekOrigin.Begin);
            string tst = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(len - 1));
            reader.ReadByte();
            return tst;
        }
        internal static string ReadDouble(BinaryReader reader)
        {
            double m = reader.ReadDouble();
            // Formats with the provider from GetNumberFormat instead of the thread culture.
            return m.ToString(MiviTro.Serialize.Activator.GetNumberFormat());
        }
        internal static string ReadInt16(BinaryReader reader)
        {
            return reader.ReadInt16().ToString();
        }
        internal static string ReadInt32(BinaryReader reader)
        {
            return reader.ReadInt32().ToString();
        }
        /// <summary>
        /// Discards bytes up to and including the next NUL, skipping a string value without
        /// decoding it.
        /// </summary>
        internal static void JumpValue(BinaryReader reader)
        {
            byte tst = 1;
            while (tst != 0)
                tst = reader.ReadByte();
        }
        /// <summary>
        /// Reads a length byte, then that many bytes, writing each as two hex digits. Bytes 0x0A
        /// and 0xFF give "0AFF", and a length of 0 gives an empty string.
        /// </summary>
        internal static string ReadBinData(BinaryReader reader)
        {
            byte len = reader.ReadByte();
            string ret = new String(' ', 0);
			string str = " ";
            for (int g = 0; g <= len - 1; g++)
            {
				str = Microsoft.VisualBasic.Conversion.Hex(reader.ReadByte());
				if (str.Length == 2)
					ret = ret.Insert( g * 2, str);
				else
					ret = ret.Insert( g * 2, "0" + str);
            }

            return ret;
        }
        /// <summary>
        /// Reads its own 16-bit code and picks the value reader by its tens, so the record carries
        /// this code, not the 255 byte that led here. A code outside the handled ranges leaves
        /// ValueStr unset and consumes no value bytes.
        /// </summary>
        internal static Recordbin Read12Xprops(BinaryReader reader)
        {
            int code = reader.ReadInt16();
            int gcode = code / 10;
            Recordbin rec = new Recordbin();
            if (gcode == 100)  //string
            {
                if (code == 1004)
                    rec.ValueStr = ReadBinData(reader);
                else
                    rec.ValueStr = ReadString(reader);

            }
            else if (gcode >= 101 && gcode < 106) //double
            {
                // For these codes three doubles follow, and the second and third are each preceded
                // by a byte and a 16-bit value. All are read to keep the stream aligned, but only
                // the first double is stored.
                if (code == 1013 || code == 1012 || code == 1011)
                {
                    rec.ValueStr = ReadDouble(reader);
                    reader.ReadByte();
                    reader.ReadInt16();
                    ReadDouble(reader);
                    reader.ReadByte();
                    reader.ReadInt16();
                    ReadDouble(reader);
                }
                else
                    rec.ValueStr = ReadDouble(reader);
            }
            else if ((gcode) == 106 || code == 1070)
            {
                rec.ValueStr = ReadInt16(reader);

            }
            else if (code == 1071)  //32bit integer
            {
                rec.ValueStr = ReadInt32(reader);

            }
            rec.CodeStr = code;
            return rec;
        }
        /// <summary>
        /// Writes the records to a fixed path in the same two-lines-per-record layout as
        /// LoadRecords, replacing any file already there.
        /// </summary>
        internal static void DebugPrintBinaryFile(Records rec)
        {
            FileStream fl = File.Create("c:\\testrecords.dxf");
            TextWriter writer = new StreamWriter(fl);
            writer.Flush();
            foreach (Recordbin item in rec)
            {
                writer.WriteLine(item.CodeStr.ToString());
                writer.WriteLine(item.ValueStr);
            }
            writer.Flush();
            fl.Close();
        }
        /// <summary>
        /// The caller has already read the first code, so each pass reads the value for the current
        /// kind and then the next 16-bit code. The first record is stored with code 0, which
        /// matches the startcode that LoadRecords passes.
        /// </summary>
        internal static void Read2000Binary(BinaryReader reader, Records ret, int startcode)
        {
            short code = 0;
            int mid = Checkcode2000(startcode);
            while(reader.BaseStream.Position < reader.BaseStream.Length)
            {
                // Kind 1 skips a value without storing a record, and kind 0 matches no case, so no
                // value bytes are read before the next code.
                switch (mid)
                {
                    case 1:
                        JumpValue(reader);
                        break;
                    case 2:
                        ret.AddItem(new Recordbin(code, ReadString(reader)));
                        break;
                    case 3:
                        ret.AddItem(new Recordbin(code, ReadDouble(reader)));
                        break;
                    case 4:
                        ret.AddItem(new Recordbin(code, ReadInt16(reader)));
                        break;
                    case 5:
                        ret.AddItem(new Recordbin(code, ReadInt32(reader)));
                        break;
                    case 7:
                        ret.AddItem(new Recordbin(code, ReadBinData(reader)));
                        break;
                    case 8:
                        ret.AddItem(new Recordbin(code, reader.ReadByte().ToString()));
                        break;
                }
                // Reading past the end throws EndOfStreamException, which is swallowed so the loop
                // test can end the loop. After such a catch, code and mid keep their previous
                // values.
                try
                {
                    code = reader.ReadInt16();
                    mid = Checkcode2000(code);
                }
                catch { }
            }
        }
        /// <summary>
        /// Starts as if a one-byte code 0 had just been read, which gives kind 2 (string). It steps
        /// back one byte so that string begins at the second byte of LoadRecords' 16-bit read.
        /// </summary>
        internal static void Read12Binary(BinaryReader reader, Records ret)
        {
        	byte code=0;
            int mid = Checkcode12(code);
        	reader.BaseStream.Seek(reader.BaseStream.Position - 1, SeekOrigin.Begin);
        	while(reader.BaseStream.Position<reader.BaseStream.Length)
        	{
                 switch (mid)
                 {
                     case 1:
                         JumpValue(reader);
                         break;
                     case 2:
                         ret.AddItem(new Recordbin(code, ReadString(reader)));
                         break;
                     case 3:
                         ret.AddItem(new Recordbin(code, ReadDouble(reader)));
                         break;
                     case 4:
                         ret.AddItem(new Recordbin(code, ReadInt16(reader)));
                         break;
                     case 5:
                         ret.AddItem(new Recordbin(code, ReadInt32(reader)));
                         break;
                     case 6:
                         ret.AddItem(Read12Xprops(reader));
                         break;
                 }

             // Handles the end of the stream the same way as Read2000Binary, with one-byte codes.
             try
             {
                 code = reader.ReadByte();
                 mid = Checkcode12(code);
             }
             catch { }
         }
     }
        #endregion
    }
}
