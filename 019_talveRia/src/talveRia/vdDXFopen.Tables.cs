/*
 * Reads DXF table and block records into MainDoc: dimension styles, the active viewport, block
 * records and block definitions. Each Add method starts at CurrentRecord and calls
 * ReadCurrentRecord in a loop until group code 0 comes up, filling locals or object properties
 * from the group codes it knows. Handles or names that can't be bound yet are queued in
 * Resolvetypes or through Blocks.AddResolveProperty. AddblockRecord fills blockslist, and Addblock
 * searches that list to detect layouts and name anonymous blocks, so its lookups only find records
 * read before it. Fields foundvport, tilemode, activehandle, version and encoder carry state
 * between calls.
 */
using System;
using System.Text;
using System.Globalization;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.Serialize;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.ObjectSetter;
using MiviTro.Serialize;
using MiviTro.Professional.ControlObjects;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdCommandLine;
using MiviTro.Render;
using MiviTro.Types;
using MiviTro.Professional.Utilities;
using MiviTro.Professional.Memory;
using MiviTro.Professional.vdFigures;
using MiviTro.Generics;
using Activator = MiviTro.Serialize.Activator;

namespace talveRia
{
    public partial class vdDXFopen
    {
        /// <summary>
        /// Builds a vdDimstyle from one dimension style record and adds it to MainDoc.DimStyles
        /// only if group code 2 gave it a name; arrow block references are deferred because blocks
        /// may not be loaded yet.
        /// </summary>
        private void AddDimStyle()
        {
            // rec is never reassigned, so the loop ends only if ReadCurrentRecord updates this
            // same object; it stops on the code 0 that starts the next record.
            DxfRecord rec = CurrentRecord;
            string TextStyle = "";
            string ArrowBlock = "VDDIM_DEFAULT";
            string DimArrowBlock = "";
            string DimArrowBlockHandle = "";
            // Defaults are set before reading, so any group code missing from the record keeps
            // these values.
            vdDimstyle style = new vdDimstyle();
            style.SetUnRegisterDocument(MainDoc);
            style.setDocumentDefaults();
            style.DimAunit = MiviTro.Geometry.AUnits.AUnitType.Deg;
            style.DimLunit = MiviTro.Geometry.LUnits.LUnitType.Decimal;
            style.DimAdec = 0;
            style.DecimalPrecision = 2;
            style.ArrowSize = 0.18;
            style.TextHeight = 0.18;
            bool _DIMBLK1_IslineType = false;
            do
            {
                ReadCurrentRecord(); ;
                switch (rec.CodeStr)
                {
                    // Registers the style under this handle so later references by handle can find
                    // it.
                    case 105://Dimension style handle
                        MainDoc.RegisterObjectHandle(style, new vdHandle(rec.ValueStr));
                        break;
                    // Despite its name, TextStyle holds the dimension style's own name; an empty
                    // value here means the style is never added.
                    case 2:
                        TextStyle = rec.ValueStr;
                        style.Name = TextStyle;
                        break;
                    // Codes 5, 6 and 7 all write ArrowBlock, so the last one in the record wins.
                    case 5:
                        ArrowBlock = rec.ValueStr;
                        break;
                    case 6:
                        ArrowBlock = rec.ValueStr;
                        break;
                    case 7:
                        ArrowBlock = rec.ValueStr;
                        break;
                    // A scale factor of 0 is replaced by 1.
                    case 40:
                        double sf = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        if (sf.Equals(0)) sf = 1;
                        style.ScaleFactor = sf;
                        break;
                    // A negative arrow size is replaced by 1; zero is kept.
                    case 41:
                        style.ArrowSize = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        if (style.ArrowSize < 0)
                            style.ArrowSize = 1;
                        break;
                    case 3:
                        style.PostString = rec.ValueStr;
                        break;
                    case 42:
                        style.ExtLineDist2 = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 44:
                        style.ExtLineDist1 = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 47:
                        style.DimTp = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 48:
                        style.DimTm = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    // Tries an integer first; a value like "1.0" throws and is read as a double
                    // instead, which also gives true.
                    case 71:
                        try
                        {
                            style.DimTol = (int.Parse(rec.ValueStr, NumberStyles.Any) == 1);
                        }
                        catch
                        {
                            style.DimTol = (ReadDouble(rec.ValueStr, Activator.GetNumberFormat()) == 1);
                        }
                        break;
                    case 73:
                        style.TextHorRotation = (VdConstDimTextHorRot)int.Parse(rec.ValueStr, NumberStyles.Any);
                        break;
                    // Codes 75 and 76 both set ExtLineVisible, and a value of 0 means visible;
                    // whichever comes last decides.
                    case 75:
                        style.ExtLineVisible = (int.Parse(rec.ValueStr, NumberStyles.Any) == 0);
                        break;
                    case 76:
                        style.ExtLineVisible = (int.Parse(rec.ValueStr, NumberStyles.Any) == 0);
                        break;
                    case 77:
                        style.TextVerJust = (VdConstDimTextVerJust)int.Parse(rec.ValueStr, NumberStyles.Any);
                        break;
                    case 78:
                        style.DimZin = (MiviTro.Geometry.LUnits.LZeroSuppression)int.Parse(rec.ValueStr, NumberStyles.Any);
                        break;
                    case 79:
                        style.DimaZin = (MiviTro.Geometry.AUnits.AZeroSuppression)int.Parse(rec.ValueStr, NumberStyles.Any);
                        break;
                    case 140:
                        style.TextHeight = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 144:
                        style.LinearScaleFactor = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 147:
                        style.TextDist = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    // fixcolor swaps indices 0 and 256 before they are stored; short.Parse throws
                    // on a non-integer value.
                    case 176:
                        style.DimLineColor.OldColorIndex = fixcolor(short.Parse(rec.ValueStr));
                        break;
                    case 177:
                        style.ExtLineColor.OldColorIndex = fixcolor(short.Parse(rec.ValueStr));
                        break;
                    case 178:
                        style.TextColor.OldColorIndex = fixcolor(short.Parse(rec.ValueStr));
                        break;
                    case 179:
                        style.DimAdec = short.Parse(rec.ValueStr);
                        break;
                    case 271:
                        style.DecimalPrecision = short.Parse(rec.ValueStr);
                        break;
                    case 275:
                        style.DimAunit = (MiviTro.Geometry.AUnits.AUnitType)int.Parse(rec.ValueStr, NumberStyles.Any);
                        break;
                    case 277:
                        style.DimLunit = (MiviTro.Geometry.LUnits.LUnitType)int.Parse(rec.ValueStr, NumberStyles.Any);
                        break;
                    case 282:
                        style.LineIsInvisible = (int.Parse(rec.ValueStr, NumberStyles.Any) == 1);
                        break;
                    // The queued entry carries style.Name as read so far, so it gets the right
                    // name only if code 2 came earlier in the record.
                    case 340:
                        Resolvetypes.AddItem(new DXFResolve(checkResolve.DimStyleTextStyle, rec.ValueStr, style.Name, -1));
                        break;
                    // Code 341 is read and ignored.
                    case 341:
                        break;
                    // Codes 342 and 343 both overwrite DimArrowBlockHandle; it is used only when
                    // code 173 marks the arrow as a line type.
                    case 342:
                        DimArrowBlockHandle = rec.ValueStr;
                        break;
                    case 343:
                        DimArrowBlockHandle = rec.ValueStr;
                        break;
                    case 344:
                        DimArrowBlock = rec.ValueStr;
                        break;
                    case 173:
                        _DIMBLK1_IslineType = (int.Parse(rec.ValueStr, NumberStyles.Any) == 1);
                        break;
                    // Repeats while the code stays 1001, so HasXprops must read on past each
                    // extended data group or this loop never ends.
                    case 1001:
                        do
                        {
                            HasXprops(style, new double[3], rec, new gPoint());
                        }
                        while (rec.CodeStr == 1001);
                        break;
                }

            } while (rec.CodeStr != 0);

            if (TextStyle != "")
            {
                // Arrow choice, in order: a named ArrowBlock from codes 5 to 7 other than the
                // default; else a code 344 value starting with "*", queued with "VD_ANONYM_"
                // prefixed to it, e.g. "*U5" becomes "VD_ANONYM_*U5"; else the 344 value, or the
                // 342/343 handle when code 173 was 1.
                if (ArrowBlock.Trim() != "" && ArrowBlock != "VDDIM_DEFAULT" && ArrowBlock != "")
                    MainDoc.Blocks.AddResolveProperty(style, "ArrowBlock", ArrowBlock);
                else
                    if (DimArrowBlock != "" && DimArrowBlock.StartsWith("*"))
                        Resolvetypes.AddItem(
                           new DXFResolve(checkResolve.DimArrowBlock, "VD_ANONYM_"
                               + DimArrowBlock, TextStyle, -1));
                    else
                        if (!_DIMBLK1_IslineType)
                            Resolvetypes.AddItem(
                            new DXFResolve(checkResolve.DimArrowBlock, DimArrowBlock,TextStyle, -1
                               ));
                        else
                            Resolvetypes.AddItem(
                               new DXFResolve(checkResolve.DimArrowBlock, DimArrowBlockHandle, TextStyle, -1
                                   ));
                // Added only after the arrow is queued; the queued entries refer to the style by
                // name.
                MainDoc.DimStyles.AddItem(style);
            }
        }

