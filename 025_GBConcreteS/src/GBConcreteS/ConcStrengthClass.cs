/*
 * Concrete grades as enum values, 0 for C30 up to 10 for C80.
 */
namespace GBConcreteS
{
    //混凝土强度级别C30-C80共11级
    public enum ConcStrengthClass
    {
        C30,
        C35,
        C40,
        C45,
        C50,
        C55,
        C60,
        C65,
        C70,
        C75,
        C80
    }
}
