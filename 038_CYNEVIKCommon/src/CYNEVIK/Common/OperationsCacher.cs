/*
 * Records drawing and style commands instead of running them. Each Draw, Add or Remove method
 * turns its arguments into strings in a fixed order and appends one Operation, tagged with a type
 * name, to the public Operations list. Save then writes the whole object as XML, and with it that
 * list in call order, to a fixed file in the temp directory. Numbers and booleans go through plain
 * ToString, so their text follows the current culture. A consumer must read each parameter list by
 * position, using the same order and type tag as the method that wrote it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace CYNEVIK.Common
{
    public class OperationsCacher
    {
        /// <summary>
        /// Appended to in call order and never cleared by this class, so each Save writes every
        /// operation recorded since construction. Because it is a public field, XmlSerializer
        /// includes it in the output.
        /// </summary>
        public List<Operation> Operations = new List<Operation>();

        public OperationsCacher()
        {
        }

        /// <summary>
        /// Stores start point, end point and layer, three parameters in all. The points appear in
        /// whatever form Point2d.ToString produces.
        /// </summary>
        public void DrawLine(Point2d startPoint, Point2d endPoint, string layerName)
        {
            List<string> parameters = new List<string>();
            parameters.Add(startPoint.ToString());
            parameters.Add(endPoint.ToString());
            parameters.Add(layerName);

            Operations.Add(new Operation("Line", parameters));
        }

        /// <summary>
        /// Writes the elevation, then the vertex count, then each vertex, then the layer, so a
        /// reader uses the count to find where the layer sits. For 3 vertices the list has 6
        /// entries, with the layer at index 5. An empty vertex list gives elevation, "0" and layer.
        /// </summary>
        public void DrawPolyline(List<Point2d> vertices, double elevation, string layerName)
        {
            List<string> parameters = new List<string>();
            parameters.Add(elevation.ToString());
            parameters.Add(vertices.Count.ToString());
            foreach (var item in vertices)
            {
                parameters.Add(item.ToString());
            }
            parameters.Add(layerName);

            Operations.Add(new Operation("Polyline", parameters));
        }

        /// <summary>
        /// Same layout as DrawPolyline, with the pattern name in place of the elevation: pattern,
        /// count, vertices, layer.
        /// </summary>
        public void DrawHatch(List<Point2d> vertices, string predefinePattern, string layerName)
        {
            List<string> parameters = new List<string>();
            parameters.Add(predefinePattern);
            parameters.Add(vertices.Count.ToString());
            foreach (var item in vertices)
            {
                parameters.Add(item.ToString());
            }
            parameters.Add(layerName);

            Operations.Add(new Operation("Hatch", parameters));
        }

        /// <summary>
        /// Stores center, radius and layer. Calling ToString on layerName means a null layer name
        /// throws NullReferenceException here, whereas DrawLine would store the null.
        /// </summary>
        public void DrawCircle(Point2d centerPoint, double radius, string layerName)
        {
            List<string> parameters = new List<string>();
            parameters.Add(centerPoint.ToString());
            parameters.Add(radius.ToString());
            parameters.Add(layerName.ToString());

            Operations.Add(new Operation("Circle", parameters));
        }

        /// <summary>
        /// Five parameters: center, radius, start angle, end angle and layer. The angles are stored
        /// as given, with no unit conversion or normalization.
        /// </summary>
        public void DrawArc(Point2d centerPoint, double radius, double startAngle, double endAngle,
            string layerName)
        {
            List<string> parameters = new List<string>();
            parameters.Add(centerPoint.ToString());
            parameters.Add(radius.ToString());
            parameters.Add(startAngle.ToString());
            parameters.Add(endAngle.ToString());
            parameters.Add(layerName.ToString());

            Operations.Add(new Operation("Arc", parameters));
        }

        /// <summary>
        /// Six parameters: position, text, height, rotation, layer and text style. Text and names
        /// are stored as they are, including null.
        /// </summary>
        public void DrawText(Point2d positionPoint, string text, double height, double rotation,
            string layerName, string textStyleName)
        {
            List<string> parameters = new List<string>();
            parameters.Add(positionPoint.ToString());
            parameters.Add(text);
            parameters.Add(height.ToString());
            parameters.Add(rotation.ToString());
            parameters.Add(layerName);
            parameters.Add(textStyleName);

            Operations.Add(new Operation("Text", parameters));
        }

        public void DrawDimension(Point2d xLine1Point, Point2d xLine2Point, Point2d dimPoint, string dimText,
            string layerName, string dimensionStyleName)
        {
            // A null dimText is stored as an empty string, so the fourth parameter is always a
            // string even when no override text is given.
            if (dimText == null)
            {
                dimText = "";
            }

            List<string> parameters = new List<string>();
            parameters.Add(xLine1Point.ToString());
            parameters.Add(xLine2Point.ToString());
            parameters.Add(dimPoint.ToString());
            parameters.Add(dimText);
            parameters.Add(layerName);
            parameters.Add(dimensionStyleName);

            Operations.Add(new Operation("Dimension", parameters));
        }

        /// <summary>
        /// The order differs from DrawCircle: inner radius, outer radius, then center, then layer.
        /// </summary>
        public void DrawDonut(double innerRadius, double outerRadius, Point2d centerPoint, string layerName)
        {
            List<string> parameters = new List<string>();
            parameters.Add(innerRadius.ToString());
            parameters.Add(outerRadius.ToString());
            parameters.Add(centerPoint.ToString());
            parameters.Add(layerName);

            Operations.Add(new Operation("Donut", parameters));
        }

        public void RemoveLayer(string layerName)
        {
            List<string> parameters = new List<string>();
            parameters.Add(layerName);

            Operations.Add(new Operation("RemoveLayer", parameters));
        }

        /// <summary>
        /// Stores the layer name, then the on, frozen and locked flags as "True" or "False", then
        /// the color index as an integer string, five parameters in all.
        /// </summary>
        public void AddLayer(string layerName, bool on, bool freezen, bool locked, int colorIndex)
        {
            List<string> parameters = new List<string>();
            parameters.Add(layerName);
            parameters.Add(on.ToString());
            parameters.Add(freezen.ToString());
            parameters.Add(locked.ToString());
            parameters.Add(colorIndex.ToString());

            Operations.Add(new Operation("AddLayer", parameters));
        }

        public void RemoveTextStyle(string styleName)
        {
            List<string> parameters = new List<string>();
            parameters.Add(styleName);

            Operations.Add(new Operation("RemoveTextStyle", parameters));
        }

        /// <summary>
        /// Tagged "AddTextStyle" with nine parameters, the same count as the big-font overload, so
        /// the type tag is what tells a reader which layout applies. Calling ToString on a null
        /// style or font name throws.
        /// </summary>
        public void AddTextStyle(string styleName, string windowsFontName, bool bold, bool italic,
            bool upsideDown, bool backwards, double obliquingAngle, double widthFactor, double height)
        {
            List<string> parameters = new List<string>();
            parameters.Add(styleName.ToString());
            parameters.Add(windowsFontName.ToString());
            parameters.Add(bold.ToString());
            parameters.Add(italic.ToString());
            parameters.Add(upsideDown.ToString());
            parameters.Add(backwards.ToString());
            parameters.Add(obliquingAngle.ToString());
            parameters.Add(widthFactor.ToString());
            parameters.Add(height.ToString());

            Operations.Add(new Operation("AddTextStyle", parameters));
        }

        /// <summary>
        /// Tagged "AddTextStyle_BigFont": style, font file and big font file, then the upside-down,
        /// backwards and vertical flags, then obliquing angle, width factor and height.
        /// </summary>
        public void AddTextStyle(string styleName, string fontFileName, string bigFontFileName,
            bool upsideDown, bool backwards, bool vertical,
            double obliquingAngle, double widthFactor, double height)
        {
            List<string> parameters = new List<string>();
            parameters.Add(styleName.ToString());
            parameters.Add(fontFileName.ToString());
            parameters.Add(bigFontFileName.ToString());
            parameters.Add(upsideDown.ToString());
            parameters.Add(backwards.ToString());
            parameters.Add(vertical.ToString());
            parameters.Add(obliquingAngle.ToString());
            parameters.Add(widthFactor.ToString());
            parameters.Add(height.ToString());

            Operations.Add(new Operation("AddTextStyle_BigFont", parameters));
        }

        /// <summary>
        /// Emits the style name followed by 75 data items in a fixed order, 76 parameters in total.
        /// Any item never set yields the GetValueString placeholder instead of a value, so
        /// positions stay stable and a reader can tell unset items from set ones. Adding or
        /// reordering an item shifts every later position the reader expects.
        /// </summary>
        public void AddDimStyle(string styleName, DimStyleCreationData data)
        {
            List<string> parameters = new List<string>();
            parameters.Add(styleName);
            parameters.Add(data._adec.GetValueString());
            parameters.Add(data._alt.GetValueString());
            parameters.Add(data._altd.GetValueString());
            parameters.Add(data._altf.GetValueString());
            parameters.Add(data._altmzf.GetValueString());
            parameters.Add(data._altmzs.GetValueString());
            parameters.Add(data._altrnd.GetValueString());
            parameters.Add(data._alttd.GetValueString());
            parameters.Add(data._apost.GetValueString());
            parameters.Add(data._arcsym.GetValueString());
            parameters.Add(data._asz.GetValueString());
            parameters.Add(data._atfit.GetValueString());
            parameters.Add(data._aunit.GetValueString());
            parameters.Add(data._azin.GetValueString());
            parameters.Add(data._cen.GetValueString());
            parameters.Add(data._clrd.GetValueString());
            parameters.Add(data._clre.GetValueString());
            parameters.Add(data._clrt.GetValueString());
            parameters.Add(data._dec.GetValueString());
            parameters.Add(data._dle.GetValueString());
            parameters.Add(data._dli.GetValueString());
            parameters.Add(data._dsep.GetValueString());
            parameters.Add(data._exe.GetValueString());
            parameters.Add(data._exo.GetValueString());
            parameters.Add(data._frac.GetValueString());
            parameters.Add(data._gap.GetValueString());
            parameters.Add(data._jogang.GetValueString());
            parameters.Add(data._just.GetValueString());
            parameters.Add(data._lfac.GetValueString());
            parameters.Add(data._lim.GetValueString());
            parameters.Add(data._ltex1.GetValueString());
            parameters.Add(data._ltex2.GetValueString());
            parameters.Add(data._ltype.GetValueString());
            parameters.Add(data._lunit.GetValueString());
            parameters.Add(data._lwd.GetValueString());
            parameters.Add(data._lwe.GetValueString());
            parameters.Add(data._mzf.GetValueString());
            parameters.Add(data._mzs.GetValueString());
            parameters.Add(data._post.GetValueString());
            parameters.Add(data._rnd.GetValueString());
            parameters.Add(data._sah.GetValueString());
            parameters.Add(data._scale.GetValueString());
            parameters.Add(data._sd1.GetValueString());
            parameters.Add(data._sd2.GetValueString());
            parameters.Add(data._se1.GetValueString());
            parameters.Add(data._se2.GetValueString());
            parameters.Add(data._soxd.GetValueString());
            parameters.Add(data._tad.GetValueString());
            parameters.Add(data._tdec.GetValueString());
            parameters.Add(data._tfac.GetValueString());
            parameters.Add(data._tfill.GetValueString());
            parameters.Add(data._tfillclr.GetValueString());
            parameters.Add(data._tih.GetValueString());
            parameters.Add(data._tix.GetValueString());
            parameters.Add(data._tm.GetValueString());
            parameters.Add(data._tmove.GetValueString());
            parameters.Add(data._tofl.GetValueString());
            parameters.Add(data._toh.GetValueString());
            parameters.Add(data._tol.GetValueString());
            parameters.Add(data._tolj.GetValueString());
            parameters.Add(data._tp.GetValueString());
            parameters.Add(data._tsz.GetValueString());
            parameters.Add(data._tvp.GetValueString());
            parameters.Add(data._txsty.GetValueString());
            parameters.Add(data._txt.GetValueString());
            parameters.Add(data._txtdirection.GetValueString());
            parameters.Add(data._tzin.GetValueString());
            parameters.Add(data._upt.GetValueString());
            parameters.Add(data._zin.GetValueString());
            parameters.Add(data._blk.GetValueString());
            parameters.Add(data._blk1.GetValueString());
            parameters.Add(data._blk2.GetValueString());
            parameters.Add(data._ldrblk.GetValueString());
            parameters.Add(data._fxlenOn.GetValueString());
            parameters.Add(data._fxlen.GetValueString());

            Operations.Add(new Operation("AddDimStyle", parameters));
        }

        /// <summary>
        /// Always returns the same file name in the temp directory, so each Save replaces the
        /// previous file and any other instance that saves writes to the same path. The
        /// String.Format call has no placeholders and returns the literal.
        /// </summary>
        public string GetTempFilePath()
        {
            return Path.Combine(Path.GetTempPath(), String.Format("CYNEVIK.Operation.xml"));
        }

        /// <summary>
        /// Serializes this object, which writes the public Operations list. StreamWriter creates
        /// the file or overwrites it.
        /// </summary>
        public void Save()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(OperationsCacher));
            using (TextWriter writer = new StreamWriter(GetTempFilePath()))
            {
                serializer.Serialize(writer, this);
            }
        }
    }
}
