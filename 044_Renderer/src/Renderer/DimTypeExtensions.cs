using UIData ;
using MiviTro.Professional.Constants;

namespace Renderer
{
    static class DimTypeExtensions
    {
        public static  VdConstDimType  ToVdDimType(this DimType type)
        {
		    switch ( type){
		    case DimType.Angular3P:
			     return VdConstDimType.Angular3P ;
		    case DimType.Angular2L:
			     return VdConstDimType.Angular2L;
		    case DimType.Diametric:
			     return VdConstDimType.Diametric ;
		    case DimType.Radius:
			     return VdConstDimType.Radius ;
		    case DimType.Linear:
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
                return DimType.Angular2L;
		    case VdConstDimType.Diametric:
                return DimType.Diametric;
		    case VdConstDimType.Radius:
                return DimType.Radius;
		    case VdConstDimType.Linear:
                return DimType.Linear;
		    default :
                return DimType.Linear;
		    }
        }
    }
}
