using System;
using System.Windows.Forms;
using System.Data;

namespace HdbkBoilerRm
{
    /// <summary>
    /// Computes F = Pr1 − 0.7·Pr2 + p0·(f1 − f2). Example: Pr1 = 1000, Pr2 = 500, p0 = 2, f1 = 300,
    /// f2 = 100 gives 1000 − 350 + 400 = 1050.
    /// </summary>
    public class T8_16_11 : GUIT.BusinessBase
    {
        private double _p0;
        private double _Pr1;
        private double _Pr2;
        private double _f1;
        private double _f2;

        public double p0
        {
            get
            {
                return _p0;
            }
            set
            {
                // The != test suppresses notifications when the value is unchanged. NaN never
                // compares equal, so assigning NaN always raises them.
                if (value != _p0)
                {
                    _p0 = value;
                    NotifyPropertyChanged("p0");
                    // F has no field or setter. Raising its name here is the only way a bound view
                    // learns that F changed, so every input setter does the same.
                    NotifyPropertyChanged("F");
                }
            }
        }

        public double Pr1
        {
            get
            {
                return _Pr1;
            }
            set
            {
                if (value != _Pr1)
                {
                    _Pr1 = value;
                    NotifyPropertyChanged("Pr1");
                    NotifyPropertyChanged("F");
                }
            }
        }

        public double Pr2
        {
            get
            {
                return _Pr2;
            }
            set
            {
                if (value != _Pr2)
                {
                    _Pr2 = value;
                    NotifyPropertyChanged("Pr2");
                    NotifyPropertyChanged("F");
                }
            }
        }

        public double f1
        {
            get
            {
                return _f1;
            }
            set
            {
                if (value != _f1)
                {
                    _f1 = value;
                    NotifyPropertyChanged("f1");
                    NotifyPropertyChanged("F");
                }
            }
        }

        public double f2
        {
            get
            {
                return _f2;
            }
            set
            {
                if (value != _f2)
                {
                    _f2 = value;
                    NotifyPropertyChanged("f2");
                    NotifyPropertyChanged("F");
                }
            }
        }
        public double F
        {
            get
            {
                // Only Pr2 carries the 0.7 factor. The pressure term uses the difference of the
                // two areas, so f2 greater than f1 makes it negative.
                return _Pr1 - 0.7 * _Pr2 + _p0 * (_f1 - _f2);
            }
        }
    }

    /// <summary>
    /// Computes F = Pk1 + mu·q1·L1. Example: Pk1 = 500, mu = 0.3, q1 = 200, L1 = 5 gives 500 + 300
    /// = 800.
    /// </summary>
    public class T8_16_5 : GUIT.BusinessBase
    {
        private double _mu;
        private double _q1;
        private double _Pk1;
        private double _L1;


        public double mu
        {
            get
            {
                return _mu;
            }
            set
            {
                if (value != _mu)
                {
                    _mu = value;
                    NotifyPropertyChanged("mu");
                    NotifyPropertyChanged("F");
                }
            }
        }

        public double q1
        {
            get
            {
                return _q1;
            }
            set
            {
                if (value != _q1)
                {
                    _q1 = value;
                    NotifyPropertyChanged("q1");
                    NotifyPropertyChanged("F");
                }
            }
        }

        public double Pk1
        {
            get
            {
                return _Pk1;
            }
            set
            {
                if (value != _Pk1)
                {
                    _Pk1 = value;
                    NotifyPropertyChanged("Pk1");
                    NotifyPropertyChanged("F");
                }
            }
        }

        public double L1
        {
            get
            {
                return _L1;
            }
            set
            {
                if (value != _L1)
                {
                    _L1 = value;
                    NotifyPropertyChanged("L1");
                    NotifyPropertyChanged("F");
                }
            }
        }
        public double F
        {
            get
            {
                return _Pk1 + _mu * _q1 * _L1;
            }
        }
    }

    /// <summary>
    /// Takes the T8_16_5 result for the first segment and subtracts 0.7 times the same expression
    /// for the second. Example: Pk1 = 500, mu = 0.3, q1 = 200, L1 = 5, Pk2 = 400, q2 = 100, L2 = 2
    /// gives 800 − 0.7·(400 + 60) = 800 − 322 = 478.
    /// </summary>
    public class T8_16_3 : GUIT.BusinessBase
    {
        private double _mu;
        private double _q1;
        private double _q2;
        private double _Pk1;
        private double _Pk2;
        private double _L1;
        private double _L2;


