/*
 * Declares two internal enums with explicit values: one tells a DXF block from a layout, and the
 * other lists six kinds of items to resolve.
 */
using MiviTro.Serialize;
using MiviTro.Geometry;
using MiviTro.Generics;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Constants;

namespace talveRia
{
    #region private enums
    
    enum checkBlocksorLayout
    {
        DXFBlock = 0,
        DXFLauout=1
    }
    enum checkResolve
    {
        LineTypeWithText=0,
        DimArrowBlock=1,
        HeaderValues=2,
        DimStyleTextStyle=3,
        DimensionBlock=4,
        InvInsert=5
    }
    #endregion
}
