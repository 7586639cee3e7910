/*
 * Lists eight bar grades as enum constants, numbered from zero in declaration order.
 */
namespace GBConcreteS
{
    /// <summary>
    /// 钢筋标号，新，老规范。
    /// </summary>
    public enum BarStrengthClass
    {
        HPB300,
        HRB335,
        HRBF335,
        HRB400,
        HRBF400,
        RRB400,
        HRB500,
        HRBF500
    }
}
