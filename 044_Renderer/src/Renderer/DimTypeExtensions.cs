/*
 * Converts dimension kinds between DimType and the library's VdConstDimType, with Rotated paired
 * to Linear and Angular paired to Angular2L.
 */
using UIData ;
using MiviTro.Professional.Constants;

namespace Renderer
{
    static class DimTypeExtensions
    {
        public static  VdConstDimType  ToVdDimType(this DimType type)
        {
		    // Any DimType without a case becomes Linear, which ToDimType turns back into Rotated,
		    // so such a value does not survive a round trip.
		    switch ( type){
		    case DimType.Angular3P:
			     return VdConstDimType.Angular3P ;
		    case DimType.Angular:
			     return VdConstDimType.Angular2L;
		    case DimType.Diameter:
			     return VdConstDimType.Diametric ;
		    case DimType.Radial:
			     return VdConstDimType.Radius ;
		    case DimType.Rotated:
			     return VdConstDimType.Linear ;
		    default :
                return VdConstDimType.Linear ;
            }
        }

        public static DimType  ToDimType(this  VdConstDimType vdType)
        {
		    switch ( vdType)
            {
		    case VdConstDimType.Angular3P:
                return DimType.Angular3P;
		    case VdConstDimType.Angular2L:
                return DimType.Angular;
		    case VdConstDimType.Diametric:
                return DimType.Diameter;
		    case VdConstDimType.Radius:
                return DimType.Radial;
		    case VdConstDimType.Linear:
                return DimType.Rotated;
		    // Unlisted library kinds come back as Rotated, the same result as Linear.
		    default :
                return DimType.Rotated;
		    }
        }
    }
}
