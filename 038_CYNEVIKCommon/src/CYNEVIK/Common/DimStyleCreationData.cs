/*
 * Gathers a large set of typed settings through write-only properties, for code elsewhere in the
 * same assembly to read back. Each public property has only a setter, which hands the value to
 * SetValue on a matching generic DimStyleCreationDataItem field. Those fields are internal, so
 * only code in this assembly can see them. Every setter touches just its own field, so properties
 * may be set in any order and in any subset. All items exist from construction, before any setter
 * runs.
 */
namespace CYNEVIK.Common
{
    /// <summary>
    /// Holds no logic beyond forwarding: there are no getters, no validation and no links between
    /// properties. Outside this assembly an instance can only be filled and passed on, typically
    /// with object-initializer syntax such as new DimStyleCreationData { Dec = 2, Alt = true }.
    /// </summary>
    public class DimStyleCreationData
    {
        /// <summary>
        /// Every property follows this pattern: the setter passes the value straight to SetValue on
        /// the field with the same name, lower-cased and prefixed with an underscore, so Adec = 3
        /// calls _adec.SetValue(3). Setting a property twice calls SetValue twice on the same item;
        /// whether the later value replaces the earlier one is left to DimStyleCreationDataItem.
        /// </summary>
        public int Adec
        {
            set { _adec.SetValue(value); }
        }

        /// <summary>
        /// Bool settings such as this one forward true or false unchanged; whether an item never
        /// set differs from one set to false is decided inside DimStyleCreationDataItem, since this
        /// class keeps no other state.
        /// </summary>
        public bool Alt
        {
            set { _alt.SetValue(value); }
        }

        public int Altd
        {
            set { _altd.SetValue(value); }
        }

        /// <summary>
        /// Double settings are forwarded without range checks, so zero, negative, NaN or infinite
        /// values reach the item exactly as given.
        /// </summary>
        public double Altf
        {
            set { _altf.SetValue(value); }
        }

        public double Altmzf
        {
            set { _altmzf.SetValue(value); }
        }

        /// <summary>
        /// String settings accept null and the empty string alike, and this setter forwards either
        /// one without testing it.
        /// </summary>
        public string Altmzs
        {
            set { _altmzs.SetValue(value); }
        }

        public double Altrnd
        {
            set { _altrnd.SetValue(value); }
        }

        public int Alttd
        {
            set { _alttd.SetValue(value); }
        }

        public string Apost
        {
            set { _apost.SetValue(value); }
        }

        public int Arcsym
        {
            set { _arcsym.SetValue(value); }
        }

        public double Asz
        {
            set { _asz.SetValue(value); }
        }

        public int Atfit
        {
            set { _atfit.SetValue(value); }
        }

        public int Aunit
        {
            set { _aunit.SetValue(value); }
        }

        public int Azin
        {
            set { _azin.SetValue(value); }
        }

        public double Cen
        {
            set { _cen.SetValue(value); }
        }

        public int Clrd
        {
            set { _clrd.SetValue(value); }
        }

        public int Clre
        {
            set { _clre.SetValue(value); }
        }

        public int Clrt
        {
            set { _clrt.SetValue(value); }
        }

        /// <summary>
        /// Dec and Tdec go to separate int items, as do Altd and Alttd; none of the int setters in
        /// this class check sign or bounds, so a value such as -1 is passed on unchanged.
        /// </summary>
        public int Dec
        {
            set { _dec.SetValue(value); }
        }

        public double Dle
        {
            set { _dle.SetValue(value); }
        }

        public double Dli
        {
            set { _dli.SetValue(value); }
        }

        /// <summary>
        /// Dsep is the only setting typed as char, so its field is the only
        /// DimStyleCreationDataItem&lt;char&gt; in the class. A caller holding a string must pick a
        /// single character before assigning it.
        /// </summary>
        public char Dsep
        {
            set { _dsep.SetValue(value); }
        }

        public double Exe
        {
            set { _exe.SetValue(value); }
        }

        public double Exo
        {
            set { _exo.SetValue(value); }
        }

        public int Frac
        {
            set { _frac.SetValue(value); }
        }

        public double Gap
        {
            set { _gap.SetValue(value); }
        }

        public double Jogang
        {
            set { _jogang.SetValue(value); }
        }

        public int Just
        {
            set { _just.SetValue(value); }
        }

        public double Lfac
        {
            set { _lfac.SetValue(value); }
        }

        public bool Lim
        {
            set { _lim.SetValue(value); }
        }

        /// <summary>
        /// Ltex1 and Ltex2 feed two distinct fields, so assigning one leaves the other untouched.
        /// </summary>
        public string Ltex1
        {
            set { _ltex1.SetValue(value); }
        }

        public string Ltex2
        {
            set { _ltex2.SetValue(value); }
        }

