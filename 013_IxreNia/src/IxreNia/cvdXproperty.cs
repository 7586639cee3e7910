/*
 * Exposes drawing-library objects through COM interfaces. Each class keeps its library object in
 * the inherited mObj field and reads it back through a typed Wrapper property. Points, boxes and
 * arrays cross the boundary as variant objects built and parsed by the Variants helpers. A layout
 * owns one color wrapper and one render wrapper for its lifetime. The color wrapper raises
 * OnColorValueChanged after each change, and the layout handler copies the new color into the
 * layout background. The light wrapper maps a four-value position array onto a light type and a
 * position or direction.
 */
using System;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdCollections;
using MiviTro.Render;
using MiviTro.Geometry;
using System.Runtime.InteropServices;
using MiviTro.Serialize;


namespace IxreNia
{
    /// <summary>
    /// Class defines <see cref="MiviTro.Professional.vdObjects.vdXProperty"/> wrapper.
    /// </summary>
    [Guid("E741C071-2E44-4a72-A3AA-BB42AFCEC152")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(VDrawI5.vdXProperty))]
    [ClassInterface(ClassInterfaceType.None)]
    public class cvdXproperty : cvdObject , VDrawI5.vdXProperty 
    {
        /// <summary>
        /// Casts the shared mObj field to the property type, so it is valid only while the
        /// constructor's object is stored there.
        /// </summary>
        internal new MiviTro.Professional.vdObjects.vdXProperty Wrapper { get { return (MiviTro.Professional.vdObjects.vdXProperty)mObj; } }
        internal cvdXproperty(MiviTro.Professional.vdObjects.vdXProperty wrapObj) { mObj = wrapObj; }
        #region vdXproperty Implementation

        /// <summary>
        /// Exposes the vdXProperty::Name(MiviTro.Professional.vdObjects.vdXProperty.Name) .
        /// </summary>
        /// <remarks>
        /// If a value set to a not unique name to the entity Name Properties collection, the <b>Name</b> property doesn't changed. And <b>Exception</b> is thrown.</remarks>
        /// <returns>The Name.</returns>
        public string Name 
        { 
            get 
            {
                return Wrapper.Name;
            }
            set 
            {
                // The case-insensitive test means a rename that changes only letter case, such as
                // "abc" to "ABC", returns here and the stored name stays unchanged.
                if (string.Compare(value, Wrapper.Name, true) == 0) return;

                // The uniqueness check runs only when the owner is a vdXProperties collection; a
                // property with any other owner is renamed without a lookup.
                if (Wrapper.Owner is vdXProperties)
                    if (((vdXProperties)Wrapper.Owner).FindName(value) != null)
                        throw (new System.Exception("Name already exists."));

                Wrapper.Name = value;
            } 
        }

        /// <summary>
        /// Exposes the vdXProperty::Value.
        /// </summary>
        /// <returns>The value of a Xproperty.</returns>
        public object Value 
        {
            // The getter and both setters pass through cvdXproperties helpers, so conversion
            // between the stored value and a variant is defined there.
            get { return cvdXproperties.getXpropvariantValue(Wrapper); }
            // Reads the current type first and passes it back, so assigning a value keeps the
            // property's existing type.
            set { cvdXproperties.setXpropValue(Wrapper, cvdXproperties.getXpropType(Wrapper), value); }
        }

        /// <summary>
        /// Exposes the vdXProperty::Type(MiviTro.Professional.vdObjects.vdXProperty.Type) .
        /// </summary>
        /// <returns>The type of a Xproperty</returns>
        public VDrawI5.VdConstXPropType Type
        {
            get { return cvdXproperties.getXpropType(Wrapper); }
            // Changing the type passes null as the value, so the value that was stored before does
            // not carry over into the new type.
            set { cvdXproperties.setXpropValue(Wrapper, value, null);  }
        }

        #endregion
    }

    /// <summary>
    /// Defines the class that represents the vdRect.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(VDrawI5.vdRect))]
    [Guid("AF32C297-D72D-4414-A8DC-10930E9A0A61")]
    [ClassInterface(ClassInterfaceType.None)]
    public class cvdRect : cvdFillFigure,VDrawI5.vdRect
    {
        internal new MiviTro.Professional.vdFigures.vdRect  Wrapper { get { return (MiviTro.Professional.vdFigures.vdRect )mObj; } }
        /// <summary>
        /// The parameterless constructor leaves mObj to the base constructor, and Wrapper casts
        /// whatever that assigns.
        /// </summary>
        internal cvdRect():base()
        {
        }
        internal cvdRect(MiviTro.Professional.vdFigures.vdRect  wrapObj) { mObj = wrapObj; }

        /// <summary>
        /// Exposes the vdRect::InsertionPoint(MiviTro.Professional.vdFigures.vdRect.InsertionPoint) property.
        /// </summary>
        /// <value>The value for the property.</value>
        public object InsertionPoint
        {
            get 
            {
                // The point is converted into a variant on each read; changing the returned
                // variant does not move the rectangle until it is assigned back.
                return Variants.GPoint2Variant(Wrapper.InsertionPoint);
            }
            set 
            {
                Wrapper.InsertionPoint = Variants.Variant2GPoint(value);
            }
        }

        /// <summary>
        /// Exposes the vdRect::Width(MiviTro.Professional.vdFigures.vdRect.Width) property.
        /// </summary>
        /// <value>The value for the property.</value>
        public double Width 
        {
            get 
            {
                return Wrapper.Width;
            }
            set 
            {
                Wrapper.Width = value;
            }
        }

        /// <summary>
        /// Exposes the vdRect::Height(MiviTro.Professional.vdFigures.vdRect.Height) property.
        /// </summary>
        /// <value>The value for the property.</value>
        public double Height 
        {
            get 
            {
                return Wrapper.Height;
            }
            set 
            {
                Wrapper.Height = value;
            }
        }

        /// <summary>
        /// Exposes the vdRect::Rotation(MiviTro.Professional.vdFigures.vdRect.Rotation) property.
        /// </summary>
        /// <value>The value of the property.</value>
        public double Rotation 
        {
            get 
            {
                return Wrapper.Rotation;
            }
            set 
            {
                Wrapper.Rotation = value;
            }
        }

        /// <summary>
        /// Exposes the vdRect::GetArea(MiviTro.Professional.vdFigures.vdRect.Area)Method.
        /// </summary>
        /// <returns>The area as a Double.</returns>
        public override double Area
        {
            get
            {
                // Calls Area through the vdCurve base and returns its absolute value, so a
                // negative result such as -12.5 reads as 12.5.
                return Math.Abs(((vdCurve)Wrapper).Area());
            }
        }

        /// <summary>
        /// Exposes the vdRect::GetLength(MiviTro.Professional.vdFigures.vdRect.Length)Method.
        /// </summary>
        /// <returns>The <b>Length</b> as a Double.</returns>
        public override double Length
        {
            get
            {
                return ((vdCurve)Wrapper).Length();
            }
        }

        /// <summary>
        /// Exposes the vdRect::Thickness(MiviTro.Professional.vdFigures.vdRect.Thickness)property.
        /// </summary>
        /// <value>The Thickness.</value>
        public override double Thickness
        {
            get
            {
                return ((vdCurve)Wrapper).Thickness;
            }
            set
            {
                ((vdCurve)Wrapper).Thickness = value;
            }
        }

        /// <summary>
        /// Exposes the vdRect::ExtrusionVector(MiviTro.Professional.vdFigures.vdRect.ExtrusionVector)property.
        /// </summary>
        /// <value>The <b>ExtrusionVector</b> Variant.</value>
        /// <remarks>An array of 3 double values is used to set the XYZ of an oblique vector</remarks>
        public override object ExtrusionVector
        {
            get
            {
                // Reads the extrusion vector through the vdCurve base and returns it as a point
                // variant; the setter below wraps the incoming point in a new Vector.
                return Variants.GPoint2Variant(((vdCurve)Wrapper).ExtrusionVector);
                
            }
            set
            {
                ((vdCurve)Wrapper).ExtrusionVector = new Vector(Variants.Variant2GPoint(value));
            }
        }

        /// <summary>
        /// Exposes the vdRect::GetSamplePoints(MiviTro.Professional.vdFigures.vdRect.GetSamplePoints)method.
        /// </summary>
        /// <param name="CurveResolution">The number of samples</param>
        /// <param name="PixelSize">The Size of a pixel in the world coordinate space. Define the circle cordon approximation.</param>
        /// <returns>A Safearray Double variant with points values {x1,y1,z1,...,xn,yn,zn} </returns>
        public override object GetSamplePoints(int CurveResolution, double PixelSize)
        {
            // Samples the curve with the caller's resolution and pixel size, and the ECS matrix is
            // applied to those points in place before they are packed into the variant.
            gPoints pts = ((vdCurve)Wrapper).GetSamplePoints(CurveResolution, PixelSize);
            Wrapper.ECSMatrix.Transform(pts);
            return Variants.GPoints2Variant(pts);
        }
    }

    /// <summary>
    /// Defines the class that represents the vdPolyface.
    /// </summary>
    [Guid("1964D543-ADF0-4b04-9B71-62018C7C7AD3")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(VDrawI5.vdPolyface))]
    public class cvdPolyface : cvdFigure,VDrawI5.vdPolyface
    {
        internal new MiviTro.Professional.vdFigures.vdPolyface Wrapper { get { return (MiviTro.Professional.vdFigures.vdPolyface)mObj; } }
        internal cvdPolyface(MiviTro.Professional.vdFigures.vdPolyface wrapObj)
        {
            mObj = wrapObj;
        }

        /// <summary>
        /// Exposes the vdPolyface::VertexList(MiviTro.Professional.vdFigures.vdPolyface.VertexList) property.
        /// </summary>
        /// <value>The <b>VertexList</b> Variant.</value>
        public object VertexList
        {
            get
            {
                // Vertices go both ways through the gPoints conversions, so the getter returns a
                // new variant and the setter replaces the whole list.
                return Variants.GPoints2Variant(Wrapper.VertexList);
            }
            set
            {
                Wrapper.VertexList = Variants.Variant2GPoints(value);
            }
        }

        /// <summary>
        /// Exposes the vdPolyface::FaceList(MiviTro.Professional.vdFigures.vdPolyface.FaceList)property.
        /// </summary>
        /// <value>The <b>FaceList</b> Variant.</value>
        public object FaceList
        {
            get
            {
                vdColor color = new vdColor();
                vdPalette pal;
                if (Wrapper.Document != null) color.Palette = Wrapper.Document.Palette;
                else { pal = new vdPalette(); color.Palette = pal; }

                Int32Array i32 = new Int32Array();
                // The stored list is read in groups of five, so its count must be a multiple of
                // five or the last group indexes past the end. Only the fifth value of each group
                // is changed on the way out.
                for (int i = 0; i < Wrapper.FaceList.Count; i += 5)// each single face=5 indexes
                {
                    i32.AddItem(Wrapper.FaceList[i]);
                    i32.AddItem(Wrapper.FaceList[i + 1]);
                    i32.AddItem(Wrapper.FaceList[i + 2]);
                    i32.AddItem(Wrapper.FaceList[i + 3]);// is -1 for triangles
                    // A stored -1 in the fifth slot becomes 256, and any other value is raised by
                    // one: a stored 4 becomes 5 and a stored -1 becomes 256.
                    if (Wrapper.FaceList[i + 4] == -1)
                        i32.AddItem(256);
                    else
                        i32.AddItem(Wrapper.FaceList[i + 4] + 1);
                }
                return Variants.Int32Array2Variant(i32);
            }
            set
            {
                vdColor color = new vdColor();
                vdPalette pal;
                if (Wrapper.Document != null) color.Palette = Wrapper.Document.Palette;
                else { pal = new vdPalette(); color.Palette = pal; }

                // The incoming array must also hold groups of five. This reverses the getter's
                // shift: 0 or 256 becomes -1, and 5 becomes 4, so a getter result passed straight
                // back is stored unchanged.
                Int32Array i32 = Variants.Variant2Int32Array(value);
                // if is not BKcolor reduce  color by one
                for (int i = 0; i < i32.Count; i += 5)
                   if (i32[i + 4] == 0 || i32[i + 4] == 256)
                       i32[i + 4] = -1;
                   else
                       i32[i + 4] = (short)((short)i32[i + 4] - 1);
                       
                // The edited array is assigned as a whole, so FaceList is replaced rather than
                // merged with the old list.
                Wrapper.FaceList = i32;
            }
        }

        /// <summary>
        /// Exposes the vdPolyface::GetArea(MiviTro.Professional.vdFigures.vdPolyface.Area)Method.
        /// </summary>
        /// <remarks>For close and faced polylines </remarks>
        /// <returns>The area as a Double.</returns>
        public override double Area
        {
            get
            {
                // Returns the absolute value of the polyface area, so the sign of the computed
                // area never reaches the caller.
                return Math.Abs(Wrapper.Area());
            }
        }
    }

    /// <summary>
    /// Class defines <see cref="MiviTro.Professional.vdPrimaries.vdLayout"/> wrapper.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("77CCD086-F8D1-4009-8E2C-7F056AD5F188")]
    [ComDefaultInterface(typeof(VDrawI5.vdLayout))]
    public class cvdLayout : cvdPrimary, VDrawI5.vdLayout
    {
        internal new MiviTro.Professional.vdPrimaries.vdLayout Wrapper { get { return (MiviTro.Professional.vdPrimaries.vdLayout)mObj; } }
        /// <summary>
        /// The render wrapper and the color wrapper are created with the object and kept for its
        /// lifetime, so the Render and BkColorEx properties return the same instances on every
        /// read.
        /// </summary>
        cvdRender mRender = new cvdRender();
        cvdColor color = new cvdColor(new vdColor());
        internal cvdLayout(MiviTro.Professional.vdPrimaries.vdLayout wrapObj)
        {
            // mObj must be set first, because the following lines read Wrapper to load the
            // background color, its document and the render.
            mObj = wrapObj;
            // The color wrapper starts as a copy of the layout background. Later edits reach the
            // layout only through the event handler hooked up below.
            color.Wrapper.FromSystemColor(Wrapper.BkColorEx);
            color.Wrapper.SetUnRegisterDocument(Wrapper.Document);
            color.OnColorValueChanged += new cvdColor.ColorValueChanged(color_OnColorValueChanged);
            // Binds the persistent render wrapper to this layout's render and document.
            mRender.SelectWrapper(Wrapper.Render , Wrapper.Document); 
        }
        ~cvdLayout()
        {
            color.OnColorValueChanged -= new cvdColor.ColorValueChanged(color_OnColorValueChanged);
        }

        private void color_OnColorValueChanged(object sender)
        {
            // A color that is neither an index nor a true color, for example one set to ByLayer,
            // clears the layout background to Color.Empty instead of being converted.
            if (!color.Wrapper.IsColorIndexOrTrueColor)
                Wrapper.BkColorEx = System.Drawing.Color.Empty;
            else
                Wrapper.BkColorEx = color.Wrapper.AsSystemColor();
        }

        #region Vdlayout

        public object GetBoundingBox()
        {

            // Uses the entity extents first. Only when these are empty, for example on a layout
            // with no entities, are the limits moved into world space with User2WorldMatrix and
            // used instead.
            Box box = new Box(Wrapper.Entities.GetBoundingBox(true, true));

            if (box.IsEmpty)
            {
                Box limit = new Box(Wrapper.Limits);
                limit.TransformBy(Wrapper.User2WorldMatrix);
                box.AddBox(limit);
            }
            return Variants.Box2variant(box);
        }

        /// <summary>
        /// Exposes the vdLayout::Entities(MiviTro.Professional.vdPrimaries.vdLayout.Entities)property.
        /// </summary>
        /// <value>The <b>Entities</b> object.</value>
        /// <returns>The <b>Entity</b> object.</returns>
        public VDrawI5.vdEntities Entities
        {
            get
            {
                // Each read creates a new wrapper, so two reads give two distinct COM objects.
                return new cvdEntities(Wrapper.Entities);
            }
        }

        /// <summary>
        /// Exposes the vdLayout::Name(MiviTro.Professional.vdPrimaries.vdLayout.Name)property.
        /// </summary>
        /// <value>The <b>Name</b> of the Layout.</value>
        /// <returns>The <b>Name</b> of the Layout.</returns>
        /// <remarks>If a value set to a not unique name to the vdLayouts collection, the <b>Name</b> property doesn't changed.</remarks>
        public string Name
        {
            get
            {
                return Wrapper.Name;
            }
            set
            {
                // As with the property name, a change in letter case alone returns early, and any
                // other name already found in the document's layouts collection throws.
                if (string.Compare(value, Wrapper.Name, true) == 0) return;
                if (Wrapper.Document.LayOuts.FindName(value) != null)
                    throw (new Exception("Name already exists."));
                Wrapper.Name = value;
            }
        }

        /// <summary>
        /// Exposes the vdLayout::ViewCenter(MiviTro.Professional.vdPrimaries.vdLayout.ViewCenter)property.
        /// </summary>
        /// <value>A point(X,Y,Z) represents the <b>ViewCenter</b> of the Layout.</value>
        /// <remarks>An array of 3 double values is used to set the XYZ of the View Center Point</remarks>
        public object ViewCenter
        {
            get
            {
                return Variants.GPoint2Variant(Wrapper.ViewCenter);
            }
            set
            {
                Wrapper.ViewCenter = Variants.Variant2GPoint(value);
            }
        }

        /// <summary>
        /// Exposes the vdLayout::ViewSize(MiviTro.Professional.vdPrimaries.vdLayout.ViewSize)property.
        /// </summary>
        /// <value>The <b>ViewSize</b> of the Layout.</value>
        public double ViewSize
        {
            get
            {
                return Wrapper.ViewSize;
            }
            set
            {
                Wrapper.ViewSize = value;
            }
        }

        /// <summary>
        /// Exposes the vdLayout::ActiveViewPort(MiviTro.Professional.vdPrimaries.vdLayout.ActiveViewPort)property.
        /// </summary>
        /// <value>The <b>ActiveViewPort</b> of the Layout.</value>
        /// <returns>The <b>ActiveViewPort</b> of the Layout.</returns>
        public VDrawI5.vdViewport ActiveViewPort
        {
            get
            {
                if (Wrapper.ActiveViewPort == null) return null;
                // A null active viewport is passed through as null instead of an empty wrapper.
                return new cvdViewport(Wrapper.ActiveViewPort);
            }
            set
            {
                if (value == null) Wrapper.ActiveViewPort = null;
                else
                    Wrapper.ActiveViewPort = ((cvdViewport)value).Wrapper;
            }
        }
        public VDrawI5.VdConstSpaceMode SpaceMode
        {
            get
            {
                // Both directions cast the enum by its numeric value, so the two enums must keep
                // matching numbers.
                return (VDrawI5.VdConstSpaceMode)Wrapper.SpaceMode;
            }
            set
            {
                Wrapper.SpaceMode = (MiviTro.Professional.Constants.VdConstSpaceMode)value;
            }
        }

        /// <summary>
        /// Exposes the vdLayout::Limits(MiviTro.Professional.vdPrimaries.vdLayout.Limits)property.
        /// </summary>
        /// <value>The <b>Limits</b> of the Layout.</value>
        /// <returns>The <b>Limits</b> of the Layout.</returns>
        public object Limits
        {
            get
            {
                return Variants.Box2variant(Wrapper.Limits);
            }
            set
            {
                Wrapper.Limits = Variants.Variant2Box(value);
            }
        }

        public VDrawI5.vdPrint Printer
        {
            get { return new cvdPrint(Wrapper.Printer); }
        }

        public object Axis3DRotations
        {
            get 
            {
                double w = 0;
                double f = 0;
                double p = 0;
                // The inverse of the world-to-view matrix is the view placement in world space,
                // and its three rotation angles are read from it and returned in a three-element
                // array.
                Matrix viewMat = Wrapper.World2ViewMatrix.GetInvertion();

                MatrixProperties.getRotations(viewMat , out w,out f,out p);
                double[] v = new double[3];
                v[0] = w;
                v[1] = f;
                v[2] = p;
                return v;
            }
            set 
            {
                gPoint p = Variants.Variant2GPoint(value);
                // The setter takes degrees: each angle is converted to radians and normalized by
                // FixAngle before the matrix is rebuilt.
                p.x = Globals.FixAngle(Globals.DegreesToRadians(p.x));
                p.y = Globals.FixAngle(Globals.DegreesToRadians(p.y));
                p.z = Globals.FixAngle(Globals.DegreesToRadians(p.z));
                // The current target is taken from the offset of the inverse matrix before the
                // matrix is reset, so rotating the view keeps the same target point.
                Matrix viewMat = Wrapper.World2ViewMatrix.GetInvertion();
                gPoint offset =new gPoint( viewMat.Offset);
                // The matrix is rebuilt in place from identity: translate by the negated target,
                // then rotate by the negated Z, Y and X angles in that order. Changing the order
                // changes the resulting view.
                Wrapper.World2ViewMatrix.IdentityMatrix();
                Wrapper.World2ViewMatrix.TranslateMatrix(-offset.x, -offset.y, -offset.z);
                Wrapper.World2ViewMatrix.RotateZMatrix(-p.z);
                Wrapper.World2ViewMatrix.RotateYMatrix(-p.y);
                Wrapper.World2ViewMatrix.RotateXMatrix(-p.x);
                
            }
        }

        public object TargetPoint
        {
            get 
            {
                // Works on a copy, so reading the target does not change the layout matrix; the
                // target is the offset of the inverted world-to-view matrix.
                Matrix viewMat = new Matrix(Wrapper.World2ViewMatrix);
                viewMat.Invert();
                gPoint offset = new gPoint(viewMat.Offset);
                return Variants.GPoint2Variant(offset);
            }
            set 
            {
                gPoint pt = Variants.Variant2GPoint(value);
                Matrix viewMat = new Matrix(Wrapper.World2ViewMatrix);
                viewMat.Invert();
                gPoint offset = new gPoint(viewMat.Offset);
                // Moves the inverted matrix by the difference between the new point and the
                // current target, re-inverts it and assigns the copy, so only the target moves and
                // the rotation stays.
                viewMat.TranslateMatrix(pt - offset);
                viewMat.Invert();
                Wrapper.World2ViewMatrix = viewMat;
            }
        }

        public VDrawI5.VdConstDrawMode View3DMode
        {
            get 
            {
                switch (Wrapper.RenderMode)
                {
                    case vdRender.Mode.FLAT:
                        return VDrawI5.VdConstDrawMode.FLAT;
                    case vdRender.Mode.FLAT_LINES:
                        return VDrawI5.VdConstDrawMode.FLAT_WARE;
                    case vdRender.Mode.GOURAUD:
                        return VDrawI5.VdConstDrawMode.GOURAUD;
                    case vdRender.Mode.GOURAUD_LINES:
                        return VDrawI5.VdConstDrawMode.GOURAUD_WARE;
                    case vdRender.Mode.WIRE:
                        return VDrawI5.VdConstDrawMode.WIRE;
                    case vdRender.Mode.HIDDEN:
                        return VDrawI5.VdConstDrawMode.HIDE;
                }
                // Any render mode not listed above reads as LINE.
                return VDrawI5.VdConstDrawMode.LINE;
            }
            set 
            {
                switch (value)
                {
                    case VDrawI5.VdConstDrawMode.FLAT:
                    // LINE and FLAT both store FLAT, so a LINE that is written reads back as FLAT.
                    // Values with no case leave the render mode unchanged.
                    case VDrawI5.VdConstDrawMode.LINE:
                        Wrapper.RenderMode = vdRender.Mode.FLAT;
                        break;
                    case VDrawI5.VdConstDrawMode.FLAT_WARE:
                        Wrapper.RenderMode = vdRender.Mode.FLAT_LINES;
                        break;
                    case VDrawI5.VdConstDrawMode.WIRE:
                        Wrapper.RenderMode = vdRender.Mode.WIRE;
                        break;
                    case VDrawI5.VdConstDrawMode.HIDE:
                        Wrapper.RenderMode = vdRender.Mode.HIDDEN;
                        break;
                    case VDrawI5.VdConstDrawMode.GOURAUD:
                        Wrapper.RenderMode = vdRender.Mode.GOURAUD;
                        break;
                    case VDrawI5.VdConstDrawMode.GOURAUD_WARE:
                        Wrapper.RenderMode = vdRender.Mode.GOURAUD_LINES;
                        break;
                }
            }
        }

        public VDrawI5.VdConstShowEdge showEdge
        {
            get 
            {
                if (!Wrapper.ShowHidenEdges)
                    return VDrawI5.VdConstShowEdge.EDGE_OFF;
                return VDrawI5.VdConstShowEdge.EDGE_ON;
            }
            set 
            {
                // Only EDGE_ON turns hidden edges on; every other value turns them off.
                Wrapper.ShowHidenEdges = (value == VDrawI5.VdConstShowEdge.EDGE_ON) ? true : false; 
            }
        }

        public VDrawI5.vdSectionClips Sections
        {
            // A new section-clip wrapper is created on each read.
            get { return new cvdSectionCLips (Wrapper.Sections); }
        }

        public double LensAngle
        {
            get 
            {
                return Wrapper.LensAngle;
            }
            set 
            {
                Wrapper.LensAngle = value;
            }
        }

        public double FocalLength
        {
            get 
            {
                return Wrapper.FocalLength;
            }
            set 
            {
                Wrapper.FocalLength = value;
            }
        }

        public VDrawI5.VdConstPerspectiveMod PerspectiveMod
        {
            get 
            {
                return (VDrawI5.VdConstPerspectiveMod)Wrapper.PerspectiveMod;
            }
            set 
            {
                Wrapper.PerspectiveMod = (MiviTro.Render.vdRender.VdConstPerspectiveMod)value;
            }
        }

        public VDrawI5.vdmatrix Matrix
        {
            get 
            {
                // The wrapper is built around the live World2ViewMatrix, so the caller works with
                // the layout's own matrix and not a copy.
                return new cvdmatrix(Wrapper.World2ViewMatrix);
            }
        }

        /// <summary>
        /// Exposes the vdLayout::TransPoint method.
        /// </summary>
        /// <param name="point">The point(X,Y,Z) which is transformed.</param>
        /// <param name="from">Defines the coordinate units from.(WCS=0 UCS=1 DCS=2).</param>
        /// <param name="to">Defines the coordinate units to.(WCS=0 UCS=1 DCS=2).</param>
        /// <returns>The point(X,Y,Z) which is transformed.</returns>
        public void TransPoint(ref object point, int from, int to)
        {
            // The coordinate codes are 0 for WCS, 1 for UCS and 2 for DCS; an equal or unknown
            // pair throws before the point is read.
            Matrix m = GetFromToMatrix(from, to);
            gPoint p = Variants.Variant2GPoint(point);
            p = m.Transform(p);
            // The ref argument is replaced with a new variant holding the transformed point.
            point = Variants.GPoint2Variant(p);
        }

        private Matrix GetFromToMatrix(int from, int to)
        {
            // Covers all six ordered pairs of the three systems. Going between user and view space
            // goes through world space: inverse World2User combined with World2View for 1 to 2,
            // and inverse World2View combined with World2User for 2 to 1.
            Matrix m = new Matrix();

            if (from == 0 && to == 2)
                m = new Matrix(Wrapper.World2ViewMatrix);
            else if (from == 2 && to == 0)
                m = new Matrix(Wrapper.World2ViewMatrix.GetInvertion());
            else if (from == 0 && to == 1)
                m = new Matrix(Wrapper.World2UserMatrix);
            else if (from == 1 && to == 2)
            {
                m = new Matrix(Wrapper.World2UserMatrix.GetInvertion());
                m.Multiply(Wrapper.World2ViewMatrix);
            }
            else if (from == 1 && to == 0)
                m = new Matrix(Wrapper.World2UserMatrix.GetInvertion());
            else if (from == 2 && to == 1)
            {
                m = new Matrix(Wrapper.World2ViewMatrix.GetInvertion());
                m.Multiply(Wrapper.World2UserMatrix);
            }
            else
                throw (new System.Exception("Wrong parameters."));
            return m;
        }

        /// <summary>
        /// Exposes the vdLayout::TransEntity method.
        /// </summary>
        /// <param name="entity">The <b>entity</b> which is transformed.</param>
        /// <param name="from">Defines the coordinate units from.(WCS=0 UCS=1 DCS=2).</param>
        /// <param name="to">Defines the coordinate units to.(WCS=0 UCS=1 DCS=2).</param>
        public void TransEntity(VDrawI5.vdFigure entity, int from, int to)
        {
            Matrix m = GetFromToMatrix(from, to);
            // An entity whose wrapped object is not a vdFigure is left as it is without an error.
            vdFigure v = entity.WrapperObject as vdFigure;
            if (v != null)
                v.Transformby(m);
        }

        /// <summary>
        /// Exposes the vdLayout::TransBoundary method.
        /// </summary>
        /// <param name="Boundary">A variant value with min point and max point of a box to be scaled.</param>
        /// <param name="from">Defines the coordinate units from.(WCS=0 UCS=1 DCS=2).</param>
        /// <param name="to">Defines the coordinate units to.(WCS=0 UCS=1 DCS=2).</param>
        /// <returns>A variant value with min point and max point of a box which is transformed.</returns>
        public void TransBoundary(ref object Boundary, int from, int to)
        {
            Matrix m = GetFromToMatrix(from, to);
            // The box is transformed as a whole and the ref argument is replaced with the result.
            Box b = Variants.Variant2Box(Boundary);
            b.TransformBy(m);
            Boundary = Variants.Box2variant(b);
        }

        /// <summary>
        /// Exposes the vdLayout::Rp2World method.
        /// </summary>
        /// <param name="point">The point which is being transformed.</param>
        /// <returns>The point which has been transformed.</returns>
        /// <remarks>This method is provided for compatibility. For more flexibility there is the <see cref="TransPoint"/> method.</remarks>
        public void Rp2World(ref object point)
        {
            // Converts through the document's active render, not this layout's render wrapper, so
            // the result follows whichever render is active.
            gPoint p = Wrapper.Document.ActiveRender.ViewToRealWorldPoint(Variants.Variant2GPoint(point));
            point = Variants.GPoint2Variant(p);
        }
        #endregion

        #region vdLayout Implementation
        public VDrawI5.vdColor BkColorEx
        {
            get 
            { 
                // Returns the persistent color wrapper; edits to it reach the layout background
                // through color_OnColorValueChanged.
                return color;
            }
        }

        public double Elevation
        {
            get 
            {
                // Elevation applies only when the user Z axis is (0,0,1). Otherwise the getter
                // returns 0 and the setter returns without a change.
                if(!Wrapper.World2UserMatrix.Zdir.Is001() )
                    return 0;
                return -1* Wrapper.World2UserMatrix.Offset.z;
            }
            set 
            {
                if(!Wrapper.World2UserMatrix.Zdir.Is001() )
                    return;
                // Copies the offset and changes only Z: an elevation of 5 stores an offset Z of
                // -5, which the getter negates back to 5.
                gPoint zdofofset = new gPoint(Wrapper.World2UserMatrix.Offset);
                zdofofset.z =-1* value;
                Wrapper.World2UserMatrix.Offset =zdofofset;
            }
        }

        public VDrawI5.vdRender Render
        {
            get { return mRender; }
        }

        #endregion


    }

    /// <summary>
    /// Implements <see cref="VDrawI5.vdColor"/> interface.
    /// Class defines <see cref="MiviTro.Professional.vdObjects.vdColor"/> wrapper.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("87BAB8DD-25C7-4650-9F89-BDDACDACC752")]
    [ComDefaultInterface(typeof(VDrawI5.vdColor))]
    [ComVisible(true)]
    public class cvdColor :cvdObject , VDrawI5.vdColor
    {
        #region Event
        internal delegate void ColorValueChanged(object sender);
        internal event cvdColor.ColorValueChanged OnColorValueChanged;
        #endregion
        internal new MiviTro.Professional.vdObjects.vdColor Wrapper { get { return (MiviTro.Professional.vdObjects.vdColor)mObj; } }
        /// <summary>
        /// Each setter below changes the wrapped color first and then raises OnColorValueChanged,
        /// so subscribers such as a layout always see the new value.
        /// </summary>
        public cvdColor(MiviTro.Professional.vdObjects.vdColor wrapObj) { mObj = wrapObj; }

        #region vdColor Implementation
        public virtual string StringValue
        {
            get
            {
                // Checks ByBlock, ByLayer, background and foreground in that order before any
                // numeric form. An indexed color 5 with RGB 255,0,0 gives "5(255,0,0)", and a true
                // color gives "(255,0,0)".
                if (Wrapper.ByBlock)
                    return "BYBLOCK";
                else if (Wrapper.ByLayer)
                    return "BYLAYER";
                else if (Wrapper.IsBackGround)
                    return "BACKGROUND";
                else if (Wrapper.IsForGround)
                    return "FORGROUND";
                else if (Wrapper.ByColorIndex)
                    return (String.Format("{0}({1},{2},{3})", this.ColorIndex.ToString(), this.Red.ToString(), this.Green.ToString(), this.Blue.ToString()));
                return (String.Format("({0},{1},{2})", this.Red.ToString(), this.Green.ToString(), this.Blue.ToString()));
            }
            set
            {
                // Null or empty input returns without a change or an event.
                if (value == null || value == "") return;
                if (string.Compare(value, "BYLAYER", true) == 0)
                {
                    // ByLayer returns at once, so this is the only recognized keyword that does
                    // not raise OnColorValueChanged.
                    Wrapper.ByLayer = true;
                    return;
                }
                if (string.Compare(value, "BYBLOCK", true) == 0)
                    Wrapper.ByBlock = true;
                else if (string.Compare(value, "BACKGROUND", true) == 0)
                    Wrapper.IsBackGround = true;
                else if (string.Compare(value, "FORGROUND", true) == 0)
                    Wrapper.IsForGround = true;
                else if (string.Compare(value, "FOREGROUND", true) == 0)
                    Wrapper.IsForGround = true;
                else
                {
                    // A value starting with '(' is read as three RGB bytes: "(10,20,30)" calls
                    // FromRGB(10,20,30). A part over 255 or not a number makes byte.Parse throw.
                    // Any count other than three leaves the color unchanged but still raises the
                    // event.
                    if (value[0] == '(')
                    {
                        string s = value.Trim('(', ')');
                        string[] ps = s.Split(',');
                        if (ps.Length == 3)
                            Wrapper.FromRGB(byte.Parse(ps[0]), byte.Parse(ps[1]), byte.Parse(ps[2]));
                    }
                    else
                    {
                        string s1 = value;
                        // For an index such as "7(255,0,0)", only the text before '(' is parsed,
                        // so the RGB part is ignored and 7 goes through the ColorIndex setter.
                        int index = value.IndexOf('(');
                        if (index != -1)
                            s1 = value.Substring(0, index);
                        try
                        {
                            // The ColorIndex setter raises the event itself, so this path raises
                            // OnColorValueChanged twice.
                            this.ColorIndex = short.Parse(s1);
                        }
                        catch
                        {
                            // Text that is not a number, such as "red", returns without a change
                            // or an event.
                            return;
                        }
                    }
                }
                if (OnColorValueChanged != null)
                    OnColorValueChanged(this);
            }
        }

        public virtual short ColorIndex
        {
            get
            {
                // Maps to OldColorIndex on the wrapped color.
                return Wrapper.OldColorIndex;
            }
            set
            {
                Wrapper.OldColorIndex = value;
                if (OnColorValueChanged != null)
                    OnColorValueChanged(this);
            }
        }

        public virtual short Red
        {
            get
            {
                return Wrapper.Red;
            }
            set
            {
                // The short is cast to byte without a range check, so 256 stores 0 and 300 stores
                // 44. Green and Blue below behave the same way.
                Wrapper.Red = (byte)value;
                if (OnColorValueChanged != null)
                    OnColorValueChanged(this);
            }
        }

        public virtual short Green
        {
            get
            {
                return Wrapper.Green;
            }
            set
            {
                Wrapper.Green = (byte)value;
                if (OnColorValueChanged != null)
                    OnColorValueChanged(this);
            }
        }

        public virtual short Blue
        {
            get
            {
                return Wrapper.Blue;
            }
            set
            {
                Wrapper.Blue = (byte)value;
                if (OnColorValueChanged != null)
                    OnColorValueChanged(this);
            }
        }

        public virtual int RGB
        {
            get
            {
                return (int)Wrapper.TrueColor;
            }
            set
            {
                // Converts between int and uint by bit reinterpretation, so a negative int is
                // stored as a large unsigned value.
                Wrapper.TrueColor = (uint)value;
                if (OnColorValueChanged != null)
                    OnColorValueChanged(this);
            }
        }

        public virtual bool ByBlock
        {
            get
            {
                return Wrapper.ByBlock;
            }
            set
            {
                Wrapper.ByBlock = value;
                if (OnColorValueChanged != null)
                    OnColorValueChanged(this);
            }
        }

        public virtual bool ByLayer
        {
            get
            {
                return Wrapper.ByLayer;
            }
            set
            {
                Wrapper.ByLayer = value;
                if (OnColorValueChanged != null)
                    OnColorValueChanged(this);
            }
        }

        public virtual void CopyFrom(VDrawI5.vdColor from)
        {
            // The argument must be a cvdColor, because its wrapped color is read through a direct
            // cast.
            Wrapper.CopyFrom(((cvdColor)from).Wrapper);
            if (OnColorValueChanged != null)
                OnColorValueChanged(this);
        }

        public virtual VDrawI5.vdPalette Palette
        {
            get
            {
                // A null palette is returned as null; the setter requires a cvdPalette.
                if (Wrapper.Palette == null) return null;
                return new cvdPalette(Wrapper.Palette);
            }
            set
            {
                Wrapper.Palette = ((cvdPalette)value).Wrapper;
                if (OnColorValueChanged != null)
                    OnColorValueChanged(this);
            }
        }

        public virtual int ColorValue
        {
            get
            {
                return Wrapper.ToInt32();
            }
            set
            {
                Wrapper.FromInt32(value);
                if (OnColorValueChanged != null)
                    OnColorValueChanged(this);
            }
        }


        #endregion
    }

    /// <summary>
    /// Class defines <see cref="MiviTro.Professional.vdFigures.vdLight"/> wrapper.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("CAE0FA00-8F10-4aee-A7B4-F61883B0E062")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(VDrawI5.vdLight))]
    public class cvdLight : cvdObject , VDrawI5.vdLight 
    {
        internal new MiviTro.Professional.vdFigures.vdLight Wrapper { get { return (MiviTro.Professional.vdFigures.vdLight)mObj; } }
        internal cvdLight(MiviTro.Professional.vdFigures.vdLight wrapObj) { mObj = wrapObj; }

        #region vdLight Implementation

        public string Name
        {
            get {
                return Wrapper.Name;
            }
            set {
                Wrapper.Name=value;
            }
        }
        public bool EnableLight
        {
            get 
            {
                return Wrapper.Enable;
            }
            set 
            {
                Wrapper.Enable = value;
            }
        }

        public object Position
        {
            get 
            {
                DoubleArray da = new DoubleArray(4);
                // For a directional light the array holds the direction with 0 as the fourth
                // value. Other light types hold the position with 1.
                if ((int)Wrapper.TypeOfLight == (int)LightType.DiLight)
                {
                    da[0] = Wrapper.Direction.x;
                    da[1] = Wrapper.Direction.y;
                    da[2] = Wrapper.Direction.z;
                    da[3] = 0.0;
                }
                else
                {
                    da[0] = Wrapper.Position.x;
                    da[1] = Wrapper.Position.y;
                    da[2] = Wrapper.Position.z;
                    da[3] = 1.0;
                }
                return Variants.DoublesArray2Variant(da);
            }
            set 
            {
                // The fourth value picks the light type, so the incoming array must have at least
                // four elements.
                DoubleArray da = Variants.Variant2Doubles(value);
                // diLight if 4th arg is 0
                if (da[3] == 0.0)
                {
                    Wrapper.TypeOfLight = (MiviTro.Professional.Constants.vdConstLight)LightType.DiLight;
                    Vector p = new Vector(da[0], da[1], da[2]);
                    // The direction is normalized before it is stored: (0,0,5,0) stores (0,0,1).
                    p.Normalize();
                    Wrapper.Direction = p;
                }
                else
                {
                    // A spot angle of exactly 180 gives a point light and any other angle gives a
                    // spot light, so Spotcutoff should be set before Position for the type to come
                    // out as intended.
                    if (Wrapper.SpotAngle == 180)
                        Wrapper.TypeOfLight = (MiviTro.Professional.Constants.vdConstLight)LightType.PointLight;
                    else
                        Wrapper.TypeOfLight = (MiviTro.Professional.Constants.vdConstLight)LightType.SpotLight;
                    Wrapper.Position = new gPoint(da[0], da[1], da[2]);
                }
            }
        }

        public object Spotdirection
        {
            get 
            {
                return Variants.GPoint2Variant(Wrapper.Direction);
            }
            set 
            {
                // Writes the same Direction that a directional light's Position uses, so both
                // properties change one value.
                Wrapper.Direction = new Vector (Variants.Variant2GPoint(value));
            }
        }

        public double Spotcutoff
        {
            get 
            {
                return Wrapper.SpotAngle;
            }
            set 
            {
                Wrapper.SpotAngle = value;
            }
        }

        public object Ambient
        {
            get 
            {
                DoubleArray da = new DoubleArray(4);
                da[3] = 1.0;
                // The single intensity byte is scaled into 0 to 1 and repeated in red, green and
                // blue with alpha 1: an intensity of 51 reads as 0.2, 0.2, 0.2, 1.
                da[0] = da[1] = da[2] = Wrapper.IntensityValue / 255.0;
                return Variants.DoublesArray2Variant(da);
            }
            set 
            { 
                DoubleArray da = Variants.Variant2Doubles(value);
                // The first three components are averaged and scaled back into a byte: 0.5, 0.5,
                // 0.5 gives 127.5, which truncates to 127. The array must hold at least three
                // values.
                double src = (da[0] + da[1] + da[2]) / 3.0;
                Wrapper.IntensityValue = (byte)(src * 255.0);
            }
        }


        public object Diffuse
        {
            get 
            {
                DoubleArray da = new DoubleArray(4);
                System.Drawing.Color col = Wrapper.color;
                // Each channel is divided by 255, so a color of 255,128,0 reads as 1, about 0.502
                // and 0, with alpha always 1.
                da[0] = col.R/255.0;
                da[1] = col.G/255.0;
                da[2] = col.B/255.0;
                da[3] = 1.0;
                return Variants.DoublesArray2Variant(da);
                
            }
            set
            {
                DoubleArray da = Variants.Variant2Doubles(value);
                // Each component is scaled by 255, made positive with Math.Abs and truncated: 0.5
                // gives 127. Components above 1.0 give values over 255, which Color.FromArgb
                // rejects with an exception.
                System.Drawing.Color col = System.Drawing.Color.FromArgb((int)Math.Abs(da[0] * 255.0), (int)Math.Abs(da[1] * 255.0), (int)Math.Abs(da[2] * 255.0));
                Wrapper.color = col;
            }
        }

        public object Specular
        {
            get
            {
                // Reads the diffuse color, so specular and diffuse always report the same values.
                return this.Diffuse;
            }
            set 
            {
            }
        }

        public double Spotexponent
        {
            get 
            {
                return 0;
            }
            set 
            {
                
            }
        }

        #endregion
    }
}
