namespace FENVORIX
{
    public enum RackType
    {
        Independent,
        LongitudeBeam
    }
}
