/*
 * Reads DXF IMAGE and VIEWPORT entity records into the drawing's image and viewport objects. Both
 * methods pull group-code/value pairs through ReadCurrentRecord until a record with code 0
 * appears, so the reader is left on the record that starts the next entity. Values are gathered in
 * locals during the loop and applied once it ends. AddImage builds a vdImage, turns its U and V
 * pixel vectors into width, height and rotation, places it in a layout or the given collection,
 * and queues its bitmap handle in Imagelist. AddViewport either creates a vdViewport entity or,
 * when called for a layout, writes the view settings into that layout instead.
 */
using System;
using System.Globalization;


using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Generics;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdTables;
using MiviTro.Professional.Utilities;

using MiviTro.Serialize;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;

using MiviTro.Render;
using Activator = MiviTro.Serialize.Activator;
namespace talveRia
{
    public partial class vdDXFopen
    {
        #region Common objects
        /// <summary>
        /// Parses one IMAGE entity, whose first record is already current, and adds the result
        /// either to the layout named by its owner value or to addto.
        /// </summary>
        private void AddImage(vdEntities addto)
        {
            vdImage vdimg = new vdImage();
            // The image is tied to MainDoc before defaults and common values are set, so those
            // steps have a document to read from.
            vdimg.SetUnRegisterDocument(MainDoc);
            vdimg.setDocumentDefaults();

            InitFigureValues(vdimg,addto);
            
            // Insertion point and the U and V vectors start at the origin, so any coordinate the
            // file omits stays zero.
            gPoint pt_ins = new gPoint();
            gPoint ptUv = new gPoint();
            gPoint pt3 = new gPoint();

            double SizeU = 0;
            double SizeV=0;
            double clip1y = 0;
            double clip1x=0;
            double clip2y=0;
            double clip2x=0;
            string assosctedbitmap="";
            string layout="";
            int trnsprcval = 0;
            int numofpnts = 0;
            
            // prevRec is read after each ReadCurrentRecord call, so the loop depends on it showing
            // the record just read; the loop ends on the first code 0.
            DxfRecord prevRec = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                // Codes handled by IsCommonProperty are consumed there and skip the switch.
                if(IsCommonProperty(vdimg,prevRec,false))
                    continue;
                switch (prevRec.CodeStr)
                {
                    case 10: //1st point x coordinate
                        pt_ins.x = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20: //1st point y coordinate
                        pt_ins.y = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 30: //1st point z coordinate
                        pt_ins.z = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    // The bit flags rebuild Display from ImgDefault; for example 9 sets both bit 1
                    // (ImgShow) and bit 8 (ImgTransparency), while 0 leaves only ImgDefault.
                    case 70:
                        vdimg.Display = VdConstImg.ImgDefault;
                        if (((int.Parse(prevRec.ValueStr, NumberStyles.Any) & 1) == 1))
                            vdimg.Display |= VdConstImg.ImgShow;
                        if (((int.Parse(prevRec.ValueStr, NumberStyles.Any) & 8) == 8))
                            vdimg.Display |= VdConstImg.ImgTransparency;
                        break;
                    case 11:  //1st u-vector
                        ptUv.x = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 21:  //2th u-vector
                        ptUv.y = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 31: //3th u-vector
                        ptUv.z = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 12:  //1st v-vector
                        pt3.x = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 22:  //2th v-vector
                        pt3.y = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 32:  //3th v-vector
                        pt3.z = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    // 13 and 23 are pixel counts that later scale the U and V vectors into drawing
                    // units.
                    case 13:  // horizontal size in pixels
                        SizeU = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 23:  // vertical size in pixels
                        SizeV = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 340:  // image handle
                        assosctedbitmap = prevRec.ValueStr;
                        break;
                    // Code 71 must come before code 91, because the 91 branch uses this value to
                    // choose between the rectangle and polygon layouts.
                    case 71://Clipping boundary type (1 = rectangular, 2 = polygonal). 
                        trnsprcval = int.Parse(prevRec.ValueStr, NumberStyles.Any);
                        break;
                    case 91://Number of clip boundary vertices that follow 
                        numofpnts = int.Parse(prevRec.ValueStr, NumberStyles.Any);
                        // For a rectangle, the next four records are taken as two opposite corners
                        // in the order x1, y1, x2, y2, whatever their group codes are, and the
                        // vertex count is ignored.
                        if (trnsprcval == 1)
                        {
                            ReadCurrentRecord();
                            clip1x = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                            ReadCurrentRecord();
                            clip1y = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                            ReadCurrentRecord();
                            clip2x = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                            ReadCurrentRecord();
                            clip2y = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                            // The two corners are expanded into a closed five-point ring; for
                            // example corners (0,0) and (100,50) give (0,0), (100,0), (100,50),
                            // (0,50), (0,0).
                            vdimg.ClipBoundary.Add(new gPoint(clip1x, clip1y));
                            vdimg.ClipBoundary.Add(new gPoint(clip2x, clip1y));
                            vdimg.ClipBoundary.Add(new gPoint(clip2x, clip2y));
                            vdimg.ClipBoundary.Add(new gPoint(clip1x, clip2y));
                            vdimg.ClipBoundary.Add(new gPoint(clip1x, clip1y));
                            // The image is flagged as clipped unless the first boundary x equals
                            // -0.5.
                            if ((vdimg.ClipBoundary[0] != null && vdimg.ClipBoundary[0].x != -.5))
                                vdimg.Display |= VdConstImg.ImgClipped;
                            break;
                        }
                        else
                        {
                            // Any other boundary type reads numofpnts x/y record pairs as open
                            // polygon vertices.
                            for (int i = 0; i < numofpnts; i++)
                            {
                                ReadCurrentRecord();
                                clip1x = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                                ReadCurrentRecord();
                                clip1y = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                                vdimg.ClipBoundary.Add(new gPoint(clip1x, clip1y));
                            }
                        }
                        if ((vdimg.ClipBoundary[0] != null && vdimg.ClipBoundary[0].x != -.5))
                            vdimg.Display |= VdConstImg.ImgClipped;
                        break;
                    // The owner value is kept as text and looked up later in LayOuts by name; if
                    // nothing matches, the image goes to addto.
                    case 330:  //layout
                        layout = prevRec.ValueStr;
                        break;
                    // A value of 1 sends the image to the first layout, but only when no owner
                    // value has been read yet.
                    case 67: //layout 
                        if (((prevRec.ValueStr.Trim())=="1")&&(layout==""))
                        {
                            layout = MainDoc.LayOuts[0].Name;
                        }
                        break;
                    case 1001: // Xproperties
                        // HasXprops is called again while the current record is still 1001, so
                        // consecutive XData groups are all consumed here.
                        do
                        {
                            HasXprops(vdimg, new double[3], prevRec, new gPoint());
                        } while (prevRec.CodeStr == 1001);
                        break;
                }
            } while (prevRec.CodeStr != 0);

