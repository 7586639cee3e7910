namespace MatrixT
{
    /// <summary>
    /// 内力分量：轴力 N、剪力 Qy/Qz、扭矩 Mx、弯矩 My/Mz（与 SixDouble 的 Axial.X..Rotary.Z 依次对应）
    /// </summary>
    public enum SixTupleComponent
    {
        Nx,
        Qy,
        Qz,
        Msx,
        Mty,
        Mzy
    }
}
