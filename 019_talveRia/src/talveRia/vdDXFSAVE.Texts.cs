/*
 * Writes text-like drawing entities (attribute definitions, attributes, single-line text,
 * multi-line text and dimensions) to the DXF output as group-code/value pairs through AddRecord.
 * Each writer emits the entity-type record first, then calls addcommonproperties for the shared
 * entity data, then writes its own geometry and formatting records. It finishes with optional
 * extras: Addxproperties when XProperties is non-empty, AddURLTool when URL or ToolTip is set, and
 * AddVDEXTRAPARAM when Label or PenWidth is set. The text writers move insertion and alignment
 * points into the entity's object coordinate system with a Matrix built from the extrusion vector,
 * and turn the justification enums into DXF alignment codes. AddMText skips handles listed in
 * LeaderMtextHandles, and AddDimension takes its block name from dimsDict.
 */
using System;
using MiviTro.Professional;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;

namespace talveRia
{
    public partial class vdDXFSAVE
    {
        /// <summary>
        /// Writes an ATTDEF entity. The text data go under the AcDbText subclass, followed by the
        /// AcDbAttributeDefinition subclass with prompt (3), tag (2), flags (70) and vertical
        /// alignment (74). Nothing is written when the figure is not a vdAttribDef.
        /// </summary>
        private void AddAttrib(vdFigure entity, string owner, bool add67)
        {
            vdAttribDef ent = entity as vdAttribDef;
            // The cast yields null for any other figure type, and returning here prevents a
            // partial entity from being written.
            if (ent == null) return;
            AddRecord(0, "ATTDEF");
            addcommonproperties(ent, owner, "AcDbText", add67, "");
            // Thickness defaults to 0 in DXF, so code 39 is written only when it is set.
            if (ent.Thickness != 0d)
            {
                AddRecord(39, ent.Thickness); //dxf 39:Table 17-5 DXF Group Codes for Text Entities
            }

            Vector normal = ent.ExtrusionVector;
            gPoint checkorigin = ent.InsertionPoint;
            gPoint checkalign = ent.AlignmentPoint;
            int Hor4dxf = 0;
            int Ver4dxf = 0;
            // DXF stores text points in the object coordinate system, so both points are
            // transformed with a world-to-entity matrix built from the extrusion vector before
            // they are written.
            Matrix m2 = new Matrix();
            m2.ApplyWCS2ECS(normal);
            checkorigin = m2.Transform(checkorigin);
            checkalign = m2.Transform(checkalign);
            bool ya4dxfmazi;
            // Because && binds tighter than ||, this reads as (Baseline and Left) or Mid or Fit.
            // In those cases ya4dxfmazi is false: the insertion point goes to code 10 and the
            // alignment point to 11. Every other case swaps the two. For example, Center with
            // Baseline makes it true, so the alignment point is written as 10.
            if (ent.VerJustify == VdConstVerJust.Baseline && ent.HorJustify == VdConstHorJust.Left || ent.HorJustify == VdConstHorJust.Mid || ent.HorJustify == VdConstHorJust.Fit)
            {
                ya4dxfmazi = false;
            }
            else
            {
                ya4dxfmazi = true;
            }
            // Maps horizontal justification to DXF code 72: Mid→3, Center→1 (or 4 when vertical is
            // Middle), Fit→5, Right→2. Left, Float and End leave 0, and no 72 record is then
            // written.
            switch (ent.HorJustify)
            {
                case VdConstHorJust.Mid:
                    Hor4dxf = 3;
                    break;
                case VdConstHorJust.Center:
                    Hor4dxf = 1;
                    if (ent.VerJustify == VdConstVerJust.Middle) Hor4dxf = 4; //dxf 72: horizontal alignment 4=Middle
                    break;
                case VdConstHorJust.Fit:
                    Hor4dxf = 5;
                    break;
                case VdConstHorJust.Left:
                    Hor4dxf = 0;
                    break;
                case VdConstHorJust.Right:
                    Hor4dxf = 2; //dxf 72: horizontal alignment 2=Right
                    break;
                case VdConstHorJust.Float:
                    break;
                case VdConstHorJust.End:
                    break; //dxf 72 documentation is outdated for this values
            }
            // Maps vertical justification to the value written under 74: Baseline→0, Top→1,
            // Middle→2, Bottom→3. For example, Center with Middle gives Hor4dxf 4 and Ver4dxf 2.
            switch (ent.VerJustify)
            {
                case VdConstVerJust.Baseline:

                    Ver4dxf = 0;//dxf71: vertical alignment 0=BaseLine ( Default value )
                    if (Hor4dxf == 4) Ver4dxf = 2;//dxf 72: horizontal alignment 4=Middle and dxf 71: vertical alignment 2=Middle
                    break;
                case VdConstVerJust.Top:
                    Ver4dxf = 1;//dxf71: vertical alignment 1=Bottom
                    break;
                case VdConstVerJust.Middle:
                    Ver4dxf = 2;   //dxf71: vertical alignment 2=Middle

                    break;
                case VdConstVerJust.Bottom:
                    Ver4dxf = 3;  //dxf71: vertical alignment 3=Top                   

                    break;
            }
            // This first point record must come before height and value, and the other point goes
            // to code 11 further down.
            if (ya4dxfmazi)
            {
                AddRecord(10, checkalign.x);
                AddRecord(20, checkalign.y);
                AddRecord(30, checkalign.z);
            }
            else
            {
                AddRecord(10, checkorigin.x);
                AddRecord(20, checkorigin.y);
                AddRecord(30, checkorigin.z);
            }
            AddRecord(40, ent.Height);
            // Line breaks are flattened to spaces on a local copy, so the entity's ValueString is
            // left unchanged. CRLF is replaced first so that a pair becomes one space and not two.
            AddRecord(1, StringToDXF(ent.ValueString.Replace("\r\n", " ").Replace("\n", " ")));
            // Rotation is stored in radians and written in degrees; for example, PI/2 becomes 90.
            // It is omitted when within the equality tolerance of 0.
            double rot = ent.Rotation * 180 / Math.PI;
            if (!Globals.AreEqual(rot, 0d, equality)) //dxf 50:Tables 17-4 and 17-5 DXF Group Codes for Common Entity Data
                AddRecord(50, rot);
            // Width factor is written only when it differs from the DXF default of 1 beyond the
            // equality tolerance.
            if (!Globals.AreEqual(ent.WidthFactor, 1d, equality)) //dxf 41:Table 73-1 Text Entity Group Codes
                AddRecord(41, ent.WidthFactor);
            if (ent.Flag != VdConstTextstyleFlag.None)
            {
                // Casting to int and calling GetHashCode on an int returns the int itself, so the
                // numeric flag value is written as text.
                AddRecord(71, ((int)ent.Flag).GetHashCode().ToString());
                //dxf 71: Mirroring flags: -2=not mirrored, 2=mirrored in X, 4=mirrored in Y
            }
            if (Hor4dxf != 0)  //dxf 72 :horizontal alignment value (optional; default = 0)
                //0=Left; 1=Center; 2=Right 
                //3=Aligned (If vertical alignment = 0) 4=Middle (If vertical alignment = 0) 5=Fit (If vertical alignment = 0)
                AddRecord(72, Hor4dxf.ToString());
            // The comparison is case-insensitive through ToUpper, so "Standard" is also omitted.
            // Here the name is written without StringToDXF.
            if (ent.Style.Name.ToUpper().Equals("STANDARD") == false) //dxf 07:Text Entity Group Codes 
                AddRecord(7, ent.Style.Name);
            // Writes the point that did not go to code 10, keeping the 10/11 pair complementary.
            if (!ya4dxfmazi)
            {
                AddRecord(11, checkalign.x);
                AddRecord(21, checkalign.y);
                AddRecord(31, checkalign.z);
            }
            else
            {
                AddRecord(11, checkorigin.x);
                AddRecord(21, checkorigin.y);
                AddRecord(31, checkorigin.z);
            }
            // The extrusion is written only when it differs from the DXF default (0,0,1).
            if (normal.x != 0 || normal.y != 0 || normal.z != 1)
            {
                AddRecord(210, normal.x);
                AddRecord(220, normal.y);
                AddRecord(230, normal.z);
            }
            // Starts the attribute-definition subclass; the records that follow belong to it and
            // must come after this marker.
            AddRecord(100, "AcDbAttributeDefinition");
            // These assignments write back to the entity, so its TextString has no line breaks
            // after saving.
            ent.TextString = ent.TextString.Replace("\r\n", " ");
            ent.TextString = ent.TextString.Replace("\n", " ");

            AddRecord(3, StringToDXF(ent.TextString));
            AddRecord(2, StringToDXF(ent.TagString));
            // Bit 1 marks invisible and bit 2 marks constant; an invisible constant definition
            // gives 3.
            int attFlag = 0;//Attribute flags
            if (ent.InVisibleMode) attFlag++;
            if (ent.IsConstant) attFlag += 2;
            //dxf 70
            AddRecord(70, attFlag.ToString());
            // Vertical alignment is always written under 74, even when it is 0.
            AddRecord(74, Ver4dxf.ToString());
            // The trailing extras are written only when they have content, in the order
            // xproperties, URL/tooltip, extra parameters.
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if(entity.URL!="" || entity.ToolTip!="")
                AddURLTool(entity);
            if (entity.Label != "" || entity.PenWidth != 0)
                AddVDEXTRAPARAM(entity, owner, add67);

        }

