/*
 * Writes the symbol-table part of a DXF file from the in-memory drawing: text styles, empty VIEW
 * and UCS tables, registered application names, block records and dimension styles, plus VIEWPORT
 * entities and the per-figure dispatch for block contents. Each table follows one pattern. A TABLE
 * header gets a freshly created handle, owner 0, the AcDbSymbolTable subclass and an entry count
 * in code 70. Then comes one record per live item, pointing back to the table handle through code
 * 330, and finally ENDTAB. AddBlockRecords fills BlockHandles, dimsDict and generalhandle, and
 * AddDimStyles looks arrow blocks up in BlockHandles, so block records must be emitted before
 * dimension styles.
 */
using System;
using System.Collections;
using MiviTro.Geometry;
using MiviTro.Generics;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Serialize;

namespace talveRia
{
    //*****************************************************************
    /// <summary>
    /// This class Saves the vdocument to a dxf file.
    /// </summary>

    public partial class vdDXFSAVE
    {

        /// <summary>
        /// Emits the STYLE table. The entry count uses GetNotDeletedItems, and the loop skips items
        /// whose Deleted flag is set.
        /// </summary>
        private void AddTextStyles()
        {
            AddRecord(0, "TABLE");
            AddRecord(2, "STYLE");
            // The table handle is kept so every STYLE record can name it as owner through code
            // 330.
            string style_handle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
            AddRecord(5, style_handle);
            AddRecord(330, "0");

            AddRecord(100, "AcDbSymbolTable");
            AddRecord(70, MainDoc.TextStyles.GetNotDeletedItems().Length.ToString()); //number of entries




            foreach (vdTextstyle ent in MainDoc.TextStyles)
            {
                if (!ent.Deleted)
                {
                    AddRecord(0, "STYLE");
                    AddRecord(5, ent.Handle.ToStringValue());
                    AddRecord(330, style_handle);
                    AddRecord(100, "AcDbSymbolTableRecord");
                    AddRecord(100, "AcDbTextStyleTableRecord");
                    string tablename = ent.Name;
                    // The validated name, not the raw one, is what the flag and XData tests below
                    // check for emptiness.
                    tablename = ValidateTableName(tablename);
                    //Recover...
                    if (ent.Name.StartsWith("RECOVER"))
                    {
                        // Styles whose original name starts with RECOVER are written with an empty
                        // name. This also suppresses the ACAD XData below and makes flag 70 equal
                        // to 1, unless the name contains a pipe.
                        AddRecord(2, "");
                        tablename = "";
                    }
                    else
                    {
                        AddRecord(2, StringToDXF(tablename));
                    }
                    // Flag 70 is 16 when the original name contains a pipe, the DXF marker for an
                    // externally dependent entry. It is 1 when the written name is empty and 0
                    // otherwise.
                    if (ent.Name.Contains("|"))
                        AddRecord(70, "16");
                    else if (tablename == "")
                        AddRecord(70, "1");
                    else
                        AddRecord(70, "0");
                    // Height, width factor and obliquing angle are written as doubles. Code 71
                    // carries the text generation flag as the integer from its hash code.
                    AddRecord(40, ent.Height);
                    AddRecord(41, ent.WidthFactor);
                    AddRecord(50, ent.Extra.ObliquingAngle);
                    AddRecord(71, ent.Flag.GetHashCode().ToString());
                    AddRecord(42, 0.2);
                    // Font names ending in .shx, compared after lowering case, are written as
                    // stored. Any other font file is first passed through StringToDXF; apart from
                    // that, both branches write the same codes.
                    if (ent.FontFile.ToLower().EndsWith(".shx"))
                    {
                        AddRecord(3, ent.FontFile);
                        AddRecord(4, ent.BigFontFile);
                        if (tablename != "")
                        {
                            // Only named styles get this ACAD XData: the font name in 1000 and a
                            // 1071 bit mask where bold adds 0x2000000 and italic 0x1000000. A bold
                            // italic style therefore writes 50331648 and a plain one writes 0.
                            AddRecord(1001, "ACAD");
                            AddRecord(1000, ent.FontFile);
                            int iflag = 0;
                            if (ent.Extra.Bold)
                                iflag += 0x2000000;
                            if (ent.Extra.IsItalic)
                                iflag += 0x1000000;
                            AddRecord(1071, iflag.ToString());
                        }

                    }
                    else
                    {
                        string newfile = StringToDXF(ent.FontFile);
                        AddRecord(3, newfile);
                        AddRecord(4, ent.BigFontFile);
                        if (tablename != "")
                        {
                            // Same XData as the .shx branch, but with the converted font name in
                            // code 1000.
                            AddRecord(1001, "ACAD");
                            AddRecord(1000, newfile);
                            int iflag = 0;
                            if (ent.Extra.Bold)
                                iflag += 0x2000000;
                            if (ent.Extra.IsItalic)
                                iflag += 0x1000000;
                            AddRecord(1071, iflag.ToString());
                        }
                    }
                    // Custom XProperties are appended after the fixed codes of the record.
                    if (ent.XProperties.Count > 0)
                        Addxproperties(ent);
                }
            }
            AddRecord(0, "ENDTAB");
        }

