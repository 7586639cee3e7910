namespace FENVORIX
{
    public enum RackStiffness
    {
        Sliding,
        FlexibleSliding,
        Fixed,
    }
}
