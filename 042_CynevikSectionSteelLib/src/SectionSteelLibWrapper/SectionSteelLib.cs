/*
 * Declares plain data holders for steel cross-section shapes, each a class of public fields with
 * no methods, constructors or checks. Every shape carries the string fields Classfication and Name
 * plus shape-specific doubles, and the sets of doubles differ between shapes. SectionSteelLib
 * keeps one static slot for a section object and its labels, shared by all code in the process.
 */
namespace SectionSteelLibWrapper
{
    /// <summary>
    /// Unassigned strings stay null and doubles stay 0, and any value, including a negative one, is
    /// accepted.
    /// </summary>
    public class SectionH
    {
        public string Classfication;
        public string Name;
        public double H;
        public double B;
        public double t1;
        public double t2;
        public double A;
        public double Ix;
        public double Iy;
    }
    public class SectionC
    {
        public string Classfication;
        public string Name;
        public double H;
        public double B;
        public double t1;
        public double t2;
        public double A;
        public double x0;
        public double Ix;
        public double Iy;
    }
    /// <summary>
    /// Has the same fields as SectionC plus a.
    /// </summary>
    public class SectionCC
    {
        public string Classfication;
        public string Name;
        public double H;
        public double B;
        public double t1;
        public double t2;
        public double A;
        public double x0;
        public double Ix;
        public double Iy;
        public double a;

    }
    /// <summary>
    /// Uses Cx where SectionC uses x0.
    /// </summary>
    public class SectionT
    {
        public string Classfication;
        public string Name;
        public double H;
        public double B;
        public double t1;
        public double t2;
        public double A;
        public double Cx;
        public double Ix;
        public double Iy;
    }
    public class SectionCircle
    {
        public string Classfication;
        public string Name;
        public double d;
        public double A;
        public double I;
    }
    public class SectionTube
    {
        public string Classfication;
        public string Name;
        public double d;
        public double t;
        public double A;
        public double I;
    }
    public class SectionRect
    {
        public string Classfication;
        public string Name;
        public double h;
        public double A;
        public double I;
    }
    public class SectionTubeRect
    {
        public string Classfication;
        public string Name;
        public double h;
        public double t;
        public double A;
        public double I;
    }
    public class SectionBox
    {
        public string Classfication;
        public string Name;
        public double H;
        public double B;
        public double t1;
        public double t2;
        public double tw;
        public double A;
        public double Ix;
        public double Iy;
    }
    public class SectionL
    {
        public string Classfication;
        public string Name;
        public double B;
        public double b;
        public double t;
        public double A;
        public double x0;
        public double y0;
        public double Ix;
        public double Iy;
    }
    /// <summary>
    /// Differs from SectionL by keeping one width b and only y0.
    /// </summary>
    public class SectionLEQ
    {
        public string Classfication;
        public string Name;
        public double b;
        public double t;
        public double A;
        public double y0;
        public double Ix;
        public double Iy;
    }
    public partial class SectionSteelLib
    {

        /// <summary>
        /// Typed object, so it can hold any shape class above and readers must type-test or cast
        /// it; it is null until assigned.
        /// </summary>
        public static object Section;
        /// <summary>
        /// Nothing links these static fields to the object in Section, so each must be set
        /// separately to stay consistent.
        /// </summary>
        public static string Classfication;
        public static string Name;
    }
}
