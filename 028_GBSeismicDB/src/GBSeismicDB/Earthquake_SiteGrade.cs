namespace GBSeismicDB
{
    public enum SeismicIntensity
    {
        I6D05g, I7D10g, I7D15g, I8D20g, I8D30g, I9D40g
    }

    public enum EarthquakeClassification
    {
        C1, C2, C3
    }

    public enum SiteGrade
    {
        I0, I1, II, III, IV
    }
}