            // When neither size is given, both become 1 and the U and V vectors are used unscaled;
            // if only one is zero, that dimension ends up zero.
            if (SizeU == 0 && SizeV == 0)
            {
                SizeU = SizeV = 1;
            }
            gPoint pos = new gPoint();
            gPoint pos2 = new gPoint();
            // The size in drawing units is the length of the vector times the pixel count; for
            // example a U vector (0.01,0) with SizeU 640 gives pos (6.4,0), so Width 6.4 and
            // Rotation atan2(0,6.4) = 0.
            pos.x = ptUv.x * SizeU;
            pos.y = ptUv.y * SizeU;
            pos2.x = pt3.x * SizeV;
            // Only the x and y parts are scaled, so z components of the vectors have no effect on
            // size or rotation.
            pos2.y = pt3.y * SizeV;           

            vdimg.Width = Math.Sqrt(Math.Pow(pos.x,2)+Math.Pow(pos.y,2));
            vdimg.Height = Math.Sqrt(Math.Pow(pos2.x, 2) + Math.Pow(pos2.y, 2));
            // ImageScale is set to the width in drawing units.
            vdimg.ImageScale = vdimg.Width;
            vdimg.Rotation = Math.Atan2(pos.y, pos.x);

            vdimg.InsertionPoint = pt_ins;
            // The extrusion is fixed to +Z, matching a rotation measured in the XY plane.
            vdimg.ExtrusionVector = new Vector(0, 0, 1);