        /// <summary>
        /// Writes an ATTRIB entity with the same text and alignment records as AddAttrib, followed
        /// by the AcDbAttribute subclass with tag, flags and vertical alignment but no prompt.
        /// Unlike AddAttrib there is no type check, so the caller must pass a vdAttrib.
        /// </summary>
        private void AddAtribute(vdFigure entity, string owner, bool add67)
        {
            MiviTro.Professional.vdFigures.vdAttrib ent = entity as MiviTro.Professional.vdFigures.vdAttrib;
            AddRecord(0, "ATTRIB");
            addcommonproperties(ent, owner, "AcDbText", add67, "");
            if (ent.Thickness != 0d)
            {
                AddRecord(39, ent.Thickness); //dxf 39:Table 17-5 DXF Group Codes for Text Entities
            }

            Vector normal = ent.ExtrusionVector;
            gPoint checkorigin = ent.InsertionPoint;
            gPoint checkalign = ent.AlignmentPoint;
            int Hor4dxf = 0;
            int Ver4dxf = 0;
            // The insertion and alignment points are converted to object coordinates before they
            // are chosen for codes 10 and 11.
            Matrix m2 = new Matrix();
            m2.ApplyWCS2ECS(normal);
            checkorigin = m2.Transform(checkorigin);
            checkalign = m2.Transform(checkalign);
            bool ya4dxfmazi;
            // False for Baseline-Left, Mid or Fit; this decides whether the insertion point
            // (false) or the alignment point (true) goes to code 10.
            if (ent.VerJustify == VdConstVerJust.Baseline && ent.HorJustify == VdConstHorJust.Left || ent.HorJustify == VdConstHorJust.Mid || ent.HorJustify == VdConstHorJust.Fit)
            {
                ya4dxfmazi = false;
            }
            else
            {
                ya4dxfmazi = true;
            }
            // Same horizontal mapping as in AddAttrib; Left, Float and End give 0, and 72 is then
            // omitted.
            switch (ent.HorJustify)
            {
                case VdConstHorJust.Mid:
                    Hor4dxf = 3;
                    break;
                case VdConstHorJust.Center:
                    Hor4dxf = 1;
                    if (ent.VerJustify == VdConstVerJust.Middle) Hor4dxf = 4; //dxf 72: horizontal alignment 4=Middle
                    break;
                case VdConstHorJust.Fit:
                    Hor4dxf = 5;
                    break;
                case VdConstHorJust.Left:
                    Hor4dxf = 0;
                    break;
                case VdConstHorJust.Right:
                    Hor4dxf = 2; //dxf 72: horizontal alignment 2=Right
                    break;
                case VdConstHorJust.Float:
                    break;
                case VdConstHorJust.End:
                    break; //dxf 72 documentation is outdated for this values
            }
            // Same vertical mapping as in AddAttrib; the result is written under 74 at the end.
            switch (ent.VerJustify)
            {
                case VdConstVerJust.Baseline:

                    Ver4dxf = 0;//dxf71: vertical alignment 0=BaseLine ( Default value )
                    if (Hor4dxf == 4) Ver4dxf = 2;//dxf 72: horizontal alignment 4=Middle and dxf 71: vertical alignment 2=Middle
                    break;
                case VdConstVerJust.Top:
                    Ver4dxf = 1;//dxf71: vertical alignment 1=Bottom
                    break;
                case VdConstVerJust.Middle:
                    Ver4dxf = 2;   //dxf71: vertical alignment 2=Middle

                    break;
                case VdConstVerJust.Bottom:
                    Ver4dxf = 3;  //dxf71: vertical alignment 3=Top                   

                    break;
            }
            if (ya4dxfmazi)
            {
                AddRecord(10, checkalign.x);
                AddRecord(20, checkalign.y);
                AddRecord(30, checkalign.z);
            }
            else
            {
                AddRecord(10, checkorigin.x);
                AddRecord(20, checkorigin.y);
                AddRecord(30, checkorigin.z);
            }
            AddRecord(40, ent.Height);

            // Unlike AddAttrib, the flattened value is assigned back to the entity, so its
            // ValueString loses its line breaks after saving.
            ent.ValueString = ent.ValueString.Replace("\r\n", " ");
            ent.ValueString = ent.ValueString.Replace("\n", " ");

            AddRecord(1, StringToDXF(ent.ValueString));
            // Radians to degrees, written only when it is not zero within the tolerance.
            double rot = ent.Rotation * 180 / Math.PI;
            if (!Globals.AreEqual(rot, 0d, equality)) //dxf 50:Tables 17-4 and 17-5 DXF Group Codes for Common Entity Data
                AddRecord(50, rot);
            if (!Globals.AreEqual(ent.WidthFactor, 1d, equality)) //dxf 41:Table 73-1 Text Entity Group Codes
                AddRecord(41, ent.WidthFactor);
            if (ent.Flag != VdConstTextstyleFlag.None)
            {
                AddRecord(71, ((int)ent.Flag).GetHashCode().ToString());
                //dxf 71: Mirroring flags: -2=not mirrored, 2=mirrored in X, 4=mirrored in Y
            }
            if (Hor4dxf != 0)  //dxf 72 :horizontal alignment value (optional; default = 0)
                //0=Left; 1=Center; 2=Right 
                //3=Aligned (If vertical alignment = 0) 4=Middle (If vertical alignment = 0) 5=Fit (If vertical alignment = 0)
                AddRecord(72, Hor4dxf.ToString());
            // The style is omitted for STANDARD in any letter case.
            if (ent.Style.Name.ToUpper().Equals("STANDARD") == false) //dxf 07:Text Entity Group Codes 
                AddRecord(7, ent.Style.Name);
            // Code 11 receives whichever point was not written as code 10.
            if (!ya4dxfmazi)
            {
                AddRecord(11, checkalign.x);
                AddRecord(21, checkalign.y);
                AddRecord(31, checkalign.z);
            }
            else
            {
                AddRecord(11, checkorigin.x);
                AddRecord(21, checkorigin.y);
                AddRecord(31, checkorigin.z);
            }
            if (normal.x != 0 || normal.y != 0 || normal.z != 1)
            {
                AddRecord(210, normal.x);
                AddRecord(220, normal.y);
                AddRecord(230, normal.z);
            }
            // The attribute subclass carries only the tag here; ATTRIB has no prompt record.
            AddRecord(100, "AcDbAttribute");
            AddRecord(2, StringToDXF(ent.TagString));                
            // Flag 1 is invisible and 2 is constant; the sum is written under 70.
            int attFlag = 0;//Attribute flags
            if (ent.InVisibleMode) attFlag++;
            if (ent.IsConstant) attFlag += 2;
            //dxf 70
            AddRecord(70, attFlag.ToString());
            AddRecord(74, Ver4dxf.ToString());
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if(entity.URL!="" || entity.ToolTip!="")
                AddURLTool(entity);
            if (entity.Label != "" || entity.PenWidth != 0)
                AddVDEXTRAPARAM(entity, owner, add67);

        }

