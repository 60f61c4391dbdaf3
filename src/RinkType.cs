/// <summary>
/// The rinks, in the order of the rink list; each name is also its rink scene's name.
/// </summary>
public enum RinkType
{
	RockLimited,
	Olympics,
	PixieGardens,
	PrincessCastle,
	Rock50,
	SalsaDance,
	HighSchoolDays
}
