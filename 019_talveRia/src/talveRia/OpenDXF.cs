/*
 * Reads DXF entity records for block attributes, block inserts and lightweight polylines into
 * MiviTro document objects, as part of the vdDXFopen reader. Each Add method creates its figure
 * unregistered to MainDoc and applies defaults and common values. It then loops ReadCurrentRecord
 * over the shared CurrentRecord until group code 0 starts the next entity, switching on each group
 * code and leaving shared codes to IsCommonProperty. Points read in object coordinates are mapped
 * to world coordinates by a matrix built from the extrusion vector. A layout name taken from code
 * 330, or from the paper-space flag, decides where the figure is added.
 */
using System;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Serialize;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using System.Globalization;
using MiviTro.Professional.ThumbnailBuilder;
using System.Collections.Generic;
using Activator = MiviTro.Serialize.Activator;

namespace talveRia
{
    public partial class vdDXFopen
    {
        /// <summary>
        /// Reads one ATTRIB or ATTDEF entity from the current record on. An isdef of -1 builds a
        /// vdAttribDef and adds it to addtoblk; any other value builds a vdAttrib and adds it to
        /// addto, so the collection not used may be null. It returns with the record sitting on the
        /// next group code 0, which callers rely on to see the following entity type.
        /// </summary>
        private void Addattribute(vdAttribs addto, vdEntities addtoblk, int isdef)
        {
            // Typed as vdText so the shared text properties can be set in the loop before the end
            // of the method casts back to the concrete type.
            vdText newatt;
            if (isdef == -1)
            {              
                newatt = new vdAttribDef();
            }
            else
            {
                newatt = new vdAttrib();
            }
            // Created unregistered to MainDoc and given document defaults before InitFigureValues,
            // so values read from the file override those defaults.
            newatt.SetUnRegisterDocument(MainDoc);
            newatt.setDocumentDefaults();
            InitFigureValues((vdFigure) newatt, addtoblk);
            // Baseline-left, width factor 1 and rotation 0 are what remain when the record has no
            // code 72, 74, 41 or 50.
            newatt.VerJustify = VdConstVerJust.VdTextVJustBaseline;
            newatt.HorJustify = VdConstHorJust.VdTextHJustLeft;
            newatt.WidthFactor = 1.0;
            newatt.Rotation = 0.0;
            // Keeps the raw code 72 value so a later code 74 of 0 can tell the middle case (4)
            // apart from plain baseline text.
            int horjust = 0;
            // Codes 10/20/30 fill alignpoint and 11/21/31 fill insertpoint; which of them becomes
            // InsertionPoint is decided after the loop from the justification.
            gPoint insertpoint = new gPoint();
            gPoint alignpoint = new gPoint();
            string val = "";
            string tag = "";
            // Used when the record carries no code 7.
            string style = "Standard";
            bool invisible = false;
            bool constant = false;
            // temp aliases CurrentRecord and is tested again after each ReadCurrentRecord, so
            // every loop here relies on that call refreshing this same record object.
            DxfRecord temp = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                // Shared codes such as layer or color are consumed by IsCommonProperty; only the
                // remaining codes reach the switch.
                if(!IsCommonProperty(newatt, temp))
                {
                    switch (temp.CodeStr)
                    {
                        // Value (code 1) and tag (code 2) are held in locals and applied to the
                        // typed object after the loop, while code 3 goes straight to TextString.
                        case 1:
                            val = ConvertString(temp.ValueStr);
                            break;
                        case 2:
                            tag = ConvertString(temp.ValueStr);
                            break;
                        case 3:
                            newatt.TextString = ConvertString(temp.ValueStr);
                            break;
                        case 210:
                            newatt.ExtrusionVector.x = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 220:
                            newatt.ExtrusionVector.y = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 230:
                            newatt.ExtrusionVector.z = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 39:
                            newatt.Thickness = ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 70:
                            {
                                // Bit 1 marks the attribute invisible and bit 2 constant; a flag
                                // of 3 sets both, a flag of 2 sets only constant.
                                int flag = int.Parse(temp.ValueStr, NumberStyles.Any);
                                constant = ((flag & 2) == 2);
                                invisible = ((flag & 1) == 1);
                            }
                            break;
                        case 40:
                            newatt.Height = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 41:
                            newatt.WidthFactor = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 50:
                            // The file gives degrees; 90 becomes PI/2 radians.
                            newatt.Rotation = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat()) * Math.PI / 180.0;
                            break;
                        case 71:
                            newatt.Flag = (VdConstTextstyleFlag)int.Parse(temp.ValueStr, NumberStyles.Any);
                            break;
                        case 72:
                            {
                                // Mapping: 0 left, 1 center, 2 right, 3 align, 5 fit, and 4 center
                                // plus vertical center. Any other value leaves the justification
                                // already set.
                                horjust = int.Parse(temp.ValueStr, NumberStyles.Any);
                                int just = int.Parse(temp.ValueStr, NumberStyles.Any);
                                switch (just)
                                {
                                    case 1:
                                        newatt.HorJustify = VdConstHorJust.VdTextHJustCenter;
                                        break;
                                    case 0:
                                        newatt.HorJustify = VdConstHorJust.VdTextHJustLeft;
                                        break;
                                    case 2:
                                        newatt.HorJustify = VdConstHorJust.VdTextHJustRight;
                                        break;
                                    case 5:
                                        newatt.HorJustify = VdConstHorJust.VdTextHJustFit;
                                        break;
                                    case 4:
                                        newatt.HorJustify = VdConstHorJust.VdTextHJustCenter;
                                        newatt.VerJustify = VdConstVerJust.VdTextVJustVCenter;
                                        break;
                                    case 3:
                                        newatt.HorJustify = VdConstHorJust.VdTextHJustAlign;
                                        break;
                                }
                            }
                            break;
                        case 30:
                            alignpoint.z = ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 74:
                            {
                                // Reset to baseline first, so a value outside 0 to 3 leaves
                                // baseline. A value of 0 keeps the vertical center only when code
                                // 72 was 4 earlier in the record; if 74 comes before 72, horjust
                                // is still 0 here, but case 4 of code 72 then sets the vertical
                                // center itself.
                                newatt.VerJustify = VdConstVerJust.VdTextVJustBaseline;
                                int just = int.Parse(temp.ValueStr, NumberStyles.Any);
                                switch (just)
                                {
                                    case 0:
                                        newatt.VerJustify = VdConstVerJust.VdTextVJustBaseline;
                                        if (horjust == 4)
                                        {
                                            newatt.VerJustify = VdConstVerJust.VdTextVJustVCenter;
                                        }
                                        break;
                                    case 1:
                                        newatt.VerJustify = VdConstVerJust.VdTextVJustBottom;
                                        break;
                                    case 2:
                                        newatt.VerJustify = VdConstVerJust.VdTextVJustVCenter;
                                        break;
                                    case 3:
                                        newatt.VerJustify = VdConstVerJust.VdTextVJustTop;
                                        break;
                                }
                            }
                            break;
                        case 7:
                            // Only the name is kept; it is turned into a style after the loop.
                            style = ConvertString(temp.ValueStr);
                            break;
                        case 10:
                            alignpoint.x = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 11:
                            insertpoint.x = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 20:
                            alignpoint.y = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 21:
                            insertpoint.y = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 1001:
                            // HasXprops is given temp, and the loop repeats while the current
                            // record is still code 1001, so several extended-data groups in a row
                            // are handled before the outer loop reads again.
                            do
                            {
                                HasXprops((vdFigure)newatt, new double[3], temp, new gPoint());
                            }
                            while (temp.CodeStr == 1001);
                            break;
                        case 31:
                            insertpoint.z = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                    }
                }
            }
            while (temp.CodeStr != 0);
            // Both points were read in the object coordinate system of the extrusion vector; this
            // matrix maps them to world coordinates.
            Matrix m = new Matrix();
            m.ApplyECS2WCS(newatt.ExtrusionVector);
            alignpoint = m.Transform(alignpoint);
            insertpoint = m.Transform(insertpoint);
            // For baseline-left, align and fit text the code 10 point becomes InsertionPoint and
            // the code 11 point AlignmentPoint; for every other justification the two are swapped.
            if ((newatt.VerJustify == VdConstVerJust.VdTextVJustBaseline && newatt.HorJustify == VdConstHorJust.VdTextHJustLeft) || newatt.HorJustify==VdConstHorJust.VdTextHJustAlign
                                                                                                                                 || newatt.HorJustify == VdConstHorJust.VdTextHJustFit)
            {
                newatt.InsertionPoint = alignpoint;
                newatt.AlignmentPoint = insertpoint;
            }
            else
            {
                newatt.AlignmentPoint = alignpoint;
                newatt.InsertionPoint = insertpoint;
            }
            if (isdef != -1)
            {
                // The attribute's style is registered by name with AddResolveProperty, so the link
                // is made later by the text style collection rather than looked up now.
                vdAttrib newatt1 = (vdAttrib)newatt;
                MainDoc.TextStyles.AddResolveProperty(newatt1, "Style", style);
                newatt1.ValueString = val;
                newatt1.TagString = tag;
                newatt1.InVisibleMode = invisible;
                newatt1.IsConstant = constant;
                addto.AddItem(newatt1);
            }
            else
            {
                vdAttribDef newatt1 = (vdAttribDef)newatt;
                // The definition's style is looked up immediately by name, so it depends on text
                // styles that MainDoc already holds when this entity is read.
                newatt1.Style = MainDoc.TextStyles.FindName(style);
                newatt1.ValueString = val;
                newatt1.TagString = tag;
                newatt1.InVisibleMode = invisible;
                newatt1.IsConstant = constant;
                // Definitions go to the block entity list that was passed in, not to addto.
                addtoblk.AddItem(newatt1);
            }
        }
        /// <summary>
        /// Reads one INSERT entity: block reference, position, scales, rotation, array counts and
        /// spacing. It then places the insert in a layout or in addto and, when code 66 is 1, reads
        /// the following attribute records up to SEQEND.
        /// </summary>
        private void AddInsert(vdEntities addto)
        {
            // Column and row counts and spacing are held in locals and copied onto the insert
            // after the loop.
            int col = 0;
            int rows = 0;
            double coldist = 0;
            double rowdist = 0;
            int hasattrib = 0;
                gPoint pt = new gPoint();
                vdInsert newinsert = new vdInsert();
            // Holds the code 330 value, or the first layout's name for paper-space entities, and
            // is used as a layout name when the insert is placed.
            string shdl = "";
            newinsert.SetUnRegisterDocument(MainDoc);
                newinsert.setDocumentDefaults();
            this.InitFigureValues((vdFigure) newinsert, addto);
            DxfRecord temp = CurrentRecord;
            string currblock;
                do
                {
                    ReadCurrentRecord();
                  
                    if(!IsCommonProperty(newinsert, temp))
                    {
                        switch (temp.CodeStr)
                        {
                            case 2:
                                // Anonymous names start with "*". For "*U5" the blocks list is
                                // searched for "VD_ANONYM_U5"; a hit renames to "VD_ANONYM_" plus
                                // the returned value, otherwise files with version below 13 use
                                // "VD_ANONYM_U5" and newer ones keep "*U5".
                                currblock = this.ConvertString(temp.ValueStr);
                                        if (currblock.StartsWith("*"))
                                        {
                                            string kk = blockslist.SearchList(checkBlocksorLayout.DXFBlock, "VD_ANONYM_" + currblock.Substring(1, currblock.Length - 1),
                                                "m_handle", "m_handle1");
                                            if (kk != null)
                                                currblock = "VD_ANONYM_" + kk;
                                            else if (version < 13)
                                                currblock = "VD_ANONYM_" + currblock.Substring(1, currblock.Length - 1);
                                        }
                                        // Lookup falls back in order: the name as resolved, then
                                        // "VD_ANONYM_" plus the raw value without its first
                                        // character, then Blocks.Add with the resolved name.
                                        vdBlock found = MainDoc.Blocks.FindName(currblock);
                                if (found == null)
                                    found = MainDoc.Blocks.FindName("VD_ANONYM_" + temp.ValueStr.Remove(0, 1));
                                        if (found == null)
                                            found = MainDoc.Blocks.Add(currblock);
                                        // A vdBlock is built by hand only when Blocks.Add also
                                        // returned null.
                                        if (found == null)
                                {
                                    found = new vdBlock();
                                    found.SetUnRegisterDocument(MainDoc);
                                    found.setDocumentDefaults();
                                    found.Name = currblock;
                                    MainDoc.Blocks.AddItem(found);
                                }
                                        // While block definitions are still being read, the insert
                                        // is queued in Resolvetypes with its handle and block name
                                        // so it can be linked to the block again once blocks are
                                        // finished.
                                        if (!((FinishedBlocks)))
                                            Resolvetypes.AddItem(new DXFResolve(checkResolve.InvInsert,newinsert.Handle.ToStringValue(),found.Name,-1));
                                newinsert.Block = found;
                                break;
                            case 10:
                                pt.x = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 20:
                                pt.y = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 30:
                                pt.z = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 41:
                                newinsert.Xscale = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 42:
                                newinsert.Yscale = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 43:
                                newinsert.Zscale = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 50:
                                // Degrees to radians, as for attributes.
                                newinsert.Rotation = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat()) * Math.PI / 180.0;
                                break;
                            case 70:
                                // Codes 70 and 71 give the column and row counts, codes 44 and 45
                                // the column and row spacing.
                                col = int.Parse(temp.ValueStr, NumberStyles.Any);
                                break;
                            case 71:
                                rows = int.Parse(temp.ValueStr, NumberStyles.Any);
                                break;
                            case 44:
                                coldist = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 45:
                                rowdist = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 210:
                                newinsert.ExtrusionVector.x = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 220:
                                newinsert.ExtrusionVector.y = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 230:
                                newinsert.ExtrusionVector.z = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 330:
                                shdl = temp.ValueStr;
                                break;
                            case 66:
                                hasattrib = int.Parse(temp.ValueStr, NumberStyles.Any);
                                break;
                            case 67:
                                // A code 67 of 1 marks paper space; it takes the first layout's
                                // name only when no code 330 value was read before it.
                                if (temp.ValueStr.Trim() == "1")
                                    if (shdl == "")
                                            shdl = MainDoc.LayOuts[0].Name;
                                break;
                            case 1001:
                                {
                                    do
                                    {
                                        HasXprops((vdFigure)newinsert, new double[3], temp, new gPoint());
                                    }
                                    while (temp.CodeStr == 1001);
                                    break;
                                }
                        }
                   }
            }
                while (temp.CodeStr != 0);
                // Only the insertion point is mapped through the extrusion matrix; scales and
                // rotation are stored as read.
                Matrix m = new Matrix();
            m.ApplyECS2WCS(newinsert.ExtrusionVector);
            newinsert.InsertionPoint = m.Transform( pt);
                // The counts are cast to short; a count above 32767 wraps under C#'s default
                // unchecked conversion.
                newinsert.Rows = (short)rows;
                newinsert.Columns = (short)col;
                newinsert.RowDist = rowdist;
                newinsert.ColumnDist = coldist;
            // When no layout has the name in shdl, the insert goes to addto.
            vdLayout found1 = MainDoc.LayOuts.FindName(shdl);
            if (found1 != null)
                found1.Entities.AddItem(newinsert);
            else
                addto.AddItem(newinsert);
                // The loop ends only on a record whose value is SEQEND. ATTRIB records go to
                // Addattribute, which stops on the next code 0 so the switch sees the next entity
                // type; any other record is skipped by reading one more.
                if (hasattrib == 1)
                {
                    int def = 0;
                    while (temp.ValueStr != "SEQEND")
                    {
                        switch (temp.ValueStr)
                        {
                            case "ATTRIB":
                                Addattribute(newinsert.Attributes, null, def);
                                break;
                            default:
                                ReadCurrentRecord();
                                break;
                        }
                        // def starts at 0 and only grows, so Addattribute never gets -1 from here
                        // and every attribute read becomes a vdAttrib in the insert's Attributes.
                        def++;
                    }
                }
        }
        /// <summary>
        /// Reads one LWPOLYLINE entity into a vdPolyline, collecting vertices as their code 10
        /// records arrive. Width pairs are turned into separate filled outlines through
        /// addextrapol, and a reactor handle makes AddHatch run for the finished polyline.
        /// </summary>
        private void Addlwpolyline(vdEntities addto)
        {
            // indx is one less than the number of vertices started; vert holds finished vertices
            // and svert the one still being read.
            int indx = -1;
            // True while a width pair from codes 40 and 41 waits to be turned into an outline when
            // the next code 41 arrives.
            bool routside = false;
            string trace = "";
            string reactors = "";
            Vertex svert = new Vertex();
            Vertexes vert = new Vertexes();
            double startwidth = 0;
            double runningwidth = 0;
            double endnextwidth = 0;
            double runningendwidth = 0;
            double bulgeoutside = 0;
            vdPolyline newpline = new vdPolyline();
            newpline.SetUnRegisterDocument(MainDoc);
                newpline.setDocumentDefaults();
            this.InitFigureValues((vdFigure) newpline, (vdEntities) addto);
            DxfRecord temp = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                if (!IsCommonProperty(newpline, temp))
                {
                    switch (temp.CodeStr)
                    {
                        // Code 90 is skipped; the vertex list is built from the code 10 records
                        // instead.
                        case 90:
                            break;
                        case 70:
                            {
                                int flag = int.Parse(temp.ValueStr, NumberStyles.Any);
                                // Only bit 1 is read; it marks the polyline closed, and other bits
                                // change nothing.
                                if ((flag & 1) == 1)
                                    newpline.Flag = VdConstPlineFlag.VdCPlineFlagClosed;
                            }
                            break;
                        case 39:
                            newpline.Thickness = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 38:
                            // The code 38 value is kept in startwidth and later added to each
                            // vertex z before the transform.
                            startwidth = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 41:
                            // Trace: vertex A gets 40 = 2 and 41 = 0, so the pair (2, 0) waits.
                            // After vertex B is started, A sits in vert at indx - 1; B's code 41
                            // calls addextrapol(2, 0, A, B), removes A from vert and lowers indx,
                            // then B's own pair waits in its place.
                            if (routside)
                            {
                                this.addextrapol(runningendwidth, bulgeoutside,
                                      vert[indx - 1], svert, newpline,
                                      trace, (vdEntities) addto);
                                vert.RemoveAt(indx - 1);
                                indx--;
                                routside = false;
                            }
                            endnextwidth = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            runningendwidth = runningwidth;
                            bulgeoutside = endnextwidth;
                            routside = true;
                            break;
                        case 10:
                            // A new code 10 starts a vertex, so the previous one is pushed as a
                            // copy first; the very first code 10 has nothing to push.
                            if (indx >= 0)
                                vert.Add(new Vertex(svert));
                            svert = new Vertex();
                            svert.x = (double) this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            indx++;
                            break;
                        case 20:
                            svert.y = (double) this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 30:
                            svert.z = (double) this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 43:
                            newpline.PenWidth = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 40:
                            // The code 40 value is held until the next code 41 pairs it up.
                            runningwidth = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 42:
                            // Bulge is stored on the vertex now being read, which was started by
                            // the most recent code 10.
                            double w = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            svert.Bulge = w;
                                break;
                        case 210:
                            newpline.ExtrusionVector.x = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 220:
                            newpline.ExtrusionVector.y = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 230:
                            newpline.ExtrusionVector.z = this.ReadDouble(temp.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 330:
                            trace = temp.ValueStr;
                            break;
                        case 1001:
                            {
                                do
                                {
                                    HasXprops((vdFigure)newpline, new double[3], temp, new gPoint());
                                }
                                while (temp.CodeStr == 1001);
                                break;
                            }
                        case 67:
                            if (temp.ValueStr.Trim() == "1")
                                if (trace == "")
                                    trace = MainDoc.LayOuts[0].Name;
                            break;
                        case 102:
                            // Only the first record after the reactor group opener is checked; a
                            // code 330 there is kept as the reactor handle.
                            if (temp.ValueStr == "{ACAD_REACTORS")
                            {
                                ReadCurrentRecord();
                                if (temp.CodeStr == 330)
                                    reactors = temp.ValueStr;
                            }
                            break;
                    }
                }
            }
            while (temp.CodeStr != 0);
                // The last vertex is pushed here; if no code 10 appeared, this is a default
                // Vertex.
                vert.Add(new Vertex(svert));
            // With fewer than two vertices the polyline is neither added nor passed to AddHatch.
            if (vert.Count < 2) return;
            Matrix m = new Matrix();
            m.ApplyECS2WCS(newpline.ExtrusionVector);
            foreach (Vertex vx in vert)
            {
                // Example: a code 38 value of 5 and a vertex z of 0 give z = 5 before the
                // extrusion matrix maps the vertex to world coordinates.
                vx.z += (double)startwidth;
                Vertex pt=m.Transform(vx);
                vx.x = pt.x; vx.y = pt.y; vx.z = pt.z;
            }
            newpline.VertexList = vert;
            // Placed in the layout named by code 330 or code 67 when one is found, otherwise in
            // addto.
            vdLayout found = MainDoc.LayOuts.FindName(trace);
            if (found != null)
                found.Entities.AddItem(newpline);
            else
                addto.AddItem(newpline);
            // Runs only when a reactor handle was read, and only after the polyline has been
            // added.
            if (reactors != "")
                AddHatch(addto, newpline);

        }
        /// <summary>
        /// Builds a closed outline around the segment from vertex1 to vertex2, half of startwidth
        /// on each side of vertex1 and half of endwidth on each side of vertex2, filled as a hatch
        /// and added to the layout named hand or to addto.
        /// </summary>
        private void addextrapol(double startwidth, double endwidth, Vertex vertex1,
                                      Vertex vertex2, vdPolyline poly, string hand, vdEntities addto)
        {
            double angle = 0;
            vdPolyline hatch = new vdPolyline();
            hatch.SetUnRegisterDocument(MainDoc);
            hatch.setDocumentDefaults();
            // The outline takes its properties from poly before its own vertices and fill are set.
            hatch.MatchProperties(poly, null);
            angle = Globals.GetAngle(vertex1, vertex2);
            // p1 and p3 lie to one side of the segment, p2 and p4 to the other. If GetAngle gives
            // 0 for vertex1 (0,0), a startwidth of 2 puts p1 at (0,1) and p2 at (0,-1).
            gPoint p1 = gPoint.Polar(vertex1, angle + Math.PI / 2.0, startwidth / 2.0);
            gPoint p2 = gPoint.Polar(vertex1, angle - Math.PI / 2.0, startwidth / 2.0);
            gPoint p3 = gPoint.Polar(vertex2, angle + Math.PI / 2.0, endwidth / 2.0);
            gPoint p4 = gPoint.Polar(vertex2, angle - Math.PI / 2.0, endwidth / 2.0);
            // A width equal to zero within this.equality collapses both side points into one, so a
            // zero width at either end turns the four-sided outline into a triangle.
            if (!Globals.AreEqual(startwidth, 0.0, this.equality))
            {
                hatch.VertexList.Add(p1);
                hatch.VertexList.Add(p2);
            }
            else
                hatch.VertexList.Add(p1);
           
           
            if (!Globals.AreEqual(endwidth, 0.0, this.equality))
            {
                // p4 is added before p3 so the points run around the outline without crossing it.
                hatch.VertexList.Add(p4);
                hatch.VertexList.Add(p3);
            }
            else
                hatch.VertexList.Add(p3);

            // A new hatch property set is filled in hatch mode with the source polyline's color
            // index.
            hatch.HatchProperties = new vdHatchProperties();
            hatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatch;
            hatch.HatchProperties.FillColor.OldColorIndex = poly.PenColor.OldColorIndex;
            vdLayout found = MainDoc.LayOuts.FindName(hand);
            if (found != null)
                found.Entities.AddItem(hatch);
            else
                addto.AddItem(hatch);

        }
    }
}
