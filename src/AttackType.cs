/// <summary>
/// Kind of hit carried by an AttackInfo: a normal attack, a skill, a counter to a normal attack,
/// or a counter to a skill. Counters never trigger another counter.
/// </summary>
public enum AttackType
{
    GENERALATK = 0,
    SKILLATK = 1,
    TURNATK = 2,
    SKILLTURNATK = 3,
}