        public string Ltype
        {
            set { _ltype.SetValue(value); }
        }

        public int Lunit
        {
            set { _lunit.SetValue(value); }
        }

        public int Lwd
        {
            set { _lwd.SetValue(value); }
        }

        public int Lwe
        {
            set { _lwe.SetValue(value); }
        }

        public double Mzf
        {
            set { _mzf.SetValue(value); }
        }

        public string Mzs
        {
            set { _mzs.SetValue(value); }
        }

        public string Post
        {
            set { _post.SetValue(value); }
        }

        /// <summary>
        /// Rnd and Altrnd are stored in separate double items, so setting one does not carry over
        /// to the other.
        /// </summary>
        public double Rnd
        {
            set { _rnd.SetValue(value); }
        }

        public bool Sah
        {
            set { _sah.SetValue(value); }
        }

        public double Scale
        {
            set { _scale.SetValue(value); }
        }

        /// <summary>
        /// Sd1, Sd2, Se1 and Se2 are four independent flags; no setter here changes more than one
        /// of them.
        /// </summary>
        public bool Sd1
        {
            set { _sd1.SetValue(value); }
        }

        public bool Sd2
        {
            set { _sd2.SetValue(value); }
        }

        public bool Se1
        {
            set { _se1.SetValue(value); }
        }

        public bool Se2
        {
            set { _se2.SetValue(value); }
        }

        public bool Soxd
        {
            set { _soxd.SetValue(value); }
        }

        public int Tad
        {
            set { _tad.SetValue(value); }
        }

        public int Tdec
        {
            set { _tdec.SetValue(value); }
        }

        public double Tfac
        {
            set { _tfac.SetValue(value); }
        }

        public int Tfill
        {
            set { _tfill.SetValue(value); }
        }

        public int Tfillclr
        {
            set { _tfillclr.SetValue(value); }
        }

        public bool Tih
        {
            set { _tih.SetValue(value); }
        }

        public bool Tix
        {
            set { _tix.SetValue(value); }
        }

        public double Tm
        {
            set { _tm.SetValue(value); }
        }

        public int Tmove
        {
            set { _tmove.SetValue(value); }
        }

        public bool Tofl
        {
            set { _tofl.SetValue(value); }
        }

        public bool Toh
        {
            set { _toh.SetValue(value); }
        }

        public bool Tol
        {
            set { _tol.SetValue(value); }
        }

        public int Tolj
        {
            set { _tolj.SetValue(value); }
        }

        public double Tp
        {
            set { _tp.SetValue(value); }
        }

        public double Tsz
        {
            set { _tsz.SetValue(value); }
        }

        public double Tvp
        {
            set { _tvp.SetValue(value); }
        }

        /// <summary>
        /// TxSty takes a string and stores it as given. Nothing here looks the name up or checks
        /// that it matches anything.
        /// </summary>
        public string TxSty
        {
            set { _txsty.SetValue(value); }
        }

        public double Txt
        {
            set { _txt.SetValue(value); }
        }

        public bool TxtDirection
        {
            set { _txtdirection.SetValue(value); }
        }

        public int Tzin
        {
            set { _tzin.SetValue(value); }
        }

        public bool Upt
        {
            set { _upt.SetValue(value); }
        }

        /// <summary>
        /// Zin, Azin and Tzin are three independent int items, so each must be assigned on its own.
        /// </summary>
        public int Zin
        {
            set { _zin.SetValue(value); }
        }

        /// <summary>
        /// Blk, Blk1, Blk2 and Ldrblk are four separate string items, so setting Blk does not copy
        /// its value into Blk1 or Blk2.
        /// </summary>
        public string Blk
        {
            set { _blk.SetValue(value); }
        }

        public string Blk1
        {
            set { _blk1.SetValue(value); }
        }

        public string Blk2
        {
            set { _blk2.SetValue(value); }
        }

        public string Ldrblk
        {
            set { _ldrblk.SetValue(value); }
        }

        /// <summary>
        /// FxLenOn and FxLen are stored apart: setting FxLen does not set FxLenOn in this class,
        /// and the code reading these fields decides how the two combine.
        /// </summary>
        public bool FxLenOn
        {
            set { _fxlenOn.SetValue(value); }
        }

        public double FxLen
        {
            set { _fxlen.SetValue(value); }
        }

