/// <summary>
/// Sweep counts sent with GATE_SWEEP.
/// </summary>
public static class GateSweepEnum
{
    public const int One = 1;
    public const int Ten = 10;
}
