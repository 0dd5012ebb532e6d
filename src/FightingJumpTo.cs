/// <summary>
/// Jump targets numbered 0 to 3: lobby, hero house, star soul, wine house.
/// </summary>
public enum FightingJumpTo
{
	JumpToLobby = 0,
	JumpToHeroHouse = 1,
	JumpToStarSoul = 2,
	JumpToWineHouse = 3,
}