        public double mu
        {
            get
            {
                return _mu;
            }
            set
            {
                if (value != _mu)
                {
                    _mu = value;
                    NotifyPropertyChanged("mu");
                    NotifyPropertyChanged("F");
                }
            }
        }

        public double q1
        {
            get
            {
                return _q1;
            }
            set
            {
                if (value != _q1)
                {
                    _q1 = value;
                    NotifyPropertyChanged("q1");
                    NotifyPropertyChanged("F");
                }
            }
        }

        public double q2
        {
            get
            {
                return _q2;
            }
            set
            {
                if (value != _q2)
                {
                    _q2 = value;
                    NotifyPropertyChanged("q2");
                    NotifyPropertyChanged("F");
                }
            }
        }

        public double Pk1
        {
            get
            {
                return _Pk1;
            }
            set
            {
                if (value != _Pk1)
                {
                    _Pk1 = value;
                    NotifyPropertyChanged("Pk1");
                    NotifyPropertyChanged("F");
                }
            }
        }

        public double Pk2
        {
            get
            {
                return _Pk2;
            }
            set
            {
                if (value != _Pk2)
                {
                    _Pk2 = value;
                    NotifyPropertyChanged("Pk2");
                    NotifyPropertyChanged("F");
                }
            }
        }

        public double L1
        {
            get
            {
                return _L1;
            }
            set
            {
                if (value != _L1)
                {
                    _L1 = value;
                    NotifyPropertyChanged("L1");
                    NotifyPropertyChanged("F");
                }
            }
        }

        public double L2
        {
            get
            {
                return _L2;
            }
            set
            {
                if (value != _L2)
                {
                    _L2 = value;
                    NotifyPropertyChanged("L2");
                    NotifyPropertyChanged("F");
                }
            }
        }
        public double F
        {
            get
            {
                // The 0.7 factor applies to the whole second-segment term, including its friction
                // part.
                return _Pk1 + _mu * _q1 * _L1 - 0.7 * (_Pk2 + _mu * _q2 * _L2);
            }
        }
    }
    /// <summary>
    /// Класс для описания труб
    /// </summary>
    [Serializable]
    public class Pipe : GUIT.BusinessBase
    {
        /// <summary>
        /// Written under "Version" and checked by CheckVersion when reading. Keep it in step with
        /// the set of keys written below.
        /// </summary>
        private const int _version = 0;
        private double _diamNominal;
        private double _diamExt;
        private double _thickness;
        private double _density;
        private double _densityWater;
        private static Pipe[] _standardPipes;


        public Pipe()
        {
        }

        /// <summary>
        /// Deserialization constructor. Each key must match the name written in GetObjectData, so
        /// renaming a key breaks reading of data already stored.
        /// </summary>
        protected Pipe(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            CheckVersion(info, "Version", _version);

            _diamNominal = (double)info.GetValue("_diamNominal", _diamNominal.GetType());
            _diamExt = (double)info.GetValue("_diamExt", _diamExt.GetType());
            _thickness = (double)info.GetValue("_thickness", _thickness.GetType());
            _density = (double)info.GetValue("_density", _density.GetType());
            _densityWater = (double)info.GetValue("_densityWater", _densityWater.GetType());
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The base class writes its own keys first, and the constructor reads them back
            // through base(info, context), so the two sides must stay paired.
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_diamNominal", _diamNominal);
            info.AddValue("_diamExt", _diamExt);
            info.AddValue("_thickness", _thickness);
            info.AddValue("_density", _density);
            info.AddValue("_densityWater", _densityWater);
        }

        /// <summary>
        /// Equality uses only the external diameter and thickness; nominal diameter and densities
        /// are ignored. The exact runtime type must match, so a subclass instance never equals a
        /// Pipe.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != GetType())
                return false;
            Pipe p = (Pipe)obj;
            return _diamExt == p._diamExt && _thickness == p._thickness;
        }