        /// <summary>
        /// Writes a single-line TEXT entity. It differs from the attribute writers in three ways:
        /// it prefixes an underline code when needed, writes the alignment point only when some
        /// alignment is set, and places vertical alignment under 73 after a second AcDbText marker.
        /// </summary>
        private void AddText(vdFigure entity, string owner, bool add67)
        {
            // The cast result is used without a null check, so the caller must pass a vdText.
            vdText ent = entity as vdText;

            AddRecord(0, "TEXT");
            addcommonproperties(ent, owner, "AcDbText", add67, "");
            if (ent.Thickness != 0d)
            {
                AddRecord(39, ent.Thickness); //dxf 39:Table 17-5 DXF Group Codes for Text Entities
            }

            Vector normal = ent.ExtrusionVector;
            gPoint checkorigin = ent.InsertionPoint;
            gPoint checkalign = ent.AlignmentPoint;
            int Hor4dxf = 0;
            int Ver4dxf = 0;
            Matrix m2 = new Matrix();
            m2.ApplyWCS2ECS(normal);
            checkorigin = m2.Transform(checkorigin);
            checkalign = m2.Transform(checkalign);
            bool ya4dxfmazi;
            // As in the attribute writers, ya4dxfmazi selects which of the two transformed points
            // is written as code 10 and which as code 11.
            if (ent.VerJustify == VdConstVerJust.Baseline && ent.HorJustify == VdConstHorJust.Left || ent.HorJustify == VdConstHorJust.Mid || ent.HorJustify == VdConstHorJust.Fit)
            {
                ya4dxfmazi = false;
            }
            else
            {
                ya4dxfmazi = true;
            }
            // Horizontal codes: Mid 3, Center 1 (4 with vertical Middle), Fit 5, Right 2; all
            // other values leave 0.
            switch (ent.HorJustify)
            {
                case VdConstHorJust.Mid:
                    Hor4dxf = 3;
                    break;
                case VdConstHorJust.Center:
                    Hor4dxf = 1;
                    if (ent.VerJustify == VdConstVerJust.Middle) Hor4dxf = 4; //dxf 72: horizontal alignment 4=Middle
                    break;
                case VdConstHorJust.Fit:
                    Hor4dxf = 5;
                    break;
                case VdConstHorJust.Left:
                    Hor4dxf = 0;
                    break;
                case VdConstHorJust.Right:
                    Hor4dxf = 2; //dxf 72: horizontal alignment 2=Right
                    break;
                case VdConstHorJust.Float:
                    break;
                case VdConstHorJust.End:
                    break; //dxf 72 documentation is outdated for this values
            }
            // Vertical codes: Baseline 0, Top 1, Middle 2, Bottom 3; a 0 result suppresses code
            // 73.
            switch (ent.VerJustify)
            {
                case VdConstVerJust.Baseline:

                    Ver4dxf = 0;//dxf71: vertical alignment 0=BaseLine ( Default value )
                    if (Hor4dxf == 4) Ver4dxf = 2;//dxf 72: horizontal alignment 4=Middle and dxf 71: vertical alignment 2=Middle
                    break;
                case VdConstVerJust.Top:
                    Ver4dxf = 1;//dxf71: vertical alignment 1=Bottom
                    break;
                case VdConstVerJust.Middle:
                    Ver4dxf = 2;   //dxf71: vertical alignment 2=Middle

                    break;
                case VdConstVerJust.Bottom:
                    Ver4dxf = 3;  //dxf71: vertical alignment 3=Top                   

                    break;
            }
            if (ya4dxfmazi)
            {
                AddRecord(10, checkalign.x);
                AddRecord(20, checkalign.y);
                AddRecord(30, checkalign.z);
            }
            else
            {
                AddRecord(10, checkorigin.x);
                AddRecord(20, checkorigin.y);
                AddRecord(30, checkorigin.z);
            }
            AddRecord(40, ent.Height);

            // Works on a local copy so that the underline prefix and the line-break flattening do
            // not change the entity.
            string tstr = ent.TextString;
            // The prefix is added only when the style name is found in the document's text styles;
            // when it is not found, the text is written without it.
            vdTextstyle ts = MainDoc.TextStyles.FindName(ent.Style.Name);
            if (ts != null)
            {
                // "%%u" is the DXF underline toggle code. For example, underlined "ABC" becomes
                // "%%uABC", and text that already starts with "%%u" is not prefixed a second time.
                if (ent.IsUnderline() && !(ent.TextString.StartsWith("%%u"))) //the 'u' char escapes correctly the text in vdraw and makes cad users believe that the text is underlined
                {
                    tstr = "%%u" + ent.TextString;
                }

            }
            // CRLF is replaced before a lone LF so that each line break becomes a single space.
            tstr = tstr.Replace("\r\n", " ");
            tstr = tstr.Replace("\n", " ");

            AddRecord(1, StringToDXF(tstr));
            double rot = ent.Rotation * 180 / Math.PI;
            if (!Globals.AreEqual(rot, 0d, equality)) //dxf 50:Tables 17-4 and 17-5 DXF Group Codes for Common Entity Data
                AddRecord(50, rot);
            if (!Globals.AreEqual(ent.WidthFactor, 1d, equality)) //dxf 41:Table 73-1 Text Entity Group Codes
                AddRecord(41, ent.WidthFactor);
            if (ent.Flag != VdConstTextstyleFlag.None)
            {
                AddRecord(71, ((int)ent.Flag).GetHashCode().ToString());
                //dxf 71: Mirroring flags: -2=not mirrored, 2=mirrored in X, 4=mirrored in Y
            }
            if (Hor4dxf != 0)  //dxf 72 :horizontal alignment value (optional; default = 0)
                //0=Left; 1=Center; 2=Right 
                //3=Aligned (If vertical alignment = 0) 4=Middle (If vertical alignment = 0) 5=Fit (If vertical alignment = 0)
                AddRecord(72, Hor4dxf.ToString());
            // Here the style name passes through StringToDXF, unlike in the attribute writers.
            if (ent.Style.Name.ToUpper().Equals("STANDARD") == false) //dxf 07:Text Entity Group Codes 
                AddRecord(7, StringToDXF(ent.Style.Name));

            // For Left with Baseline both codes are 0 and no code 11 is written; Right with
            // Baseline gives Hor4dxf 2, so the alignment point is written.
            if (Ver4dxf != 0 || Hor4dxf != 0) //dxf 11->alignment point (in OCS) only if dxf71 or dxf72!=0
                if (ya4dxfmazi)
                {
                    AddRecord(11, checkorigin.x);
                    AddRecord(21, checkorigin.y);
                    AddRecord(31, checkorigin.z);
                }
                else
                {
                    AddRecord(11, checkalign.x);
                    AddRecord(21, checkalign.y);
                    AddRecord(31, checkalign.z);
                }
            // The extrusion is omitted when it equals (0,0,1).
            if (normal.x != 0 || normal.y != 0 || normal.z != 1)
            {
                AddRecord(210, normal.x);
                AddRecord(220, normal.y);
                AddRecord(230, normal.z);
            }
            // A second AcDbText marker precedes the vertical-alignment record, which is written
            // under 73 only when it is non-zero.
            AddRecord(100, "AcDbText");
            if (Ver4dxf > 0) AddRecord(73, Ver4dxf.ToString());
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if(entity.URL!="" || entity.ToolTip!="")
                AddURLTool(entity);
            if (entity.Label != "" || entity.PenWidth != 0)
                AddVDEXTRAPARAM(entity, owner, add67);

        }