            vdLayout Layout = MainDoc.LayOuts.FindName(layout);
            if (Layout != null)
            {
                Layout.Entities.AddItem(vdimg);
            }
            else
            {
                addto.AddItem(vdimg);
            }
            // The bitmap handle from code 340 is stored with the image in Imagelist.
            Imagelist.AddItem(new ImageTable(assosctedbitmap,vdimg));
        }

       #region Viewport

        /// <summary>
        /// Parses one VIEWPORT record. With islayout true it updates the layout that owns addto and
        /// creates no entity; otherwise it builds a vdViewport. Returns false when the owner value
        /// names no layout, after skipping to the next code 0.
        /// </summary>
        private bool AddViewport(vdEntities addto, bool islayout)
        {
            vdLayout vplay = null;
            vdViewport vp = null;
            if (islayout)
            {
                vplay = (addto.Owner) as vdLayout;
            }
            else
            {
                vp = new vdViewport();
            }
            gPoint target = new gPoint();
            // direction holds the view direction in slots 0 to 2; HasXprops may also write slot 3
            // (the twist angle for older files) and a -1001 marker in slot 0.
            double[] direction = new double[4];
            gPoint viewpoint = new gPoint();
            gPoint vcenter = new gPoint();

            double viewheight = 0;
            double viewwidth = 0;
            double viewtwistangle = 0;
            double lengthy = 0;
            double lengthx = 0;

            string layername = "";
            string vplayer = "";
            string clippedvp = "";
            string _handle = "";
            // vpscale starts at 1, so the viewport stays on unless code 68 is explicitly 0.
            int vpscale = 1;
            long maximized = 0; 
            short pencolor = 0;
            bool perspective = false;
            vdLayout VpPrLayout = null;
            bool isfrozen=false;
            DxfRecord prevRec=CurrentRecord;
            do
            {
                ReadCurrentRecord();
                switch (prevRec.CodeStr)
                {
                    case 1001:
                        // For files up to version 14 the view size and center come from the layout
                        // or viewport that HasXprops has just filled, replacing any values read
                        // from codes 12, 22 and 45.
                        if (islayout)
                        {
                            do
                            {
                                HasXprops(vplay, direction, prevRec, new gPoint());
                                if (version <= 14)
                                {
                                    viewheight = vplay.ViewSize;
                                    vcenter = vplay.ViewCenter;
                                }
                            } while (prevRec.CodeStr == 1001);
                        }
                        else
                        { 
                            do
                            {
                                HasXprops(vp, direction, prevRec, target);
                                // A -1001 marker from HasXprops ends parsing at once with true,
                                // before the viewport is set up or added anywhere.
                                if (direction[0] == -1001)
                                {
                                    return true;
                                }
                                if (version <= 14)
                                {
                                    viewheight = vp.ViewSize;
                                    vcenter = vp.ViewCenter;
                                    viewtwistangle = direction[3];
                                } 
                            } while (prevRec.CodeStr == 1001);
                        } 
                        break;

                    // Owner values inside a 102 group are skipped; outside one, an owner that is
                    // not a layout name drops the whole record and reports false.
                    case 330:
                        if (isfrozen)
                            break;
                        vplayer = prevRec.ValueStr;
                        VpPrLayout = MainDoc.LayOuts.FindName(vplayer);
                        if (VpPrLayout == null)
                        {
                            // Records are skipped up to the next code 0, so the caller resumes at
                            // the next entity.
                            while (prevRec.CodeStr != 0)
                            {
                                ReadCurrentRecord();
                            }
                            return false;
                        }
                        break;
                    case 67://layout
                        if ((prevRec.ValueStr.Trim() == "1") && (vplayer == ""))
                        {
                            vplayer = MainDoc.LayOuts[0].Name;
                        }
                        break;
                    // Each 102 record flips isfrozen, so an opening marker and its closing marker
                    // bracket one group.
                    case 102://group begin/end
                        isfrozen = (!isfrozen);
                        break;
                    case 10://center point
                        viewpoint.x = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20://center point
                        viewpoint.y = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 30://center point
                        viewpoint.z = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 12://view center
                        vcenter.x = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 22://view center
                        vcenter.y = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 45://view height
                        viewheight = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 40://view width
                        viewwidth = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    // Code 41 is used later as the viewport height, and as the layout view size
                    // when 45 is negative.
                    case 41:// height
                        lengthx = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat()); 
                        break;
                    case 42:// Length of lens
                        lengthy = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());  
                        break;
                    case 51:// twist angle
                        viewtwistangle = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());  
                        break;
                    case 90://status field
                        perspective = ((int.Parse(prevRec.ValueStr, NumberStyles.Any) & 1) == 1);
                        break;
                    case 8:// layer
                        layername = (prevRec.ValueStr);
                        break;
                    case 16:// direction from targer named x
                        direction[0] = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 26:// direction from targer named y
                        direction[1] = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 36:// direction from targer named z
                        direction[2] = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 17:// target
                        target.x = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 27:// target
                        target.y = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 37:// target
                        target.z = ReadDouble(prevRec.ValueStr, Activator.GetNumberFormat());
                        break;
                    // The render-mode code is mapped after the loop: 0 to Wire2d, 1 to Wire3d, 2
                    // to Hide, 3 and 4 to Shade, 5 and 6 to ShadeOn, anything else to Wire2d.
                    case 281://render mode
                        maximized = long.Parse(prevRec.ValueStr);
                        break;
                    // Each frozen-layer handle is resolved to a layer and its name added to the
                    // viewport's list; unknown handles, and the layout path where vp is null, are
                    // ignored.
                    case 331:
                        vdLayer vwlyr=MainDoc.FindFromHandle(new vdHandle(prevRec.ValueStr),typeof(vdLayer)) as vdLayer;
                        if (vwlyr == null || vp == null)
                            break;
                        vp.FrozenLayerList.AddItem(vwlyr.Name);
                        break;
                    case 68://vp scale
                       vpscale= int.Parse(prevRec.ValueStr, NumberStyles.Any);
                       break;
                    case 340://clip boundary handle
                       clippedvp = prevRec.ValueStr;
                       break;
                    case 62://pencolor
                       // The raw color number goes through fixcolor before it is stored as the pen
                       // color's index.
                       pencolor = fixcolor(short.Parse(prevRec.ValueStr));
                       break;
                    case 5:
                       _handle = (prevRec.ValueStr);
                       break;
                }
            } while (prevRec.CodeStr != 0);

            Vector vupdirection = new Vector(direction[0], direction[1], direction[2]);
            // In perspective mode the direction vector is added to the target, shifting the point
            // the view matrix is centered on.
            if (perspective)
                target += vupdirection;
            
            if (islayout)
            {
                // For newer files the layout is looked up again by the owner value read in the
                // loop; if that fails, it falls back to the layout named by activehandle.
                if (version > 14)
                    vplay=MainDoc.LayOuts.FindName(vplayer);
                if (vplay == null)
                    vplay = MainDoc.LayOuts.FindName(activehandle);
                if(vplay!=null)
                {
                    vplay.ViewCenter = vcenter;
                    // A negative view height falls back to the code 41 value.
                    if (viewheight >= 0)
                        vplay.ViewSize = viewheight;
                    else
                        vplay.ViewSize = lengthx;
                    switch ((int)maximized)
                    {
                        case 0:
                            vplay.RenderMode = vdRender.Mode.Wire2d;
                            break;
                        case 1:
                            vplay.RenderMode = vdRender.Mode.Wire3d;
                            break;
                        case 2:
                            vplay.RenderMode = vdRender.Mode.Hide;
                            break;
                        case 3:
                        case 4:
                            vplay.RenderMode = vdRender.Mode.Shade;
                            break;
                        case 5:
                        case 6:
                            vplay.RenderMode = vdRender.Mode.ShadeOn;
                            break;
                        default:
                            vplay.RenderMode = vdRender.Mode.Wire2d;
                            break;
                    }
                    // The view matrix moves the target to the origin, aligns it with the view
                    // direction, then applies the twist given in degrees; for example a twist of
                    // 90 becomes π/2 radians.
                    Matrix mat;
                    mat = new Matrix ();
                    mat.TranslateMatrix(-target.x, -target.y, -target.z);
                    mat .ApplyWCS2ECS(vupdirection);
                    mat.RotateZMatrix(Globals.DegreesToRadians (viewtwistangle));
                    vplay.World2ViewMatrix = mat;
                    vplay.PerspectiveMod = vdRender.VdConstPerspectiveMod.PerspectOFF;
                    if (perspective == true)
                       vplay.PerspectiveMod = vdRender.VdConstPerspectiveMod.PerspectON; 
                    vplay.FocalLength  = 1;
                    // The lens angle in degrees is 2·atan(36 / (2·lens length)); a lens length of
                    // 50 gives 2·atan(0.36) ≈ 39.6.
                    if (lengthy > 0)
                        vplay.LensAngle = 2 * Math.Atan(36 / (2 * lengthy)) * 180 / Math.PI; 
                    // Unless tilemode is "1", this layout becomes the active one.
                    if (!(tilemode.Equals("1")))
                        MainDoc.ActiveLayOut = vplay;

                    vplay.SpaceMode = VdConstSpaceMode.PaperSpace;
                }
            }
            else
            {
                // In the entity branch the viewport is tied to MainDoc and given defaults before
                // the parsed values overwrite them.
                vp.SetUnRegisterDocument(MainDoc);
                vp.setDocumentDefaults();
                InitFigureValues(vp, addto);
                vp.ViewCenter = vcenter;
                vp.ViewSize = viewheight;
                vp.Center = viewpoint;
                vp.Layer = MainDoc.Layers.FindName(layername); 
                Matrix mat;
                mat = new Matrix();
                mat.TranslateMatrix(-target.x, -target.y, -target.z);
                // Here the direction is normalized before it is used in the matrix, unlike in the
                // layout branch.
                vupdirection.Normalize ();
                mat.ApplyWCS2ECS(vupdirection);
                mat.RotateZMatrix(Globals.DegreesToRadians(viewtwistangle));
                vp.World2ViewMatrix = mat;
                if (perspective == true)
                    vp.PerspectiveMod = vdRender.VdConstPerspectiveMod.PerspectON; 
                vp.FocalLength = 1;
                if (lengthy > 0)
                    vp.LensAngle=2 * Math.Atan(36 / (2 * lengthy)) * 180 / Math.PI; 
                if (vpscale == 0)
                    vp.IsOn = false; 
                switch ((int)maximized)
                {
                    case 0:
                        vp.RenderMode = vdRender.Mode.Wire2d;
                        break;
                    case 1:
                        vp.RenderMode = vdRender.Mode.Wire3d;
                        break;
                    case 2:
                        vp.RenderMode = vdRender.Mode.Hide;
                        break;
                    case 3:
                    case 4:
                        vp.RenderMode = vdRender.Mode.Shade;
                        break;
                    case 5:
                    case 6:
                        vp.RenderMode = vdRender.Mode.ShadeOn;
                        break;
                    default:
                        vp.RenderMode = vdRender.Mode.Wire2d;
                        break;
                }
                // Code 40 sets the width and code 41 the height of the viewport frame.
                vp.Width = viewwidth;
                vp.Height = lengthx;
                // A clip boundary handle is attached only when code 340 appeared.
                if (clippedvp!="")
                    vp.SetClipHandle(new vdHandle(clippedvp));
                vp.PenColor.OldColorIndex = pencolor;
                // The viewport is registered under the handle from code 5 so other objects can
                // find it.
                MainDoc.RegisterObjectHandle(vp,new vdHandle(_handle));
                // As with images, the viewport goes into the layout matching the owner value, or
                // into addto when there is none.
                vdLayout Layout = MainDoc.LayOuts.FindName(vplayer);
                if (Layout != null)
                {
                    Layout.Entities.AddItem(vp);
                }
                else
                {
                    addto.AddItem(vp);
                }
            }
            return true;
        }
        #endregion
        #endregion
    }
}
