/*
 * Maps each ACADVersion to the COM ProgID string used to reach that application. The suffixes
 * match the major.minor pairs in VersionUtils; for example, v2016 pairs with 20.1 in both tables.
 */
using System.Collections.Generic;
using CYNEVIK.Common;

namespace CYNEVIK.Libacad
{
    public static class Constants
    {
        /// <summary>
        /// Indexing with a version that is not listed throws KeyNotFoundException. This is a
        /// public, mutable static field, so any caller can change its entries.
        /// </summary>
        public static Dictionary<ACADVersion, string> DictProgId = new Dictionary<ACADVersion, string>()
        {
            {ACADVersion.v2018, "AutoCAD.Application.22"},
            {ACADVersion.v2017, "AutoCAD.Application.21"},
            {ACADVersion.v2016, "AutoCAD.Application.20.1"},
            {ACADVersion.v2015, "AutoCAD.Application.20"},
            {ACADVersion.v2014, "AutoCAD.Application.19.1"},
            {ACADVersion.v2013, "AutoCAD.Application.19"},
            {ACADVersion.v2012, "AutoCAD.Application.18.2"},
            {ACADVersion.v2011, "AutoCAD.Application.18.1"},
            {ACADVersion.v2010, "AutoCAD.Application.18"},
            {ACADVersion.v2009, "AutoCAD.Application.17.2"},
            {ACADVersion.v2008, "AutoCAD.Application.17.1"},
            {ACADVersion.v2007, "AutoCAD.Application.17"},
            {ACADVersion.v2006, "AutoCAD.Application.16.2"},
            {ACADVersion.v2005, "AutoCAD.Application.16.1"},
            {ACADVersion.v2004, "AutoCAD.Application.16"}
        };
    }
}
