using System;
using System.Text;

using GBLoadCBS;
using GBSeismicDB;

using AWHelper;
using CommonT;

namespace Report
{
    public static class Symbol
    {
        public static readonly string Geq;

        public static readonly string FEK;

        /// <summary>
        /// The static constructor builds both symbols once, before first use, so callers read the
        /// same cached strings.
        /// </summary>
        static Symbol()
        {
            Geq = Form.Sym("G", "eq");
            FEK = Form.Sym("F", "EK");
        }
    }

    static class Converter
    {
        public static string ToDoc(this Wind wind)
        {
            if (wind.HasWind)
                return string.Format("基本风压为{0}{1}，地面粗糙度为{2}类。", wind.PressureReference, Unit.KilonewtonPerSquareMetre, wind.TerrainRoughness);
            else
                return "不考虑风荷载。";
        }

        private static string ToDoc(this SeismicIntensity value)
        {
            // Intensity and acceleration both come from the same enum value; F2 prints the
            // acceleration with two decimals, e.g. 0.1 as 0.10g.
            return string.Format("抗震设防烈度为{0}度，设计基本地震加速度值为{1:F2}g"
                , SeismicIntensityConverter.ToIntensity(value)
                , SeismicIntensityConverter.ToAcceleration(value));
        }

        private static string ToDoc(this GBSeismicDB.EarthquakeClassification value)
        {
            return string.Format("设计地震分组为{0}"
                , value.Convert(EarthquakeClassificationConverter.Names));
        }

        private static string ToDoc(this GBSeismicDB.SiteGrade value)
        {
            string s;
            switch (value)
            {
                case GBSeismicDB.SiteGrade.Ia:
                    s = "I" + Form.Sub(0);
                    break;
                case GBSeismicDB.SiteGrade.Ib:
                    s = "I" + Form.Sub(1);
                    break;
                default:
                    s = value.ToString();
                    break;
            }
            return string.Format("场地类别为{0}类", s);
        }

        public static string ToDoc(this Earthquake earthquake)
        {
            if (earthquake.HasEarthquake)
            {
                string p = string.Format("{0}，{1}，{2}"
                    , ToDoc(earthquake.Intensity)
                    , ToDoc(earthquake.Classification)
                    , ToDoc(earthquake.SiteGrade));
                return p + "。";
            }
            else
            {
                return "不考虑地震作用。";
            }
        }
    }
}
