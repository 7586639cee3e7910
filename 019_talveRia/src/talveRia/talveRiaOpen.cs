/*
 * Reads the header and table sections of a DXF text stream into MainDoc, one group-code/value
 * record at a time. ReadCurrentRecord is the only read step, and every reader switches on the
 * record it leaves in CurrentRecord. Each table-entry reader stops at the next group-0 record and
 * leaves it current for its caller, which checks that record's value to decide whether to call the
 * reader again. ReadHeader sets version, and sets encoder for code pages other than UTF-8.
 * AddLineType reads version, so the header has to be read before the tables for that reader to
 * follow the file's layout. Names and handles that refer to objects not yet read are queued in
 * Resolvetypes and are not looked up at read time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MiviTro.Render;  
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdCollections; 
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Serialize;
using MiviTro.Geometry;
using MiviTro.Professional.dSettings;
using MiviTro.Generics;
using System.IO;
using vdxFcnv;
using MiviTro.Professional.Constants; 
using MiviTro.Professional.vdDimension;


using System.Drawing.Drawing2D;
using Activator = MiviTro.Serialize.Activator;
 
namespace talveRia
{
    public partial class vdDXFopen
    {
        /// <summary>
        /// Target document. Header values are written straight into its properties, and each
        /// finished table entry is added to its Layers, LineTypes or TextStyles collection.
        /// </summary>
        private vdDocument MainDoc;

        /// <summary>
        /// Source of every record; ReadCurrentRecord passes it to DxfRecord.ReadRecord on each
        /// call.
        /// </summary>
        StreamReader file; // UTF8
        /// <summary>
        /// Numeric format level taken from $ACADVER. It stays 11 unless a known release code is
        /// found, and AddLineType compares it with 13 to choose how group 49 and group 74 records
        /// are paired.
        /// </summary>
        int version;
        bool foundvport;
        /// <summary>
        /// tilemode holds only the last character of the $TILEMODE value.
        /// </summary>
        string tilemode = "", activehandle = "";
        bool FinishedBlocks;
        /// <summary>
        /// Set in ReadHeader from the Windows code page that matches $DWGCODEPAGE, unless that page
        /// is UTF-8; in that case it keeps whatever value it already had.
        /// </summary>
        System.Text.Encoding encoder;
        /// <summary>
        /// Font lookup passed, together with a .ttf file name, to vdDocument.GetTTFFontName in
        /// AddTextStyle.
        /// </summary>
        Dictionary<string, string> ttfFonts;
        vdLeader Leader;
        /// <summary>
        /// Raw $SORTENTS integer from the header, stored without further interpretation.
        /// </summary>
        int mSortEnts;


        /// <summary>
        /// Maps a string to a byte array of the same length, one byte per character. Each character
        /// is cast to byte, so only its low 8 bits count. A code above 32 becomes 159 minus that
        /// code, and anything at or below 32 becomes 32.
        /// </summary>
        private static byte[] DecodeAcis(string Chaine)
        {
            byte ret = 32;
            byte b = 32;
            // dim is both the array size and the loop counter, so the array is filled from the
            // last position back to the first. An empty string returns an empty array without
            // entering the loop.
            int dim = Chaine.Length;
            byte[] bytes = new byte[dim];
            while (dim > 0)
            {
                b = (byte)Chaine[dim - 1];
                if (b > 32)
                {
                    // For example, 'A' (65) gives 94. A code above 159 makes the result negative,
                    // and it wraps when cast back to byte, so 200 gives 215.
                    b = (byte)(159 - b);
                    ret = b;
                }
                else ret = 32;
                bytes[dim - 1] = ret;
                dim--;
            }
            return (bytes);
        }

        /// <summary>
        /// Reads the next record into CurrentRecord. When that record is a group 100 subclass
        /// marker, it reads once more, so callers normally never see the marker. Only one marker is
        /// skipped per call, so with two 100 records in a row the second one gets through; the
        /// readers then ignore it as a code they do not match.
        /// </summary>
        private void ReadCurrentRecord()
        {
            DxfRecord.ReadRecord(file, CurrentRecord);
            if (CurrentRecord.CodeStr == 100)
                DxfRecord.ReadRecord(file, CurrentRecord);
        }
        /// <summary>
        /// Walks the HEADER section as name/value pairs. A group 9 record names a $ variable, and
        /// each later record's group code together with that name picks the document property to
        /// set. Unknown variables and unexpected codes are read and ignored. A point variable
        /// arrives as separate 10, 20 and 30 records, so those values are gathered into local
        /// points and written to MainDoc only after the loop.
        /// </summary>
        private void ReadHeader()
        {

            string header = "";

            string handleseed = "", customname = "";
            gPoint Min = new gPoint();
            gPoint Max = new gPoint();
            gPoint BasePoint = new gPoint();
            gPoint ViewCenter = new gPoint();


            // Default level used when $ACADVER is missing or unknown. An unknown code leaves 11
            // here while MainDoc.Version becomes DXFMinimum.
            version = 11;
            ViewCenter = new gPoint(0, 0, 0);
            // Cleared first because the keyword, comment, hyperlink and custom-property cases
            // below append to this list rather than replace it.
            this.MainDoc.FileProperties.CustomProperties.RemoveAll();
            // Primes CurrentRecord, because the do-while body switches on a record before it reads
            // the next one.
            ReadCurrentRecord();
            do
            {
                switch (CurrentRecord.CodeStr)
                {
                    // Group 1 carries string variables; which variable it is comes only from the
                    // last group 9 name. $CUSTOMPROPERTYTAG stores a name that the following
                    // $CUSTOMPROPERTY joins as name=value. Keywords, comments and hyperlink base
                    // are added only when non-empty.
                    case 1:
                        if (header == "$ACADVER")
                        {
                            // Maps the release code to a version level. For example, AC1015 gives
                            // 15 and DXF2000. AC1012 gives 13, not 12. AC1009 and AC1006 give 11
                            // and 10, which are below the 13 at which AddLineType changes how it
                            // reads segments.
                            switch (CurrentRecord.ValueStr)
                            {
                                case "AC1027":

                                    version = 27;
                                    MainDoc.Version = "DXF2013";
                                    break;
                                case "AC1024":

                                    version = 24;
                                    MainDoc.Version = "DXF2010";
                                    break;
                                case "AC1021":

                                    version = 21;
                                    MainDoc.Version = "DXF2007";
                                    break;
                                case "AC1018":
                                    version = 18;
                                    MainDoc.Version = "DXF2004";
                                    break;
                                case "AC1015":
                                    version = 15;
                                    MainDoc.Version = "DXF2000";
                                    break;
                                case "AC1014":
                                    version = 14;
                                    MainDoc.Version = "DXF14";
                                    break;
                                case "AC1012":
                                    version = 13;
                                    MainDoc.Version = "DXF13";
                                    break;
                                case "AC1009":
                                    version = 11;
                                    MainDoc.Version = "DXF11";
                                    break;
                                case "AC1006":
                                    version = 10;
                                    MainDoc.Version = "DXF10";
                                    break;
                                default:
                                    MainDoc.Version = "DXFMinimum";
                                    break;
                            }
                        }
                        else if (header == "$TITLE")
                            this.MainDoc.FileProperties.Title = CurrentRecord.ValueStr;
                        else if (header == "$SUBJECT")
                            this.MainDoc.FileProperties.Subject = CurrentRecord.ValueStr;
                        else if (header == "$AUTHOR")
                            this.MainDoc.FileProperties.Author = CurrentRecord.ValueStr;
                        else if (header == "$KEYWORDS" && CurrentRecord.ValueStr != "")
                            this.MainDoc.FileProperties.CustomProperties.AddItem("KEYWORDS=" + CurrentRecord.ValueStr);
                        else if (header == "$COMMENTS" && CurrentRecord.ValueStr != "")
                            this.MainDoc.FileProperties.CustomProperties.AddItem("COMMENTS=" + CurrentRecord.ValueStr);
                        else if (header == "$HYPERLINKBASE" && CurrentRecord.ValueStr != "")
                            this.MainDoc.FileProperties.CustomProperties.AddItem("HYPERLINKBASE=" + CurrentRecord.ValueStr);
                        else if (header == "$CUSTOMPROPERTYTAG")
                            customname = CurrentRecord.ValueStr;
                        else if (header == "$CUSTOMPROPERTY")
                            this.MainDoc.FileProperties.CustomProperties.AddItem(customname + "=" + CurrentRecord.ValueStr);
                        break;
                    case 9:
                        // The name stays in effect for every following record until the next group
                        // 9. That is how the 10 and 20 records of one point both reach the same
                        // variable's case.
                        header = CurrentRecord.ValueStr;
                        break;
                    case 70:
                        switch (header)
                        {
                            case "$TILEMODE":
                                // Keeps only the final character, so a padded value such as "
                                // 1" is stored as "1".
                                tilemode = CurrentRecord.ValueStr.Substring(CurrentRecord.ValueStr.Length - 1, 1);
                                break;
                            case "$ANGDIR":
                                // Integers are parsed with NumberStyles.Any, which accepts the
                                // spaces that pad DXF values. The number is then cast directly to
                                // the enum, so the stored value is the file's number.
                                MainDoc.Angdir = (VdConstAngDir)int.Parse(CurrentRecord.ValueStr, System.Globalization.NumberStyles.Any);
                                break;
                            case "$AUNITS":
                                MainDoc.aunits.UType = (AUnits.AUnitType)int.Parse(CurrentRecord.ValueStr, System.Globalization.NumberStyles.Any);
                                break;
                            case "$AUPREC":
                                MainDoc.aunits.Precision = short.Parse(CurrentRecord.ValueStr);
                                break;
                            case "$LUNITS":
                                MainDoc.lunits.UType = (LUnits.LUnitType)int.Parse(CurrentRecord.ValueStr, System.Globalization.NumberStyles.Any);
                                break;
                            case "$LUPREC":
                                MainDoc.lunits.Precision = short.Parse(CurrentRecord.ValueStr);
                                break;
                            case "$ORTHOMODE":
                                // Only the value 1 turns ortho mode on; any other number turns it
                                // off.
                                MainDoc.OrthoMode = int.Parse(CurrentRecord.ValueStr, System.Globalization.NumberStyles.Any) == 1;
                                break;
                            case "$PDMODE":
                                MainDoc.PointStyleMode = int.Parse(CurrentRecord.ValueStr, System.Globalization.NumberStyles.Any);
                                break;
                            case "$INSUNITS":
                                MainDoc.InsUnits = (vdDocument.InsUnitsEnum)int.Parse(CurrentRecord.ValueStr, System.Globalization.NumberStyles.Any);
                                break;
                            case "$FILLMODE":
                                // As with ortho mode, only 1 shows hatches and any other value
                                // hides them.
                                MainDoc.GlobalRenderProperties.ShowHatches = int.Parse(CurrentRecord.ValueStr, System.Globalization.NumberStyles.Any) == 1;
                                break;
                            default:
                                break;
                        }
                        break;
                    case 50:
                        switch (header)
                        {
                            case "$ANGBASE":
                                // The file gives the angle in degrees, which is stored in radians;
                                // for example, 90 becomes 90 × π / 180 ≈ 1.5708.
                                MainDoc.AngBase = ReadDouble(CurrentRecord.ValueStr, Activator.GetNumberFormat()) * Math.PI / 180;
                                break;
                            default:
                                break;
                        }
                        break;
                    case 62:
                        switch (header)
                        {
                            case "$CECOLOR":
                                 MainDoc.ActivePenColor.OldColorIndex = this.fixcolor(short.Parse(CurrentRecord.ValueStr));
                                break;
                            default:
                                break;
                        }
                        break;
                    // Group 10 is the X of a point variable and group 20 below is its Y. Only
                    // $INSBASE takes a group 30 Z, so the limits and view center keep the Z their
                    // points started with.
                    case 10:
                        switch (header)
                        {
                            case "$LIMMIN":
                                Min.x = ReadDouble(CurrentRecord.ValueStr, Activator.GetNumberFormat());
                                break;
                            case "$LIMMAX":
                                Max.x = ReadDouble(CurrentRecord.ValueStr, Activator.GetNumberFormat());
                                break;
                            case "$VIEWCRT":
                                ViewCenter.x = ReadDouble(CurrentRecord.ValueStr, Activator.GetNumberFormat());
                                break;
                            case "$INSBASE":
                                BasePoint.x = ReadDouble(CurrentRecord.ValueStr, Activator.GetNumberFormat());
                                break;
                            default:
                                break;
                        }
                        break;
                    case 20:
                        switch (header)
                        {
                            case "$LIMMIN":
                                Min.y = ReadDouble(CurrentRecord.ValueStr, Activator.GetNumberFormat());
                                break;
                            case "$LIMMAX":
                                Max.y = ReadDouble(CurrentRecord.ValueStr, Activator.GetNumberFormat());
                                break;
                            case "$VIEWCRT":
                                ViewCenter.y = ReadDouble(CurrentRecord.ValueStr, Activator.GetNumberFormat());
                                break;
                            case "$INSBASE":
                                BasePoint.y = ReadDouble(CurrentRecord.ValueStr, Activator.GetNumberFormat());
                                break;
                            default:
                                break;
                        }
                        break;
                    case 30:
                        switch (header)
                        {
                            case "$INSBASE":
                                BasePoint.z = ReadDouble(CurrentRecord.ValueStr,Activator.GetNumberFormat());
                                break;
                            default:
                                break;
                        }
                        break;
                    case 40:
                        switch (header)
                        {
                            case "$LTSCALE":
                                MainDoc.LineTypeScale = ReadDouble(CurrentRecord.ValueStr, Activator.GetNumberFormat());
                                break;
                            case "$PDSIZE":
                                MainDoc.PointStyleSize = ReadDouble(CurrentRecord.ValueStr, Activator.GetNumberFormat());
                                break;
                            case "$VIEWSIZE":
                                MainDoc.ViewSize = ReadDouble(CurrentRecord.ValueStr, Activator.GetNumberFormat());
                                break;
                            default:
                                break;
                        }
                        break;
                    case 8:
                        switch (header)
                        {
                             
                            case "$CLAYER":
                                // In a DXF file the tables come after the header, so the layer
                                // named here has not been read yet. The name is therefore queued
                                // with checkResolve.HeaderValues, the target property name
                                // ActiveLayer and index -1, to be matched after the tables are
                                // loaded.
                                Resolvetypes.AddItem(new DXFResolve(checkResolve.HeaderValues, "ActiveLayer", CurrentRecord.ValueStr, -1));
                                break;
                            default:
                                break;
                        }
                        break;
                    case 2:
                        switch (header)
                        {
                            
                            case "$DIMSTYLE":
                                // Same deferral as $CLAYER: each of these variables adds one queue
                                // item carrying the property it should set.
                                Resolvetypes.AddItem(new DXFResolve(checkResolve.HeaderValues, "ActiveDimStyle", CurrentRecord.ValueStr, -1));
                                break;
                            case "$CMLSTYLE":
                                Resolvetypes.AddItem(new DXFResolve(checkResolve.HeaderValues, "ActiveMultiLineStyle", CurrentRecord.ValueStr, -1));
                                break;
                            default:
                                break;
                        }
                        break;
                    case 6:
                        switch (header)
                        {
                        
                            case "$CELTYPE":
                                Resolvetypes.AddItem(new DXFResolve(checkResolve.HeaderValues, "ActiveLineType", CurrentRecord.ValueStr, -1));
                                break;
                            default:
                                break;
                        }
                        break;
                    case 7:
                        switch (header)
                        {
                             
                            case "$TEXTSTYLE":
                                Resolvetypes.AddItem(new DXFResolve(checkResolve.HeaderValues, "ActiveTextStyle", CurrentRecord.ValueStr, -1));
                                break;
                            default:
                                break;
                        }
                        break;
                    case 290:
                         switch (header)
                        {
                            case "$LWDISPLAY":
                                // Group 290 is a boolean; 1 turns line weight display on and any
                                // other value turns it off.
                                this.MainDoc.LineWeightDisplay = int.Parse(CurrentRecord.ValueStr, System.Globalization.NumberStyles.Any) == 1;
                                break;
                            default:
                                break;
                         }
                         break;
 
                    case 3:
                        switch (header)
                        {
                            
                            case "$DWGCODEPAGE":
                                // The name is matched case-insensitively against the code-page
                                // enum. An unknown name makes Enum.Parse throw, and the catch then
                                // falls back to txtStandardAnsi.
                                string drawingEncoding = CurrentRecord.ValueStr;
 
                                try
                                {
                                    this.MainDoc.FileProperties.DefaultDrawingCodePage = (grTextStyle.VdConstCodePage)System.Enum.Parse(typeof(grTextStyle.VdConstCodePage), drawingEncoding, true);
                                }
                                catch
                                {
                                    this.MainDoc.FileProperties.DefaultDrawingCodePage = grTextStyle.VdConstCodePage.txtStandardAnsi;
                                }
                                // A UTF-8 page leaves encoder unchanged. Any other page sets
                                // encoder from the Windows code page that asWinCodePage returns
                                // for the enum's hash code.
                                if (this.MainDoc.FileProperties.DefaultDrawingCodePage != grTextStyle.VdConstCodePage.txtUtf8)
                                    this.encoder = System.Text.Encoding.GetEncoding(grTextStyle.asWinCodePage(this.MainDoc.FileProperties.DefaultDrawingCodePage.GetHashCode()));
                                break;
                            default:
                                break;
                        }
                        break;
                    case 5:
                        switch (header)
                        {
                            
                            case "$HANDSEED":
                                // Kept as text and parsed only after the loop, so if $HANDSEED
                                // appears more than once, the last value wins.
                                handleseed = CurrentRecord.ValueStr;
                                break;
                            default:
                                break;
                        }
                        break;
                    case 280:
                        switch (header)
                        {
                            case "$SORTENTS":
                                mSortEnts = int.Parse(CurrentRecord.ValueStr, System.Globalization.NumberStyles.Any);
                                break;
                            default:
                                break;
                         }
                         break;
                    case 0:
                        // The do-while exits at the first group-0 record it reads, so this case
                        // only ever sees the record read before the loop. When that first record
                        // is ENDSEC, the method returns at once, and the handle seed, base point,
                        // limits and view center below are not applied.
                        if (CurrentRecord.ValueStr == "ENDSEC")
                            return;
                        break;
                    default:
                        break;
 
                }
                // Reads the next record. A group-0 record, normally the section's ENDSEC, ends the
                // loop.
                ReadCurrentRecord();
            } while (CurrentRecord.CodeStr != 0);
           








         
            // With no $HANDSEED the document's handle counter is set to 2500; otherwise it is set
            // to the value parsed from the seed string by vdHandle.
            if (handleseed == "")
                this.MainDoc.SetCurrentHandle(2500);
            else
            {
                vdHandle DoubleHandle = new vdHandle(handleseed);
                this.MainDoc.SetCurrentHandle(DoubleHandle.Value);
            }
            this.MainDoc.BasePoint = BasePoint;
            // Min is added before Max, and both are added even when $LIMMIN or $LIMMAX was absent,
            // in which case the unset point counts as a corner of the limits.
            this.MainDoc.Limits.AddPoint(Min);
            this.MainDoc.Limits.AddPoint(Max);
            this.MainDoc.ViewCenter = ViewCenter;
        }
 
 
         
         
      
        /// <summary>
        /// Scans the TABLES section until a group-0 ENDSEC record, looking for group-0 TABLE
        /// records. The record after TABLE names the table. For each of the six handled names, the
        /// matching entry reader is called repeatedly while the current value still equals that
        /// name, because each reader stops on the group-0 record that opens the next entry.
        /// </summary>
        private void FindNextTableType()
        {
            DxfRecord currentrecord = CurrentRecord;
            while (true)
            {
                ReadCurrentRecord();
                if (currentrecord.CodeStr == 0)
                {
                    if (currentrecord.ValueStr == "TABLE")
                    {
                        // Reads the table's name record, whose value chooses the entry reader
                        // below.
                        ReadCurrentRecord();
                        switch (currentrecord.ValueStr)
                        {
                            case "LAYER":
                                do
                                {
                                    this.Addlayer();
                                }
                                while (currentrecord.ValueStr == "LAYER");
                                // This continue applies to the outer while, which reads the next
                                // record and again looks for TABLE or ENDSEC.
                                continue;
                            case "LTYPE":
                                do
                                {
                                    this.AddLineType();
                                }
                                while (currentrecord.ValueStr == "LTYPE");
                                continue;
                            case "STYLE":
                                do
                                {
                                    this.AddTextStyle();
                                }
                                while (currentrecord.ValueStr == "STYLE");
                                continue;
                            case "DIMSTYLE":
                                do
                                {
                                    AddDimStyle();
                                }
                                while (currentrecord.ValueStr == "DIMSTYLE");
                                continue;
                            case "BLOCK_RECORD":
                                do
                                {
                                    AddblockRecord();
                                } while (currentrecord.ValueStr == "BLOCK_RECORD");
                                continue;
                            case "VPORT":
                                do
                                {
                                    AddVport();
                                } while (currentrecord.ValueStr == "VPORT");
                                continue;
                        }
                        // Tables without a reader, such as UCS or VIEW, are read through record by
                        // record until their ENDTAB record.
                        while (currentrecord.ValueStr != "ENDTAB")
                        {
                            ReadCurrentRecord();
                        };
                    }
                    else if (currentrecord.ValueStr == "ENDSEC")
                        break;
                }
            }
        }

        /// <summary>
        /// Reads one LAYER entry, from the record after its opening group 0 up to the group-0
        /// record that starts the next entry, and leaves that record current for FindNextTableType.
        /// The layer starts with document defaults and color index 7. It is added to MainDoc.Layers
        /// only if a non-empty name was read.
        /// </summary>
        private void Addlayer()
        {
            //new layer format
            //0
            //LAYER
            //  5
            //1                  // handle
            //100
            //AcDbSymbalTableRecord // object name 
            //100
            //AcDbLayerTableRecord
            //  2
            //LAYER_TEXT
            // 70
            //0
            // 62
            //4
            // 6
            //HIDDEN      
            DxfRecord currentrecord = CurrentRecord;
            vdLayer curlayer = new vdLayer();
            // The layer is tied to MainDoc without being registered; it gets a handle only through
            // the group 5 case below.
            curlayer.SetUnRegisterDocument(this.MainDoc);
            curlayer.setDocumentDefaults();
            curlayer.PenColor.OldColorIndex = 7;
            string layername = "";
            do
            {
                ReadCurrentRecord();
                switch (currentrecord.CodeStr)
                {
                    case 5:
                        // Registered as soon as group 5 is read, before the name is known, whether
                        // or not the layer is added at the end.
                        this.MainDoc.RegisterObjectHandle(curlayer, new vdHandle(currentrecord.ValueStr));
                        break;
                    case 2:
                        layername = ConvertString(currentrecord.ValueStr);
                        curlayer.Name = layername;
                        break;
                    case 70:
                        // Flag bit 1 freezes the layer and bit 4 locks it; for example, 5 sets
                        // both, and 4 only locks.
                        curlayer.Frozen = ((short.Parse(currentrecord.ValueStr) & 1) == 1);
                        curlayer.Lock = ((short.Parse(currentrecord.ValueStr) & 4) == 4);
                        break;
                    case 62:
                        int color = int.Parse(currentrecord.ValueStr, System.Globalization.NumberStyles.Any);
                        // The sign is dropped for the index, so -3 gives index 3. DXF uses a
                        // negative color for a layer that is off, and here that case sets Frozen.
                        curlayer.PenColor.OldColorIndex = (short)Math.Abs((double)color);
                        // If the index just set leaves the color by-layer, the color is switched
                        // to by-index.
                        if (curlayer.PenColor.ByLayer)
                            curlayer.PenColor.ByColorIndex = true;
                        if (color < 0)
                            curlayer.Frozen = true;
                        break;
                    case 6:
                        curlayer.LineType = ConvertLineType(currentrecord.ValueStr, this.MainDoc.LineTypes);
                        break;
                    case 370: //line weight units defined as VdConstLineWeight
                        curlayer.LineWeight = (VdConstLineWeight)int.Parse(currentrecord.ValueStr, System.Globalization.NumberStyles.Any);
                        break;
                    case 420: //non standard layer color
                        int RGB_Fill_color = int.Parse(currentrecord.ValueStr, System.Globalization.NumberStyles.Any);
                        // Group 420 packs 24-bit RGB into one integer; for example, 16744448
                        // (0xFF8000) gives red 255, green 128 and blue 0.
                        curlayer.PenColor.Red = (byte)((RGB_Fill_color >> 16) & 0xFF);
                        curlayer.PenColor.Green = (byte)((RGB_Fill_color >> 8) & 0xFF);
                        curlayer.PenColor.Blue = (byte)(RGB_Fill_color & 0xFF);
                        break;
                    case 1001:
                        // Repeats while the current record is a group 1001 application name, so
                        // several xdata groups in a row are each handed to HasXprops before the
                        // outer loop tests for group 0.
                        do
                        {
                            HasXprops(curlayer, new double[3], currentrecord, new gPoint());

                        } while (currentrecord.CodeStr == 1001);
                        break;
                    default:
                        break;
                }
            } while (currentrecord.CodeStr != 0);
            if (layername != "")
                this.MainDoc.Layers.AddItem(curlayer);
        }
        /// <summary>
        /// Reads one LTYPE entry into a vdLineType. Group 73 creates that many empty segments, and
        /// count indexes the segment being filled. Group 49 gives a dash length, negative for a
        /// gap; from version 13 on, the group 74 that follows stores that length and marks the
        /// element's type. Groups 75, 340, 9 and 44 to 50 then describe segment count - 1, the
        /// element that the last 74 closed. The line type is added only when it has a name.
        /// </summary>
        private void AddLineType()
        {
            //new format in dxf14
            //0
            //LTYPE
            //  5
            //14               //handle
            //100
            //AcDbSymbolTableRecord
            //100
            //AcDbLinetypeTableRecord
            //  2
            //CENTER           // line type name
            // 70
            //    0
            //  3
            //Center ____ _ ____ _ ____ _ ____ _ ____ _ ____
            // 72
            //    65
            // 73
            //     4
            // 40
            //2
            // text
            //0                    // elements with 	Complex linetype element data Absent ArcZeroLength Dropdash Int01 NotAligned 
            //49
            //1.25                 // length of the segment 
            //74
            // 0                          // embeded shape element type 0= line type element 2= embeded textstyle, 4= embeded shape
            //49
            //-.25                        // Distance to offset the start of the dash 
            //74
            //   2
            //340                         // text stlye handle (code 40) 
            // 12                        // displacement  
            // relative to each other
            //&10.000000
            //44 // relative X offset for this element
            //.000000
            //45 // relative Y offset for this element
            //.000000
            //&75
            //49 // length of this element 
            // 1.250000   
            //74
            //   4

            //340
            //   1A
            //46 // scale for text element or shape element 
            //.500000
            //50 // rotation angle for text element or shape element
            // 90.000000
            //74
            //   2

            //340
            //   1A
            //49
            //  -.250000
            //74
            //   0
            //0
            DxfRecord currentrecord = CurrentRecord;
            string linetypename = "";
            int segments = 0;
            int count = 0;
            double segwidth = 0;
            vdLineType curlinetype = new vdLineType();
            curlinetype.SetUnRegisterDocument(this.MainDoc);
            curlinetype.setDocumentDefaults();
            do
            {
                ReadCurrentRecord();
                switch (currentrecord.CodeStr)
                {
                    case 5:
                        this.MainDoc.RegisterObjectHandle(curlinetype, new vdHandle(currentrecord.ValueStr));
                        break;
                    case 2:
                        linetypename = ConvertString(currentrecord.ValueStr);
                        curlinetype.Name = linetypename;
                        break;
                    case 73:
                        // The count is read as a double and truncated to an int. The segment list
                        // is grown to that size up front so that later groups can write to
                        // segments by index.
                        segments = (int)ReadDouble(currentrecord.ValueStr, Activator.GetNumberFormat());
                        for (int i = 0; i < segments; i++)
                        {
                            curlinetype.Segments.AddItem(new LineTypeSegment());
                        }
                        break;
                    case 3:
                        curlinetype.Comment = currentrecord.ValueStr;
                        break;
                    case 49:
                        segwidth = ReadDouble(currentrecord.ValueStr, Activator.GetNumberFormat());
                        // Below version 13 no group 74 follows a length, so it is stored at once
                        // and count advances here. For example, 73 = 2, 49 = 1.25, 49 = -0.25
                        // fills segments 0 and 1 with 1.25 and -0.25.
                        if (version < 13)//no shape and type for older cad ,,so read these vales here
                        {
                            curlinetype.Segments[count].DashLen = ReadDouble(currentrecord.ValueStr, Activator.GetNumberFormat());
                            count++;
                        }
                        break;
                    case 74:
                        // segments is reused here to hold the element type code. The length from
                        // the last group 49 goes into the current segment before count moves on.
                        segments = int.Parse(currentrecord.ValueStr, System.Globalization.NumberStyles.Any);
                        if (curlinetype.Segments.Count > count)
                            curlinetype.Segments[count].DashLen = segwidth;
                        if (version >= 13)
                        {
                            // Type 2 marks a text element and 4 a shape element; 0 leaves a plain
                            // dash. For example, 49 = 1.25, 74 = 0, 49 = -0.25, 74 = 2 gives a
                            // 1.25 dash at index 0 and a -0.25 text element at index 1, with count
                            // ending at 2.
                            if (segments == 2)
                            {
                                if (curlinetype.Segments.Count > count)
                                    curlinetype.Segments[count].Flag = LineTypeSegment.LineTypeElementType.TextElement;
                            }
                            else if (segments == 4)
                            {
                                if (curlinetype.Segments.Count > count)
                                    curlinetype.Segments[count].Flag = LineTypeSegment.LineTypeElementType.ShapeElement;
                            }
                            count++;
                        }
                        break;
                    case 75:
                        // The shape number of the last closed element is parsed as an unsigned
                        // 16-bit value.
                        if (curlinetype.Segments.Count > count - 1)
                            curlinetype.Segments[count - 1].Shapenumber = ushort.Parse(currentrecord.ValueStr);
                        break;
                    case 340:
                        // The style is given as a handle that may not be registered yet. It is
                        // queued with the line type name and element index count - 1 so it can be
                        // matched later.
                        Resolvetypes.AddItem(new DXFResolve(checkResolve.LineTypeWithText, currentrecord.ValueStr, linetypename, count - 1));
                        break;
                    case 9:
                        if (curlinetype.Segments.Count > count - 1)
                            curlinetype.Segments[count - 1].ShapeText = currentrecord.ValueStr;
                        break;
                    case 44:
                        if (curlinetype.Segments.Count > count - 1)
                            curlinetype.Segments[count - 1].ShapeOffsetX = ReadDouble(currentrecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 45:
                        if (curlinetype.Segments.Count > count - 1)
                            curlinetype.Segments[count - 1].ShapeOffsetY = ReadDouble(currentrecord.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 46:
                        if (curlinetype.Segments.Count > count - 1)
                            curlinetype.Segments[count - 1].ShapeScale = ReadDouble(currentrecord.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 50:
                        if (curlinetype.Segments.Count > count - 1)
                            curlinetype.Segments[count - 1].ShapeRotation = Globals.DegreesToRadians(ReadDouble(currentrecord.ValueStr, Activator.GetNumberFormat()));
                        break;
                }
            } while (currentrecord.CodeStr != 0);
            // Called only after the loop, once every segment's DashLen has been set.
            curlinetype.Segments.UpdateLength();
            if (linetypename != "")
                this.MainDoc.LineTypes.AddItem(curlinetype);
        }
        /// <summary>
        /// Reads one STYLE entry into a vdTextstyle. Each record is offered to IsCommonProperty
        /// first and reaches the switch only when that call returns false. Extended data under the
        /// ACAD application name can replace the font and set bold or italic; xdata from other
        /// applications goes through HasXprops.
        /// </summary>
        private void AddTextStyle()
        {
            //new format dxf14
            // 0
            //STYLE
            // 5
            //4FA
            //102
            //{ACAD_XDICTIONARY
            //360
            //4FB
            //102}
            //330
            //4F5
            // 100
            //AcDbSymbolTableRecord
            // 100
            //AcDbTextStyleTableRecord
            //  2
            //Standard 
            // 70
            //    0
            // 40
            //.000000
            // 41
            //1.000000
            // 50
            //0.000000
            // 71
            //    0
            // 42
            //2.500000
            //  3
            //txt
            //  4
            //ΑpialBold
            //1071
            //1447446370
            //1000
            //Times New Roman
            //1001
            //ACAD
            //1000
            //Times New Roman
            //1071
            //1447446400
            //0
            DxfRecord currentrecord = CurrentRecord;
            vdTextstyle curstyle = new vdTextstyle();
            curstyle.SetUnRegisterDocument(this.MainDoc);
            curstyle.setDocumentDefaults();
            // These defaults remain when the entry has no group 3 font or group 40 height.
            curstyle.FontFile = "Arial";
            curstyle.Height = 1;
            string namestyle = "";
            string fontname = "";
            string barr = "";
            bool acadContainer3 = false;
            do
            {
                ReadCurrentRecord();
                // Codes that IsCommonProperty handles skip the switch, so no case below sees them.
                if (!IsCommonProperty(curstyle, currentrecord, false))
                    switch (currentrecord.CodeStr)
                    {
                        case 5:
                            this.MainDoc.RegisterObjectHandle(curstyle, new vdHandle(currentrecord.ValueStr));
                            break;
                        case 2:
                            namestyle = ConvertString(currentrecord.ValueStr);
                            if (namestyle != "")
                                curstyle.Name = namestyle;
                            break;
                        case 41:
                            curstyle.WidthFactor = ReadDouble(currentrecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 40:
                            curstyle.Height = ReadDouble(currentrecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 3:
                            fontname = currentrecord.ValueStr;
                            fontname.ToUpper();
                            // Only the exact value "txt" is kept as is; any other spelling,
                            // including other letter cases, goes through the branches below.
                            if (fontname == "txt")
                                curstyle.FontFile = "txt";
                            else
                            {
                                string pf;
                                // A .ttf file name, in any letter case, is looked up through
                                // GetTTFFontName with ttfFonts. When that returns null, the file
                                // name itself becomes the font.
                                if (fontname.EndsWith(".TTF", StringComparison.CurrentCultureIgnoreCase) || fontname.EndsWith(".ttf", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    pf = vdDocument.GetTTFFontName(fontname, ttfFonts);
                                    if (pf != null)
                                    {
                                        curstyle.FontFile = pf;
                                    }
                                    else
                                    {
                                        curstyle.FontFile = (string)fontname;
                                    }
                                }
                                else if (ttffonts.Contains(fontname, true))
                                    curstyle.FontFile = fontname;
                                else if (fontname != "")
                                {
                                    // Any other non-empty name is treated as a shape font:
                                    // "romans" becomes "romans.shx", while "romans.SHX" is kept
                                    // unchanged. An empty name leaves the Arial default.
                                    if (fontname.EndsWith(".shx", StringComparison.CurrentCultureIgnoreCase))
                                        curstyle.FontFile = fontname;
                                    else
                                        curstyle.FontFile = fontname + ".shx";
                                }
                            }
                            break;
                        case 4:
                            curstyle.BigFontFile = currentrecord.ValueStr;
                            break;
                        case 1000:
                            // A 1000 string replaces the font only after a 1001 ACAD record has
                            // been read in this entry.
                            if (acadContainer3)
                             curstyle.FontFile = currentrecord.ValueStr;
                            break;
                        case 1071:
                            if (acadContainer3)
                            {
                                // Bit 0x2000000 sets bold and bit 0x1000000 sets italic. For
                                // example, 0x3000000 sets both, and all other bits are ignored.
                                long flags = long.Parse(currentrecord.ValueStr);
                                if ((flags & 0x2000000) == 0x2000000)
                                    curstyle.Extra.Bold = true;
                                if ((flags & 0x1000000) == 0x1000000)
                                    curstyle.Extra.IsItalic = true;
                            }
                            break;
                        case 1001:
                            barr = currentrecord.ValueStr;
                            // Once ACAD has been seen, acadContainer3 stays true for the rest of
                            // this entry. Any other application's xdata is passed to HasXprops for
                            // as long as the current record is a 1001 name.
                            if (barr == "ACAD")
                                acadContainer3 = true;
                            else
                            {
                                do
                                {
                                    HasXprops(curstyle, new double[3], currentrecord, new gPoint());
                                } while (currentrecord.CodeStr == 1001);
                            }
                            break;
                        case 71:
                            // The group 71 flags are cast directly to VdConstTextstyleFlag.
                            curstyle.Flag = (VdConstTextstyleFlag)int.Parse(currentrecord.ValueStr, System.Globalization.NumberStyles.Any);
                            break;
                    }
            } while (currentrecord.CodeStr != 0);
            // A named style is always added. While firstTextstyle is true, an unnamed style is
            // dropped; otherwise it gets a unique name from getUniqueTableName with the prefix
            // RECOVER_ and is added. Every call clears firstTextstyle, so an unnamed style can be
            // dropped only by the first call after the flag was set.
            if (namestyle != "")
                this.MainDoc.TextStyles.AddItem(curstyle);
            else if (!firstTextstyle)
            {
                curstyle.Name = this.MainDoc.TextStyles.getUniqueTableName("RECOVER_");
                this.MainDoc.TextStyles.AddItem(curstyle);
            }
            firstTextstyle = false;

        }
    }
}