        /// <summary>
        /// Writes the VIEW and UCS tables with a header and zero entries each; both headers still
        /// take a fresh handle from the document.
        /// </summary>
        private void AddView_UCS()
        {
            AddRecord(0, "TABLE");
            AddRecord(2, "VIEW");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(330, "0");

            AddRecord(100, "AcDbSymbolTable");
            AddRecord(70, "0"); //number of entries

            AddRecord(0, "ENDTAB");

            //UCS Table
            AddRecord(0, "TABLE");
            AddRecord(2, "UCS");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(330, "0");

            AddRecord(100, "AcDbSymbolTable");
            AddRecord(70, "0"); //number of entries
            AddRecord(0, "ENDTAB");

        }
        /// <summary>
        /// Emits the APPID table. It registers each fixed application name the drawing's
        /// XProperties names lack, one name for embedded images, one for version 2013 and every
        /// non-empty XProperties name.
        /// </summary>
        private void AddAPPID()
        {
            // The entry count starts at 4 and adds the XProperties names, one for any embedded
            // image and one for version 2013. For example, 3 names, an embedded image and version
            // 2013 give 4 + 3 + 1 + 1 = 9.
            int num = 4;
            StringArray applist = MainDoc.GetAllXpropertiesNames();
            num = num + applist.Count;
            bool hasimage = false;
            // hasimage becomes true if at least one image definition is embedded; the loop does
            // not stop early.
            foreach (vdImageDef imdef in MainDoc.Images)
            {
                if (imdef.IsEmbeded)
                    hasimage = true;

            }
            if (hasimage)
                num++;
            if (version == 2013) num++;
            AddRecord(0, "TABLE");//0
            AddRecord(2, "APPID");
            // Every APPID record below uses this handle as its owner in code 330 and gets its own
            // new handle.
            String APPIDhandle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
            AddRecord(5, APPIDhandle);
            AddRecord(330, "0");
            AddRecord(100, "AcDbSymbolTable");
            AddRecord(70, num.ToString()); //number of entries
            // Each fixed name is written here only when the drawing's own list lacks it. A fixed
            // name already in the list is then written once, by the loop at the end, rather than
            // twice.
            if (!applist.Contains("VDEXTRAPARAM", true))
            {
                AddRecord(0, "APPID");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(330, APPIDhandle);
                AddRecord(100, "AcDbSymbolTableRecord");
                AddRecord(100, "AcDbRegAppTableRecord");
                AddRecord(2, "VDEXTRAPARAM");
                AddRecord(70, "0");
            }
            if (!applist.Contains("VDEXTRASOLID2D", true))
            {
                AddRecord(0, "APPID");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(330, APPIDhandle);
                AddRecord(100, "AcDbSymbolTableRecord");
                AddRecord(100, "AcDbRegAppTableRecord");
                AddRecord(2, "VDEXTRASOLID2D");
                AddRecord(70, "0");
            }
            if (!applist.Contains("VD_TEMPHATCH", true))
            {
                AddRecord(0, "APPID");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(330, APPIDhandle);
                AddRecord(100, "AcDbSymbolTableRecord");
                AddRecord(100, "AcDbRegAppTableRecord");
                AddRecord(2, "VD_TEMPHATCH");
                AddRecord(70, "0");
            }
            if (!applist.Contains("ACAD", true))
            {
                AddRecord(0, "APPID");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(330, APPIDhandle);
                AddRecord(100, "AcDbSymbolTableRecord");
                AddRecord(100, "AcDbRegAppTableRecord");
                AddRecord(2, "ACAD");
                AddRecord(70, "0");
            }

            if (!applist.Contains("PE_URL", true))
            {
                AddRecord(0, "APPID");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(330, APPIDhandle);
                AddRecord(100, "AcDbSymbolTableRecord");
                AddRecord(100, "AcDbRegAppTableRecord");
                AddRecord(2, "PE_URL");
                AddRecord(70, "0");
            }
             
            // VD_IMAGEDEF_NAME is registered only when some image definition is embedded.
            if (hasimage)
            {//embeded images
                AddRecord(0, "APPID");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(330, APPIDhandle);
                AddRecord(100, "AcDbSymbolTableRecord");
                AddRecord(100, "AcDbRegAppTableRecord");
                AddRecord(2, "VD_IMAGEDEF_NAME");
                AddRecord(70, "0");
            }
            // HATCHBACKGROUNDCOLOR is registered only for version 2013 output.
            if (version == 2013)
            {
                AddRecord(0, "APPID");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(330, APPIDhandle);
                AddRecord(100, "AcDbSymbolTableRecord");
                AddRecord(100, "AcDbRegAppTableRecord");
                AddRecord(2, "HATCHBACKGROUNDCOLOR");
                AddRecord(70, "0");
            }
            foreach (string app in applist)
            {
                // Empty names are skipped here, but they are still part of applist.Count used for
                // code 70.
                if (app != "")
                {
                    AddRecord(0, "APPID");
                    AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                    AddRecord(330, APPIDhandle);
                    AddRecord(100, "AcDbSymbolTableRecord");
                    AddRecord(100, "AcDbRegAppTableRecord");
                    AddRecord(2,app);
                    AddRecord(70, "0");
                }
            }
            AddRecord(0, "ENDTAB");
        }
        /// <summary>
        /// Emits BLOCK_RECORD entries in order: model space, layouts, named blocks, one anonymous
        /// record per live dimension, and one per proxy figure that explodes to something, unless
        /// custom objects are exploded on save. Each record's name and handle go into BlockHandles
        /// so later lookups by block name find the handle.
        /// </summary>
        private void AddBlockRecords()
        {
            AddRecord(0, "TABLE");//0
            AddRecord(2, "BLOCK_RECORD");
            string block_record_handle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
            AddRecord(5, block_record_handle);
            AddRecord(330, "0");
            AddRecord(100, "AcDbSymbolTable");
            // Entry count is live blocks plus live layouts plus one for model space, so 5 blocks
            // and 2 layouts write 8. Dimension and proxy records added further down are not part
            // of this sum.
            int val = MainDoc.Blocks.GetNotDeletedItems().Length + MainDoc.LayOuts.GetNotDeletedItems().Length + 1;
            AddRecord(70, val.ToString()); //number of entries
            // Model Space
            AddRecord(0, "BLOCK_RECORD");
            string handle = (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
            // The model-space record handle is kept in generalhandle, outside this method's
            // locals.
            generalhandle = handle;
            AddRecord(5, handle);
            AddRecord(330,block_record_handle);
            AddRecord(100, "AcDbSymbolTableRecord");
            AddRecord(100, "AcDbBlockTableRecord");
            AddRecord(2, "*Model_Space"); // sets the name of block entry
            // Code 340 links the record to the model layout's handle.
            AddRecord(340, MainDoc.Model.Handle.ToStringValue());
            BlockHandles.AddItem(new BlkRecord("*Model_Space", handle));
            // count starts at -1, so the first live layout is named *Paper_Space and the rest get
            // numbered suffixes. With layouts A, B and C the names are *Paper_Space, *Paper_Space0
            // and *Paper_Space1.
            int count = -1;
            string name = "";
            foreach (vdLayout lay in MainDoc.LayOuts)
            {
                if (!lay.Deleted)
                {
                    // For version 14 the loop stops once count reaches 0, that is after the first
                    // live layout, so only one paper-space record is written.
                    if (version == 14)
                        if (count == 0)
                            break;
                    AddRecord(0, "BLOCK_RECORD");
                    handle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
                    AddRecord(5, handle);
                    AddRecord(330, block_record_handle);
                    AddRecord(100, "AcDbSymbolTableRecord");
                    AddRecord(100, "AcDbBlockTableRecord");
                    if (count >= 0)
                        name = "*Paper_Space" + count.ToString(); //sets the name of the block entry
                    else
                        name = "*Paper_Space";
                    AddRecord(2, name);
                    // Layout records point to their layout object through code 340.
                    AddRecord(340, lay.Handle.ToStringValue());
                    BlockHandles.AddItem(new BlkRecord(name, handle));
                    count++;

                }
            }

            foreach (vdBlock ent in MainDoc.Blocks)
            {
                if (!ent.Deleted)
                {
                    // Progress is ticked once per live block.
                    MainDoc.MeterProgress.Progress();
                    AddRecord(0, "BLOCK_RECORD");
                    handle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
                    AddRecord(5, handle);
                    AddRecord(330, block_record_handle);
                    AddRecord(100, "AcDbSymbolTableRecord");
                    AddRecord(100, "AcDbBlockTableRecord");
                    // The written name goes through ValidateTableName and StringToDXF, but
                    // BlockHandles stores the original name. Lookups such as the arrow block
                    // search in AddDimStyles therefore use the name as held in the document.
                    AddRecord(2, StringToDXF(ValidateTableName(ent.Name))); //sets the name of block entry
                    AddRecord(340, "0");
                    BlockHandles.AddItem(new BlkRecord(ent.Name, handle));
                }
            }

            
                // dims is a field filled from GetDimensions, and dimsDict later pairs each
                // dimension with the block built for it.
                dims = GetDimensions();
            
            


            // Each live dimension gets an anonymous record named *D followed by its own handle,
            // plus a new vdBlock holding the dimension's exploded figures.
            foreach (vdDimension dim in dims)
                {
                    if (!dim.Deleted)
                    {
                        AddRecord(0, "BLOCK_RECORD");
                        handle = (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
                        AddRecord(5, handle);
                        AddRecord(330, block_record_handle);
                        AddRecord(100, "AcDbSymbolTableRecord");
                        AddRecord(100, "AcDbBlockTableRecord");
                        string newWBlkName = "*D" + dim.Handle.ToStringValue();
                        AddRecord(2,newWBlkName ); //sets the name of block entry
                        vdBlock newBlk = new vdBlock();
                        newBlk.SetUnRegisterDocument(MainDoc);
                        newBlk.setDocumentDefaults();
                        newBlk.Handle.InternalSetValue(MainDoc.CreateNewHandle());
                        newBlk.Name = newWBlkName;
                        // The matrix combines the dimension's ECS matrix with a z shift equal to
                        // the line position's z in ECS coordinates, then is inverted and applied
                        // to every exploded figure. With an identity ECS and a line position at z
                        // = 5, the inverse is a shift of -5 in z, so figures drawn at z = 5 land
                        // at z = 0 in the block.
                        Matrix mt = new Matrix();
                        gPoint ljp = dim.ECSMatrix.GetInvertion().Transform(dim.LinePosition);
                        mt.Multiply(dim.ECSMatrix);
                        mt.TranslateMatrix(0.0, 0.0, ljp.z);
                        mt.Invert();
                        vdEntities exEnts = dim.Explode();
                        foreach (vdFigure fig in exEnts)
                        {
                            fig.Transformby(mt);
                            // Each exploded figure is given a new handle from the document before
                            // it joins the block.
                            fig.Handle.InternalSetValue(MainDoc.CreateNewHandle());
                            newBlk.Entities.AddItem(fig);
                        }
                        BlockHandles.AddItem(new BlkRecord(newWBlkName, handle));
                        vdBlock block = null;
                        // The block is stored in dimsDict, and code 340 written, only when the
                        // dimension has no entry or a null one. Otherwise the newly built block is
                        // dropped and the record ends without code 340.
                        bool res = dimsDict.TryGetValue(dim, out block);
                        if (!res || block == null)
                        {
                            dimsDict.Add(dim, newBlk);
                            AddRecord(340, "0");
                        }
                    }
                }
             
        
                string newvdExplodeBlkName = "";
                // When custom objects are not exploded on save, each proxy figure in Handlelist
                // that explodes to at least one entity gets a record named vdExplode_ followed by
                // its handle. Proxies that explode to null or to nothing get none.
                if (!MainDoc.ExplodeCustomObjectsOnSave)
                {
                    foreach (DictionaryEntry ent in Handlelist)
                    {
                        if (ent.Value is IvdProxyFigure)
                        {
                            vdFigure fig = ent.Value as vdFigure;
                            if (fig != null)
                            {
                                vdEntities exEnts = fig.Explode();
                                if (exEnts != null)
                                {
                                    if (exEnts.Count >= 1)
                                    {
                                        AddRecord(0, "BLOCK_RECORD");
                                        handle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
                                        AddRecord(5, handle);
                                        AddRecord(330, block_record_handle);
                                        AddRecord(100, "AcDbSymbolTableRecord");
                                        AddRecord(100, "AcDbBlockTableRecord");
                                        newvdExplodeBlkName = "vdExplode_" + fig.Handle.ToStringValue();
                                        AddRecord(2, newvdExplodeBlkName); //sets the name of block entry
                                        AddRecord(340, "0");
                                        BlockHandles.AddItem(new BlkRecord(newvdExplodeBlkName, handle));
                                    }
                                }
                            }
                        }
                    }
                }
            
            AddRecord(0, "ENDTAB");
        }

        /// <summary>
        /// Emits the DIMSTYLE table. Its records are identified by code 105 rather than 5, as DXF
        /// uses for this table, and reference the text style and arrow block by handle.
        /// </summary>
        private void AddDimStyles()
        {
            AddRecord(0, "TABLE");
            AddRecord(2, "DIMSTYLE");
            string dim_handle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
            AddRecord(5, dim_handle);
            AddRecord(330, "0");

            AddRecord(100, "AcDbSymbolTable");
            AddRecord(70, MainDoc.DimStyles.GetNotDeletedItems().Length.ToString()); //number of entries

            // Only versions later than 1999 get the AcDbDimStyleTable subclass, whose code 71 uses
            // the full DimStyles count including deleted entries. The 340 handle list after it is
            // written for every version.
            if (version > 1999)
            {
                AddRecord(100, "AcDbDimStyleTable");
                AddRecord(71, MainDoc.DimStyles.Count.ToString());
            }
            foreach (vdDimstyle ent in MainDoc.DimStyles)
            {
                if (!ent.Deleted)
                {
                    AddRecord(340, ent.Handle.ToStringValue());

                }
            }

            // This second pass writes the records themselves, walking the collection in the same
            // order as the handle list above.
            foreach (vdDimstyle ent in MainDoc.DimStyles)
            {

                if (!ent.Deleted)
                {
                    AddRecord(0, "DIMSTYLE");
                    AddRecord(105, ent.Handle.ToStringValue());
                    AddRecord(330, dim_handle);
                    AddRecord(100, "AcDbSymbolTableRecord");
                    AddRecord(100, "AcDbDimStyleTableRecord");
                    string newname = ValidateTableName(ent.Name);
                    AddRecord(2, StringToDXF(newname));
                    // As with text styles, a pipe in the name sets flag 70 to 16.
                    if (ent.Name.Contains("|"))
                        AddRecord(70, "16");
                    else
                        AddRecord(70, "0");
                    AddRecord(41, ent.ArrowSize);
                    // Optional values are written only when they differ from a default: a suffix
                    // when not empty, colors when not ByLayer, zero suppression when not None.
                    if (ent.PostString != "")
                        AddRecord(3, ent.PostString);
                    if (!ent.ExtLineColor.ByLayer)
                        AddRecord(177, fixColor(ent.ExtLineColor));
                    AddRecord(42, ent.ExtLineDist2);
                    AddRecord(44, ent.ExtLineDist1);
                    // Codes 75 and 76 suppress the first and second extension lines. A visible
                    // extension line writes 0 for both and a hidden one 1 for both.
                    if (ent.ExtLineVisible)
                    {
                        AddRecord(75, "0");
                        AddRecord(76, "0");
                    }
                    else
                    {
                        AddRecord(75, "1");
                        AddRecord(76, "1");
                    }

                    AddRecord(40, ent.ScaleFactor);
                    // Both 281 and 282 take the same LineIsInvisible value, with true written as 1
                    // and false as 0. Enum settings below are likewise written through
                    // GetHashCode.
                    AddRecord(281, ent.LineIsInvisible.GetHashCode().ToString());
                    AddRecord(282, ent.LineIsInvisible.GetHashCode().ToString());
                    AddRecord(275, ent.DimAunit.GetHashCode().ToString());
                    AddRecord(277, ent.DimLunit.GetHashCode().ToString());
                    AddRecord(179, ent.DimAdec.ToString());
                    AddRecord(71, ent.DimTol.GetHashCode().ToString());
                    AddRecord(47, ent.DimTp);
                    AddRecord(48, ent.DimTm);
                    if (ent.DimZin != LUnits.LZeroSuppression.None)
                        AddRecord(78, ent.DimZin.GetHashCode().ToString());
                    if (ent.DimaZin != AUnits.AZeroSuppression.None)
                        AddRecord(79, ent.DimaZin.GetHashCode().ToString());
                    if (!ent.DimLineColor.ByLayer)
                    {

                        AddRecord(176, fixColor(ent.DimLineColor));
                    }
                    if (!ent.TextColor.ByLayer)
                    {

                        AddRecord(178, fixColor(ent.TextColor));
                    }
                    // Text height is omitted when it equals 0 within the equality tolerance, and
                    // the linear scale factor when it equals 1. A scale of 1.0 writes nothing for
                    // 144, while 2.5 writes 2.5.
                    if (!Globals.AreEqual(ent.TextHeight, 0.0, equality))
                        AddRecord(140, ent.TextHeight);
                    AddRecord(147, ent.TextDist);
                    AddRecord(280, "0");
                    AddRecord(77, ent.TextVerJust.GetHashCode().ToString());
                    AddRecord(73, ent.TextHorRotation.GetHashCode().ToString());
                    if (!Globals.AreEqual(ent.LinearScaleFactor, 1.0, equality))
                        AddRecord(144, ent.LinearScaleFactor);

                    AddRecord(271, ent.DecimalPrecision.ToString());


                    // The text style is found by its converted name; if no style matches, no 340
                    // reference is written.
                    vdTextstyle lt = MainDoc.TextStyles.FindName(StringToDXF(ent.TextStyle.Name));
                    if (lt != null)
                        AddRecord(340, lt.Handle.ToStringValue());

                    // The arrow block is referenced only when it is not VDDIM_DEFAULT, exists
                    // among the document's blocks and has a handle in BlockHandles, so
                    // AddBlockRecords must have run first. The same handle is written for codes
                    // 342, 343 and 344.
                    if ((ent.ArrowBlock != null) && (ent.ArrowBlock.Name != "VDDIM_DEFAULT"))
                    {
                        vdBlock blk = MainDoc.Blocks.FindName(ent.ArrowBlock.Name);
                        if (blk != null)
                        {
                            string newblkName = BlockHandles.FindHandleFromBlockTable(ent.ArrowBlock.Name);
                            if (newblkName != "")
                            {
                                AddRecord(342, newblkName);
                                AddRecord(343, newblkName);
                                AddRecord(344, newblkName);
                            }
                        }
                    }

                    if (ent.XProperties.Count > 0)
                        Addxproperties(ent);

                }
            }

            AddRecord(0, "ENDTAB");
        }

        /// <summary>
        /// Writes one VIEWPORT entity in paper space (code 67 set to 1, layer 0), owned by belongs,
        /// and records its name and handle in viewporthandles. Centre and view height come from the
        /// layout, while direction, target and twist angle are derived from World2ViewMatrix by
        /// MatrixViewProperties.
        /// </summary>
        private void AddViewport(vdLayout lay, string name, int count, string belongs)
        {
            // Render mode maps to code 281: Wire2d 0, Wire3d 1, Hide 2, Shade 3, ShadeOn 5; any
            // other mode keeps 0.
            int ivar = 0;
            if (lay.RenderMode == vdRender.Mode.Wire2d)
                ivar = 0;
            else if (lay.RenderMode == vdRender.Mode.Wire3d)
                ivar = 1;
            else if (lay.RenderMode == vdRender.Mode.Hide)
                ivar = 2;
            else if (lay.RenderMode == vdRender.Mode.Shade)
                ivar = 3;
            else if (lay.RenderMode == vdRender.Mode.ShadeOn)
                ivar = 5;
            gPoint target;
            Vector direction;
            double angle;
            MatrixViewProperties(lay.World2ViewMatrix, out target, out direction, out angle);
            AddRecord(0, "VIEWPORT");
            string handle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
            AddRecord(5, handle);
            viewporthandles.AddItem(new BlkRecord(name, handle));
            AddRecord(330, belongs);
            AddRecord(100, "AcDbEntity");
            AddRecord(67, "1");
            AddRecord(8, "0");
            AddRecord(100, "AcDbViewport");
            gPoint viewcenter = lay.ViewCenter;
            AddRecord(10, viewcenter.x);
            AddRecord(20, viewcenter.y);
            AddRecord(30, viewcenter.z); //30
            // Many of the following codes are written as constants rather than read from the
            // layout.
            AddRecord(40, 24.97);    //40 //viewport width in paper space units
            AddRecord(41, lay.ViewSize);  // 41 //viewport height in paper space units
            AddRecord(68, "1");  //68
            AddRecord(69, "1");  // 69      //viewport ID
            AddRecord(12, viewcenter.x);  // 12
            AddRecord(22, viewcenter.y);  // 22
            AddRecord(13, 0.0);  // 13
            AddRecord(23, 0.0);  // 23
            AddRecord(14, 1.0);  // 14
            AddRecord(24, 1.0);  // 24
            AddRecord(15, 1.0);  // 15
            AddRecord(25, 1.0);  // 25
            AddRecord(16, direction.x);  // 16
            AddRecord(26, direction.y);  // 26
            AddRecord(36, direction.z);  // 36
            AddRecord(17, target.x);  // 17 
            AddRecord(27, target.y);  // 27
            AddRecord(37, target.z);  // 37
            AddRecord(42, 50.0);  // 42
            AddRecord(43, 0.0);  // 43
            AddRecord(44, 0.0);  // 44
            AddRecord(45, lay.ViewSize);  // 45 //View height (in model space units) 
            AddRecord(50, 0.0);  // 50
            // The twist angle comes back in radians and is converted to degrees, so 1.5708 becomes
            // about 90.
            AddRecord(51, Globals.RadiansToDegrees(angle));  // 51
            AddRecord(72, "1000");  // 72
            AddRecord(90, "32800");  // 90
            AddRecord(1, "");  // 1 //special string
            AddRecord(281, ivar.ToString());  // 281 render mode
            AddRecord(71, "1");  // 71
            AddRecord(74, "0");  // 74
            AddRecord(110, 0.0);  // 110 
            AddRecord(120, 0.0);  // 120
            AddRecord(130, 0.0);  // 130
            AddRecord(111, 1.0);  // 111
            AddRecord(121, 0.0);  // 121
            AddRecord(131, 0.0);  // 131
            AddRecord(112, 0.0);  // 112
            AddRecord(122, 1.0);  // 122
            AddRecord(132, 0.0);  // 132
            AddRecord(79, "0");  // 79
            AddRecord(146, 0.0);  // 146
        }
        /// <summary>
        /// Writes every live figure of FromWhere, passing owner and add67 unchanged to the writer
        /// chosen from GetFigureType. A type with no matching case writes nothing.
        /// </summary>
        private void addblkentities(vdEntities FromWhere, string owner, bool add67)
        {
            // Viewport numbering starts at 1 and grows only after a viewport is written, so the
            // first viewport gets 1 and the second 2. Proxy and unknown figures receive the
            // current number without changing it.
            int countofviewports = 1;
            foreach (vdFigure ent in FromWhere)
            {
                if (!ent.Deleted)
                    {
                    // Progress advances once per live figure.
                    MainDoc.MeterProgress.Progress();
                    figuretype type = GetFigureType(ent);
                    switch (type)
                    {
                        case figuretype.line:
                            AddLine(ent, owner, add67);
                            break;
                        case figuretype.circle:
                            AddCircle(ent, owner, add67);
                            break;
                        case figuretype.arc:
                            AddArc(ent, owner, add67);
                            break;
                        case figuretype.ellipse:
                            AddEllipse(ent, owner, add67);
                            break;
                        case figuretype.polyline:
                            AddPolyline(ent, owner, add67);
                            break;
                        case figuretype.text:
                            AddText(ent, owner, add67);
                            break;
                        case figuretype.Mtext:
                            AddMText(ent, owner, add67, "");
                            break;
                        case figuretype.dimension:
                            AddDimension(ent, owner, add67);
                            break;
                        case figuretype.insert:
                            AddInsert(ent, owner, add67);
                            break;
                        case figuretype.polyhatch:
                            AddPolyhatch(ent, owner, add67);
                            break;
                        case figuretype.rect:
                            AddRect(ent, owner, add67);
                            break;
                        case figuretype.polyface:
                            AddPolyface(ent, owner, add67);
                            break;
                        case figuretype.multiline:
                            AddMultiline(ent, owner, add67);
                            break;
                        case figuretype.attdef:
                            AddAttrib(ent, owner, add67);
                            break;
                        case figuretype.image:
                            AddImage(ent, owner, add67);
                            break;
                        case figuretype.point:
                            AddPoint(ent, owner, add67);
                            break;
                        case figuretype.vd3dface:
                            Add3DFace(ent, owner, add67);
                            break;
                        case figuretype.Infinity:
                            AddInfinity(ent, owner, add67);
                            break;
                        case figuretype.Leader:
                            AddLeader(ent, owner, add67);
                            break;
                        case figuretype.viewport:
                            AddEntityViewport(ent,owner, countofviewports, add67);
                            countofviewports++;
                            break;
                        // Proxy and unknown figures both go through AddProxyEntity.
                        case figuretype.Proxy:
                            AddProxyEntity(ent, owner, countofviewports,add67);
                            break;
                        case figuretype.unknown:
                            AddProxyEntity(ent, owner, countofviewports,add67);
                            break;


                    }
                }
            }

        }
    }
}
