/*
 * Helper types used while importing DXF data into a vdDocument. BlocksTableList records block
 * entries and finds them by any string field chosen through reflection. DXFResolveList holds links
 * that cannot be made while reading, such as references by handle to text styles, blocks and
 * dimensions; Resolve makes them in a later pass once the document objects and the block list
 * exist. Each unresolvable link is skipped rather than reported. The remaining classes are plain
 * holders for vertex data, images and multiline joints.
 */
using System;
using MiviTro.Geometry;
using MiviTro.Serialize;
using MiviTro.Generics;
using MiviTro.Professional;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.Constants;

namespace talveRia
{
    /// <summary>
    /// Raw per-vertex values; SetStandardFlag is not set by the constructor and starts as false.
    /// </summary>
    public class vdDXFvertex
    {
        public double m_vertex1;
        public double m_vertex2;
        public double m_vertex3;
        public double m_vertex4;
        public double m_bulge;
        public double m_startwidth;
        public double m_endwidth;
        public string m_layer;
        public int m_colorindex;
        public bool SetStandardFlag;

        public vdDXFvertex(double vertex1, double vertex2, double vertex3, double vertex4, double bulge, double startwidth, double endwidth, string layer, int colorindex)
        {
            m_vertex1 = vertex1;
            m_vertex2 = vertex2;
            m_vertex3 = vertex3;
            m_vertex4 = vertex4;
            m_bulge = bulge;
            m_startwidth = startwidth;
            m_endwidth = endwidth;
            m_layer = layer;
            m_colorindex = colorindex;
        }
    }

    class BlocksTable
    {
        /// <summary>
        /// m_flag separates DXF block entries from other entries in the same list; SearchList only
        /// matches entries with the requested flag.
        /// </summary>
        public checkBlocksorLayout m_flag;
        public string m_handle;
        public string m_handle1;
        public string m_name;

        public BlocksTable(checkBlocksorLayout flag, string handle,string handle1, string name)
        {
            m_flag = flag;
            m_handle = handle;
            m_handle1 = handle1;
            m_name = name;
        }
    }

    class BlocksTableList : vdArray<BlocksTable>
    {
        /// <summary>
        /// Linear scan returning the fieldToReturn value of the first entry with the given flag
        /// whose fieldToSearch value equals strSearch (ordinal, case-sensitive), or null when none
        /// matches. Field names must be public instance fields of BlocksTable; for any other name
        /// GetField returns null and the following GetValue call throws. Example:
        /// SearchList(DXFBlock, "1F", "m_handle1", "m_handle") finds the block whose m_handle1 is
        /// "1F" and returns its m_handle.
        /// </summary>
        public string SearchList(checkBlocksorLayout flag, string strSearch, string fieldToSearch, string fieldToReturn)
        {
            System.Type objType;
            System.Reflection.FieldInfo objField;
            BlocksTable objBlocksTable;
            string strFind;
            foreach (BlocksTable objBlocksTable_loopVariable in this)
            {
                objBlocksTable = objBlocksTable_loopVariable;
                if (objBlocksTable.m_flag == flag)
                {
                    objType = objBlocksTable.GetType();
                    objField = objType.GetField(fieldToSearch);
                    if ((string)objField.GetValue(objBlocksTable) == strSearch)
                    {
                        objField = objType.GetField(fieldToReturn);
                        strFind = (string)objField.GetValue(objBlocksTable);
                        return strFind;
                    }
                }
            }
            return null;
        }
    }

    class DXFResolve
    {
        /// <summary>
        /// m_flag chooses how Resolve reads the other fields: m_handle is an object handle in most
        /// cases, but the name of a header setting for HeaderValues, and m_segment is only used for
        /// line-type segments.
        /// </summary>
        internal checkResolve m_flag;
        internal int m_segment;
        internal string m_handle;
        internal string m_stylename;

        public DXFResolve(checkResolve flag, string handle, string name,int segment)
        {
            m_flag = flag;
            m_handle = handle;
            m_stylename = name;
            m_segment = segment;
        }
    }