        /// <summary>
        /// Fields are created in their initializers, so a new instance holds one item per property
        /// before any setter runs. They are internal and not readonly, which lets code in this
        /// assembly both read each item and replace it. A replacement item is the one that later
        /// setter calls write to.
        /// </summary>
        internal DimStyleCreationDataItem<int> _adec = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<bool> _alt = new DimStyleCreationDataItem<bool>();
        internal DimStyleCreationDataItem<int> _altd = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<double> _altf = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<double> _altmzf = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<string> _altmzs = new DimStyleCreationDataItem<string>();
        internal DimStyleCreationDataItem<double> _altrnd = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<int> _alttd = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<string> _apost = new DimStyleCreationDataItem<string>();
        internal DimStyleCreationDataItem<int> _arcsym = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<double> _asz = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<int> _atfit = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<int> _aunit = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<int> _azin = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<double> _cen = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<int> _clrd = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<int> _clre = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<int> _clrt = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<int> _dec = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<double> _dle = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<double> _dli = new DimStyleCreationDataItem<double>();
        /// <summary>
        /// _dsep is the one char-typed item; each of the other fields uses int, bool, double or
        /// string, matching its property's type.
        /// </summary>
        internal DimStyleCreationDataItem<char> _dsep = new DimStyleCreationDataItem<char>();
        internal DimStyleCreationDataItem<double> _exe = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<double> _exo = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<int> _frac = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<double> _gap = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<double> _jogang = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<int> _just = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<double> _lfac = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<bool> _lim = new DimStyleCreationDataItem<bool>();
        internal DimStyleCreationDataItem<string> _ltex1 = new DimStyleCreationDataItem<string>();
        internal DimStyleCreationDataItem<string> _ltex2 = new DimStyleCreationDataItem<string>();
        internal DimStyleCreationDataItem<string> _ltype = new DimStyleCreationDataItem<string>();
        internal DimStyleCreationDataItem<int> _lunit = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<int> _lwd = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<int> _lwe = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<double> _mzf = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<string> _mzs = new DimStyleCreationDataItem<string>();
        internal DimStyleCreationDataItem<string> _post = new DimStyleCreationDataItem<string>();
        internal DimStyleCreationDataItem<double> _rnd = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<bool> _sah = new DimStyleCreationDataItem<bool>();
        internal DimStyleCreationDataItem<double> _scale = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<bool> _sd1 = new DimStyleCreationDataItem<bool>();
        internal DimStyleCreationDataItem<bool> _sd2 = new DimStyleCreationDataItem<bool>();
        internal DimStyleCreationDataItem<bool> _se1 = new DimStyleCreationDataItem<bool>();
        internal DimStyleCreationDataItem<bool> _se2 = new DimStyleCreationDataItem<bool>();
        internal DimStyleCreationDataItem<bool> _soxd = new DimStyleCreationDataItem<bool>();
        internal DimStyleCreationDataItem<int> _tad = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<int> _tdec = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<double> _tfac = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<int> _tfill = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<int> _tfillclr = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<bool> _tih = new DimStyleCreationDataItem<bool>();
        internal DimStyleCreationDataItem<bool> _tix = new DimStyleCreationDataItem<bool>();
        internal DimStyleCreationDataItem<double> _tm = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<int> _tmove = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<bool> _tofl = new DimStyleCreationDataItem<bool>();
        internal DimStyleCreationDataItem<bool> _toh = new DimStyleCreationDataItem<bool>();
        internal DimStyleCreationDataItem<bool> _tol = new DimStyleCreationDataItem<bool>();
        internal DimStyleCreationDataItem<int> _tolj = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<double> _tp = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<double> _tsz = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<double> _tvp = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<string> _txsty = new DimStyleCreationDataItem<string>();
        internal DimStyleCreationDataItem<double> _txt = new DimStyleCreationDataItem<double>();
        internal DimStyleCreationDataItem<bool> _txtdirection = new DimStyleCreationDataItem<bool>();
        internal DimStyleCreationDataItem<int> _tzin = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<bool> _upt = new DimStyleCreationDataItem<bool>();
        internal DimStyleCreationDataItem<int> _zin = new DimStyleCreationDataItem<int>();
        internal DimStyleCreationDataItem<string> _blk = new DimStyleCreationDataItem<string>();
        internal DimStyleCreationDataItem<string> _blk1 = new DimStyleCreationDataItem<string>();
        internal DimStyleCreationDataItem<string> _blk2 = new DimStyleCreationDataItem<string>();
        internal DimStyleCreationDataItem<string> _ldrblk = new DimStyleCreationDataItem<string>();
        /// <summary>
        /// _fxlenOn keeps a mixed-case spelling, unlike every other field here, so a search for the
        /// plain lower-cased property name will not find it.
        /// </summary>
        internal DimStyleCreationDataItem<bool> _fxlenOn = new DimStyleCreationDataItem<bool>();
        /// <summary>
        /// Each field pairs with exactly one setter above, so a new setting needs both a property
        /// and a field of the same type.
        /// </summary>
        internal DimStyleCreationDataItem<double> _fxlen = new DimStyleCreationDataItem<double>();
    }
}
