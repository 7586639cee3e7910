// Stands in for the VDrawI5 ActiveX type library (the legacy control's COM interfaces): its enums, with
// the members the tree uses. Each member has its own value, as the code switches over them.
namespace VDrawI5
{
    public enum VdConstAngDir
    {

    }

    public enum VdConstAunits
    {

    }

    public enum VdConstCodePage
    {

    }

    public enum VdConstCoordMode
    {
        Polar = 0
    }

    public enum VdConstDimAZin
    {

    }

    public enum VdConstDimOverWrite
    {
        cvdDimOverWriteArrow = 0,
        cvdDimOverWriteArrowSize = 1,
        cvdDimOverWriteDimAdec = 2,
        cvdDimOverWriteDimAunit = 3,
        cvdDimOverWriteDimaZin = 4,
        cvdDimOverWriteDimLineColor = 5,
        cvdDimOverWriteDecimalPrecision = 6,
        cvdDimOverWriteLinearScaleFactor = 7,
        cvdDimOverWriteDimLunit = 8,
        cvdDimOverWritePostString = 9,
        cvdDimOverWriteDimTm = 10,
        cvdDimOverWriteDimTol = 11,
        cvdDimOverWriteDimTp = 12,
        cvdDimOverWriteDimZin = 13,
        cvdDimOverWriteExtLineColor = 14,
        cvdDimOverWriteExtLineDist1 = 15,
        cvdDimOverWriteExtLineDist2 = 16,
        cvdDimOverWriteExtLineVisible = 17,
        cvdDimOverWriteLineIsInvisible = 18,
        cvdDimOverWriteScaleFactor = 19,
        cvdDimOverWriteTextColor = 20,
        cvdDimOverWriteTextDist = 21,
        cvdDimOverWriteTextHeight = 22,
        cvdDimOverWriteTextHeightGridIndex = 23,
        cvdDimOverWriteTextHorRotation = 24,
        cvdDimOverWriteTextVerJust = 25
    }

    public enum VdConstDimTextHorRot
    {

    }

    public enum VdConstDimTextVerJust
    {

    }

    public enum VdConstDimType
    {
        dimAligned = 0,
        dimRotated = 1,
        dimDiameter = 2,
        dimRadial = 3,
        dimAngular3P = 4
    }

    public enum VdConstDimZin
    {

    }

    public enum VdConstDrawMode
    {
        FLAT = 0,
        FLAT_WARE = 1,
        GOURAUD = 2,
        GOURAUD_WARE = 3,
        WIRE = 4,
        HIDE = 5,
        LINE = 6,
        vdconstmodedraw_Wire2d = 7,
        vdconstmodedraw_Wire3d = 8,
        vdconstmodedraw_Hide = 9,
        vdconstmodedraw_Shade = 10,
        vdconstmodedraw_ShadeOn = 11,
        vdconstmodedraw_Render = 12,
        vdconstmodedraw_Wire2dEx = 13,
        VdConstShade = 14,
        VdConstGouroudShade = 15,
        VdConstLine = 16,
        VdConstPhongShade = 17,
        VdConstShadowMap = 18,
        VdConstWireframe = 19,
        VdConstWireFrame = 20,
        VdConstHidden = 21
    }

    public enum VdConstExplodeEx
    {
        vdExplodePolylineEx = 0,
        vdExplodeAll = 1,
        vdExplodePolyhatch = 2,
        vdExplodeMTextEx = 3
    }

    public enum VdConstFileVer
    {
        vdDocFileVer2018 = 0
    }

    public enum VdConstFill
    {
        vdFillModeSolid = 0,
        vdFillModeNone = 1,
        VdFillModeHatchBlock = 2,
        VdFillModeImage = 3,
        VdFillModePattern = 4
    }

    public enum VdConstFilterFig
    {

    }

    public enum VdConstGripBlock
    {
        vdGrBlockOff = 0,
        vdGrBlockOn = 1
    }

    public enum VdConstGripSnap
    {
        vdGripSnapOff = 0,
        vdGripSnapOn = 1
    }

