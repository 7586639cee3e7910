/*
 * Lets COM callers drive a wrapped dimension entity. Definition, text and line points are
 * converted to and from variants, and the dimension style is looked up by name in the owning
 * document. A set of per-dimension override settings is read, written and queried through three
 * parallel switches keyed by the same COM enum. Getters return numbers or strings: booleans come
 * back as 1.0 or 0.0, and enums and color indexes as doubles. Setters take any object and parse
 * its ToString() text. All three switches throw on a key they do not handle. The dimType property
 * packs a text-position flag into bit 128 of the type value.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdFigures ;
using MiviTro.Professional.PrimaryObjects;
using MiviTro.Geometry ;
using MiviTro.Professional.Exceptions;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Constants;

namespace IxreNia 
{
    [ComVisible(true)]
    [Guid("AA92AEC7-E13C-4d8b-9177-607985AD6840")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdDimension))]
    public class cvdDimension : cvdFigure , VDrawI5.vdDimension
    {
        /// <summary>
        /// Casts the shared mObj each time it is read, so it works only if the constructor was
        /// given a vdDimension.
        /// </summary>
        internal MiviTro.Professional.vdFigures.vdDimension Wrapper
        {
            get { return (MiviTro.Professional.vdFigures.vdDimension)this.mObj; }
        }
        internal cvdDimension(MiviTro.Professional.vdFigures.vdDimension wrapObj)
        {
            this.mObj = wrapObj;
        }


        #region vdDimension Interface Implementation.

        /// <summary>
        /// The getter returns the wrapped vector as a point variant. The setter converts the
        /// variant to a point and wraps it in a new Vector before assigning it.
        /// </summary>
        public override object ExtrusionVector
        {
            get
            {
                 return Variants.GPoint2Variant(Wrapper.ExtrusionVector );
            }
            set
            {
                Wrapper.ExtrusionVector = new MiviTro.Geometry.Vector(Variants.Variant2GPoint(value));
            }
        }
        /// <summary>
        /// This and the other DefPoint properties convert between a COM variant and a geometry
        /// point on every access. None of them keeps a copy here.
        /// </summary>
        public object DefPoint1
        {
            get 
            {
                return Variants.GPoint2Variant(this.Wrapper.DefPoint1 );
            }
            set 
            {
                this.Wrapper.DefPoint1 = Variants.Variant2GPoint(value);
            }
        }
        public object DefPoint2
        {
            get
            {
                return Variants.GPoint2Variant(this.Wrapper.DefPoint2);
            }
            set
            {
                this.Wrapper.DefPoint2 = Variants.Variant2GPoint(value);
            }
        }
        public object DefPoint3
        {
            get
            {
                return Variants.GPoint2Variant(this.Wrapper.DefPoint3);
            }
            set
            {
                this.Wrapper.DefPoint3 = Variants.Variant2GPoint(value);
            }
        }
        public object DefPoint4
        {
            get
            {
                return Variants.GPoint2Variant(this.Wrapper.DefPoint4);
            }
            set
            {
                this.Wrapper.DefPoint4 = Variants.Variant2GPoint(value);
            }
        }

        /// <summary>
        /// The getter reads the position from GetMtextPosition(), while the setter assigns the
        /// TextPosition property.
        /// </summary>
        public object TextPosition
        {
            get
            {
                return Variants.GPoint2Variant(this.Wrapper .GetMtextPosition());
            }
            set
            {
                this.Wrapper.TextPosition = Variants.Variant2GPoint(value);
            }
        }
        
        public object LinePosition
        {
            get
            {
                return Variants.GPoint2Variant(this.Wrapper.LinePosition);
            }
            set
            {
                this.Wrapper.LinePosition = Variants.Variant2GPoint(value);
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

        /// <summary>
        /// The name comparison ignores case, so a name that differs only in case returns early and
        /// changes nothing.
        /// </summary>
        public string StyleName
        {
            get
            {
                return Wrapper.Style.Name;
            }
            set
            {
                if (String.Compare(value, Wrapper.Style.Name, true) == 0)
                    return;
                // The style is resolved in the DimStyles table of the document that owns the
                // wrapped dimension.
                vdDimstyle retStyle = this.Wrapper.Document.DimStyles.FindName(value);
                // An unknown style name throws rather than creating a style, and the current style
                // is left as it was.
                if (retStyle == null)
                    throw new vdGeneralException("Table Name does not exist.");
                else
                    Wrapper.Style = retStyle;
            }
        }

        public string dimText
        {
            get
            {
                return Wrapper.dimText;
            }
            set
            {
                Wrapper.dimText = value;
            }
        }
        /// <summary>
        /// The COM type value carries the wrapped type in its low bits plus 128 when the text is
        /// not at its default position.
        /// </summary>
        public VDrawI5.VdConstDimType dimType
        {
            get
            {
                VDrawI5.VdConstDimType type = (VDrawI5.VdConstDimType)Wrapper.dimType;
                if (!Wrapper.UsingDefaultTextPosition)
                {
                    // Example: a wrapped type of 1 with a moved text position is reported as 129.
                    type +=  128;
                }
                return type;
            }
            set
            {
                int idx = (int)value;
                // A value with bit 128 set, such as 129, clears UsingDefaultTextPosition and
                // stores type 1. Without that bit, the flag is left as it is.
                if ((idx & 128) == 128)
                {
                   Wrapper.UsingDefaultTextPosition = false;
                   idx -= 128;
                }
                Wrapper.dimType = (VdConstDimType)idx;
            }
        }
        /// <summary>
        /// Read-only. The length is taken from the wrapped dimension and cannot be set here.
        /// </summary>
        public double DimLength
        {
            get
            {
                return Wrapper.DimLength;
            }
        }
        
        /// <summary>
        /// Returns the override value for the given key. Numeric settings come back as doubles, the
        /// arrow block and post string as strings, and booleans as 1.0 or 0.0.
        /// </summary>
        public object GetDimOverWriteValue(VDrawI5.VdConstDimOverWrite idtype)
        {
            VDrawI5.VdConstDimOverWrite dtype = idtype;
            switch (dtype)
            {
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteArrow  :
                    {
                        // When no arrow block is assigned, an empty string is returned instead of
                        // a name.
                        if (Wrapper.ArrowBlock == null) return "";
                        return Wrapper.ArrowBlock.Name ;
                    }
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteArrowSize  :
                    return Wrapper.ArrowSize ;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimAdec :
                    // Integer-valued settings are turned into text and then parsed, so callers
                    // always receive a double.
                    return double.Parse(Wrapper.DimAdec .ToString ());
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimAunit :
                    // The enum is converted through its hash code, then parsed from text into a
                    // double.
                    return double.Parse(Wrapper.DimAunit.GetHashCode().ToString());
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimaZin   :
                    return double.Parse(Wrapper.DimaZin.GetHashCode().ToString());
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimLineColor  :
                    // Colors are reported by their OldColorIndex only, as a double.
                    return double.Parse((Wrapper.DimLineColor.OldColorIndex).ToString());
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDecimalPrecision :
                    return double.Parse(Wrapper.DecimalPrecision.ToString());
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteLinearScaleFactor  :
                    return Wrapper.LinearScaleFactor;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimLunit   :
                    return double.Parse(Wrapper.DimLunit.GetHashCode().ToString());
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWritePostString    :
                    return Wrapper.PostString ;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimTm     :
                    return Wrapper.DimTm;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimTol    :
                    // Boolean overrides come back as 1.0 for true and 0.0 for false, which matches
                    // what the setter accepts.
                    if (Wrapper.DimTol == true) return 1.0 ;
                    return 0.0 ;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimTp    :
                    return Wrapper.DimTp ;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimZin :
                    return double.Parse(Wrapper.DimZin.GetHashCode().ToString());
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteExtLineColor  :
                    return double.Parse((Wrapper.ExtLineColor.OldColorIndex ).ToString ());
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteExtLineDist1   :
                    return Wrapper.ExtLineDist1;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteExtLineDist2   :
                    return Wrapper.ExtLineDist2;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteExtLineVisible  :
                    if(Wrapper.ExtLineVisible == true) return 1.0 ;
                    return 0.0 ;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteLineIsInvisible:
                    if (Wrapper.LineIsInvisible == true) return 1.0 ;
                    return 0.0 ;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteScaleFactor:
                    return Wrapper.ScaleFactor ;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextColor :
                    return double.Parse(Wrapper.TextColor.OldColorIndex.ToString());
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextDist  :
                    return Wrapper.TextDist;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextHeight:
                    return Wrapper.TextHeight;
                // This key has no stored value in the getter and always reports 0.0.
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextHeightGridIndex :
                    return 0.0 ;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextHorRotation:
                    return double.Parse(Wrapper.TextHorRotation.GetHashCode().ToString());
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextVerJust:
                    return double.Parse(Wrapper.TextVerJust.GetHashCode().ToString());
                // Any enum value not listed above throws vdGeneralException.
                default:
                    throw new vdGeneralException("Wrong input value.");
            }
        }
        /// <summary>
        /// Writes one override from a loosely typed COM value. Except for the arrow and post-string
        /// keys, the value's ToString() text is parsed into the target type. A null value therefore
        /// throws from ToString(), and unparsable text throws from the Parse call.
        /// </summary>
        public void SetDimOverWriteValue(VDrawI5.VdConstDimOverWrite idtype, object nvalue)
        {
            VDrawI5.VdConstDimOverWrite dtype = idtype;
            switch (dtype)
            {
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteArrow:
                    {
                        // Only a non-empty string is used. Any other value leaves the arrow block
                        // unchanged.
                        if ((nvalue is string) && ((string)nvalue != ""))
                        {
                            vdBlock  ret = Wrapper.Document.Blocks.FindName((String)nvalue);
                            // A block name that is not found in the document's Blocks table is
                            // ignored silently, with no exception.
                            if (ret == null)
                                break;

                            Wrapper.ArrowBlock = ret;
                        }
                        break;
                    }

                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteArrowSize:
                    // Double.Parse reads the text with the current culture, so a value passed as a
                    // double goes through ToString() and parses back in the same culture.
                    Wrapper.ArrowSize = Double.Parse(nvalue.ToString());
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimAdec:
                    // short.Parse throws for text outside the short range, for example 40000.
                    Wrapper.DimAdec = short.Parse(nvalue.ToString());
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimAunit:
                    // Enum.Parse accepts either a member name or numeric text, so callers can pass
                    // the number that the getter returned.
                    Wrapper.DimAunit = (MiviTro.Geometry.AUnits.AUnitType)Enum.Parse(typeof(MiviTro.Geometry.AUnits.AUnitType), nvalue.ToString());
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimaZin:
                    Wrapper.DimaZin = (MiviTro.Geometry.AUnits.AZeroSuppression)Enum.Parse(typeof(MiviTro.Geometry.AUnits.AZeroSuppression), nvalue.ToString());
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimLineColor:
                    {
                        // The color is cloned, its index changed, and the clone assigned back. The
                        // current color object is not changed in place, and the property setter
                        // runs.
                        vdColor lvalue = (Wrapper.DimLineColor.Clone() as vdColor);
                        lvalue.OldColorIndex = short.Parse(nvalue.ToString());
                        Wrapper.DimLineColor = lvalue;
                    }
                    break;
                
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDecimalPrecision:
                    Wrapper.DecimalPrecision = short.Parse(nvalue.ToString());
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteLinearScaleFactor:
                    Wrapper.LinearScaleFactor = double.Parse(nvalue.ToString());
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimLunit:
                    Wrapper.DimLunit = (MiviTro.Geometry.LUnits.LUnitType)Enum.Parse(typeof(MiviTro.Geometry.LUnits.LUnitType), nvalue.ToString());
                    break;
                
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWritePostString:
                {
                    // A null post string is stored as an empty string. It does not throw like the
                    // other keys.
                    if (nvalue == null)
                    {
                        Wrapper.PostString = "";
                        break;
                    }
                    Wrapper.PostString = nvalue.ToString();
                }
                    break;
                
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimTm:
                    Wrapper.DimTm = double.Parse(nvalue.ToString());
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimTol:
                    {
                        // Any value that parses to nonzero turns the flag on, for example 2 or -1.
                        // Only 0 turns it off.
                        double rvlaue = double.Parse(nvalue.ToString());
                        if(rvlaue ==0)
                            Wrapper.DimTol = false;
                        else
                            Wrapper.DimTol = true;
                    }
                    break;
               
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimTp:
                    Wrapper.DimTp = double.Parse(nvalue.ToString());
                    break;
                
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimZin:
                    Wrapper.DimZin = (MiviTro.Geometry.LUnits.LZeroSuppression)Enum.Parse(typeof(MiviTro.Geometry.LUnits.LZeroSuppression), nvalue.ToString());
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteExtLineColor:
                    {
                        vdColor lvalue = (Wrapper.ExtLineColor.Clone() as vdColor);
                        lvalue.OldColorIndex = short.Parse(nvalue.ToString());
                        Wrapper.ExtLineColor = lvalue;
                    }
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteExtLineDist1:
                    Wrapper.ExtLineDist1 = double.Parse(nvalue.ToString());
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteExtLineDist2:
                    Wrapper.ExtLineDist2 = double.Parse(nvalue.ToString());
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteExtLineVisible:
                    {
                        double rvlaue = double.Parse(nvalue.ToString());
                        if (rvlaue == 0)
                            Wrapper.ExtLineVisible = false;
                        else
                            Wrapper.ExtLineVisible = true;
                    }
                    break;
               
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteLineIsInvisible:
                    {
                        double rvlaue = double.Parse(nvalue.ToString());
                        if (rvlaue == 0)
                            Wrapper.LineIsInvisible = false;
                        else
                            Wrapper.LineIsInvisible = true;
                    }
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteScaleFactor:
                    Wrapper.ScaleFactor = double.Parse(nvalue.ToString());
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextColor:
                    {
                        vdColor lvalue = (Wrapper.TextColor.Clone() as vdColor);
                        lvalue.OldColorIndex = short.Parse(nvalue.ToString());
                        Wrapper.TextColor = lvalue;
                    }
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextDist:
                    Wrapper.TextDist = double.Parse(nvalue.ToString());
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextHeight:
                    Wrapper.TextHeight = double.Parse(nvalue.ToString());
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextHorRotation:
                    Wrapper.TextHorRotation = (MiviTro.Professional.Constants.VdConstDimTextHorRot)Enum.Parse(typeof(MiviTro.Professional.Constants.VdConstDimTextHorRot), nvalue.ToString());
                    break;
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextVerJust:
                    Wrapper.TextVerJust = (MiviTro.Professional.Constants.VdConstDimTextVerJust)Enum.Parse(typeof(MiviTro.Professional.Constants.VdConstDimTextVerJust), nvalue.ToString());
                    break;
            
                // Setting this key does nothing, which matches the getter always returning 0.0.
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextHeightGridIndex:
                    break;
                default:
                    // Any enum value not listed above throws vdGeneralException, as in the getter.
                    throw new vdGeneralException("Wrong input value.");
            }
        }

        /// <summary>
        /// The wrapped dimension builds the text. Nothing is formatted here.
        /// </summary>
        public string GetFormattedText()
        {
            return Wrapper.GetFormattedText();
        }

        /// <summary>
        /// Maps each COM key to the wrapped DimOverWrite flag and asks whether that override is
        /// stored on this dimension.
        /// </summary>
        public bool HasOverWriteValue(VDrawI5.VdConstDimOverWrite idtype)
        {
            VDrawI5.VdConstDimOverWrite dtype = idtype;
            switch (dtype)
            {
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteArrow:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.Arrow);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteArrowSize:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.ArrowSize);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimAdec:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimAdec);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimAunit :
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimAunit);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimaZin:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimaZin);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimLineColor:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimLineColor);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDecimalPrecision:
                    // The COM name DecimalPrecision corresponds to the wrapped DimPrecision flag.
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimPrecision);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteLinearScaleFactor:
                    // LinearScaleFactor is checked through the DimLinearScaleFactor flag.
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimLinearScaleFactor );
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimLunit:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimLunit);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWritePostString:
                    // The post string is checked through the Post flag.
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.Post);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimTm :
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimTm);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimTol:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimTol);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimTp:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimTp);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteDimZin :
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimZin);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteExtLineColor:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.ExtLineColor);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteExtLineDist1:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.ExtLineDist1);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteExtLineDist2:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.ExtLineDist2);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteExtLineVisible:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.ExtLineVisible);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteLineIsInvisible:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.LineIsInvisible);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteScaleFactor:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.ScaleFactor);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextColor:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.TextColor);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextDist:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.TextDist);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextHeight:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.TextHeight);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextHeightGridIndex:
                    // Unlike the getter and setter, this key is passed through to the wrapped
                    // check.
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.TextHeightGridIndex);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextHorRotation:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.TextHorRotation);
                case VDrawI5.VdConstDimOverWrite.cvdDimOverWriteTextVerJust:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.TextVerJust);
                default:
                    // Unhandled keys throw here too, so all three override methods reject the same
                    // set of unknown values.
                    throw new vdGeneralException("Wrong input value.");
            }
        }
        #endregion
    }            
}
