/*
 * Exposes a color palette to COM clients as a list of strings in which slot 0 is the background
 * color and slot n is palette entry n-1. The indexer, the RGB methods and the enumerator all keep
 * this one-slot shift. As a result Count, which returns only the entry count, is one less than the
 * number of strings enumerated. Nearest-color lookup and the color dialogs bind temporary color
 * objects to this palette before using them.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Dialogs;
using MiviTro.Serialize;
using MiviTro.Professional.Interop;
using MiviTro.Geometry;

namespace IxreNia
{
    [Guid("5B0B0851-8AA0-40dd-84BE-7B6FD3563E1D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(VDrawI5.vdPalette))]
    public class cvdPalette : cvdObject,VDrawI5.vdPalette, IEnumerable
    {
        internal MiviTro.Professional.vdObjects.vdPalette Wrapper
        {
            get
            {
                return (MiviTro.Professional.vdObjects.vdPalette)mObj;
            }

        }

        public cvdPalette(MiviTro.Professional.vdObjects.vdPalette wrapObj)
        {
            this.mObj = wrapObj;
        }
        public string this[int Index]
        {
            get
            {
                // Slot 0 is formatted from the background's R, G and B components, for example
                // "(255,255,255)"; every other slot uses the entry's own ToString.
                if (Index == 0) return String.Format("({0},{1},{2})", Wrapper.Background.R.ToString(), Wrapper.Background.G.ToString(), Wrapper.Background.B.ToString());
                else return Wrapper[Index - 1].ToString();
            }
            set
            {
                if (Index == 0)
                {
                    // Parentheses are stripped and the rest is split on commas, so "(10,20,30)"
                    // sets the background to RGB 10, 20, 30. Any part count other than three
                    // throws.
                    value = value.Trim(new char[] { '(', ')' });
                    string[] strArr = value.Split(new char[] { ',' });
                    if (strArr.Length == 3)
                    {

                        Wrapper.Background = System.Drawing.Color.FromArgb(Int32.Parse(strArr[0]), Int32.Parse(strArr[1]), Int32.Parse(strArr[2]));
                        
                    }
                    else throw new Exception("Cannot convert from \n" + value + "\n to vdColor object");
                }
                else Wrapper[Index - 1].FromString(value);
            }
        }
        public int Count
        {
            get 
            {
                return Wrapper.Count;
            }
        }
        public int VdColorIndexToRGB(short Index)
        {
            if (Index == 0) return (int)vdColor.RGBFromSystem(Wrapper.Background);
            // Indices past the last entry return 0 rather than throwing.
            if (Index - 1 >= Wrapper.Count) return 0;
            return (int)Wrapper[Index - 1].TrueColor;
        }
        public bool RGBToVdColorIndex(short RedValue, short GreenValue, short BlueValue, short Index)
        {
            if (Index == 0)
            {
                Wrapper.Background = System.Drawing.Color.FromArgb(RedValue, GreenValue, BlueValue);
                return true;
            }
            // Out-of-range indices return false and change nothing; in-range components are
            // truncated to bytes.
            if (Index - 1 >= Wrapper.Count) return false;
            Wrapper[Index - 1].FromRGB((byte)RedValue, (byte)GreenValue, (byte)BlueValue);
            return true;
        }
        public void SetDefault()
        {
            Wrapper.SetDefault();
        }
        public int GetNearestColorId(int RGBcolor)
        {
            vdColor color = new vdColor(vdColor.ColorType.ByColor);

            color.Palette = Wrapper;
            // The packed value is read with red in the low byte, green in bits 8 to 15 and blue in
            // bits 16 to 23, so 0x00FF8040 gives red 0x40, green 0x80 and blue 0xFF.
            color.FromRGB((byte)(RGBcolor&(0xFF)), (byte)((((short)RGBcolor))>>8&0xFF ), (byte)((RGBcolor ) >> 16 & 0xFF));

            return color.OldColorIndex;
        }
        public short GetColorDlg(short EnableExtraButtons, short colorNo, string ButtonCaption)
        {
            VdrawDialogs dlg = new VdrawDialogs(Wrapper.Document, Wrapper.Document.ActionControl);

            cvdColor color = new cvdColor(new MiviTro.Professional.vdObjects.vdColor());
            color.Wrapper.Palette = Wrapper;
            // The temporary color is bound to this palette before colorNo is assigned, so the
            // starting index refers to this palette's entries.
            color.ColorIndex = colorNo;
            VDrawI5.vdColor retColor = null;
            // A zero EnableExtraButtons passes true to the dialog; any other value passes false.
            if (EnableExtraButtons == 0)
            {
                retColor = new cvdColor(dlg.GetColorDlg(color.Wrapper, true));
            }
            else
            {
                retColor = new cvdColor(dlg.GetColorDlg(color.Wrapper, false));
            }
            return retColor.ColorIndex;
        }
        public VDrawI5.vdColor GetColorDlgEx(short Flag, short EnableExtraButtons, VDrawI5.vdColor incolor, string ButtonCaption)
        {
            VdrawDialogs dlg = new VdrawDialogs(Wrapper.Document, Wrapper.Document.ActionControl);
            // incolor must be a cvdColor instance, because the cast used to reach its wrapped
            // color throws otherwise.
            return new cvdColor(dlg.GetColorDlg(((cvdColor)incolor).Wrapper));
        }
        public IEnumerator GetEnumerator()
        {
            int i = 0;
            // The extra slot holds the background string ahead of the entries. The array is filled
            // once, so later palette changes are not seen by the enumerator.
            Array arr = Array.CreateInstance(typeof(string), Wrapper.Count + 1);

            string backString = String.Format("({0},{1},{2})", Wrapper.Background.R.ToString(), Wrapper.Background.G.ToString(), Wrapper.Background.B.ToString());
            arr.SetValue(backString, i); i++;

            foreach (MiviTro.Professional.vdObjects.vdColor item in Wrapper)
            {
                arr.SetValue(item.ToString(), i); i++;
            }

            return arr.GetEnumerator();
        }
    }
}
