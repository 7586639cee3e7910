// Stands in for the MiviTro CAD engine: its constant enums. Where two folders of the tree spell one member
// differently, both names are here with one value.
namespace MiviTro.Professional.Constants
{
    public enum VdConstLineWeight
    {
        LineweightByLayer = -1,
        ByLayer = -1,
        LineweightByBlock = -2,
        LineWeightDefault = -3,
        Lineweight005 = 5,
        Lineweight009 = 9,
        Lineweight013 = 13,
        Lineweight015 = 15,
        Lineweight018 = 18,
        Lineweight020 = 20,
        Lineweight025 = 25,
        Lineweight030 = 30,
        Lineweight035 = 35,
        Lineweight040 = 40,
        Lineweight050 = 50,
        Lineweight053 = 53,
        Lineweight060 = 60,
        Lineweight070 = 70,
        Lineweight080 = 80,
        Lineweight090 = 90,
        Lineweight100 = 100,
        Lineweight106 = 106,
        Lineweight120 = 120,
        LW_0 = 0,
        lw_ByBlock = -2,
    }

    public enum VdConstFill
    {
        None = 0,
        VdFillModeNone = 0,
        Solid = 1,
        VdFillModeSolid = 1,
        PatternFill = 2,
        VdFillModePattern = 2,
        ImageFill = 3,
        VdFillModeImage = 3,
        Gradient = 4,
        CircularGradient = 5,
        RectangularGradient = 6,
        Checker = 7,
        ArrowHead = 8,
        ForwardHatch = 9,
        BackwardHatch = 10,
        HorizontalHatch = 11,
        VerticalHatch = 12,
        VdFillModeHatchBlock = 13,
        VdFillModeTexture = 13,
        vdFillModeDisable = 0,
        vdFillModeSolid = 1,
        VdFillModeHatch = 14,
        VdFillModeHatchUserDefined = 15,
        VdFillModeHatch45 = 16,
        VdFillModeDot = 17,
        VdFillModeAnsiPattern = 18,
        VdFillModeAnsi31 = 19,
        VdFillModeAnsi33 = 20,
        VdFillModeAnsi34 = 21,
        VdFillModeAnsi36 = 22,
        VdFillModeAnsiBack = 23,
        VdFillModeAnsiHor = 24,
        VdFillModeAnsiSlash = 25,
        VdFillModeAnsiVert = 26,
        vdFillModeCustom = 27,
        vdFillModeSolidTwo = 28,
        vdFillModeSolidFour = 29,
        vdFillModeNone = 0,
    }

    public enum VdConstHorJust
    {
        VdTextHorLeft = 0,
        VdTextHorCenter = 1,
        VdTextHorRight = 2,
        VdTextHorAlign = 3,
        VdTextHorMid = 4,
        vdAlignmentLeft = 0,
        vdAlignmentCenter = 1,
        vdAlignmentRight = 2,
        VdTextHorAligned = 3,
        VdTextHorFit = 5,
        Left = 0,
        Center = 1,
        Right = 2,
        Mid = 3,
        Fit = 5,
        Float = 6,
        End = 7,
        VdTextLeft = 0,
        VdTextCenter = 1,
        VdTextRight = 2,
        VdTextFit = 3,
        VdTextNone = 5,
        VdTextRealCenter = 6,
        VdTextRealRight = 7,
        VdTextHJustLeft = 0,
        VdTextHJustCenter = 1,
        VdTextHJustRight = 2,
        VdTextHJustAlign = 3,
        VdTextHJustFit = 5,
        vdLeft = 0,
        vdCenter = 1,
        vdRight = 2,
        vdAlign = 3,
        vdFit = 5,
        vdTextHorCenter = 1
    }

    public enum VdConstVerJust
    {
        VdTextVerBaseline = 0,
        VdTextVerMid = 2,
        VdTextVerTop = 3,
        VdTextVerFont = 4,
        vdAlignmentBottom = 1,
        vdAlignmentMiddle = 2,
        vdAlignmentTop = 3,
        VdTextVerBaseLine = 0,
        VdTextVerBottom = 1,
        VdTextVerCen = 2,
        Baseline = 0,
        Top = 1,
        Middle = 2,
        Bottom = 3,
        VdTextVJustBaseline = 0,
        VdTextVJustBottom = 1,
        VdTextVJustVCenter = 2,
        VdTextVJustTop = 3,
        vdVerBaseLine = 0,
        vdVerBottom = 1,
        vdVerMid = 2,
        vdVerTop = 3,
        vdTextBottom = 1
    }

    public enum VdConstDimType
    {
        Linear = 0,
        Angular2L = 1,
        Angular3P = 2,
        Diametric = 3,
        Radius = 4,
        Orthogonal = 0,
        dimRotatedHorVer = 0,
        Angular = 1,
        dimAngular3P = 2,
        Diameteric = 3,
        dimDiameter = 3,
        Radial = 4,
        dimRadial = 4,
        Aligned = 5,
        dimRotated = 0,
        dimAligned = 5
    }

    public enum VdConstDimTextMovement
    {
        MoveWithLineWithText = 0,
        MoveWithLineOneLeader = 1,
        MoveWithLineNoText = 2,
        DimTextMovWithArrowMineLeader = 3,
        MoveWithOutLeaderAddLeaderWriteAbove = 3,
        vdMoveTextWithoutLeader = 2
    }

    public enum VdConstDimTextHorRot
    {
        AlignWithDimensionLine = 0,
        AlowaysHorizontal = 1,
        Horizontal = 1,
        DIM_ASIS = 2
    }

    public enum VdConstDimTextVerJust
    {
        DIM_CENTERED = 0,
        DIM_ABOVE_LINE_WITH_LEADER = 1,
        JustAbove = 1,
        vdCenter = 0,
        vdMiddle = 0,
        above = 1,
        vdAbove = 1,
        vdTextVerJustAbove = 1
    }

    public enum VdConstSplineFlag
    {
        Undefined = 0,
        SplineFrame = 1,
        CreateSplineFittingPoint = 2,
        OriginalFitPointSpline = 3,
        SFlagNONE = 0,
        SFlagSTANDARD = 0,
        SFlagFITTING = 1,
        SFlagCONTROLPOINTS = 2,
        SFlagQUADRATIC = 3,
        NurbCurve = 4,
        vdSplineFlagNone = 0,
    }

    public enum VdConstTextstyleFlag
    {
        Normal = 0,
        HasFlag_None = 0,
        Annotative = 1,
        AnnotativeAndTextStyle = 2,
        TextStyle = 3,
        HasFlag_Bold = 4,
        HasFlag_Italic = 8,
        HasFlag_Italic_Bold = 12,
        None = 0,
        STANDARD = 0,
        vdStyleNotUsed = 0
    }

    public enum VdConstPlineFlag
    {
        VdPline_Open = 0,
        VdPline_Closed = 1,
        PlFlagOPEN = 0,
        PlFlagCLOSE = 1,
        VdCPlineFlagClosed = 1
    }
}