        /// <summary>
        /// Reads one viewport record and, for the first one named *ACTIVE, sets the model's limits,
        /// render mode, view matrix, view size and lens angle; other viewports are read and
        /// dropped.
        /// </summary>
        private void AddVport()
        {
            DxfRecord rec = CurrentRecord;
            // Locals start at zero, so any coordinate the record omits stays 0.
            bool PerspectOn = false;
            bool _HasActive = false;
            gPoint P1 = new gPoint();
            gPoint P2 = new gPoint();
            gPoint Target = new gPoint();
            gPoint ViewCenter = new gPoint();
            Vector ViewDirection = new Vector();
            double ViewTwist = 0;
            double ViewHeight = 0;
            double LensSize = 0;
            int _RenderMode = 0;
            do
            {
                ReadCurrentRecord();
                switch (rec.CodeStr)
                {
                    //set up the window
                    case 2://viewport name
                        // The name match ignores case.
                        if (rec.ValueStr.ToUpper() == "*ACTIVE")
                            _HasActive = true;
                        break;
                    case 10:
                        P1.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20:
                        P1.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 11:
                        P2.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 21:
                        P2.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 12:
                        Target.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 22:
                        Target.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 32:
                        Target.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 16:
                        ViewDirection.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 26:
                        ViewDirection.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 36:
                        ViewDirection.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 17:
                        ViewCenter.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 27:
                        ViewCenter.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 37:
                        ViewCenter.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 51:
                        ViewTwist = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 40:
                        ViewHeight = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 42:
                        LensSize = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 71:
                        // Only bit 1 of code 71 is tested, e.g. 3 & 1 = 1 turns perspective on, 2
                        // & 1 = 0 leaves it off.
                        PerspectOn = ((int.Parse(rec.ValueStr, NumberStyles.Any) & 1) == 1);
                        break;
                    case 281:
                        _RenderMode = int.Parse(rec.ValueStr, NumberStyles.Any);
                        break;
                }
            } while (rec.CodeStr != 0);
            // foundvport becomes true only after an *ACTIVE viewport is applied, so later active
            // viewports can't overwrite it.
            if (!foundvport)
            {
                if (_HasActive)//Set up limits and zoom scale
                {
                    // The limits are cleared and rebuilt from the two window corners read from
                    // codes 10/20 and 11/21.
                    MainDoc.Model.Limits.Empty();
                    MainDoc.Model.Limits.AddPoint(P1);
                    MainDoc.Model.Limits.AddPoint(P2);//Set up the RenderMode
                    // Maps codes 0 to 6 onto the render modes below, with 3 and 4 both giving
                    // Shade and 5 and 6 both ShadeOn; any other value falls back to Wire2d.
                    switch (_RenderMode)
                    {
                        case 0:
                            MainDoc.RenderMode = vdRender.Mode.Wire2d;
                            break;
                        case 1:
                            MainDoc.RenderMode = vdRender.Mode.Wire3d;
                            break;
                        case 2:
                            MainDoc.RenderMode = vdRender.Mode.Hide;
                            break;
                        case 3:
                            MainDoc.RenderMode = vdRender.Mode.Shade;
                            break;
                        case 4:
                            MainDoc.RenderMode = vdRender.Mode.Shade;
                            break;
                        case 5:
                            MainDoc.RenderMode = vdRender.Mode.ShadeOn;
                            break;
                        case 6:
                            MainDoc.RenderMode = vdRender.Mode.ShadeOn;
                            break;
                        default:
                            MainDoc.RenderMode = vdRender.Mode.Wire2d;
                            break;
                    }//Set up the gPoint Of view
                    // With perspective on, the eye point is the view center shifted by the view
                    // direction; otherwise the view center itself.
                    gPoint Pv = ViewCenter;
                    if (PerspectOn)
                    {
                        MainDoc.Model.PerspectiveMod = vdRender.VdConstPerspectiveMod.PerspectON;
                        Pv += ViewDirection;
                    }
                    // Order matters: translate the eye point to the origin, align with the view
                    // direction, then apply the twist given in degrees.
                    Matrix transformMat = new Matrix();
                    transformMat.TranslateMatrix(-Pv.x, -Pv.y, -Pv.z);
                    transformMat.ApplyWCS2ECS(ViewDirection);
                    transformMat.RotateZMatrix(Globals.DegreesToRadians(ViewTwist));
                    MainDoc.Model.ViewCenter = Target;
                    MainDoc.Model.World2ViewMatrix = transformMat;
                    MainDoc.Model.ViewSize = ViewHeight;
                    MainDoc.Model.FocalLength = 1;
                    // Zero or negative lens sizes keep the current angle. Example: LensSize 50
                    // gives 2 * atan(36 / 100) = 0.691 rad, about 39.6 degrees.
                    if (LensSize > 0)
                        MainDoc.Model.LensAngle = 2 * Math.Atan(36 / (2 * LensSize)) * 180 / Math.PI;
                    foundvport = true;
                }
            }
        }

