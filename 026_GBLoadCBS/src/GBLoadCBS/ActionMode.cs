namespace GBLoadCBS {
    /// <summary>
    /// 荷载组合类型(枚举)
    /// </summary>
    public enum LoadCombinationType {
        /// <summary>
        /// 基本组合
        /// </summary>
        Fundamental = 0,

        /// <summary>
        /// 偶然组合
        /// </summary>
        Accidental = 1,
        
        /// <summary>
        /// 地震组合
        /// </summary>
        Seismic = 2,

        /// <summary>
        /// 标准组合
        /// </summary>
        Nominal = 3,

        /// <summary>
        /// 频遇组合
        /// </summary>
        Frequent = 4,

        /// <summary>
        /// 准永久组合
        /// </summary>
        QuasiPermanent = 5,

        /// <summary>
        /// 基本组合(别名：承载能力极限状态、强度组合)
        /// </summary>
        ULS = Fundamental,
        /// <summary>
        /// These aliases share the value 0 with Fundamental. Enum.ToString may return any of these
        /// names, so compare by value rather than by name.
        /// </summary>
        StrengthCombination = Fundamental,
        基本组合 = Fundamental,

        /// <summary>
        /// 标准组合(别名：标准变形组合、基础荷载(地基承载力验算))
        /// </summary>
        NominalDeformationCombination = Nominal,
        /// <summary>
        /// These aliases are the same constant as Nominal (3). A switch cannot list Nominal and an
        /// alias as separate cases.
        /// </summary>
        NormalCombination = Nominal,
        基础荷载 = Nominal,
    }

    /// <summary>
    /// 作用方式(枚举)
    /// </summary>
    public enum ActionMode {
        /// <summary>
        /// 永久作用
        /// </summary>
        Permanent = 0,

        /// <summary>
        /// 可变作用
        /// </summary>
        Variable = 1,
        
        /// <summary>
        /// 偶然作用
        /// </summary>
        Accidental = 2,

        /// <summary>
        /// 永久作用(别名：静态作用)
        /// </summary>
        Static = Permanent,

        /// <summary>
        /// 可变作用(别名：临时作用)
        /// </summary>
        Temporary = Variable,

        /// <summary>
        /// 偶然作用(别名：地震作用)
        /// </summary>
        Earthquake = Accidental,
        /// <summary>
        /// Earthquake and Seismic both equal Accidental (2), so ActionMode cannot tell seismic
        /// actions from other accidental ones. LoadCombinationType keeps Seismic as its own value.
        /// </summary>
        Seismic = Accidental,
    }

    /// <summary>
    /// 地面粗糙度类别(枚举)
    /// </summary>
    public enum TerrainRoughness {
        /// <summary>
        /// A类
        /// </summary>
        A = 0,

        /// <summary>
        /// B类
        /// </summary>
        B = 1,

        /// <summary>
        /// C类
        /// </summary>
        C = 2,

        /// <summary>
        /// D类
        /// </summary>
        D,
    }
}