        /// <summary>
        /// Writes an MTEXT entity unless its handle is listed in LeaderMtextHandles, in which case
        /// nothing is written. LeaderHandle is passed through to addcommonproperties.
        /// </summary>
        private void AddMText(vdFigure entity, string owner, bool add67,string LeaderHandle)
        {
            vdMText ent = entity as vdMText;
            // Handles are compared as their string values against the stored leader-text handles.
            if (IsLeaderMtext(ent.Handle.ToStringValue()))
            {
                
                return;
              
            }
            AddRecord(0, "MTEXT");
            
            addcommonproperties(ent, owner, "AcDbMText", add67, LeaderHandle);
            if (ent.Thickness != 0d)
            {
                AddRecord(39, ent.Thickness); //dxf 39:Table 17-5 DXF Group Codes for Text Entities
            }
            Vector normal = ent.ExtrusionVector;
            // The insertion point is copied and written as is, without the object-coordinate
            // transform used for single-line text.
            gPoint p = new gPoint(ent.InsertionPoint);
            AddRecord(10, p.x);
            AddRecord(20, p.y);
            AddRecord(30, p.z);
            AddRecord(40, ent.Height);
            // BoxWidth is written as the reference rectangle width.
            AddRecord(41, ent.BoxWidth);
            //dxf 71: Attachment pt. flags 1=TopLeft; 2=TopCenter; 3=TopRight; 4=MiddleLeft; 5=MiddleCenter; 6=MiddleRight; 7=BottomLeft; 8=BottomCenter; 9=BottomRight );
            int att4dxf = 1;
            // Maps each horizontal/vertical pair to an attachment code: Left gives 7/4/1, Right
            // 9/6/3 and Center 8/5/2 for Top/Middle/Bottom. For example, Center with Middle gives
            // 5.
            switch (ent.HorJustify)
            {
                case VdConstHorJust.Left:
                    switch (ent.VerJustify)
                    {
                        case VdConstVerJust.Top:
                            att4dxf = 7;
                            break;
                        case VdConstVerJust.Middle:
                            att4dxf = 4;
                            break;
                        case VdConstVerJust.Bottom:
                            att4dxf = 1;
                            break;
                    }
                    break;
                case VdConstHorJust.Right:
                    switch (ent.VerJustify)
                    {
                        case VdConstVerJust.Top:
                            att4dxf = 9;
                            break;
                        case VdConstVerJust.Middle:
                            att4dxf = 6;
                            break;
                        case VdConstVerJust.Bottom:
                            att4dxf = 3;
                            break;
                    }
                    break;
                case VdConstHorJust.Center:
                    switch (ent.VerJustify)
                    {
                        case VdConstVerJust.Top:
                            att4dxf = 8;
                            break;
                        case VdConstVerJust.Middle:
                            att4dxf = 5;
                            break;
                        case VdConstVerJust.Bottom:
                            att4dxf = 2;
                            break;
                    }
                    break;
                case VdConstHorJust.Float:
                    break;
            }
            AddRecord(71, att4dxf.ToString());
            AddRecord(72, "1");//?dxf 72: Drawing direction 1=Left to right
            //dxf 3: Additional text (always in 250-character chunks, if necessary) 
            string ttext = StringToDXF(ent.TextString);
            ttext = ttext.Replace("\r\n", "\\P");
            ttext = ttext.Replace("\n", "\\P");
            // Any \N sequence in the converted text is also turned into \P.
            ttext = ttext.Replace("\\N", "\\P");
            // Text under 256 characters goes out as a single code 1. Longer text is split so that
            // every chunk but the last goes out as a 255-character code 3 record, and the
            // remainder goes out as code 1.
            if (ttext.Length < 256)
            {
                AddRecord(1, ttext);
            }
            else
            {
                int textlen = ttext.Length;
                int offset=0;
                string ajaks;
                // Example: 600 characters give code 3 for 0–254, code 3 for 255–509 and code 1 for
                // the last 90. Exactly 256 characters give one 255-character code 3 and a
                // 1-character code 1.
                while (textlen - offset > 255)
                {
                    
                   // Inside the loop more than 255 characters always remain, so Math.Min always
                   // yields 255 here.
                   int length=Math.Min(255,textlen - offset);
                   ajaks = ttext.Substring(offset, length);
                   AddRecord(3, ajaks);
                   offset += ajaks.Length;
                }
                AddRecord(1, ttext.Substring(offset));
            }
            // Unlike TEXT, MTEXT always writes its style name, including STANDARD.
            AddRecord(7, StringToDXF(ent.Style.Name));
            if (normal.x != 0 || normal.y != 0 || normal.z != 1)
            {
                AddRecord(210, normal.x);
                AddRecord(220, normal.y);
                AddRecord(230, normal.z);
            }
            // The rotation is always written, in degrees, even when it is zero.
            AddRecord(50, ent.Rotation * 180 / Math.PI);
            AddRecord(42, ent.BoxWidth);
            // The line-spacing style's integer value is written; GetHashCode of an int returns the
            // same number.
            AddRecord(73, ((int)ent.LineSpaceStyle).GetHashCode().ToString());
            AddRecord(44, ent.LineSpacingFactor);
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            if (entity.Label != "" || entity.PenWidth != 0)
                AddVDEXTRAPARAM(entity, owner, add67);

        }