        /// <summary>
        /// Reads one block record and files it in blockslist as a layout or a block, or binds its
        /// handle to the model space.
        /// </summary>
        private void AddblockRecord()
        {
            DxfRecord rec = CurrentRecord;
            string _handle = "", BlockRecordHandle = "", name = "", blockname = "";
            do
            {
                ReadCurrentRecord();
                switch (rec.CodeStr)
                {
                    case 5:
                        _handle = rec.ValueStr;
                        break;
                    case 340:
                        BlockRecordHandle = rec.ValueStr;
                        break;
                    case 2:
                        name = ConvertString(rec.ValueStr);
                        break;
                }
            } while (rec.CodeStr != 0);
            // A record with no name is read and ignored.
            if (name != "")
            {
                // Only the first paper space record seen while tilemode is still "0" replaces
                // tilemode with its code 340 handle.
                if (name.ToUpper().Equals("*PAPER_SPACE") && tilemode == "0")
                {
                    tilemode = BlockRecordHandle;
                }
                // Names beginning with *PAPER_SPACE, any case, such as *PAPER_SPACE0, are listed
                // as layouts; the model space test ahead of it never changes this outcome.
                if ((!name.ToUpper().StartsWith("*MODEL_SPACE") && name.ToUpper().StartsWith("*PAPER_SPACE")))
                {//LAYOUT
                    blockslist.AddItem(new BlocksTable(checkBlocksorLayout.DXFLauout, BlockRecordHandle,
                        _handle, name));
                }
                else
                    if (!name.ToUpper().StartsWith("*MODEL_SPACE"))
                    {//BLOCK
                        // Anonymous names are renamed two ways, e.g. "*U3" with handle "1A" gives
                        // blockname "VD_ANONYM_U3" and name "VD_ANONYM_1A".
                        if (name.StartsWith("*"))
                        {
                            blockname = "VD_ANONYM_" + name.Substring(1, name.Length - 1);
                            name = "VD_ANONYM_" + _handle;
                        }
                        else
                            blockname = name;
                        // The block name is added to MainDoc.Blocks here, ahead of its definition,
                        // and the definition is matched to it later through blockslist.
                        MainDoc.Blocks.Add(blockname);
                        blockslist.AddItem(new BlocksTable(checkBlocksorLayout.DXFBlock, blockname, _handle, name));
                    }
                    else
                        MainDoc.RegisterObjectHandle(MainDoc.Model, new vdHandle(_handle));
            }
        }

