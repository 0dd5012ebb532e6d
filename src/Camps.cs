/// <summary>
/// 攻防方
/// </summary>
public enum Camps
{
    /// <summary>
    /// Self is 0, so an uninitialised camp field reads as the player's own side.
    /// </summary>
    Self = 0,
    Enemy = 1,
}