        /// <summary>
        /// Linear scan over LeaderMtextHandles with ordinal string equality; it returns false when
        /// the collection is empty.
        /// </summary>
        private bool IsLeaderMtext(string hand)
        {
            foreach (string handle in LeaderMtextHandles)
            {
                if (hand == handle)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Writes a DIMENSION entity: the common data, the block name, definition and text points,
        /// type flags, measurement, text and style, and then type-specific subclass records. The
        /// dimension-override values and optional extras come last.
        /// </summary>
        private void AddDimension(vdFigure entity, string owner, bool add67)
        {
            vdDimension dim = entity as vdDimension;
            // The matrix built from the extrusion is applied only to the text position; the other
            // points are written untransformed.
            Matrix m2 = new Matrix();
            Vector normal = dim.ExtrusionVector;
            m2.ApplyWCS2ECS(normal);
            AddRecord(0, "DIMENSION");
            addcommonproperties(dim, owner, "AcDbDimension", add67, "");
            vdBlock bl = null;
            // The block name (code 2) is written only when dimsDict has an entry for this
            // dimension and that entry is not null.
            bool exists = dimsDict.TryGetValue(dim, out bl);
            if (exists)
            {
                if (bl != null)
                {
                    AddRecord(2, bl.Name);
                }
            }
            gPoint p = new gPoint(dim.LinePosition);
            AddRecord(10, p.x);
            AddRecord(20, p.y);
            AddRecord(30, p.z);
            p = new gPoint(dim.TextPosition);
            p = m2.Transform(p);
            AddRecord(11, p.x);
            AddRecord(21, p.y);
            AddRecord(31, p.z);
            int djind = 0;
            // Code 70 is the dimension type plus bit 32, with bit 128 added for a user-placed text
            // position. If the type's integer value is 1 and the text is moved, the result is 1 +
            // 32 + 128 = 161.
            if (dim.UsingDefaultTextPosition == false)
            {
                djind = ((int)dim.dimType).GetHashCode() + 32 + 128;
            }
            else
            {
                djind = ((int)dim.dimType).GetHashCode() + 32;
            }
            AddRecord(70, djind.ToString());
            // Measurement is written under 42 only when it is non-zero.
            if (dim.Measurement != 0)
            {
                AddRecord(42, dim.Measurement); //In drawing units
            }
            // Attachment point 71 is always written as 0.
            AddRecord(71, "0");
            if (normal.x != 0 || normal.y != 0 || normal.z != 1)
            {
                AddRecord(210, normal.x);
                AddRecord(220, normal.y);
                AddRecord(230, normal.z);
            }
            // Dimension text is written only when it is non-empty.
            if (dim.dimText != "")
            {
                AddRecord(1, StringToDXF(dim.dimText));
            }

                              
            // DimLength is always written under 42, after the optional Measurement record.
            AddRecord(42, dim.DimLength);
             AddRecord(3, StringToDXF(dim.Style.Name));   
            // HorizontalRotation is converted from radians to degrees for code 51.
            AddRecord(51, dim.HorizontalRotation * 180 / Math.PI);

            // Aligned writes DefPoint1 and DefPoint2 as 13/14, then rotation 50 and a
            // rotated-dimension marker. Orthogonal writes only the two points. Diameteric and
            // Radial write DefPoint1 as 15 with leader length 0. Angular writes DefPoint3 and
            // DefPoint4 as 13/14 and DefPoint1 as 15. Any other type adds no subclass records.
            switch (dim.dimType)
            {
                case VdConstDimType.Aligned:
                    AddRecord(100, "AcDbAlignedDimension");
                    p = dim.DefPoint1;
                    AddRecord(13, p.x);
                    AddRecord(23, p.y);
                    AddRecord(33, p.z);
                    p = dim.DefPoint2;
                    AddRecord(14, p.x);
                    AddRecord(24, p.y);
                    AddRecord(34, p.z);
                    // Rotation is converted to degrees before it goes under code 50.
                    double ang = dim.Rotation * 180 / Math.PI;
                    AddRecord(50, ang);
                    AddRecord(100, "AcDbRotatedDimension");
                    break;
                case VdConstDimType.Orthogonal:
                    AddRecord(100, "AcDbAlignedDimension");
                    p = dim.DefPoint1;
                    AddRecord(13, p.x);
                    AddRecord(23, p.y);
                    AddRecord(33, p.z);
                    p = dim.DefPoint2;
                    AddRecord(14, p.x);
                    AddRecord(24, p.y);
                    AddRecord(34, p.z);
                    break;
                case VdConstDimType.Diameteric:
                    AddRecord(100, "AcDbDiametricDimension");
                    p = dim.DefPoint1;
                    AddRecord(15, p.x);
                    AddRecord(25, p.y);
                    AddRecord(35, p.z);
                    AddRecord(40, 0.0);
                    break;
                case VdConstDimType.Radial:
                    AddRecord(100, "AcDbRadialDimension");
                    p = dim.DefPoint1;
                    AddRecord(15, p.x);
                    AddRecord(25, p.y);
                    AddRecord(35, p.z);
                    AddRecord(40, 0.0);
                    break;
                case VdConstDimType.Angular:
                    AddRecord(100, "AcDb3PointAngularDimension");
                    p = dim.DefPoint3;
                    AddRecord(13, p.x);
                    AddRecord(23, p.y);
                    AddRecord(33, p.z);
                    p = dim.DefPoint4;
                    AddRecord(14, p.x);
                    AddRecord(24, p.y);
                    AddRecord(34, p.z);
                    p = dim.DefPoint1;
                    AddRecord(15, p.x);
                    AddRecord(25, p.y);
                    AddRecord(35, p.z);

                    break;
                } //end switch

            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if(entity.URL!="" || entity.ToolTip!="")
                AddURLTool(entity);
            // Dimension-style override values are written after the URL/tooltip data and before
            // the extra parameters.
            addDimOvewriteValues(dim);
            if (entity.Label!="" || entity.PenWidth!=0)
                AddVDEXTRAPARAM(entity,owner, add67);

        }

    } //end class vdDXFSAVE
}