        /// <summary>
        /// Reads one block definition and then either skips it (model space), turns its entities
        /// into a layout (paper space), or adds it to MainDoc.Blocks under a name resolved for
        /// anonymous blocks.
        /// </summary>
        private void Addblock()
        {
            DxfRecord rec = CurrentRecord;
            string _handle = "";
            string name = "";
            string ExternalReferencePath = "";
            int blockflags = 0;
            bool IsXrefUnloaded = false;
            bool IsExtRef = false;
            vdBlock block = new vdBlock();

            // Defaults come first so code 5 can register this block's handle while the record is
            // still being read.
            block.SetUnRegisterDocument(MainDoc);
            block.setDocumentDefaults();

            do
            {
                ReadCurrentRecord();
                switch (rec.CodeStr)
                {
                    case 5:
                        MainDoc.RegisterObjectHandle(block, new vdHandle(rec.ValueStr));
                        break;
                    case 330:
                        // Code 330 is stored in _handle, which later decides how an anonymous
                        // block is named.
                        _handle = rec.ValueStr;
                        break;
                    case 2:
                        name = rec.ValueStr;
                        // Model space blocks are skipped: the rest of the record is read through
                        // and nothing is added.
                        if (name.ToUpper().Contains("MODEL_SPACE"))
                        {
                            while (rec.CodeStr != 0) ReadCurrentRecord();
                            return;
                        }
                        break;
                    case 3:
                        // Code 3 supplies the name only when code 2 didn't.
                        if (name == "") name = rec.ValueStr;
                        if (name.ToUpper().Contains("MODEL_SPACE"))
                        {
                            while (rec.CodeStr != 0) ReadCurrentRecord();
                            return;
                        }
                        break;
                    case 10:
                        block.Origin.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20:
                        block.Origin.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 30:
                        block.Origin.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 1:
                        ExternalReferencePath = rec.ValueStr;
                        break;
                    case 70:
                        blockflags = int.Parse(rec.ValueStr, NumberStyles.Any);
                        break;
                    case 71:
                        IsXrefUnloaded = int.Parse(rec.ValueStr, NumberStyles.Any) == 1;
                        break;
                    case 1001:
                        do
                        {
                            HasXprops(block, new double[3], rec, new gPoint());

                        }
                        while (rec.CodeStr == 1001);
                        break;
                }

            } while (rec.CodeStr != 0);


            // A nameless block gets a unique name starting with "VD_EMPTY_", so the Substring
            // calls below never see an empty string.
            if (name.Trim() == "")
                name = MainDoc.Blocks.getUniqueTableName("VD_EMPTY_");
            block.Name = ConvertString(name);
            // Bit 4 of the flags marks an external reference, e.g. 4 or 36 set it, 2 does not.
            if ((blockflags & 4) == 4) IsExtRef = true; //Is xRef
            // A match means AddblockRecord filed this name as a layout.
            string PaperHandle = blockslist.SearchList(checkBlocksorLayout.DXFLauout, name, "m_name", "m_handle");
            // For versions before 13 the name test alone decides; the length check keeps
            // Substring(0, 12) in range.
            if (PaperHandle != null || (version < 13 && (name.Length > 11 && name.Substring(0, 12).ToUpper() == "*PAPER_SPACE")))
            {
                vdLayout LayOut = null;
                string paperlayout = blockslist.SearchList(checkBlocksorLayout.DXFLauout, block.Name, "m_name", "m_handle1");
                if (paperlayout == null)
                    LayOut = MainDoc.LayOuts.Add("Layout1");
                else
                    LayOut = MainDoc.LayOuts.Add(paperlayout);
                // activehandle becomes the layout name before the entities are read, and the block
                // itself is never added.
                activehandle = LayOut.Name;
                ReadEntities(LayOut.Entities);
                return;
            }
            // Pre-13 anonymous blocks get the "VD_ANONYM_" prefix in place of "*" and are added to
            // Blocks by name.
            if (version < 13 && block.Name.StartsWith("*"))
            {
                block.Name = "VD_ANONYM_" + block.Name.Substring(1, block.Name.Length - 1);
                MainDoc.Blocks.Add(block.Name);
            }
            // An external reference keeps only its path; its entities are not read.
            if (IsExtRef)
                block.ExternalReferencePath = ExternalReferencePath;
            else
                ReadEntities(block.Entities); ;
            block.IsXrefUnloaded = IsXrefUnloaded;
            // nm drops the first character of the name and prefixes "VD_ANONYM_", e.g. "*U3"
            // becomes "VD_ANONYM_U3".
            string nm = "VD_ANONYM_" + block.Name.Substring(1, block.Name.Length - 1);
            //Anonymous block
            if (_handle == "")
            {
                // With no owner handle, nm is used if Blocks already has it; otherwise a name
                // built from the handle found in blockslist is used, and if none is found the name
                // is left as it is.
                if (MainDoc.Blocks.FindName(nm) != null)
                    block.Name = nm;
                else
                {
                    string handle = blockslist.SearchList(checkBlocksorLayout.DXFBlock, nm,
                        "m_name", "m_handle1");
                    if (handle != null)
                        block.Name = "VD_ANONYM_" + handle;
                }
            }
            //Anonymous block
            if (block.Name.StartsWith("*"))
            {
                // A name still starting with "*" becomes nm, or, with an owner handle and no block
                // named nm, "VD_ANONYM_" plus that handle.
                if (_handle == "")
                    block.Name = nm;
                else
                {
                    if (MainDoc.Blocks.FindName(nm) != null)
                        block.Name = nm;
                    else
                        block.Name = "VD_ANONYM_" + _handle;
                }
            }
            // The block is added under its final name only after its entities have been read.
            MainDoc.Blocks.AddItem(block);
        }

