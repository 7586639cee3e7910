/*
 * Exposes a hatch pattern owned by a document to COM callers. The pattern is a list of pattern
 * lines that can be replaced wholesale from strings, appended one line at a time from numeric
 * parts, read back one line at a time, cleared, or transformed by a rotation and scale. Renaming
 * checks the document's HatchPatterns table so that two patterns cannot share a name.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Serialize ;
using MiviTro.Geometry ;
using MiviTro.Professional.Exceptions;

namespace IxreNia 
{ 
    [Guid("04CF7094-92CE-4bb1-B73F-B9318D9C0562")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdHatchPattern))]
    public class cvdHatchPattern : cvdObject , VDrawI5.vdHatchPattern
    {
        internal MiviTro.Professional.vdPrimaries.vdHatchPattern Wrapper
        {
            get { return (MiviTro.Professional.vdPrimaries.vdHatchPattern)this.mObj; }
        }
        internal cvdHatchPattern(MiviTro.Professional.vdPrimaries.vdHatchPattern wrapObj)
        {
            this.mObj = wrapObj;
        }

        /// <summary>
        /// The comparison ignores case, so a rename that changes only the case of the name returns
        /// early and keeps the old name.
        /// </summary>
        public string Name 
        { 
            get 
            {
                return Wrapper.Name;
            }
            set 
            {
                if (String.Compare(value, Wrapper.Name, true) == 0)
                    return;
                // A name already used by another pattern in the same document throws. The old name
                // is kept.
                vdHatchPattern ret = Wrapper.Document.HatchPatterns.FindName(value);
                if (ret != null)
                    throw new vdGeneralException("Name already exists.");
                else
                    Wrapper.Name = value;
            }
        }
        /// <summary>
        /// The getter builds a new string array from each line's ToString() on every call. The
        /// setter accepts only a string[] and rebuilds all lines from it.
        /// </summary>
        public object PatternLines 
        { 
            get
            {
                Array retVal = Array.CreateInstance(typeof(string), Wrapper.PatternLines.Count);
                for (int i = 0; i < Wrapper.PatternLines.Count; i++)
                {
                    retVal.SetValue(Wrapper.PatternLines[i].ToString(), i);
                }
                return retVal;
            }
            set 
            {
                // The direct cast throws InvalidCastException if the COM value is not a string
                // array.
                string[] vl = (string[])value;
                
                // Existing lines are removed before parsing. If a string fails in FromString, the
                // lines added so far stay.
                Wrapper.PatternLines.RemoveAll ();
                for (int i = 0; i < vl.Length; i++)
                {
                    MiviTro.DrawElements.grPatternLine  lt = new MiviTro.DrawElements.grPatternLine ();
                    lt.FromString(vl[i]);
                    Wrapper.PatternLines.AddItem(lt);
                }
            }
        }
        public int NumLines 
        { 
            get
            {
                return Wrapper.PatternLines.Count;
            }
        }

        public void AddLineDefinition(double angle, double basex, double basey, double offsetx, double offsety, object dashes)
        {
            // The angle is passed through RadiansToDegrees before the line is built. The dashes
            // object must be a double[], or the cast throws.
            MiviTro.DrawElements.grPatternLine pline = new MiviTro.DrawElements.grPatternLine(MiviTro.Geometry.Globals.RadiansToDegrees(angle), basex, basey, offsetx, offsety, (double[])dashes, true);
            this.Wrapper.PatternLines.AddItem(pline);
        }
        /// <summary>
        /// Fills the ref parameters from the line at LineIndex and returns true. An index outside
        /// the list is not checked here, so it fails in the collection's indexer.
        /// </summary>
        public bool GetLineDefinitionAt(int LineIndex, ref double angle, ref double basex, 
            ref double basey, ref double offsetx, ref double offsety, ref object dashes)
        {
            MiviTro.DrawElements.grPatternLine pline = this.Wrapper.PatternLines[LineIndex];
            angle = pline.Angle;
            basex = pline.Origin.x;
            basey = pline.Origin.y;
            offsetx = pline.Offset.x;
            offsety = pline.Offset.y;
            // A line with no dashes reports null instead of an empty array.
            if (pline.Dashes.Count == 0)
            {
                dashes =null ;
                return true;
            }
            Array arr = Array.CreateInstance(typeof(double), pline.Dashes.Count);

            for (int i = 0; i < pline.Dashes.Count; i++)
            {
                arr.SetValue(pline.Dashes[i] , i);
            }
            dashes = arr;
            return true;
        }
        public void RemoveAllLines()
        {
            Wrapper.PatternLines.RemoveAll();
        }

        /// <summary>
        /// Builds one matrix that scales X and Y by ScaleFactor, leaving Z at 1, then rotates about
        /// Z. It applies that matrix to every pattern line.
        /// </summary>
        public void Transformby(double RotationAngle, double ScaleFactor)
        {
            MiviTro.Geometry.Matrix scaleTr = new MiviTro.Geometry.Matrix();
            // Scaling comes before rotation in the matrix, so both are applied about the origin.
            scaleTr.ScaleMatrix(ScaleFactor, ScaleFactor, 1);
            scaleTr.RotateZMatrix(RotationAngle);

            this.Wrapper.PatternLines.Transform(scaleTr);
        }

    }

}
