/*
 * Exposes a viewport figure to COM through VDrawI5.vdViewport, converting between COM variants and
 * the library's points, string arrays, handles and render modes. The constructor stores the
 * wrapped viewport in mObj and seeds a private cvdColor from its background color. It also
 * subscribes to that color's change event, so that later edits made through BkColorEx are written
 * back, and binds a private cvdRender to the viewport's render and document. View orientation and
 * target are read and written by inverting World2ViewMatrix, treating the inverse matrix's offset
 * as the target point.
 */
namespace IxreNia
{
    using System;
    using System.Runtime.InteropServices;
    using VDrawI5;
    using MiviTro.Geometry;
    using MiviTro.Professional.vdCollections;
    using MiviTro.Professional.vdFigures;
    using MiviTro.Professional.vdObjects;
    using MiviTro.Render;

    [ClassInterface(ClassInterfaceType.None),
        Guid("3750F35C-345A-4dc2-93C7-42093526B0B2"),
        ComDefaultInterface(typeof(VDrawI5.vdViewport)),
        ComVisible(true)]
    public class cvdViewport :
        cvdFigure,
        VDrawI5.vdViewport
    {
        internal new MiviTro.Professional.vdFigures.vdViewport Wrapper
        {
            get { return (MiviTro.Professional.vdFigures.vdViewport)this.mObj; }
        }

        /// <summary>
        /// One render wrapper is kept per viewport and returned by Render. The constructor binds it
        /// to the viewport's render and document.
        /// </summary>
        private cvdRender mRender = new cvdRender();
        /// <summary>
        /// This color is the object handed out by BkColorEx. Its change event is the path by which
        /// COM edits reach the viewport's BkColorEx.
        /// </summary>
        cvdColor color = new cvdColor(new MiviTro.Professional.vdObjects.vdColor());

        internal cvdViewport(MiviTro.Professional.vdFigures.vdViewport wrapObj)
        {
            this.mObj = wrapObj;
            // The color is loaded before the handler is attached, so this initial copy cannot
            // trigger a write back into the viewport.
            this.color.Wrapper.FromSystemColor(this.Wrapper.BkColorEx);
            this.color.Wrapper.SetUnRegisterDocument(this.Wrapper.Document);
            this.color.OnColorValueChanged += new cvdColor.ColorValueChanged(color_OnColorValueChanged);
            mRender.SelectWrapper(this.Wrapper.Render, this.Wrapper.Document);
        }

        ~cvdViewport()
        {
            this.color.OnColorValueChanged -= new cvdColor.ColorValueChanged(color_OnColorValueChanged);
        }
        
        private void color_OnColorValueChanged(object sender)
        {
            // A color that is neither an index nor a true color is written to the viewport as
            // System.Drawing.Color.Empty. Any other color is written as its system color
            // equivalent.
            if (!color.Wrapper.IsColorIndexOrTrueColor)
                this.Wrapper.BkColorEx = System.Drawing.Color.Empty;
            else this.Wrapper.BkColorEx = color.Wrapper.AsSystemColor();
        }

        /// <summary>
        /// Centre Point of Viewport
        /// </summary>
        public object Center
        {
            set
            {
                Wrapper.Center = Variants.Variant2GPoint(value);
            }
            get
            {
                return Variants.GPoint2Variant(Wrapper.Center);
            }
        }// end Center

        /// <summary>
        /// Device Width entity
        /// </summary>
        public double Width
        {
            set
            {
                Wrapper.Width = value;
            }
            get
            {
                return Wrapper.Width;
            }
        }//end Width

        /// <summary>
        /// Device Height Entity
        /// </summary>
        public double Height
        {
            set
            {
                Wrapper.Height = value;
            }
            get
            {
                return Wrapper.Height;
            }
        }// end Height

        /// <summary>
        /// A circle,ellipse or pollyline entity used to clip the Viewport
        /// </summary>
        public string ClipObjHandle
        {
            set
            {
                // The string is parsed into a handle and looked up as a vdCurve. If nothing is
                // found, or the object is not a vdCurve, the as cast gives null and ClipObj is set
                // to null.
                MiviTro.Professional.vdObjects.vdHandle nHandle = new MiviTro.Professional.vdObjects.vdHandle(value);
                Wrapper.ClipObj = Wrapper.Document.FindFromHandle(nHandle, typeof(MiviTro.Professional.vdFigures.vdCurve)) as MiviTro.Professional.vdFigures.vdCurve;
            }
            get
            {
                // An empty string stands for no clip object.
                if (Wrapper.ClipObj == null) return "";
                return Wrapper.ClipObj.Handle.ToStringValue();
            }
        }

        /// <summary>
        /// 3D X Y Z rotations of Viewport
        /// </summary>
        public object Axis3DRotations
        {
            set
            {
                // The incoming angles are in degrees and are converted to radians and passed
                // through FixAngle. For example, an x value of 90 becomes pi/2.
                gPoint nPoint = Variants.Variant2GPoint(value);
                nPoint.x = Globals.FixAngle(Globals.DegreesToRadians(nPoint.x));
                nPoint.y = Globals.FixAngle(Globals.DegreesToRadians(nPoint.y));
                nPoint.z = Globals.FixAngle(Globals.DegreesToRadians(nPoint.z));

                // The current target, which is the offset of the inverse of World2ViewMatrix, is
                // captured before the matrix is reset, so the view keeps looking at the same
                // point.
                Matrix mtx = this.Wrapper.World2ViewMatrix.GetInvertion();
                gPoint trgPoint = new gPoint(mtx.Offset);

                // The matrix is rebuilt from identity by translating by the negated target and
                // then rotating by the negated Z, Y and X angles in that order. Changing the order
                // gives a different orientation.
                this.Wrapper.World2ViewMatrix.IdentityMatrix();
                this.Wrapper.World2ViewMatrix.TranslateMatrix(-trgPoint.x, -trgPoint.y, -trgPoint.z);
                this.Wrapper.World2ViewMatrix.RotateZMatrix(-nPoint.z);
                this.Wrapper.World2ViewMatrix.RotateYMatrix(-nPoint.y);
                this.Wrapper.World2ViewMatrix.RotateXMatrix(-nPoint.x);
            }
            get
            {
                double axisX, axisY, axisZ;
                axisX = axisY = axisZ = 0f;
                // The rotations are read from the inverse matrix, which is the same matrix the
                // setter's translation and rotations are the inverse of.
                Matrix mtx = this.Wrapper.World2ViewMatrix.GetInvertion();
                MatrixProperties.getRotations(mtx, out axisX, out axisY, out axisZ);
                double[] array = new double[3];
                array[0] = axisX; array[1] = axisY; array[2] = axisZ;
                return array;
            }
        }

        // Hehem edw den kanw type casting alla 
        // epistrefw kapoio coom object etsi kai alliwws gia na epistrefei active x array anti gia type point
        public object TargetPoint
        {
            get
            {
                // The inverse of the world-to-view matrix maps the view origin into world space,
                // so its offset is the target point.
                Matrix mtx = new Matrix(this.Wrapper.World2ViewMatrix);
                mtx.Invert();            
                gPoint trgPoint = new gPoint(mtx.Offset);
                return Variants.GPoint2Variant(trgPoint);
            }
            set
            {
                // The point is not cast to a point type but returned and accepted as a COM variant
                // array.
                gPoint PointInUCS = Variants.Variant2GPoint(value);
                Matrix mtx = new Matrix(this.Wrapper.World2ViewMatrix);
                mtx.Invert();
                gPoint trgPoint = new gPoint(mtx.Offset);
                // The inverse is shifted by the difference between the new and current targets and
                // then inverted back. For example, a target of (1,2,0) moved to (4,2,0) translates
                // the inverse by (3,0,0). Only the finished matrix is assigned to
                // World2ViewMatrix.
                mtx.TranslateMatrix(PointInUCS - trgPoint);
                mtx.Invert();
                this.Wrapper.World2ViewMatrix = mtx;
            }
        }

        /// <summary>
        /// 3D Viewing Mode
        /// </summary>
        public VdConstDrawMode View3DMode
        {
            get
            {
                // The wireFrame mode maps to VdConstWireframe, while any mode not listed here
                // reports VdConstWireFrame. These are two different constants.
                switch (Wrapper.RenderMode)
                {
                    case MiviTro.Render.vdRender.Mode.FlatShade: return VdConstDrawMode.VdConstShade;
                    case MiviTro.Render.vdRender.Mode.GouraudShade: return VdConstDrawMode.VdConstGouroudShade;
                    case MiviTro.Render.vdRender.Mode.Line: return VdConstDrawMode.VdConstLine;
                    case MiviTro.Render.vdRender.Mode.PhongShade: return VdConstDrawMode.VdConstPhongShade;
                    case MiviTro.Render.vdRender.Mode.ShadowMap: return VdConstDrawMode.VdConstShadowMap;
                    case MiviTro.Render.vdRender.Mode.wireFrame: return VdConstDrawMode.VdConstWireframe;                    
                    default: return VdConstDrawMode.VdConstWireFrame;
                }
            }
            set
            {
                switch (value)
                {
                    // Both wireframe constants select the same render mode.
                    case VdConstDrawMode.VdConstWireFrame:
                    case VdConstDrawMode.VdConstWireframe:
                        Wrapper.RenderMode = MiviTro.Render.vdRender.Mode.wireFrame;
                        break;
                    case VdConstDrawMode.VdConstLine:
                        Wrapper.RenderMode = MiviTro.Render.vdRender.Mode.Line;
                        break;
                    case VdConstDrawMode.VdConstShade:
                        Wrapper.RenderMode = MiviTro.Render.vdRender.Mode.FlatShade;
                        break;
                    case VdConstDrawMode.VdConstGouroudShade:
                        Wrapper.RenderMode = MiviTro.Render.vdRender.Mode.GouraudShade;
                        break;
                    case VdConstDrawMode.VdConstPhongShade:
                        Wrapper.RenderMode = MiviTro.Render.vdRender.Mode.PhongShade;
                        break;
                    case VdConstDrawMode.VdConstShadowMap:
                        Wrapper.RenderMode = MiviTro.Render.vdRender.Mode.ShadowMap;
                        break;                    
                    // VdConstHidden and any unlisted value leave the current render mode
                    // unchanged.
                    default:
                    case VdConstDrawMode.VdConstHidden:
                        break;
                }
            }
        }

        /// <summary>
        /// In 3D views whether to show or hide the 3D object edges.
        /// </summary>
        public VdConstShowEdge showEdge
        {
            set
            {
                // Only VdNoHidden turns hidden edges off; every other value turns them on.
                Wrapper.ShowHidenEdges = (value == VdConstShowEdge.VdNoHidden ? false : true);
            }
            get
            {
                return (Wrapper.ShowHidenEdges == false) ? VdConstShowEdge.VdNoHidden : VdConstShowEdge.VdHidden;
            }
        }

        /// <summary>
        /// Center point of the view
        /// </summary>
        public object ViewCenter
        {
            set
            {
                Wrapper.ViewCenter = Variants.Variant2GPoint(value);
            }
            get
            {
                return Variants.GPoint2Variant(Wrapper.ViewCenter);
            }
        }

        /// <summary>
        /// Size of the view
        /// </summary>
        public double ViewSize
        {
            set
            {
                Wrapper.ViewSize = value;
            }
            get
            {
                return Wrapper.ViewSize;
            }
        }

        /// <summary>
        /// Return or Sets the layers that are frozen in this viewport only.
        /// The return is always an array of layer names.
        /// </summary>
        public object FrozenLayerList
        {
            set
            {
                // The variant is converted to a string array of layer names and replaces the whole
                // list.
                Wrapper.FrozenLayerList = Variants.Variant2StringsArray(value);
            }
            get
            {
                return Variants.StringsArray2Variant(Wrapper.FrozenLayerList);
            }
        }

        /// <summary>
        /// Returns the section collection object.
        /// </summary>
        public VDrawI5.vdSectionClips Sections
        {
            get
            {
                // Each read returns a new wrapper over the viewport's section collection.
                return new cvdSectionCLips(Wrapper.Sections);
            }
        }

        /// <summary>
        /// Return\Sets viewport background color.
        /// </summary>
        public VDrawI5.vdColor BkColorEx
        {
            get
            {
                // The same cvdColor instance is returned every time, and there is no setter.
                // Changes made to it reach the viewport through color_OnColorValueChanged.
                return this.color;
            }
        }

        public VDrawI5.vdRender Render
        {
            get
            {
                // The cvdRender created for this viewport is returned, already bound by the
                // constructor.
                return mRender;
            }
        }
    
    }//Class end

}//Namespace end