        /// <summary>
        /// Name is built from the same two fields Equals compares, so equal pipes hash alike. Both
        /// fields are settable, so a pipe must not change DiamExt or Thickness while it is held in
        /// a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        /// <summary>
        /// Номинальный диаметр трубы, мм.
        /// </summary>
        public double DiamNominal
        {
            get
            {
                return _diamNominal;
            }
            set
            {
                if (value != _diamNominal)
                {
                    _diamNominal = value;
                    base.NotifyPropertyChanged("DiamNominal");
                }
            }
        }

        /// <summary>
        /// Наружный диаметр трубы, мм.
        /// </summary>
        public double DiamExt
        {
            get
            {
                return _diamExt;
            }
            set
            {
                if (value != _diamExt)
                {
                    _diamExt = value;
                    NotifyPropertyChanged("DiamExt");
                    // Name is derived from DiamExt and Thickness, so a change to either is
                    // announced for Name too.
                    NotifyPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Толщина трубы, мм.
        /// </summary>
        public double Thickness
        {
            get
            {
                return _thickness;
            }
            set
            {
                if (value != _thickness)
                {
                    _thickness = value;
                    NotifyPropertyChanged("Thickness");
                    NotifyPropertyChanged("Name");
                }
            }

        }

        /// <summary>
        /// Внешний диаметр\толщина, мм
        /// </summary>
        public string Name
        {
            get
            {
                // Formatted with the current culture, so 32 and 3.5 give "32×3.5" or "32×3,5"
                // depending on the decimal separator.
                return string.Format("{0}{1}{2}", _diamExt, "×", _thickness);
            }
        }



        public double Density
        {
            get
            {
                return _density;
            }
            set
            {
                if (value != _density)
                {
                    _density = value;
                    NotifyPropertyChanged("Density");
                }
            }
        }

        public double DensityWater
        {
            get
            {
                return _densityWater;
            }
            set
            {
                if (value != _densityWater)
                {
                    _densityWater = value;
                    NotifyPropertyChanged("DensityWater");
                }
            }
        }

        /// <summary>
        /// Возвращает массив стандартных труб
        /// </summary>
        public static Pipe[] GetStandardPipes()
        {
            // Built on the first call and cached in a static field. Every later call returns the
            // same array, so changes a caller makes to the array or its Pipe objects are seen by
            // all callers.
            if (_standardPipes == null)
            {

                // Each row holds nominal diameter, external diameter, thickness, then the values
                // for Density and DensityWater, in that order. Rows are ordered by nominal
                // diameter, then thickness. Several rows share both diameters and differ only in
                // thickness, and Equals tells them apart.
                double[][] pipe_data = new double[][]
                {
                    new double[]{15, 22, 3, 1.41, 0.200},
new double[]{20, 28, 3, 1.85, 0.330},
new double[]{25, 32, 3, 2.15, 0.530},
new double[]{25, 32, 3.5, 2.46, 0.490},
new double[]{32, 38, 3, 2.59, 0.800},
new double[]{32, 38, 3.5, 2.98, 0.760},
new double[]{40, 45, 3, 3.11, 1.200},
new double[]{40, 45, 3.5, 3.58, 1.130},
new double[]{50, 57, 3.5, 4.62, 1.960},
new double[]{50, 57, 4, 5.19, 1.880},
new double[]{65, 73, 3.5, 6.00, 3.420},
new double[]{65, 73, 4, 6.81, 3.320},
new double[]{80, 89, 4, 8.38, 5.150},
new double[]{100, 108, 4, 10.26, 7.850},
new double[]{125, 133, 4, 12.73, 12.270},
new double[]{150, 159, 4.5, 17.15, 17.670},
new double[]{200, 219, 6, 31.52, 33.650},
new double[]{250, 273, 7, 45.92, 52.690},
new double[]{300, 325, 8, 62.54, 74.990},
new double[]{350, 377, 7,  63.87, 103.500},
new double[]{350, 377, 8, 72.8, 102.4},
new double[]{350, 377, 9, 81.68, 101.0},
new double[]{400, 426, 7, 72.33, 133.3},
new double[]{400, 426, 8, 82.47, 132},
new double[]{400, 426, 9, 92.55, 130.7},
new double[]{450, 478, 7, 81.31, 169.2},
new double[]{450, 478, 8, 92.73, 168},
new double[]{450, 478, 9, 104.1, 166.5},
new double[]{500, 529, 7, 90.11, 208.3},
new double[]{500, 529, 8, 102.81, 206.7},
new double[]{500, 529, 9, 115.42, 205.1},
new double[]{600, 630, 9, 137.81, 294},
new double[]{600, 630, 10, 152.89, 292},
new double[]{600, 630, 11, 167.91, 290}
                };
                _standardPipes = new Pipe[pipe_data.Length];
                for (int i = 0; i < pipe_data.Length; i++)
                {
                    double[] data = pipe_data[i];
                    // The initializer writes the private fields directly, so no property
                    // notifications fire while the table is built.
                    _standardPipes[i] = new Pipe()
                    {
                        _diamNominal = data[0],
                        _diamExt = data[1],
                        _thickness = data[2],
                        _density = data[3],
                        _densityWater = data[4]
                    };
                }
       }
            return _standardPipes;
        }
    }

    /// <summary>
    /// Класс для расчета трубы для конденсационного бака, приемника бака непрерывной продувки, бака-охладителя и водоподогревателя рабочего давления
    /// </summary>
    /// <param name="p0">Давление в баке р0, Кг/см2</param>
    /// <param name="Pr">Избыточные усилия от температурных перемещений трубы Pr</param>
    /// <param name="f">Площадь сечения трубы по внутреннему диаметру, мм2</param>
    /// <param name="mu">Коэффициент сопротивления μ</param>
    /// <param name="q">Нагрузка от массы 1 м трубопровода q1, Н/м</param>
    /// <param name="L">Длина вертикального участка трубопровода L1, м</param>
    /// <param name="F">Сила от давления в трубе входного устройства и от массы трубы F1, Н</param>
    public class T8_16_16 : GUIT.BusinessBase
    {
        private double _p0;
        private double _Pr;
        private double _f;
        private double _mu;
        private double _q;
        private double _L;

        #region Properties
        /// <summary>
        /// Давление в баке р0, Кг/см2
        /// </summary>
        public double p0
        {
            get
            {
                return _p0;
            }
            set
            {
                if (value != _p0)
                {
                    _p0 = value;
                    NotifyPropertyChanged("p0");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Избыточные усилия от температурных перемещений трубы Pr
        /// </summary>
        public double Pr
        {
            get
            {
                return _Pr;
            }
            set
            {
                if (value != _Pr)
                {
                    _Pr = value;
                    NotifyPropertyChanged("Pr");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Площадь сечения трубы по внутреннему диаметру, мм2
        /// </summary>
        public double f
        {
            get
            {
                return _f;
            }
            set
            {
                if (value != _f)
                {
                    _f = value;
                    NotifyPropertyChanged("f");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Коэффициент сопротивления μ
        /// </summary>
        public double mu
        {
            get
            {
                return _mu;
            }
            set
            {
                if (value != _mu)
                {
                    _mu = value;
                    NotifyPropertyChanged("mu");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Нагрузка от массы 1 м трубопровода q1, Н/м
        /// </summary>
        public double q
        {
            get
            {
                return _q;
            }
            set
            {
                if (value != _q)
                {
                    _q = value;
                    NotifyPropertyChanged("q");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Длина вертикального участка трубопровода L1, м
        /// </summary>
        public double L
        {
            get
            {
                return _L;
            }
            set
            {
                if (value != _L)
                {
                    _L = value;
                    NotifyPropertyChanged("L");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Сила от давления в трубе входного устройства и от массы трубы F1, Н
        /// </summary>
        public double F
        {
            get
            {
                // Unlike the other classes, the friction term mu·q·L is subtracted here. Example:
                // Pr = 1000, mu = 0.3, q = 200, L = 5, p0 = 2, f = 100 gives 1000 − 300 + 200 =
                // 900.
                return _Pr - _mu * _q * _L + _p0 * _f;
            }
        }
        #endregion
    }

    /// <summary>
    /// Класс для расчета выхлопной линии от предохранительных клапанов деаэратора атмосферного давления
    /// </summary>
    /// <param name="mu">Коэффициент сопротивления μ</param>
    /// <param name="q1">Нагрузка от массы 1 м трубопровода q1, Н/м</param>
    /// <param name="L1">длина вертикального участка трубопровода L1, м</param>
    /// <param name="p0">Давление в баке р0, МПа</param>
    /// <param name="Pr1">Избыточные усилия от температурных перемещений вертикального участка трубы Pr1, Н</param>
    /// <param name="Pr2">Избыточные усилия от температурных перемещений горизонтального участка трубы Pr2, Н</param>
    /// <param name="f1"> площадь сечения вертикального участка трубопровода по внутреннему диаметру, мм2</param>
    /// <param name="f2"> площадь сечения горизонтального участка трубопровода по внутреннему диаметру, мм2</param>
    /// <param name="F"> Силы от температурных перемещений и от давления в трубе F, Н</param>
    public class T8_16_13 : GUIT.BusinessBase
    {
        private double _mu;
        private double _q1;
        private double _L1;
        private double _p0;
        private double _Pr1;
        private double _Pr2;
        private double _f1;
        private double _f2;

        #region Properties
        /// <summary>
        /// Коэффициент сопротивления μ
        /// </summary>
        public double mu
        {
            get
            {
                return _mu;
            }
            set
            {
                if (value != _mu)
                {
                    _mu = value;
                    NotifyPropertyChanged("mu");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Длина вертикального участка трубопровода L1, м
        /// </summary>
        public double L1
        {
            get
            {
                return _L1;
            }
            set
            {
                if (value != _L1)
                {
                    _L1 = value;
                    NotifyPropertyChanged("L1");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Давление в баке р0, МПа
        /// </summary>
        public double p0
        {
            get
            {
                return _p0;
            }
            set
            {
                if (value != _p0)
                {
                    _p0 = value;
                    NotifyPropertyChanged("p0");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Нагрузка от массы 1 м трубопровода q1, Н/м
        /// </summary>
        public double q1
        {
            get
            {
                return _q1;
            }
            set
            {
                if (value != _q1)
                {
                    _q1 = value;
                    NotifyPropertyChanged("q1");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Избыточные усилия от температурных перемещений вертикального участка трубы Pr1, Н
        /// </summary>
        public double Pr1
        {
            get
            {
                return _Pr1;
            }
            set
            {
                if (value != _Pr1)
                {
                    _Pr1 = value;
                    NotifyPropertyChanged("Pr1");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Избыточные усилия от температурных перемещений горизонтального участка трубы Pr2, Н
        /// </summary>
        public double Pr2
        {
            get
            {
                return _Pr2;
            }
            set
            {
                if (value != _Pr2)
                {
                    _Pr2 = value;
                    NotifyPropertyChanged("Pr2");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// площадь сечения вертикального участка трубопровода по внутреннему диаметру, мм2
        /// </summary>
        public double f1
        {
            get
            {
                return _f1;
            }
            set
            {
                if (value != _f1)
                {
                    _f1 = value;
                    NotifyPropertyChanged("f1");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// площадь сечения горизонтального участка трубопровода по внутреннему диаметру, мм2
        /// </summary>
        public double f2
        {
            get
            {
                return _f2;
            }
            set
            {
                if (value != _f2)
                {
                    _f2 = value;
                    NotifyPropertyChanged("f2");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Силы от температурных перемещений и от давления в трубе F, Н
        /// </summary>
        public double F
        {
            get
            {
                // This is the T8_16_11 formula plus the friction term of the vertical segment,
                // with the 0.7 factor applied only to Pr2. Example: Pr1 = 1000, mu = 0.3, q1 =
                // 200, L1 = 5, Pr2 = 500, p0 = 2, f1 = 300, f2 = 100 gives 1000 + 300 − 350 + 400
                // = 1350.
                return _Pr1 + _mu * _q1 * _L1 - 0.7 * _Pr2 + _p0 * (_f1 - _f2);
            }
        }
        #endregion
    }

    /// <summary>
    /// Трубы непрерывной продувки,  расположенные выше бака конденсации пара непрерывной продувки
    /// </summary>
    /// <param name="mu">Коэффициент сопротивления μ</param>
    /// <param name="q1">Нагрузка от массы 1 м трубопровода q1, Н/м</param>
    /// <param name="q2">Нагрузка от массы 1 м горизонтального участка трубопровода q2, Н/м</param>
    /// <param name="L1">длина вертикального участка трубопровода L1, м</param>
    /// <param name="L2">длина горизонтального участка трубопровода L2, м</param>
    /// <param name="p0">Давление в баке р0, Кг/см2</param>
    /// <param name="Pr1">Избыточные усилия от температурных перемещений вертикального участка трубы Pr1, Н</param>
    /// <param name="Pr2">Избыточные усилия от температурных перемещений горизонтального участка трубы Pr2, Н</param>
    /// <param name="f1"> площадь сечения вертикального участка трубопровода по внутреннему диаметру, мм2</param>
    /// <param name="f2"> площадь сечения горизонтального участка трубопровода по внутреннему диаметру, мм2</param> 
    /// <param name="F"> Силы от температурных перемещений и от давления в трубе F, Н</param>
    public class T8_16_12 : GUIT.BusinessBase
    {
        private double _mu;
        private double _q1;
        private double _q2;
        private double _L1;
        private double _L2;
        private double _p0;
        private double _Pr1;
        private double _Pr2;
        private double _f1;
        private double _f2;

        #region Properties
        /// <summary>
        /// Коэффициент сопротивления μ
        /// </summary>
        public double mu
        {
            get
            {
                return _mu;
            }
            set
            {
                if (value != _mu)
                {
                    _mu = value;
                    NotifyPropertyChanged("mu");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Нагрузка от массы 1 м трубопровода q1, Н/м
        /// </summary>
        public double q1
        {
            get
            {
                return _q1;
            }
            set
            {
                if (value != _q1)
                {
                    _q1 = value;
                    NotifyPropertyChanged("q1");
                    NotifyPropertyChanged("F");
                }
            }
        }


        /// <summary>
        /// Нагрузка от массы 1 м горизонтального участка трубопровода q2, Н/м
        /// </summary>
        public double q2
        {
            get
            {
                return _q2;
            }
            set
            {
                if (value != _q2)
                {
                    _q2 = value;
                    NotifyPropertyChanged("q2");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Длина вертикального участка трубопровода L1, м
        /// </summary>
        public double L1
        {
            get
            {
                return _L1;
            }
            set
            {
                if (value != _L1)
                {
                    _L1 = value;
                    NotifyPropertyChanged("L1");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Длина горизонтального участка трубопровода L2, м
        /// </summary>
        public double L2
        {
            get
            {
                return _L2;
            }
            set
            {
                if (value != _L2)
                {
                    _L2 = value;
                    NotifyPropertyChanged("L2");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Давление в баке р0, Кг/см2
        /// </summary>
        public double p0
        {
            get
            {
                return _p0;
            }
            set
            {
                if (value != _p0)
                {
                    _p0 = value;
                    NotifyPropertyChanged("p0");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Избыточные усилия от температурных перемещений вертикального участка трубы Pr1, Н
        /// </summary>
        public double Pr1
        {
            get
            {
                return _Pr1;
            }
            set
            {
                if (value != _Pr1)
                {
                    _Pr1 = value;
                    NotifyPropertyChanged("Pr1");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Избыточные усилия от температурных перемещений горизонтального участка трубы Pr2, Н
        /// </summary>
        public double Pr2
        {
            get
            {
                return _Pr2;
            }
            set
            {
                if (value != _Pr2)
                {
                    _Pr2 = value;
                    NotifyPropertyChanged("Pr2");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// площадь сечения вертикального участка трубопровода по внутреннему диаметру, мм2
        /// </summary>
        public double f1
        {
            get
            {
                return _f1;
            }
            set
            {
                if (value != _f1)
                {
                    _f1 = value;
                    NotifyPropertyChanged("f1");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// площадь сечения горизонтального участка трубопровода по внутреннему диаметру, мм2
        /// </summary>
        public double f2
        {
            get
            {
                return _f2;
            }
            set
            {
                if (value != _f2)
                {
                    _f2 = value;
                    NotifyPropertyChanged("f2");
                    NotifyPropertyChanged("F");
                }
            }
        }

        /// <summary>
        /// Силы от температурных перемещений и от давления в трубе F, Н
        /// </summary>
        public double F
        {
            get
            {
                // The horizontal segment's force and friction are both scaled by 0.7, while the
                // pressure term uses the area difference unscaled. Example: Pr1 = 1000, mu = 0.3,
                // q1 = 200, L1 = 5, Pr2 = 500, q2 = 100, L2 = 2, p0 = 2, f1 = 300, f2 = 100 gives
                // 1300 − 0.7·560 + 400 = 1308.
                return _Pr1 + _mu * _q1 * _L1 - 0.7 * (_Pr2 + _mu * _q2 * _L2) + _p0 * (_f1 - _f2);
            }
        }
        #endregion
    }
}