        /// <summary>
        /// Re-decodes a string through encoder when one is set, then passes it through
        /// vdfReader.ConvertString in every case.
        /// </summary>
        private string ConvertString(string str)
        {
            if (encoder != null)
            {
                // Strings containing "\M+" skip re-decoding and go straight to
                // vdfReader.ConvertString.
                int ind = str.IndexOf("\\M+");
                if (ind == -1)
                {
                    // The characters are turned back into code page 1252 bytes and those bytes are
                    // decoded with encoder.
                    byte[] bytes = Encoding.GetEncoding(1252).GetBytes(str.ToCharArray());
                    str = encoder.GetString(bytes);//Convert to another encoding
                }
            }
            return vdfReader.ConvertString(str);
        }

        /// <summary>
        /// Returns a line type for a pen style name: BYBLOCK, BYLAYER and CONTINUOUS, in any case,
        /// map to the built-in entries; any other name is looked up and added if missing.
        /// </summary>
        private vdLineType ConvertLineType(String penstyle, vdLineTypes linetypes)
        {
            vdLineType lt = null;
            switch (penstyle.ToUpper())
            {
                case "BYBLOCK":
                    return linetypes.ByBlock;
                case "BYLAYER":
                    return linetypes.ByLayer;
                case "CONTINUOUS":
                    return linetypes.Solid;
                default:
                    break;
            }
            // The lookup uses the name as given, not upper-cased.
            lt = linetypes.FindName(penstyle);
            if (lt != null)
                return linetypes.FindName(penstyle);
            else
                return linetypes.Add(penstyle);
        }

        /// <summary>
        /// Swaps color indices 0 and 256 and returns all others as they are, e.g. 0 gives 256, 256
        /// gives 0, 7 gives 7.
        /// </summary>
        private short fixcolor(short color)
        {
            if (color == 0) return 256;
            if (color == 256) return 0;
            return color;
        }
    }

}
