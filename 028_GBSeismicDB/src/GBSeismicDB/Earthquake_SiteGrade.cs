/*
 * The declaration order of these enums is used as table indices; each alias adds a second name
 * without adding a position.
 */
namespace GBSeismicDB
{
    public enum SeismicIntensity
    {
        I6D05g, I7D10g, I7D15g, I8D20g, I8D30g, I9D40g,
        // 别名：8度(0.30g)
        Intensity8 = I8D30g
    }

    public enum EarthquakeClassification
    {
        C1, C2, C3
    }

    public enum SiteGrade
    {
        I0, I1, II, III, IV,
        // 别名：Ⅰ0、Ⅰ1类场地
        Ia = I0, Ib = I1
    }
}
