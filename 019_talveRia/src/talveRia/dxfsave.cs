/*
 * Writes drawing figures as DXF entity records, one group code and value per AddRecord call.
 * Polyline hatches become HATCH entities with per-loop boundary edges, and images become OLE2FRAME
 * when embedded bytes can be produced or IMAGE otherwise. Rectangles become closed four-vertex
 * LWPOLYLINE, points become POINT, and four-vertex faces become 3DFACE. Each writer emits the
 * entity type first, then the shared header from addcommonproperties or addhatchcommonproperties,
 * then geometry, and ends with optional data from Addxproperties, AddURLTool and AddVDEXTRAPARAM,
 * so record order must be kept. Planar geometry is moved into the extrusion's coordinate system
 * with a Matrix built by ApplyWCS2ECS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.Constants;
using vdxFcnv;
using MiviTro.Geometry;
namespace talveRia
{
    public partial class vdDXFSAVE
    {
        /// <summary>
        /// Writes one HATCH entity and returns without writing anything when there are no boundary
        /// curves. Loops come from PolyCurves or, when IsComplexOperation is true and
        /// GetFilledRegions(0, 0) returns curves, from one single-curve loop per filled region.
        /// Edges are written as x/y pairs in the extrusion's coordinate system, and the elevation
        /// is written once in the base point.
        /// </summary>
        private void AddPolyhatch(vdFigure entity, string owner,bool add67)
        {
            // Callers must pass a vdPolyhatch, because the as cast gives null for any other figure
            // and the next line reads through it.
            vdPolyhatch polyhatch = entity as vdPolyhatch;
            if (polyhatch.PolyCurves.Count == 0)
                return;
            double elevation = getPolyHatchElevation(polyhatch);
            vdPolyCurves pc = polyhatch.PolyCurves;
            if(polyhatch.PolyCurves.IsComplexOperation())
            {
                // Each filled region becomes its own loop, so the 91 count below is the number of
                // regions. When GetFilledRegions gives null or an empty list, the original
                // PolyCurves stay in use.
                vdCurves fr = polyhatch.HatchProperties.GetFilledRegions(0, 0);
                if (fr != null && fr.Count > 0)
                {
                    pc = new vdPolyCurves();
                    foreach (vdCurve cu in fr)
                    {
                        MiviTro.Professional.vdCollections.vdCurves ccc = new MiviTro.Professional.vdCollections.vdCurves();
                        ccc.AddItem(cu);
                        pc.AddItem(ccc);
                    }
                }
            }
            AddRecord(0, "HATCH");
            addhatchcommonproperties(polyhatch, owner, "AcDbHatch", polyhatch.Handle.ToStringValue(),add67);
            // The base point has x and y at zero, and only its z carries the elevation shared by
            // every edge below.
            AddRecord(10, 0.0);
            AddRecord(20, 0.0);
            AddRecord(30, elevation);
            // The extrusion is always written here, unlike AddPoint and AddRect which skip the
            // default one. The same vector builds the matrix used for every edge point.
            Vector v = polyhatch.ExtrusionVector;
            AddRecord(210, v.x);
            AddRecord(220, v.y);
            AddRecord(230, v.z);
            string pat="";
            // Solid fill and two other FillMode values give the name SOLID. Any remaining mode
            // other than pattern gives _USER, and pattern mode uses the pattern's own name.
            // addpattern later receives this same name.
            if (polyhatch.HatchProperties.FillMode == VdConstFill.VdFillModeSolid || polyhatch.HatchProperties.FillMode == (VdConstFill)8 || polyhatch.HatchProperties.FillMode == (VdConstFill)11)
                pat = "SOLID";
            else
                if(polyhatch.HatchProperties.FillMode != VdConstFill.VdFillModePattern)
                pat = "_USER";
            else
                pat = polyhatch.HatchProperties.HatchPattern.Name;
            AddRecord(2, pat);
            // The solid-fill flag is derived from pat, so it is 1 exactly when the name was set to
            // SOLID above.
            if (pat == "SOLID")
                AddRecord(70, "1");
            else
                AddRecord(70, "0");
            // Associativity depends only on whether the VDASSOCIATIVEHATCH xproperty exists. The
            // same lookup later decides each loop's 97/330 records.
            vdXProperty AssocHatch = polyhatch.XProperties.FindName("VDASSOCIATIVEHATCH");
            if (AssocHatch != null)
                AddRecord(71, "1");
            else
                AddRecord(71, "0");
            gPoint ptstart;
            Matrix m = new Matrix();
            m.ApplyWCS2ECS(v);
            // The loop count comes before the loops, and it matches the number of foreach
            // iterations because both use pc.
            AddRecord(91, pc.Count.ToString());
            foreach (vdCurves current in pc)
            {
                // A loop that HasPolyline reports as true is written as a polyline loop whose
                // vertex count is emitted inside the polyline case. Other loops get type 1 and an
                // edge count of current.Count, with one edge per curve.
                bool haspolyline = HasPolyline(current);
                if (haspolyline)
                    AddRecord(92, "2");
                else
                {
                    AddRecord(92, "1");
                    AddRecord(93, current.Count.ToString());
                }
                // ptstart holds where the previous edge ended and is reset for each loop, so the
                // first arc or ellipse of a loop is never reversed.
                ptstart = null;
                foreach (vdCurve currentfigure in current)
                {
                    figuretype figuretype = GetFigureType(currentfigure);
                    switch(figuretype)
                    {
                        case figuretype.line:
                            vdLine line = currentfigure as vdLine;
                            AddRecord(72, "1");
                            MiviTro.Geometry.gPoint pts = m.Transform(line.StartPoint);
                            AddRecord(10, pts.x);
                            AddRecord(20, pts.y);
                            pts = m.Transform(line.EndPoint);
                            AddRecord(11, pts.x);
                            AddRecord(21, pts.y);
                            // The stored end point is the untransformed line end, so it can be
                            // compared with arc and ellipse start points computed from
                            // untransformed centers.
                            ptstart = line.EndPoint;
                        break;
                        case figuretype.circle:
                            vdCircle circle = currentfigure as vdCircle;
                            AddRecord(72, "2");
                            MiviTro.Geometry.gPoint ptc = m.Transform(circle.Center);
                            AddRecord(10, ptc.x);
                            AddRecord(20, ptc.y);
                            // A full circle is written as a counterclockwise 0 to 360 arc. ptstart
                            // is cleared so the next edge skips the continuity check.
                            AddRecord(40, circle.Radius);
                            AddRecord(50, 0.0);
                            AddRecord(51, 360.0);
                            AddRecord(73, "1");
                            ptstart = null;
                        break;
                        case figuretype.arc:
                            vdArc arc = currentfigure as vdArc;
                            AddRecord(72, "2");
                            MiviTro.Geometry.gPoint ptc1 = m.Transform(arc.Center);
                            AddRecord(10, ptc1.x);
                            AddRecord(20, ptc1.y);
                            AddRecord(40, arc.Radius);
                            double sa = arc.StartAngle;
                            double ea = arc.EndAngle;
                            // st is the arc's start point. When the previous edge did not end
                            // there, the arc is written reversed with mirrored angles and
                            // direction flag 0. For example, start 0 and end π/2 become 3π/2 and
                            // 2π, which is 270° to 360°.
                            gPoint st = gPoint.Polar(arc.Center, arc.StartAngle, arc.Radius);
                            int isCounterClock = 1;
                            if(ptstart != null && !st.AreEqual(ptstart,equality))
                            {
                                sa = (Math.PI * 2) - ea;
                                ea = (Math.PI*2)-arc.StartAngle;
                                isCounterClock = 0;
                            }
                            sa = sa*180.0/Math.PI;
                            ea = ea * 180.0 / Math.PI;
                            // The next edge continues from the point this arc actually ends on:
                            // EndAngle when written counterclockwise, StartAngle when reversed.
                            ptstart = gPoint.Polar(arc.Center, isCounterClock == 1 ? arc.EndAngle : arc.StartAngle, arc.Radius);
                            // The end angle is kept above the start angle. For example, 300° to
                            // 30° is written as 300° to 390°.
                            if (ea < sa)
                                ea += 360.0;
                            AddRecord(50, sa);
                            AddRecord(51, ea);
                            AddRecord(73, isCounterClock.ToString());
                        break;
                        case figuretype.ellipse:
                            vdEllipse ellipse = currentfigure as vdEllipse;
                            // fixMajorMinorLength runs before any length is read, so the start/end
                            // points, axis and ratio below all use the lengths as they are after
                            // that call.
                            ellipse.fixMajorMinorLength();
                            AddRecord(72, "3");
                            gPoint start = new gPoint();
                            gPoint end = new gPoint();
                            start.x = Math.Cos(ellipse.StartAngle)*ellipse.MajorLength;
                            start.y = Math.Sin(ellipse.StartAngle) * ellipse.MinorLength;
                            end.x = Math.Cos(ellipse.EndAngle) * ellipse.MajorLength;
                            end.y = Math.Sin(ellipse.EndAngle) * ellipse.MinorLength;
                            double sa1 = Globals.GetAngle(new gPoint(0, 0, 0), start);
                            double  ea2 = Globals.GetAngle (new gPoint (0, 0, 0), end);
                            MiviTro.Geometry.gPoint ptc2 = ellipse.Center;
                            gPoint st1 = new gPoint();
                            gPoint ed2 = new gPoint();
                            // getEllipseStarts fills st1 and ed2 by reference. They act as the
                            // ellipse's start and end points for the continuity check and for the
                            // next ptstart.
                            getEllipseStarts(ellipse.Center, ellipse.MajorAngle, ellipse.MajorLength, ellipse.MinorLength, ellipse.StartAngle, ellipse.EndAngle, ref st1,ref ed2);
                            ptc2 = m.Transform(ellipse.Center);
                            AddRecord(10, ptc2.x);
                            AddRecord(20, ptc2.y);
                            // The major axis endpoint is relative to the center and built from
                            // MajorAngle and MajorLength. Unlike the center, it is not passed
                            // through the matrix.
                            gPoint ptc3 = new gPoint(0, 0, 0).Polar(ellipse.MajorAngle,ellipse.MajorLength);
                            AddRecord(11, ptc3.x);
                            AddRecord(21, ptc3.y);
                            // The ratio is minor over major, so lengths 2 and 5 give 0.4.
                            double dratio = ellipse.MinorLength / ellipse.MajorLength;
                            AddRecord(40, dratio);
                            sa1 = ellipse.StartAngle;
                            ea2 = ellipse.EndAngle;
                            int isCounterClock1 = 1;
                            // Reversal follows the same rule as arcs: mirror both angles around 2π
                            // and set the direction flag to 0 when the previous edge did not end
                            // at st1.
                            if (ptstart != null && !st1.AreEqual(ptstart, equality))
                            {
                                sa1 = (Math.PI * 2) - ea2;
                                ea2 = (Math.PI * 2) - ellipse.StartAngle;
                                isCounterClock1 = 0;
                            }
                            sa1 = sa1 * 180 / Math.PI;
                            ea2 = ea2 * 180 / Math.PI;
                            if (ea2 < sa1)
                                ea2 += 360.0;
                            AddRecord(50, sa1);
                            AddRecord(51, ea2);
                            AddRecord(73, isCounterClock1.ToString());
                            ptstart = isCounterClock1 == 1 ? ed2 : st1;
                        break;
                        case figuretype.polyline:
                            // In a polyline loop the polyline is written as one vertex list: 72 is
                            // the bulge flag, 73 is set to 1, then the 93 count and the vertices.
                            if(haspolyline)
                            {
                                vdPolyline pl = currentfigure as vdPolyline;
                                MiviTro.Geometry.Vertexes vertexlist = pl.VertexList;
                                bool hasbulge = pl.HasBulges();
                                if (hasbulge)
                                    AddRecord(72, "1");
                                else
                                    AddRecord(72, "0");
                                AddRecord(73, "1");
                                // Spline polylines are replaced by the points returned from
                                // GetSamplePoints(64, 0), and bulge output is switched off for
                                // them.
                                if (pl.SPlineFlag != VdConstSplineFlag.SFlagNONE)
                                {
                                    vertexlist = new MiviTro.Geometry.Vertexes();
                                    vertexlist.AddRange(pl.GetSamplePoints(64,0));
                                    hasbulge = false;
                                }
                                // fixpoints runs before the count is written, so the 93 value
                                // matches the number of vertices emitted after it.
                                vertexlist = fixpoints(vertexlist, v);
                                AddRecord(93, vertexlist.Count.ToString());
                                foreach (MiviTro.Geometry.Vertex pt in vertexlist)
                                {
                                    AddRecord(10, pt.x);
                                    AddRecord(20, pt.y);
                                    if(hasbulge)
                                        AddRecord(42, pt.Bulge);
                                } 
                                ptstart = vertexlist.Last();
                            }
                            else
                            {
                                // Inside a loop of separate edges, a polyline is written as a
                                // degree-3 spline edge with rational and periodic flags at 0. The
                                // knot count is vertices plus 4, so 5 control points give 9 knots.
                                // When CalculateKnots returns nothing, that many knots of 1.0 are
                                // written. Control points go out without the matrix.
                                vdPolyline pl = currentfigure as vdPolyline;
                                int count = pl.VertexList.Count;
                                AddRecord(72, "4");
                                AddRecord(94, "3");
                                AddRecord(73, "0");
                                AddRecord(74, "0");
                                int knotcount = (count + 4);
                                AddRecord(95, knotcount.ToString());
                                AddRecord(96, count.ToString());
                                DoubleArray kotnslist = pl.CalculateKnots();
                                if (kotnslist.Count == 0)
                                {
                                    for (int i = 0; i < knotcount; i++)
                                        AddRecord(40, 1.0);
                                }
                                else
                                {
                                    foreach (double t in kotnslist)
                                        AddRecord(40, t);
                                } 
                                foreach (MiviTro.Geometry.gPoint pt in pl.VertexList)
                                {
                                    AddRecord(10, pt.x);
                                    AddRecord(20, pt.y);
                                }
                                ptstart = pl.VertexList.Last();
                            }
                            break;
                        case figuretype.rect:
                            vdRect rect = currentfigure as vdRect;
                            // A rectangle edge is written as polyline data from four sampled
                            // corners, with no bulges and 73 set to 1.
                            gPoints pts1 = rect.GetSamplePoints(4,0);
                            MiviTro.Geometry.Vertexes vertl = new MiviTro.Geometry.Vertexes();
                            vertl.AddRange(pts1);
                            AddRecord(72, "0");
                            AddRecord(73, "1");
                            vertl = fixpoints(vertl, v);
                            Matrix ret = new Matrix();
                            ret.ApplyECS2WCS(v);
                            AddRecord(93, vertl.Count.ToString());
                            foreach (MiviTro.Geometry.gPoint pt in vertl)
                            {
                                MiviTro.Geometry.gPoint pt2 = rect.ECSMatrix.Transform(pt);
                                AddRecord(10, pt2.x);
                                AddRecord(20, pt2.y);
                            }
                            ptstart = null;
                            break;
                    }
                }
                // After each loop's edges comes the source-object count. An associative hatch
                // writes 1 and a 330 handle taken from the xproperty's value, which must hold a
                // string for the cast to succeed.
                if (AssocHatch != null)
                {
                    AddRecord(97, "1");
                    AddRecord(330, (string)AssocHatch.PropValue);
                }
                else
                    AddRecord(97, "0");
            }
            // Pattern records follow all loops and are chosen by the same name written in the 2
            // record.
            addpattern(pat, polyhatch.HatchProperties);
            // The background color is written as extended data only for version 2013, and only
            // when the color is neither ByBlock nor ByLayer.
            if (version == 2013 && (!polyhatch.HatchProperties.FillBkColor.ByBlock && !polyhatch.HatchProperties.FillBkColor.ByLayer))
            {
                AddRecord(1001, "HATCHBACKGROUNDCOLOR");
                AddRecord(1071, polyhatch.HatchProperties.FillBkColor.ToInt32().ToString());
            } 
            // Gradient records need a nonzero gradient type and a version above 2000.
            if (polyhatch.HatchProperties.gradientTypeProp != 0 && version > 2000)
                addGradientData(polyhatch.HatchProperties);
            if (polyhatch.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            // The extra parameter block is written when there is any fill, a label or a nonzero
            // pen width.
            if(polyhatch.HatchProperties != null)
            if (polyhatch.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != "" || !entity.PenWidth.Equals(0))
            {
                AddVDEXTRAPARAM(entity, owner, add67);
            } 
        }
        /// <summary>
        /// Writes a two-color gradient, with the first color at position 0.0 and the second at 1.0,
        /// each given as a 63 index and a 421 RGB value. Types 2, 4, 5 and 6 have their own names.
        /// Type 3 is written as LINEAR with the angle turned by π, and types 1, 0 or any other
        /// value give LINEAR unchanged.
        /// </summary>
        private void addGradientData(vdHatchProperties vdHatchProperties)
        {
            double angle = vdHatchProperties.gradientAngle;
            string s = "LINEAR";
            switch (vdHatchProperties.gradientTypeProp)
            {
                case (MiviTro.Render.vdGdiPenStyle.GradientType)1:
                    s = "LINEAR";
                    break;
                case (MiviTro.Render.vdGdiPenStyle.GradientType)2:
                    s = "SPHERICAL";
                    break;
                case (MiviTro.Render.vdGdiPenStyle.GradientType)3:
                    s = "LINEAR";
                    angle = angle + Math.PI;
                    break;
                case (MiviTro.Render.vdGdiPenStyle.GradientType)4:
                    s = "INVSPHERICAL";
                    break;
                case (MiviTro.Render.vdGdiPenStyle.GradientType)5:
                    s = "HEMISPHERICAL";
                    break;
                case (MiviTro.Render.vdGdiPenStyle.GradientType)6:
                    s = "INVHEMISPHERICAL";
                    break;
                default:
                    s = "LINEAR";
                    break;
            }
            AddRecord(450, "1");
            AddRecord(451, "0");
            // The angle is written as read, with no unit conversion, after any π offset from the
            // switch.
            AddRecord(460, angle);
            AddRecord(461, "0.0");
            AddRecord(452, "0");
            AddRecord(462, "0.0");
            AddRecord(453, "2");
            AddRecord(463, "0.0");
            AddRecord(63, fixColor(vdHatchProperties.FillColor));
            AddRecord(421, GetRGB(vdHatchProperties.FillColor));
            AddRecord(463, "1.0");
            if (vdHatchProperties.gradientColor2.ByBlock || vdHatchProperties.gradientColor2.ByLayer)
            {
                // A ByBlock or ByLayer second color cannot be written directly. The active render
                // background color, given the document palette, is written in its place.
                vdColor col = new vdColor(MainDoc.ActiveRender.BkColor);
                col.Palette = MainDoc.Palette;
                AddRecord(63, fixColor(col));
                AddRecord(421, GetRGB(col));
            }
            else
            {
                AddRecord(63, fixColor(vdHatchProperties.gradientColor2));
                AddRecord(421, GetRGB(vdHatchProperties.gradientColor2));
            }
            AddRecord(470, s);
        }
        /// <summary>
        /// Writes the image as an OLE2FRAME and returns true. When
        /// ConversionUtilities.OleBytesFromImageBytes gives null, it returns false before writing
        /// any record, so AddImage can fall back to an IMAGE entity. The corners come from the
        /// insertion point: with rotation 0, insertion (0,0), width 10 and height 5, the upper-left
        /// corner is (0,5) and the lower-right is (10,0).
        /// </summary>
        private bool AddOleImage(vdImage myimage, vdImageDef imagedef,string owner,bool add67)
        {
            MiviTro.Geometry.ByteArray bytes = ConversionUtilities.OleBytesFromImageBytes(myimage);
            if (bytes == null)
                return false;
            AddRecord(0, "OLE2FRAME");
            addcommonproperties(myimage, owner, "AcDbOle2Frame",add67,"");
            AddRecord(70, "2");
            AddRecord(3, "Bitmap Image");
            MiviTro.Geometry.gPoint upleft = myimage.InsertionPoint.Polar(myimage.Rotation+(Math.PI/2),myimage.Height);
            MiviTro.Geometry.gPoint downright = myimage.InsertionPoint.Polar(myimage.Rotation,myimage.Width);
            AddRecord(10, upleft.x);
            AddRecord(20, upleft.y);
            AddRecord(30, upleft.z);
            AddRecord(11, downright.x);
            AddRecord(21, downright.y);
            AddRecord(31, downright.z);
            AddRecord(71, "2");
            // The 72 value is 0 only when the owner differs from generalhandle and add67 is true.
            // Otherwise it is 1.
            if (generalhandle != owner && add67 != false)
                AddRecord(72, "0");
            else
                AddRecord(72, "1");
            int count = bytes.Count;
            AddRecord(90, count.ToString());
            // The bytes are written as hex in chunks starting every 32 bytes, so 100 bytes give
            // four 310 records at offsets 0, 32, 64 and 96.
            for (int i = 0; i < bytes.Count; i += 32)
                AddRecord(310, bytes.ToHexString(i, 32));
            AddRecord(1, "OLE");
            // A temporary VD_IMAGEDEF_NAME xproperty carries the definition name into the extended
            // data. It is removed again after Addxproperties, so the image's own XProperties are
            // left as they were.
            vdXProperty xp = myimage.XProperties.Add("VD_IMAGEDEF_NAME");
            xp.PropValue = myimage.ImageDefinition.Name;
            if (myimage.XProperties.Count != 0)
                Addxproperties(myimage);
            myimage.XProperties.RemoveItem(xp);
            if (myimage.URL != "" || myimage.ToolTip != "")
                AddURLTool(myimage);
            return true;
        }
        /// <summary>
        /// Writes nothing when the image's definition name is not found in the document's image
        /// list. Embedded images are tried as OLE first, and an IMAGE entity is written when that
        /// attempt returns false.
        /// </summary>
        private void AddImage(vdFigure entity, string owner,bool add67)
        {
            vdImage myimage = entity as vdImage;
            vdImageDef imagedef = MainDoc.Images.FindName(myimage.ImageDefinition.Name);
            if (imagedef == null)
                return;
            if(imagedef.IsEmbeded)
            {
                bool oleadd = AddOleImage(myimage, imagedef, owner,add67);
                if (oleadd)
                    return;
            }
            AddRecord(0, "IMAGE");
            addcommonproperties(myimage, owner, "AcDbRasterImage",add67,"");
            AddRecord(90, "0");
            MiviTro.Geometry.gPoint inspoint = myimage.InsertionPoint;
            AddRecord(10, inspoint.x);
            AddRecord(20, inspoint.y);
            AddRecord(30, inspoint.z);
            double[] xaxis = new double[3];
            double[] yaxis = new double[3];
            // A definition size of 0 falls back to 1 pixel, which keeps the divisions below
            // finite.
            double height = 1, width = 1;
            if(imagedef.Height != 0)
                height = imagedef.Height;
            if(imagedef.Width != 0)
                width = imagedef.Width;
            // The u and v vectors give the size of one pixel along each rotated image axis. For
            // example, width 200 over 100 pixels at rotation 0 gives u = (2, 0).
            xaxis[0] = (myimage.Width * (double)Math.Cos(myimage.Rotation) / width);
            xaxis[1] = (myimage.Width * (double)Math.Sin(myimage.Rotation) / width);
            yaxis[0] = (myimage.Height * (double)Math.Cos(myimage.Rotation + (Math.PI / 2)) / height);
            yaxis[1] = (myimage.Height * (double)Math.Sin(myimage.Rotation + (Math.PI / 2)) / height);
            AddRecord(11, xaxis[0]);
            AddRecord(21, xaxis[1]);
            AddRecord(31, 0.0);
            AddRecord(12, yaxis[0]);
            AddRecord(22, yaxis[1]);
            AddRecord(32, 0.0);
            AddRecord(13, width);
            AddRecord(23, height);
            AddRecord(340, imagedef.Handle.ToStringValue());
            int imflag = 0;
            // The display flags are read as an integer through GetHashCode. Bit 1 adds 3 to
            // imflag, and bits 4 and 8 add themselves, so a value of 5 gives imflag 7.
            int df = myimage.Display.GetHashCode();
            if ((df & 1) == 1)
                imflag = imflag + 3;
            if ((df & 4) == 4)
                imflag = imflag + 4;
            if ((df & 8) == 8)
                imflag = imflag + 8;
            AddRecord(70, imflag.ToString());
            // The 280 value follows bit 4 of imflag, the same bit that selects a polygon clip
            // boundary below.
            if ((imflag & 4) == 4)
                AddRecord(280, "1");
            else
                AddRecord(280, "0");
            AddRecord(281, "50");
            AddRecord(282, "50");
            AddRecord(283, "0");
            // A fresh handle is made for the 360 reference and saved in imagedefarray along with
            // the image handle and the definition's name and file name.
            string iref = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
            AddRecord(360,iref);
            imagedefarray.AddItem(new ImageRecord(iref, myimage.Handle.ToStringValue(),imagedef.Name, imagedef.FileName));
            MiviTro.Geometry.gPoints clipboundary = myimage.ClipBoundary;
            // A clip boundary is written as a polygon of its points only when display bit 4 is set
            // and there are at least two points. Otherwise a rectangle spans the pixel corners
            // from (-0.5, -0.5) to (width-0.5, height-0.5), for example (99.5, 49.5) for a 100 by
            // 50 image.
            if ((df & 4) == 4 && clipboundary != null && clipboundary.Count > 1)
            {
                AddRecord(71, "2");
                AddRecord(91, clipboundary.Count.ToString());
                foreach(MiviTro.Geometry.gPoint pt in clipboundary)
                {
                    AddRecord(14, pt.x);
                    AddRecord(24, pt.y);
                }
            }
            else
            {
                AddRecord(71, "1");
                AddRecord(91, "2");
                AddRecord(14, -0.5);
                AddRecord(24, -0.5);
                double cornerdiv = width - 0.5;
                AddRecord(14, cornerdiv);
                cornerdiv = height - 0.5;
                AddRecord(24, cornerdiv);
            }
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
        }
        /// <summary>
        /// Writes the rectangle as a closed LWPOLYLINE with 4 vertices and a constant width from
        /// PenWidth, adding thickness only when it is nonzero. The corners are moved by the
        /// rectangle's ECSMatrix and then into the extrusion's system. The first transformed
        /// corner's z becomes the 38 elevation, and every vertex is written as x/y only.
        /// </summary>
        private void AddRect(vdFigure entity, string owner,bool add67)
        {
            vdRect rect = entity as vdRect;
            AddRecord(0, "LWPOLYLINE");
            addcommonproperties(rect, owner, "AcDbPolyline",add67,"");
            if (rect.Thickness != 0)
                AddRecord(39, rect.Thickness);
            AddRecord(90, "4");
            AddRecord(70, "1");
            AddRecord(43, rect.PenWidth);
            gPoints pts = rect.GetSamplePoints(4,0);
            rect.ECSMatrix.Transform(pts);
            gPoint pt = new gPoint();
            Vector vec = rect.ExtrusionVector;
            Matrix matrix = new Matrix();
            matrix.ApplyWCS2ECS(vec);
            pt = pts[0];
            pt = matrix.Transform(pt);
            double z = pt.z;
            AddRecord(38, z);
            for (int i = 0; i < 4; i++)
            {
                pt = new Vertex(pts[i]);
                pt = matrix.Transform(pt);
                AddRecord(10, pt.x);
                AddRecord(20, pt.y);
            }
            // The extrusion is written only when it differs from the default (0, 0, 1).
            if (vec.x != 0 || vec.y != 0 || vec.z != 1)
            {
                AddRecord(210, vec.x);
                AddRecord(220, vec.y);
                AddRecord(230, vec.z);
            }
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            if(rect.HatchProperties != null)
            if (rect.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != "" || !entity.PenWidth.Equals(0))
            {
                AddVDEXTRAPARAM(entity, owner, add67);
            }
        }
        /// <summary>
        /// Writes the insertion point as given, with no transform, and the extrusion only when it
        /// is not (0, 0, 1).
        /// </summary>
        private void AddPoint(vdFigure entity, string owner, bool add67)
        {
            vdPoint ppoint = entity as vdPoint;
            AddRecord(0, "POINT");
            addcommonproperties(ppoint, owner, "AcDbPoint",add67,"");
            gPoint pt = ppoint.InsertionPoint;
            AddRecord(10, pt.x);
            AddRecord(20, pt.y);
            AddRecord(30, pt.z);
            Vector v = ppoint.ExtrusionVector;
            if (v.x != 0 || v.y != 0 || v.z != 1)
            {
                AddRecord(210, v.x);
                AddRecord(220, v.y);
                AddRecord(230, v.z);
            }
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            // Points have no hatch, so the extra block depends only on label and pen width.
            if (entity.Label != "" || !entity.PenWidth.Equals(0))
            {
                AddVDEXTRAPARAM(entity, owner, add67);
            }
        }
        /// <summary>
        /// Writes nothing unless the face has exactly four vertices, because the four corner groups
        /// 10 to 13 are always written.
        /// </summary>
        private void Add3DFace(vdFigure entity, string owner, bool add67)
        {
            vd3DFace the3Dface = entity as vd3DFace;
            gPoints pts = the3Dface.VertexList;
            if (pts.Count != 4)
                return;
            AddRecord(0, "3DFACE");
            addcommonproperties(the3Dface, owner, "AcDbFace",add67,"");
            AddRecord(10, pts[0].x);
            AddRecord(20, pts[0].y);
            AddRecord(30, pts[0].z);
            AddRecord(11, pts[1].x);
            AddRecord(21, pts[1].y);
            AddRecord(31, pts[1].z);
            AddRecord(12, pts[2].x);
            AddRecord(22, pts[2].y);
            AddRecord(32, pts[2].z);
            AddRecord(13, pts[3].x);
            AddRecord(23, pts[3].y);
            AddRecord(33, pts[3].z);
            // The 70 value is the integer returned by visibility.GetHashCode().
            AddRecord(70, the3Dface.visibility.GetHashCode().ToString());
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            if (entity.Label != "" || !entity.PenWidth.Equals(0))
            {
                AddVDEXTRAPARAM(entity, owner, add67);
            }
        }
    } 
}