    public enum VdConstHighLight
    {
        vdFalse = 0,
        vdTrue = 1,
        vdNull = 2,
        vdHighLighted = 3,
        vdConstLiteHighLighted = 4,
        vdUnHighLited = 5
    }

    public enum VdConstHorJust
    {

    }

    public enum VdConstImg
    {

    }

    public enum VdConstInters
    {

    }

    public enum VdConstLWDisplay
    {
        lwDisplayOff = 0,
        lwDisplayOn = 1
    }

    public enum VdConstLineWeight
    {
        lw_ByBlock = 0
    }

    public enum VdConstLunits
    {

    }

    public enum VdConstMixMode
    {
        vdconstmixmodeOR = 0,
        vdconstmixmodeNormal = 1
    }

    public enum VdConstMouse
    {
        Default = 0,
        UserDefined = 1,
        Arrow = 2,
        Cross = 3,
        IBeam = 4,
        Icon = 5,
        Move = 6,
        SizeNESW = 7,
        SizeNS = 8,
        SizeNWSE = 9,
        SizeWE = 10,
        Up = 11,
        Hourglass = 12,
        NoDrop = 13,
        AppStarting = 14,
        ArrowQuestion = 15,
        SizeAll = 16,
        Custom = 17
    }

    public enum VdConstObjectType
    {
        vdObjPrint = 0,
        vdObjBlock = 1,
        vdObjDimStyle = 2,
        vdObjTextStyle = 3,
        vdObjLayer = 4,
        vdObjLayout = 5,
        vdObjLine = 6,
        vdObj3dFace = 7,
        vdObjArc = 8,
        vdObjAttribDef = 9,
        vdObjCircle = 10,
        vdObjDimension = 11,
        vdObjEllipse = 12,
        vdObjInsert = 13,
        vdObjPoint = 14,
        vdObjPolyface = 15,
        vdObjPolyhatch = 16,
        vdObjPolyline = 17,
        vdObjRect = 18,
        vdObjText = 19,
        vdObjViewport = 20,
        vdObjImage = 21,
        vdObjLineType = 22,
        vdObjFilterObject = 23,
        vdObjHatchPattern = 24,
        vdObjMatrix = 25,
        vdObjColor = 26,
        vdObjPreview = 27,
        vdObjXProperty = 28,
        vdObjgPoint = 29,
        vdObjgPointList = 30
    }

    public enum VdConstOsnap
    {

    }

    public enum VdConstPen
    {
        vdPenByLayer = 0,
        vdPenByBlock = 1
    }

    public enum VdConstPenCaps
    {
        vdPenCapRound = 0,
        vdPenCapSquare = 1
    }

    public enum VdConstPerspectiveMod
    {

    }

    public enum VdConstPrintMode
    {

    }

    public enum VdConstShowEdge
    {
        EDGE_OFF = 0,
        EDGE_ON = 1,
        VdNoHidden = 2,
        VdHidden = 3
    }

    public enum VdConstSnapIso
    {

    }

    public enum VdConstSnapStyle
    {

    }

    public enum VdConstSpaceMode
    {

    }

    public enum VdConstSplineFlag
    {
        vdSplineFlagNone = 0
    }

    public enum VdConstTextstyleFlag
    {

    }

    public enum VdConstUCSIcon
    {
        vdNone = 0,
        vdICON_ORIGIN = 1,
        vdOrigin_Partial = 2,
        vdNorm = 3
    }

    public enum VdConstVerJust
    {

    }

    public enum VdConstXPropType
    {
        VdXPString = 0,
        VdXPildInt32 = 1,
        VdXPildInt64 = 2,
        VdXPObj = 3,
        VdXPBinary = 4,
        VdXPRealAngle = 5,
        VdXPLinear = 6,
        VdXPAngle = 7,
        VdXPPoint = 8,
        VdXPAbsPoint = 9,
        VdXPzPoint = 10,
        VdXPRelPoint = 11
    }

    public enum VdConstXrefFlag
    {
        NOT_XREF = 0,
        XREF = 1
    }

    public enum VdDropEffect
    {
        vdDropEffectNone = 0,
        vdDropEffectCopy = 1,
        vdDropEffectMove = 2
    }
}
