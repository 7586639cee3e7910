/*
 * Exposes a text entity to COM by wrapping a library text object held in mObj. Points and vectors
 * cross the COM boundary as variants through the Variants helpers, and the justification and flag
 * enums are cast numerically between the COM and library enums. The style is set by name through
 * the owning document's text-style table. GetTextBox returns the four box corners, transformed by
 * the entity's ECS matrix, as a flat array of coordinates.
 */
namespace IxreNia
{
    using System;
    using System.Runtime.InteropServices;   
    using MiviTro.Geometry;
    using MiviTro.Professional.ConstantsValue;
    using MiviTro.Professional.Exceptions;
    using MiviTro.Professional.vdPrimaries;
    using VDrawI5;

[ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(vdText)), Guid("D8F01C8D-4873-4d83-BF47-878C16259C5A"), ComVisible(true)]
    public class cvdText : cvdFigure, vdText
    {
        internal MiviTro.Professional.vdFigures.vdText Wrapper
        {
            get { return this.mObj as MiviTro.Professional.vdFigures.vdText; }
        }
        /// <summary>
        /// Leaves mObj unassigned, so Wrapper yields null until mObj is set.
        /// </summary>
        internal cvdText()
        {
        }
        internal cvdText(MiviTro.Professional.vdFigures.vdText wrapObj)
        {
            this.mObj = wrapObj;
        }
        #region vdText Members
        public override object  ExtrusionVector 
        {
            get
            {
                return Variants.GPoint2Variant(Wrapper.ExtrusionVector);
            }
            set
            {               
                Wrapper.ExtrusionVector = new Vector(Variants.Variant2GPoint(value));
            }
        }
        public override double Thickness 
        {
            get
            {
                return Wrapper.Thickness;
            }
            set
            {
                Wrapper.Thickness = value;
            }
        }

        public object InsertionPoint
        {
            get
            {
                return Variants.GPoint2Variant(Wrapper.InsertionPoint);
            }
            set
            {
                Wrapper.InsertionPoint = Variants.Variant2GPoint(value);
            }
        }
        public double Height
        {
            get
            {
                return this.Wrapper.Height;
            }
            set
            {
                this.Wrapper.Height = value;
            }
        }
        public double Rotation
        {
            get
            {
                return this.Wrapper.Rotation;
            }
            set
            {
                this.Wrapper.Rotation = value;
            }
        }
        public string StyleName
        {
            get
            {
                return this.Wrapper.Style.Name;
            }
            set
            {
                // The comparison ignores case, so a name that differs only in letter case from the
                // current style's name leaves the style as it is.
                if (string.Compare(value, this.Wrapper.Style.Name, true) == 0)
                    return;
                MiviTro.Professional.vdPrimaries.vdTextstyle s = this.Wrapper.Document.TextStyles.FindName(value);
                // An unknown style name throws vdGeneralException, and the current style stays in
                // place.
                if (s == null)
                    throw new vdGeneralException("Table Name does not exist.");            
                Wrapper.Style = s;
            }
        }
        public string TextString
        {
            get
            {
                return this.Wrapper.TextString;
            }
            set
            {
                this.Wrapper.TextString = value;
            }
        }
        public VdConstVerJust VerJustify
        {
            get
            {
                // Numeric cast: the COM and library enums have to share values member by member.
                return (VDrawI5.VdConstVerJust)this.Wrapper.VerJustify;
            }
            set
            {
                this.Wrapper.VerJustify = (MiviTro.Professional.Constants.VdConstVerJust)value;
            }
        }
        public VdConstHorJust HorJustify
        {
            get
            {
                return (VDrawI5.VdConstHorJust)this.Wrapper.HorJustify;
            }
            set
            {
                this.Wrapper.HorJustify = (MiviTro.Professional.Constants.VdConstHorJust)value;
            }
        }
        public object GetTextBox()
        {
            // Collects the text box points into a new list, which is transformed by the ECS matrix
            // before it is read.
            MiviTro.Geometry.gPoints pts = new MiviTro.Geometry.gPoints();
            pts.AddRange(Wrapper.TextBox);
            Wrapper.ECSMatrix.Transform(pts);
            // Twelve slots hold the first four points as x, y, z triples in order: corner 0 fills
            // 0-2, corner 1 fills 3-5, corner 2 fills 6-8 and corner 3 fills 9-11. The text box
            // has to supply at least four points for the indexing to succeed.
            double[] vars = new double[12];
            int i = 0;
            vars[i] = pts[0].x;
            i++;
            vars[i] = pts[0].y;
            i++;
            vars[i] = pts[0].z;
            i++;
            vars[i] = pts[1].x;
            i++;
            vars[i] = pts[1].y;
            i++;
            vars[i] = pts[1].z;
            i++;
            vars[i] = pts[2].x;
            i++;
            vars[i] = pts[2].y;
            i++;
            vars[i] = pts[2].z;
            i++;
            vars[i] = pts[3].x;
            i++;
            vars[i] = pts[3].y;
            i++;
            vars[i] = pts[3].z;
            i++;
            return vars;
        }
        public VdConstTextstyleFlag flag
        {
            get
            {
                // The flag is cast as a whole number, so combined flag bits pass through
                // unchanged.
                return (VDrawI5.VdConstTextstyleFlag)Wrapper.Flag;
            }
            set
            {
                Wrapper.Flag = (MiviTro.Professional.Constants.VdConstTextstyleFlag)value;
            }
        }
        public double WidthFactor
        {
            get
            {
                return Wrapper.WidthFactor;
            }
            set
            {
                Wrapper.WidthFactor = value;
            }
        }
        /// <summary>
        /// Exchanged as a variant point in both directions, like InsertionPoint.
        /// </summary>
        public object AlignmentPoint
        {
            get
            {
                return Variants.GPoint2Variant(Wrapper.AlignmentPoint);
            }
            set
            {
                Wrapper.AlignmentPoint = Variants.Variant2GPoint(value);
            }
        }
        #endregion
    }
}