    class DXFResolveList : vdArray<DXFResolve>
    {
        /// <summary>
        /// Works through the entries in the order they were added, and each entry is handled
        /// independently. The document must already hold the objects the handles and names refer
        /// to, and blockslist must already be filled.
        /// </summary>
        public void Resolve(vdDocument Doc,BlocksTableList blockslist)
        {
            foreach (DXFResolve objDXFResolve in this)
            {
                DXFResolve var = objDXFResolve;
                switch (var.m_flag)
                {
                    case checkResolve.LineTypeWithText:
                        {

                            // The text style is found by handle; its GrTextStyle becomes the shape
                            // style of one segment of the line type named m_stylename.
                            vdTextstyle objTextStyle1 = Doc.FindFromHandle(new vdHandle(var.m_handle), typeof(vdTextstyle)) as vdTextstyle;
                            if (objTextStyle1 != null)
                            {
                                vdLineType objLineType1 = Doc.LineTypes.FindName(var.m_stylename);
                                // The segment index must be in range; for example, index 2 needs
                                // at least three segments, otherwise nothing is set.
                                if (objLineType1.Segments.Count > var.m_segment)
                                {
                                    objLineType1.Segments[var.m_segment].ShapeStyle = objTextStyle1.GrTextStyle;
                                }
                            }
                            break;
                        }
                    case checkResolve.DimArrowBlock:
                        {

                            vdDimstyle objDimStyle = Doc.DimStyles.FindName(var.m_stylename);
                            if (objDimStyle != null)
                            {
                                // An empty handle means no arrow block was named, so the
                                // document's default dimension block is used.
                                if (var.m_handle == "")
                                {
                                    objDimStyle.ArrowBlock = Doc.Blocks.VDDIM_DEFAULT;
                                }
                                else
                                {
                                    // The stored handle is matched against m_handle1 of DXF block
                                    // entries, and that entry's m_handle value is then used as the
                                    // block name passed to FindName.
                                    string strFind = blockslist.SearchList(checkBlocksorLayout.DXFBlock, var.m_handle, "m_handle1", "m_handle");
                                    if (strFind != null)
                                        objDimStyle.ArrowBlock = Doc.Blocks.FindName(strFind);
                                }
                            }
                            break;
                        }
                    case checkResolve.HeaderValues:
                        {
                            // For header values m_handle holds the setting's key and m_stylename
                            // its value; keys not listed below are ignored.
                            switch (var.m_handle)
                            {
                                case "ActiveLayer":
                                    {
                                        vdLayer objLayer = Doc.Layers.FindName(var.m_stylename);
                                        if (objLayer != null)
                                        {
                                            // A frozen layer is thawed before it becomes the
                                            // active layer.
                                            if (objLayer.Frozen)
                                                objLayer.Frozen = false;
                                            Doc.ActiveLayer = objLayer;
                                        }
                                        break;
                                    }
                                case "ActiveDimStyle":
                                    Doc.ActiveDimStyle = Doc.DimStyles.FindName(var.m_stylename);
                                    break;
                                case "ActiveTextStyle":
                                    Doc.ActiveTextStyle = Doc.TextStyles.FindName(var.m_stylename);
                                    break;
                                case "ActiveLineType":
                                    // The name is upper-cased only for these checks, so "ByLayer"
                                    // and "BYLAYER" both select ByLayer, and "Continuous" selects
                                    // Solid. Any other name is looked up exactly as given.
                                    switch (var.m_stylename.ToUpper())
                                    {
                                        case "BYLAYER":
                                            Doc.ActiveLineType = Doc.LineTypes.ByLayer;
                                            break;
                                        case "BYBLOCK":
                                            Doc.ActiveLineType = Doc.LineTypes.ByBlock;
                                            break;
                                        case "CONTINUOUS":
                                            Doc.ActiveLineType = Doc.LineTypes.Solid;
                                            break;
                                        default:
                                            Doc.ActiveLineType = Doc.LineTypes.FindName(var.m_stylename);
                                            break;
                                    }
                                    break;
                                case "ActiveMultiLineStyle":
                                    vdMultilineStyle objMulti = Doc.MultilineStyles.FindName(var.m_stylename);
                                    // A missing multiline style is added first, so the lookup on
                                    // the next line finds it.
                                    if (objMulti == null) Doc.MultilineStyles.Add(var.m_stylename);
                                    Doc.ActiveMultiLineStyle = Doc.MultilineStyles.FindName(var.m_stylename);
                                    break;
                            }
                            break;
                        }
                    case checkResolve.DimStyleTextStyle:
                        {
                            vdDimstyle objDimStyle = Doc.DimStyles.FindName(var.m_stylename);
                            vdObject objTextStyle1 = Doc.FindFromHandle(new vdHandle(var.m_handle), typeof(vdTextstyle));
                            // Both the dimension style and the text style must be found, otherwise
                            // the entry is skipped.
                            if (objDimStyle != null && objTextStyle1 != null)
                            {
                                objDimStyle.TextStyle = objTextStyle1 as vdTextstyle;
                            }
                            break;
                        }
                    case checkResolve.DimensionBlock:
                        {

                            vdDimension objDim = Doc.FindFromHandle(new vdHandle(var.m_handle), typeof(vdDimension)) as vdDimension;
                            if (objDim != null)
                            {
                                // The name is first tried directly as a block name; if that fails,
                                // it is treated as a DXF block handle and mapped to a name through
                                // the block list.
                                vdBlock objBlock1 = Doc.Blocks.FindName(var.m_stylename); //check if it is a mivitro double.
                                if (objBlock1 == null)
                                {
                                    string strFind = blockslist.SearchList(checkBlocksorLayout.DXFBlock, var.m_stylename, "m_handle", "m_name");
                                    if (strFind != null)
                                        objBlock1 = Doc.Blocks.FindName(strFind);
                                }
                                // Blocks with no entities are ignored. A usable block is removed
                                // from the Blocks collection before being attached, so it belongs
                                // to the dimension rather than being listed as a named block.
                                if (objBlock1 != null && objBlock1.Entities.Count > 0)
                                {
                                    Doc.Blocks.RemoveItem(objBlock1); //resolve if a dxf block is defined with the same name
                                    objDim.UserBlock = objBlock1;
                                }
                            }
                            break;
                        }
                    case checkResolve.InvInsert:
                        {
                            // Same two-step block lookup as for dimensions, but the block stays in
                            // the Blocks collection and is only assigned to the insert.
                            vdInsert objIns = Doc.FindFromHandle(new vdHandle(var.m_handle), typeof(vdInsert)) as vdInsert;
                            if (objIns != null)
                            {
                                vdBlock objBlock1 = Doc.Blocks.FindName(var.m_stylename);
                                if (objBlock1 == null)
                                {
                                    string strFind = blockslist.SearchList(checkBlocksorLayout.DXFBlock, var.m_stylename, "m_handle", "m_name");
                                    if (strFind != null)
                                        objBlock1 = Doc.Blocks.FindName(strFind);
                                }
                                if (objBlock1 != null && objBlock1.Entities.Count > 0)
                                {
                                    objIns.Block = objBlock1;
                                }
                            }
                            break;
                        }
                }
            }
        }
    }

    class ImageTable
    {
        /// <summary>
        /// Pairs an image with the dictionary handle read for it.
        /// </summary>
        public string m_DictionaryHandle;
        public vdImage m_img;

        public ImageTable(string DictionaryHandle, vdImage img)
        {
            m_DictionaryHandle = DictionaryHandle;
            m_img = img;
        }
    }

    class ImageTableList : vdArray<ImageTable>
    {
    }

    class mMultilineJoints
    {
        /// <summary>
        /// The multiline can be replaced later through the Multiline property; the joints are fixed
        /// at construction.
        /// </summary>
        vdMultiline mMulti;
        MultiLineJoints mJoints;
        public mMultilineJoints(vdMultiline multi, MultiLineJoints joints)
        {
            Multiline = multi;
            mJoints = joints;
        }
        public vdMultiline Multiline
        {
            get
            {
                return mMulti;
            }
            set
            {
                mMulti = value;
            }
        }
        public MultiLineJoints Joints
        {
            get
            {
                return mJoints;
            }
        }
    }
}
