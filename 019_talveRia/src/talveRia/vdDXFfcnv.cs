/*
 * Reads DXF entity and object records into a drawing document, building MText, proxy, ACIS,
 * section-clip and tolerance figures and fixing up cross-references once the objects section has
 * been read. Each Add method creates a template figure, walks records until the next record with
 * code 0, and routes common properties through IsCommonProperty and extended data through
 * HasXprops. Figures are placed in the layout whose name matches the collected owner value, or in
 * the caller's addto collection when no layout matches. Proxy, ACIS and tolerance data all pass
 * through ReadProxy.explodeProxies, which turns the gathered data into figures. Leader and
 * LeaderMtextHandle are shared between calls, and MultiJoints is consumed after the objects
 * section.
 */
using System;
using System.Linq;
using MiviTro.Serialize;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Generics;
using MiviTro.Professional.Constants;
using System.Globalization;
using MiviTro.Professional.dGraphics;

using Activator = MiviTro.Serialize.Activator;
namespace talveRia  
{
    public partial class vdDXFopen
    {
        /// <summary>
        /// Builds one vdMText from the current entity's records; when isARCALIGNEDTEXT is true, the
        /// collected proxy data is exploded into figures instead of adding ft itself.
        /// </summary>
        private void AddMtext(vdEntities addto, bool isARCALIGNEDTEXT)
        {
            vdMText ft = new vdMText();
            ft.SetUnRegisterDocument(MainDoc);
            ft.setDocumentDefaults();
            InitFigureValues(ft, addto);
            // Defaults used when a code never appears: rotation 0, height 0, box width 0 and line
            // spacing factor 1.
            double dValue23 = 0.0d;
            double dValue40 = 0.0d;

            double dValue41 = 0d;
            double dValue44 = 1d;

            String AcisVersion = "";
            String sValue1 = "";
            String sValue7 = "STANDARD";
            // A default of 1 selects left/bottom justification in the switch after the loop.
            int iValue7 = 1;
            // Stays 1 when code 73 is absent; only a value read from code 73 is reduced by one.
            int iValue73 = 1;
            gPoint point10 = new gPoint();
            Vector v11 = new Vector(1, 0, 0);
            // Records which source sets the rotation: 50 for an explicit angle, 11 for a direction
            // vector whose z part was read.
            int dxfValue = 50;
            Vector NormalVector = new Vector();
            string ProxyAcisData = "";

            // dxf is examined after each ReadCurrentRecord call, so the loop works on the record
            // just read; it stops with the code 0 record of the next entity current.
            DxfRecord dxf = CurrentRecord;

            do
            {
                ReadCurrentRecord();
                if (!IsCommonProperty(ft, dxf, false))
                {
                    switch (dxf.CodeStr)
                    {
                        case 1:
                            // Codes 1 and 3 are appended in the order read, so a long text split
                            // over several records is joined back into one string.
                            sValue1 += dxf.ValueStr;
                            break;
                        case 3:
                            sValue1 += dxf.ValueStr;
                            break;
                        case 7:
                            sValue7 = dxf.ValueStr;
                            break;
                        case 8:
                            break;
                        case 9:
                            break;
                        case 10:
                            point10.x = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 11:
                            v11.x = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 20:
                            point10.y = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;

                        case 21:
                            v11.y = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 30:
                            point10.z = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;

                        case 31:
                            v11.z = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            // Only the z component switches the rotation source, and whichever of
                            // codes 31 and 50 comes last wins; for example 50 followed by 31 makes
                            // the direction vector decide.
                            dxfValue = 11;
                            break;
                        case 50:
                            dValue23 = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            // The angle is stored in radians, so 90 becomes about 1.5708.
                            dValue23 = Globals.DegreesToRadians(dValue23);
                            dxfValue = 50;
                            break;
                        case 40:
                            dValue40 = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 41:
                            dValue41 = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 42:
                            // For arc-aligned text code 42 replaces the height, but a later code
                            // 40 record overwrites it again.
                            if (isARCALIGNEDTEXT)
                                dValue40 = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 44:
                            dValue44 = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 71:
                            iValue7 = int.Parse(dxf.ValueStr, NumberStyles.Any);
                            break;
                        case 72:
                            int.Parse(dxf.ValueStr, NumberStyles.Any);
                            break;
                        case 73:
                            // The value is shifted down by one before being cast to LineSpaceFlag
                            // after the loop, so 1 becomes 0 and 2 becomes 1.
                            iValue73 = int.Parse(dxf.ValueStr, NumberStyles.Any) - 1;
                            break;
                        case 210:
                            NormalVector.x = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 220:
                            NormalVector.y = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 230:
                            NormalVector.z = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;

                        case 330:
                            AcisVersion = dxf.ValueStr;
                            break;
                        case 1001:
                            {
                                // HasXprops is called again as long as the current record still
                                // has code 1001, so consecutive extended-data groups are all
                                // consumed here.
                                do
                                {
                                    HasXprops(ft, new double[3], dxf, new gPoint());
                                }
                                while (dxf.CodeStr == 1001);
                            }
                            break;
                        case 67:
                            {
                                // When this flag is "1" and no code 330 value has been seen yet,
                                // the first layout's name is used so the figure lands in that
                                // layout; a later 330 record still overwrites it.
                                if (dxf.ValueStr.Trim() == "1" && AcisVersion == "")
                                    AcisVersion = MainDoc.LayOuts[0].Name;
                            }
                            break;
                        case 92:
                            // All following 310 records are concatenated into ProxyAcisData until
                            // a record with another code appears.
                            int nodes = int.Parse(dxf.ValueStr, NumberStyles.Any);
                            ReadCurrentRecord();
                            while (dxf.CodeStr == 310)
                            {
                                ProxyAcisData += dxf.ValueStr;
                                ReadCurrentRecord();
                            }
                            break;
                    }
                }
            } while (dxf.CodeStr != 0);

            // Maps 1–9 onto a three-by-three grid: 1–3 bottom, 4–6 middle, 7–9 top, each row going
            // left, center, right; for example 5 gives center/middle, and values outside 1–9 leave
            // the justification as it was.
            switch (iValue7)
            {
                case 1:
                    ft.HorJustify = VdConstHorJust.Left;
                    ft.VerJustify = VdConstVerJust.Bottom;
                    break;
                case 2:
                    ft.HorJustify = VdConstHorJust.Center;
                    ft.VerJustify = VdConstVerJust.Bottom;
                    break;
                case 3:
                    ft.HorJustify = VdConstHorJust.Right;
                    ft.VerJustify = VdConstVerJust.Bottom;
                    break;
                case 4:
                    ft.HorJustify = VdConstHorJust.Left;
                    ft.VerJustify = VdConstVerJust.Middle;
                    break;
                case 5:
                    ft.HorJustify = VdConstHorJust.Center;
                    ft.VerJustify = VdConstVerJust.Middle;
                    break;
                case 6:
                    ft.HorJustify = VdConstHorJust.Right;
                    ft.VerJustify = VdConstVerJust.Middle;
                    break;
                case 7:
                    ft.HorJustify = VdConstHorJust.Left;
                    ft.VerJustify = VdConstVerJust.Top;
                    break;
                case 8:
                    ft.HorJustify = VdConstHorJust.Center;
                    ft.VerJustify = VdConstVerJust.Top;
                    break;
                case 9:
                    ft.HorJustify = VdConstHorJust.Right;
                    ft.VerJustify = VdConstVerJust.Top;
                    break;
            }
            ft.Style = this.MainDoc.TextStyles.FindName(sValue7);
            ft.InsertionPoint = point10;
            ft.TextString = ConvertString(sValue1);
            ft.BoxWidth = dValue41;
            ft.Height = dValue40;
            ft.LineSpacingFactor = dValue44;
            // The style lookup above can yield null when the name is unknown; the text itself
            // passes through ConvertString before being stored.
            ft.LineSpaceStyle = (vdMText.LineSpaceFlag)iValue73;
            ft.ExtrusionVector = NormalVector;
            // The direction vector is brought back into the entity's own coordinate system by
            // inverting the ECS-to-WCS matrix of the normal, and its 2D angle becomes the
            // rotation.
            if (dxfValue == 11)// means we must have in OCS
            {
                Matrix modelMatrix = new Matrix();
                modelMatrix.ApplyECS2WCS(NormalVector);
                modelMatrix.Invert();
                modelMatrix.TransformVector(v11);
                dValue23 = v11.Angle2DDirection();
            }
            ft.Rotation = dValue23;
            // The collected owner value is looked up as a layout name; no match means the figure
            // goes into addto.
            vdLayout layOut = MainDoc.LayOuts.FindName(AcisVersion);
            if (isARCALIGNEDTEXT)
            {
                // The exploded figures use ft as their template, and every resulting MText gets
                // ft's height, so a height from code 42 reaches the arc-aligned pieces.
                vdEntities aligned = ReadProxy.explodeProxies(ProxyAcisData, MainDoc, ft);
                if (layOut != null)
                {
                    foreach (vdFigure fig in aligned)
                    {
                        vdMText ftText = fig as vdMText;
                        if (ftText != null)
                            ftText.Height = ft.Height;
                        layOut.Entities.AddItem(fig);
                    }
                }
                else
                {
                    foreach (vdFigure fig in aligned)
                    {
                        vdMText ftText = fig as vdMText;
                        if (ftText != null)
                            ftText.Height = ft.Height;
                        addto.AddItem(fig);
                    }
                }

            }
            else
            {
                if (layOut != null)
                    layOut.Entities.AddItem(ft);
                else
                    addto.AddItem(ft);
                // A pending leader is attached only when its stored handle equals this MText's
                // handle; either way the pending state is cleared, so it applies to the next
                // non-arc-aligned MText only.
                if (Leader != null)
                {
                    if (LeaderMtextHandle == ft.Handle.ToStringValue())
                    {
                        Leader.LeaderMText = ft;
                        Leader.Update();
                    }
                    Leader = null;
                    LeaderMtextHandle = "";
                }
            }
        }
        /// <summary>
        /// Reads an unknown entity; if it carries 310 proxy data, that data is exploded into
        /// figures, and otherwise the entity is reported through RaiseEntityUnknownEvent.
        /// </summary>
        private void AddProxy(vdEntities addto)
        {
            vdArray<DxfRecord> records = new vdArray<DxfRecord>();
            vdLine ln = new vdLine();
            ln.SetUnRegisterDocument(MainDoc);
            ln.setDocumentDefaults();
            InitFigureValues(ln, addto);

            String AcisVersion = "";
            string ProxyAcisData = "";
            DxfRecord dxf = CurrentRecord;
            do
            {
                // A copy is stored before each read, beginning with the entity's opening record,
                // so the recorded list survives later reads; records consumed inside the 92/310
                // sub-loop are not copied.
                records.AddItem(new DxfRecord(dxf));
                ReadCurrentRecord();
                if (!IsCommonProperty(ln, dxf, false))
                {
                    switch (dxf.CodeStr)
                    {

                        case 92:
                            int nodes = int.Parse(dxf.ValueStr, NumberStyles.Any);
                            ReadCurrentRecord();
                            while (dxf.CodeStr == 310)
                            {
                                ProxyAcisData += dxf.ValueStr;
                                ReadCurrentRecord();
                            }
                            break;
                        case 330:
                            AcisVersion = dxf.ValueStr;
                            break;
                        case 1001:
                            {
                                do
                                {
                                    HasXprops(ln, new double[3], dxf, new gPoint());
                                }
                                while (dxf.CodeStr == 1001);
                            }
                            break;
                        case 67:
                            {
                                if (dxf.ValueStr.Trim() == "1" && AcisVersion == "")
                                    AcisVersion = MainDoc.LayOuts[0].Name;
                            }
                          break;
                    }
                }
            } while (dxf.CodeStr != 0);
            // With no proxy data there is nothing to explode, so the raw records and the final
            // code 0 record are handed to the unknown-entity event instead.
            if (ProxyAcisData == "")
            {
                RaiseEntityUnknownEvent(dxf, records);
                return;
            }
            // ln serves only as a property template for the exploded figures; it is never added
            // itself.
            vdEntities retEnts = ReadProxy.explodeProxies(ProxyAcisData, MainDoc, ln);
            vdLayout layOut = MainDoc.LayOuts.FindName(AcisVersion);
            if (layOut != null)
            {
                foreach (vdFigure fig in retEnts)
                {
                    layOut.Entities.AddItem(fig);
                }
                return;
            }
            foreach (vdFigure fig in retEnts)
            {
                addto.AddItem(fig);
            }

        }
        /// <summary>
        /// Collects encoded ACIS text lines, turns them into proxy bytes and adds the exploded
        /// figures, each matched to the template line's properties.
        /// </summary>
        private void AddAcis(vdEntities addto)
        {
            vdLine ln = new vdLine();
            ln.SetUnRegisterDocument(MainDoc);
            ln.setDocumentDefaults();
            InitFigureValues(ln, addto);

            string AcisVersion = "";
            DxfRecord dxf = CurrentRecord;
            vdArray<byte[]> allAcis = new vdArray<byte[]>();
            do
            {
                ReadCurrentRecord();
                if (!IsCommonProperty(ln, dxf, false))
                {
                    switch (dxf.CodeStr)
                    {
                        case 1:
                            {
                                string sub = dxf.ValueStr;
                                // Every "^ " pair is collapsed to "^" before decoding; each code 1
                                // or 3 line becomes its own byte array, kept in reading order.
                                if (sub.Contains("^ "))
                                {
                                    sub = sub.Replace("^ ", "^");
                                }
                                allAcis.AddItem(DecodeAcis(sub));
                            }
                            break;
                        case 3:
                            {
                                string sub = dxf.ValueStr;
                                if (sub.Contains("^ "))
                                {
                                    sub = sub.Replace("^ ", "^");
                                }
                                allAcis.AddItem(DecodeAcis(sub));
                            }
                            break;
                        case 330:
                            AcisVersion = dxf.ValueStr;
                            break;
                        case 67:
                            {
                                if (dxf.ValueStr.Trim() == "1" && AcisVersion == "")
                                    AcisVersion = MainDoc.LayOuts[0].Name;
                            }
                            break;
                        case 1001:
                            {
                                do
                                {
                                    HasXprops(ln, new double[3], dxf, new gPoint());
                                }
                                while (dxf.CodeStr == 1001);
                            }
                            break;
                    }
                }
            } while (dxf.CodeStr != 0);

            // The decoded chunks are combined into one proxy record buffer in the order they were
            // read.
            byte[] ProxyAcisData = vdxFcnv.ConversionUtilities.AcisDataToProxyRecords(allAcis);
            vdEntities retEnts = ReadProxy.explodeProxies(ProxyAcisData, MainDoc, ln);

            // A null result leaves the document untouched.
            if (retEnts == null)
                return;
            vdLayout layOut = MainDoc.LayOuts.FindName(AcisVersion);
            if (layOut != null)
            {
                foreach (vdFigure fig in retEnts)
                {
                    // The properties gathered on ln by IsCommonProperty are applied to each figure
                    // before it is added.
                    fig.MatchProperties(ln, MainDoc);
                    layOut.Entities.AddItem(fig);
                }
            }
            else
            {
                foreach (vdFigure fig in retEnts)
                {
                    fig.MatchProperties(ln, MainDoc);
                    addto.AddItem(fig);
                }
            }


        }
        /// <summary>
        /// Turns a section entity into a vdSectionClip on the model; the entity is never placed in
        /// addto or in a layout.
        /// </summary>
        private void AddSection(vdEntities addto)
        {
            vdSectionClip section = new vdSectionClip();
            section.SetUnRegisterDocument(this.MainDoc);
            String AcisVersion = "";
            int group_accflags = 1;
            int group_flag = 0;
            Vector normal = new Vector(0, 0, 1);
            gPoints islands = new gPoints();
            gPoints points = new gPoints();
            DxfRecord dxf = CurrentRecord;//this one has the entitie

            // Advances once before the loop; together with the read at the top of the loop, the
            // record right after the opening one never reaches the switch.
            ReadCurrentRecord();
            do
            {
                ReadCurrentRecord();
                switch (dxf.CodeStr)
                {
                    case 1:
                        section.Name = dxf.ValueStr;
                        break;
                    case 91:
                        group_flag = int.Parse(dxf.ValueStr, System.Globalization.NumberStyles.Any);
                        break;
                    case 90:
                        group_accflags = int.Parse(dxf.ValueStr, System.Globalization.NumberStyles.Any);
                        break;
                    case 92:
                        int nodes = int.Parse(dxf.ValueStr, System.Globalization.NumberStyles.Any);
                        // Reads up to nodes points, each expected as codes 11, 21, 31 in that
                        // order; the first record with another code ends the point list early, and
                        // that point is not stored.
                        for (int i = 0; i < nodes; i++)
                        {

                            gPoint obj = new gPoint();
                            ReadCurrentRecord();
                            if (dxf.CodeStr != 11)
                                break;
                            obj.x = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            ReadCurrentRecord();
                            if (dxf.CodeStr != 21)
                                break;
                            obj.y = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            ReadCurrentRecord();
                            if (dxf.CodeStr != 31)
                                break;
                            obj.z = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            islands.Add(obj);
                        }
                        break;
                    case 93:
                        int nodes2 = int.Parse(dxf.ValueStr, System.Globalization.NumberStyles.Any);
                        for (int i = 0; i < nodes2; i++)
                        {

                            gPoint obj = new gPoint();
                            ReadCurrentRecord();
                            if (dxf.CodeStr != 12)
                                break;
                            obj.x = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            ReadCurrentRecord();
                            if (dxf.CodeStr != 22)
                                break;
                            obj.y = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            ReadCurrentRecord();
                            if (dxf.CodeStr != 32)
                                break;
                            obj.z = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            points.Add(obj);
                        }
                        break;
                    case 10:
                        normal.x = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20:
                        normal.y = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 30:
                        normal.z = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 67:
                        {
                            if (dxf.ValueStr.Trim() == "1" && AcisVersion == "")
                                AcisVersion = MainDoc.LayOuts[0].Name;
                        }
                        break;
                    default:
                        break;

                }
            } while (dxf.CodeStr != 0);

            // When bit 16 of the import flags is set, section entities are ignored entirely.
            if (((int)MainDoc.FileProperties.ImportDWGFlags & 16) == 16)
                return;
            // At least two island points are needed to form the direction; exactly four points
            // also skips the section.
            if (islands.Count < 2)
                return;
            if (islands.Count == 4)
                return;
            // Bit 0x04 of the flag flips the clip direction and bit 1 enables it; for example a
            // flag of 5 gives an enabled, inverted section.
            bool Invert = (group_flag & 0x04) == 0x04;
            bool enable = ((group_flag & 1) == 1);
            if (group_accflags == 1)
            {
                section.Enable = enable;
                // The cut plane's direction is the cross product of the first two points' vector
                // and the normal; if Direction comes out as (1,0,0) with normal (0,0,1), plane is
                // (0,-1,0), or (0,1,0) when inverted.
                Vector Direction = new Vector(islands[0], islands[1]);
                Vector plane = Vector.CrossProduct(Direction, normal);
                if (Invert)
                    plane = plane*(-1);
                section.Direction = plane;
                section.OriginPoint = islands[0];
                // A section whose owner matches a layout name is dropped; only sections without a
                // matching layout are added to the model, with cover faces turned on.
                vdLayout layOut = MainDoc.LayOuts.FindName(AcisVersion);
                if (layOut != null)
                    return;
                MainDoc.GlobalRenderProperties.SectionClipCoverFaces = true;
                MainDoc.Model.Sections.AddItem(section);
            }
        }
        /// <summary>
        /// Wraps a tolerance entity in a new block and insert: the text is converted to proxy
        /// records, exploded into the block, and the insert is placed in the matching layout or in
        /// addto.
        /// </summary>
        private void AddTolerance(vdEntities addto)
        {
            vdInsert insrty = new vdInsert();
            insrty.SetUnRegisterDocument(MainDoc);
            insrty.setDocumentDefaults();
           
            // Each tolerance gets its own block, since the name is made unique by a freshly
            // created handle; the block is added before any record is read.
            insrty.Block = MainDoc.Blocks.Add("TOLBLK_" + MainDoc.CreateNewHandle().ToString());
            String AcisVersion = "";

            String DimstyleName="";
            String Text="";
            gPoint Origin=new gPoint();
            Vector Direction =new Vector(1,0,0);
            Vector Extrusion =new Vector(0,0,1);			
			DxfRecord dxf=CurrentRecord;//this one has the entitie			
			do 
			{			
				ReadCurrentRecord();
				if (!IsCommonProperty(insrty,dxf,false))//check for commom properties in all entities
				{		
					switch (dxf.CodeStr)
					{
						case 1:
							Text = dxf.ValueStr;
							break;
						case 3:
							DimstyleName = dxf.ValueStr;
							break;
                        case 10:
                            Origin.x = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 20:
                            Origin.y = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 30:
                            Origin.z = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 11:
                            Direction.x = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 21:
                            Direction.y = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 31:
                            Direction.z = ReadDouble(dxf.ValueStr, Activator.GetNumberFormat());
                            break;
						case 210:
							Extrusion.x=ReadDouble(dxf.ValueStr,Activator.GetNumberFormat());
							break;
						case 220:
							Extrusion.y=ReadDouble(dxf.ValueStr,Activator.GetNumberFormat());
							break;
						case 230:
							Extrusion.z=ReadDouble(dxf.ValueStr,Activator.GetNumberFormat());
							break;									
						case 330:				
							AcisVersion=dxf.ValueStr;
							break;
                        case 1001:
                            {
                                do
                                {
                                    HasXprops(insrty, new double[3], dxf, new gPoint());
                                }
                                while (dxf.CodeStr == 1001);
                            }
                            break;
                        case 67:
                            {
                                if (dxf.ValueStr.Trim() == "1" && AcisVersion == "")
                                    AcisVersion = MainDoc.LayOuts[0].Name;
                            }
                            break;
					}//switch
				}//if (!IsCommonProperty(t,dxf))
			} while ((dxf.CodeStr != 0) );

            // "^J" sequences become real line breaks before the text is converted.
            Text = Text.Replace("^J", "\n");
            vdDimstyle dimStyle = this.MainDoc.DimStyles.FindName(DimstyleName);
            // An unknown or empty dimstyle name falls back to the document's standard dimstyle,
            // whose text colour, height, scale and line colour shape the tolerance frame.
            if (dimStyle == null)
                dimStyle = this.MainDoc.DimStyles.Standard;

            // The origin, extrusion and direction read from codes 10–31 and 210–230 locate the
            // generated geometry.
            byte[] ProxyAcisData = vdxFcnv.ConversionUtilities.ToleranceDataToProxyRecords(Text, Origin, Extrusion, Direction, dimStyle.TextColor, dimStyle.TextHeight, dimStyle.ScaleFactor, dimStyle.DimLineColor);
            vdEntities retEnts = ReadProxy.explodeProxies(ProxyAcisData, MainDoc, insrty);
            if (retEnts == null)
                return;
            // The exploded figures go into the block, not into addto; only the insert referencing
            // the block is placed in the drawing.
            foreach (vdFigure fig in retEnts)
            {
                insrty.Block.Entities.AddItem(fig);
            }
            vdLayout layOut = MainDoc.LayOuts.FindName(AcisVersion);
            if (layOut != null)
                layOut.Entities.AddItem(insrty);
            else
                addto.AddItem(insrty);
        }

