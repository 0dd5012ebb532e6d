/// <summary>
/// One hit on its way to a target: who strikes, how, with what attack value, and whether it hits
/// and crits. The target's BeAttacked sets isCrit.
/// </summary>
public class AttackInfo
{
    public HeroFighting attacker;
    public AttackType attackType;
    public int AttackValue;
    public bool isCrit;
    public bool isHit;

    /// <summary>
    /// A copy of every field, so a queued hit is not changed when the original is changed later.
    /// The attacker is the same hero, not a copy.
    /// </summary>
    public AttackInfo Clone()
    {
        return (AttackInfo)MemberwiseClone();
    }
}
