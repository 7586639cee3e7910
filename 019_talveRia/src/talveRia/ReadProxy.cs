/*
 * Turns binary proxy graphics into figures. The data starts with two 32-bit integers, the second
 * being the command count, and each command starts with its total byte size and its type. The byte
 * overload walks the commands and lets ReadCommand build a figure for the known types. It
 * registers each figure with the document, gives it defaults and then the template's properties,
 * and always jumps to the next command by its size. The hex overload decodes the text first and
 * never returns null.
 */
using System;
using System.IO;
using System.Text;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdCollections;

namespace talveRia
{
    /// <summary>
    /// Reads the proxy graphics that a DXF file keeps for an object this program does not know (ACAD_PROXY_ENTITY,
    /// ARCALIGNEDTEXT, ACIS bodies and tolerances converted to proxy records) and makes entities of it, with the
    /// layer, colour and line type of the given figure.
    /// </summary>
    internal static class ReadProxy
    {
        /// <summary>
        /// Command types that become figures; any other type is skipped by its size.
        /// </summary>
        const int CIRCLE = 2;
        const int CIRCULARARC = 4;
        const int POLYLINE = 6;
        const int POLYGON = 7;
        const int TEXT = 10;
        const int TEXT2 = 11;

        /// <summary>The proxy graphics written as hexadecimal record values (group code 310).</summary>
        public static vdEntities explodeProxies(string hexData, vdDocument doc, vdFigure template)
        {
            ByteArray bytes = new ByteArray();
            bytes.AddHexString(hexData);
            return explodeProxies(bytes.ToArray(), doc, template) ?? new vdEntities();
        }

        /// <summary>The entities drawn by the proxy graphics <paramref name="proxyData"/>; null when there is none.</summary>
        public static vdEntities explodeProxies(byte[] proxyData, vdDocument doc, vdFigure template)
        {
            // Fewer than 8 bytes cannot hold the two header integers, so the result is null.
            if (proxyData == null || proxyData.Length < 8)
                return null;
            vdEntities ents = new vdEntities();
            BinaryReader reader = new BinaryReader(new MemoryStream(proxyData));
            // The first header integer is not used.
            reader.ReadInt32();
            int count = reader.ReadInt32();
            // Stops at the stated count, or when fewer than 8 bytes remain for a command's size
            // and type, so a count larger than the data ends the loop.
            for (int i = 0; i < count && reader.BaseStream.Position + 8 <= proxyData.Length; i++)
            {
                long start = reader.BaseStream.Position;
                int size = reader.ReadInt32();
                int type = reader.ReadInt32();
                // The size counts its own 8 header bytes. A size below 8, or one running past the
                // data, ends parsing, and the figures read so far are returned.
                if (size < 8 || start + size > proxyData.Length)
                    break;
                vdFigure fig = ReadCommand(reader, type);
                if (fig != null)
                {
                    fig.SetUnRegisterDocument(doc);
                    fig.setDocumentDefaults();
                    if (template != null)
                        fig.MatchProperties(template, doc);
                    ents.AddItem(fig);
                }
                // Seeks to the next command whatever ReadCommand consumed, so unknown types,
                // unread fields and string padding are skipped. Example: a command at 8 with size
                // 60 moves the reader to 68.
                reader.BaseStream.Position = start + size;
            }
            return ents;
        }

        static gPoint ReadPoint(BinaryReader reader)
        {
            // Three doubles, x, y and z: 24 bytes.
            return new gPoint(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble());
        }

        static vdFigure ReadCommand(BinaryReader reader, int type)
        {
            switch (type)
            {
                case CIRCLE:
                    {
                        vdCircle circle = new vdCircle();
                        circle.Center = ReadPoint(reader);
                        circle.Radius = reader.ReadDouble();
                        circle.ExtrusionVector = new Vector(ReadPoint(reader));
                        return circle;
                    }
                case CIRCULARARC:
                    {
                        vdArc arc = new vdArc();
                        arc.Center = ReadPoint(reader);
                        arc.Radius = reader.ReadDouble();
                        arc.ExtrusionVector = new Vector(ReadPoint(reader));
                        gPoint startVector = ReadPoint(reader);
                        double sweep = reader.ReadDouble();
                        // The start angle is the direction of the stored start vector, so (0, 1)
                        // gives π/2, and the end angle adds the sweep to it.
                        arc.StartAngle = Globals.FixAngle(Math.Atan2(startVector.y, startVector.x));
                        arc.EndAngle = Globals.FixAngle(arc.StartAngle + sweep);
                        return arc;
                    }
                case POLYLINE:
                case POLYGON:
                    {
                        // A vertex count, then that many points; a POLYGON is closed.
                        int n = reader.ReadInt32();
                        vdPolyline pline = new vdPolyline();
                        for (int i = 0; i < n; i++)
                            pline.VertexList.Add(ReadPoint(reader));
                        if (type == POLYGON)
                            pline.Flag = MiviTro.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE;
                        return pline;
                    }
                case TEXT:
                case TEXT2:
                    {
                        vdText text = new vdText();
                        text.InsertionPoint = ReadPoint(reader);
                        text.ExtrusionVector = new Vector(ReadPoint(reader));
                        gPoint direction = ReadPoint(reader);
                        // The rotation comes from the stored direction vector; height, width
                        // factor, oblique angle and the string follow.
                        text.Rotation = Globals.FixAngle(Math.Atan2(direction.y, direction.x));
                        text.Height = reader.ReadDouble();
                        text.WidthFactor = reader.ReadDouble();
                        text.ObliqueAngle = reader.ReadDouble();
                        text.TextString = ReadPaddedString(reader);
                        return text;
                    }
            }
            return null;
        }

        /// <summary>A zero-ended string padded to four bytes.</summary>
        static string ReadPaddedString(BinaryReader reader)
        {
            // Reads bytes up to a zero byte or the end of the stream and decodes them with
            // Encoding.Default. The padding after the zero is left for the caller's seek.
            MemoryStream bytes = new MemoryStream();
            byte b;
            while (reader.BaseStream.Position < reader.BaseStream.Length && (b = reader.ReadByte()) != 0)
                bytes.WriteByte(b);
            return Encoding.Default.GetString(bytes.ToArray());
        }
    }
}
