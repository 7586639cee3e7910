/*
 * Exposes a dimension style to COM by wrapping a library dimension style kept in mObj. Most
 * properties pass straight through to the wrapped style. Enumeration-typed properties are cast
 * numerically between the COM enum and the library enum. The arrow block and text style are set by
 * name through the owning document's tables, and colors are returned as new cvdColor wrappers
 * around the style's color objects.
 */
using System;


using System.Runtime.InteropServices;
using MiviTro.Professional.Primitives;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.ConstantsValue;
using MiviTro.Actions;
using MiviTro.Professional.Dialogs;
using MiviTro.Professional.Exceptions;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;

namespace IxreNia
{
    using VDrawI5;
    [ComVisible(true),ClassInterface(ClassInterfaceType.None),ComDefaultInterface(typeof(vdDimstyle))]
    [Guid("EE1A5D14-1942-4ab7-A917-AAF6038B869E")] 
    public class cvdDimstyle : cvdPrimary, vdDimstyle
    {
        /// <summary>
        /// Typed view of mObj; null if mObj holds something other than a library dimension style.
        /// </summary>
        internal MiviTro.Professional.vdPrimaries.vdDimstyle Wrapper
        {
            get { return this.mObj as MiviTro.Professional.vdPrimaries.vdDimstyle; }
        }
        internal cvdDimstyle(MiviTro.Professional.vdPrimaries.vdDimstyle wrapObj)
        {
            this.mObj = wrapObj;
        }
        #region vdDimstyle Members
        public string StyleName
        {
            get
            {
                return this.Wrapper.Name;
            }
            set
            {
                // The comparison ignores case, so a rename that only changes letter case is
                // ignored.
                if (string.Compare(value, this.Wrapper.Name, true) == 0)
                    return;
                // Any other name already used by a dimension style in the document throws, and the
                // current name is kept.
                if (this.Wrapper.Document.DimStyles.FindName(value) != null)
                    throw new Exception("Name already exists.");
                this.Wrapper.Name = value;
            }
        }
        public string ArrowName
        {
            get
            {
                // Returns a new string with the same characters as the arrow block's name, not the
                // block's own string instance.
                return new string(this.Wrapper.ArrowBlock.Name.ToCharArray());
            }
            set
            {
                // Looks the block up by name in the owning document's block table and assigns the
                // result directly, with no existence check of the kind StyleName performs.
                this.Wrapper.ArrowBlock = this.Wrapper.Document.Blocks.FindName(value);
            }
        }
        public double ArrowSize
        {
            get
            {
                return this.Wrapper.ArrowSize;
            }
            set
            {
                this.Wrapper.ArrowSize = value;
            }
        }
        public string TextStyle
        {
            get
            {
                // Returns a character copy of the text style's name, as ArrowName does for the
                // arrow block.
                return new string(this.Wrapper.TextStyle.Name.ToCharArray());
            }
            set
            {
                // Resolves the name through the document's text-style table and stores the result
                // without checking it.
                this.Wrapper.TextStyle = this.Wrapper.Document.TextStyles.FindName(value);
            }
        }
        public double TextHeight
        {
            get
            {
                return this.Wrapper.TextHeight;
            }
            set
            {
                this.Wrapper.TextHeight = value;
            }
        }
        public double TextDist
        {
            get
            {
                return this.Wrapper.TextDist;
            }
            set
            {
                this.Wrapper.TextDist = value;
            }
        }
        public short TextHorJust
        {
            get
            {
                return 0;
            }
            set { }
        }
        public VdConstDimTextVerJust TextVerJust
        {
            get
            {
                // Numeric cast between the COM enum and the library enum: each member has to keep
                // the same underlying value on both sides, or a value maps to the wrong setting.
                return (VDrawI5.VdConstDimTextVerJust)this.Wrapper.TextVerJust;
            }
            set
            {
                this.Wrapper.TextVerJust = (MiviTro.Professional.Constants.VdConstDimTextVerJust)value;
            }
        }
        public VdConstDimTextHorRot TextHorRotation
        {
            get
            {
                // Same numeric enum cast as TextVerJust, here for the rotation setting.
                return (VDrawI5.VdConstDimTextHorRot)this.Wrapper.TextHorRotation;
            }
            set
            {
                this.Wrapper.TextHorRotation = (MiviTro.Professional.Constants.VdConstDimTextHorRot)value;
            }
        }
        /// <summary>
        /// Read-only; each access builds a new cvdColor around the style's text color object.
        /// </summary>
        public vdColor TextColor
        {
            get
            {
                return new IxreNia.cvdColor(this.Wrapper.TextColor);
            }
        }
        /// <summary>
        /// Read-only; each access wraps the extension-line color in a new cvdColor.
        /// </summary>
        public vdColor ExtLineColor
        {
            get
            {
                return new IxreNia.cvdColor(this.Wrapper.ExtLineColor);
            }
        }
        public double ExtLineDist1
        {
            get
            {
                return this.Wrapper.ExtLineDist1;
            }
            set
            {
                this.Wrapper.ExtLineDist1 = value;
            }
        }
        public double ExtLineDist2
        {
            get
            {
                return this.Wrapper.ExtLineDist2;
            }
            set
            {
                this.Wrapper.ExtLineDist2 = value;
            }
        }
        public bool ExtLineVisible
        {
            get
            {
                return this.Wrapper.ExtLineVisible;
            }
            set
            {
                this.Wrapper.ExtLineVisible = value;
            }
        }
        public double ScaleFactor 
        {
            get
            {
                return this.Wrapper.ScaleFactor;
            }
            set
            {
                this.Wrapper.ScaleFactor = value;
            }
        }
        public short DecimalPrecision
        {
            get
            {
                return this.Wrapper.DecimalPrecision;
            }
            set
            {
                this.Wrapper.DecimalPrecision = value;
            }
        }
        public double LinearScaleFactor
        {
            get
            {
                return this.Wrapper.LinearScaleFactor;
            }
            set
            {
                this.Wrapper.LinearScaleFactor = value;
            }
        }
        public bool LineIsInvisible
        {
            get
            {
                return this.Wrapper.LineIsInvisible;
            }
            set
            {
                this.Wrapper.LineIsInvisible = value;
            }
        }
        public VdConstAunits DimAunit
        {
            get
            {
                // Same numeric enum cast, here into the library's angular unit type.
                return (VDrawI5.VdConstAunits)this.Wrapper.DimAunit;
            }
            set
            {
                this.Wrapper.DimAunit = (MiviTro.Geometry.AUnits.AUnitType)value;
            }
        }
        public short DimAdec
        {
            get
            {
                return this.Wrapper.DimAdec;
            }
            set
            {
                this.Wrapper.DimAdec = value;
            }
        }
        public VdConstLunits DimLunit
        {
            get
            {
                // Numeric cast into the library's linear unit type; both enums have to agree
                // member by member.
                return (VDrawI5.VdConstLunits)this.Wrapper.DimLunit;
            }
            set
            {
                this.Wrapper.DimLunit = (MiviTro.Geometry.LUnits.LUnitType)value;
            }
        }
        public bool DimTol
        {
            get
            {
                return this.Wrapper.DimTol;                
            }
            set
            {
                this.Wrapper.DimTol = value;
            }
        }
        public double DimTp
        {
            get
            {
                return this.Wrapper.DimTp;
            }
            set
            {
                this.Wrapper.DimTp = value;
            }
        }
        public VdConstDimZin DimZin
        {
            get
            {
                // Zero-suppression values are cast as whole numbers, so a combined flag value
                // passes through with the same bits.
                return (VDrawI5.VdConstDimZin)this.Wrapper.DimZin;
            }
            set
            {
                this.Wrapper.DimZin = (MiviTro.Geometry.LUnits.LZeroSuppression)value;
            }
        }
        public VdConstDimAZin DimaZin
        {
            get
            {
                return (VDrawI5.VdConstDimAZin)this.Wrapper.DimaZin;
            }
            set
            {
                this.Wrapper.DimaZin = (MiviTro.Geometry.AUnits.AZeroSuppression)value;
            }
        }
        public double DimTm
        {
            get
            {
                return this.Wrapper.DimTm;
            }
            set
            {
                this.Wrapper.DimTm = value;
            }
        }
        public string PostString
        {
            get
            {
                return this.Wrapper.PostString;
            }
            set
            {
                this.Wrapper.PostString = value;
            }
        }
        /// <summary>
        /// Read-only; each access wraps the dimension-line color in a new cvdColor.
        /// </summary>
        public vdColor DimLineColor
        {
            get
            {
                return new IxreNia.cvdColor(this.Wrapper.DimLineColor);
            }
        }
        #endregion
    }
}