        /// <summary>
        /// Adds every extended property object of from to the XProperties of to.
        /// </summary>
        private void CopyXproperties(vdLayout from,vdLayout to)
        {
            foreach (vdXProperty prop in from.XProperties)
            {
                to.XProperties.AddItem(prop);
            }
        }
        /// <summary>
        /// Fills a layout's printer settings from plot values: printer name, print window chosen by
        /// plottype, orientation from rotation, paper size and scale.
        /// </summary>
        private void AddPrinterValues(vdLayout onelay,int rotation,int plottype	,double pheight ,double pwidth, gPoint min, gPoint max
										,String printername ,double plotminx ,double plotminy,double plotmaxx ,double plotmaxy ,double scalex ,double scaley)
        {
            onelay.Printer.PrinterName = printername;
            onelay.Printer.PrintWindow = new Box(min, max);
            System.Drawing.Rectangle oneRect;
            oneRect = new System.Drawing.Rectangle();
            // Paper dimensions are multiplied by this factor and truncated to int; for example a
            // height of 297 gives 1169 and a width of 210 gives 826.
            double inchmm = 3.937007874015748D;
            oneRect.Height = (int)(pheight * inchmm );
            oneRect.Width = (int)(pwidth * inchmm );
            // The min/max box set above stays only for plottype values other than 0, 2, 3, 4 and
            // 5; 2 and 5 use the layout limits and 4 uses the explicit plot window.
            switch (plottype)
            {
                case 2:
                case 5:
                    onelay.Printer.PrintWindow = onelay.Limits;
                    break;
                case 4:
                    onelay.Printer.PrintWindow = new Box(new gPoint(plotminx, plotminy), new gPoint(plotmaxx, plotmaxy));
                    break;
                case 0:
                case 3:
                    // A square window centred on the view; for example ViewCenter (50,50) and
                    // ViewSize 20 give the box (40,40)–(60,60).
                    onelay.Printer.PrintWindow = new Box(onelay.ViewCenter - new gPoint(onelay.ViewSize / 2, onelay.ViewSize / 2), onelay.ViewCenter + new gPoint(onelay.ViewSize / 2, onelay.ViewSize / 2));
                    break;
            }
            // Rotations 1 and 3 give landscape and 0 and 2 portrait; any other value keeps the
            // existing orientation.
            switch (rotation)
            {
                case 0:
                case 2:
                    onelay.Printer.LandScape = false;
                    break;
                case 1:
                case 3:
                    onelay.Printer.LandScape = true;
                    break;
            }
            onelay.Printer.paperSize = oneRect;

            onelay.Printer.PrintScale = new PrinterScale(scalex,scaley);
        }
        /// <summary>
        /// Dispatches each object in the objects section by the value of its opening record until
        /// ENDSEC or end of stream, then applies the collected multiline joints.
        /// </summary>
        private void ReadObjects()
        {
            DxfRecord dxf = CurrentRecord;
            bool Ended = false;
            do
            {
                // Each handler is expected to return with the next object's code 0 record current,
                // which is re-read below.
                switch (dxf.ValueStr)
                {
                    case "DICTIONARY":
                        ReadDictionary();
                        break;
                    case "XRECORD":
                        AddXrecord();
                        break;
                    case "LAYOUT":
                        AddLayout();
                        break;
                    case "IMAGEDEF":
                        AddImageDef();
                        break;
                    case "GROUP":
                        AddGroup();
                        break;
                    case "SORTENTSTABLE":
                        AddSortTable();
                        break;
                    case "DIMASSOC":
                        FixDimensionAssociations();
                        break;
                    case "MLINESTYLE":
                        AddMultilineStyle();
                        break;
                    case "ENDSEC":
                        Ended = true;
                        break;
                    // Unknown objects are skipped by reading forward until the next record with
                    // code 0.
                    default:
                        ReadCurrentRecord();
                        while (dxf.CodeStr != 0)
                        {
                            ReadCurrentRecord();
                        }
                        break;
                }
                dxf = CurrentRecord;
            } while (!file.EndOfStream && !Ended);
            // Joint fixing runs only after all objects have been read, even when the loop ended
            // because the stream ran out.
            FixMultilineJoints();
        }
        /// <summary>
        /// Applies each stored joint list to its multiline; an empty list does nothing.
        /// </summary>
        private void FixMultilineJoints()
        {
            if (MultiJoints.Count < 1)
                return;
            foreach (mMultilineJoints multJoits in MultiJoints)
            {
                vdMultiline multi = multJoits.Multiline;
                multi.FixJoints(multJoits.Joints);
            }
        }
        /// <summary>
        /// Reads an association object and links a dimension to a circle or arc when both handles
        /// resolve.
        /// </summary>
        private void FixDimensionAssociations()
        {
            DxfRecord dxf = CurrentRecord;
            vdDimension dim = null;
            vdFigure circleArc = null;
            do
            {
                ReadCurrentRecord();
                switch (dxf.CodeStr)
                {
                    case 330:
                        {
                            // Handles are resolved against the document; a later code 330 that
                            // resolves to a dimension replaces an earlier one.
                            vdFigure fig = this.MainDoc.FindFromHandle(new vdHandle(dxf.ValueStr), typeof(vdFigure)) as vdFigure;
                            if (fig != null)
                            {
                                if (fig is vdDimension)
                                {
                                    dim = fig as vdDimension;
                                }
                            }
                        }
                        break;
                    case 331:
                        {
                            vdFigure fig =this.MainDoc.FindFromHandle(new vdHandle(dxf.ValueStr), typeof(vdFigure)) as vdFigure;
                            if (fig != null)
                            {
                                // A resolved figure that is neither a circle nor an arc sets
                                // circleArc back to null, so only the last code 331 record
                                // decides.
                                circleArc = fig as vdCircle;
                                if (circleArc == null)
                                    circleArc = fig as vdArc;
                            }
                        }
                        break;
                }
            } while (dxf.CodeStr != 0);
            // The link is made only when both the dimension and the circle or arc were found;
            // otherwise nothing changes.
            if (dim != null && circleArc != null)
                dim.ReferenceObj = circleArc;
        }
    }
}
