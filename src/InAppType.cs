/// <summary>
/// What a store item sells: a rink theme (with its skater) or a figure-skating extra.
/// </summary>
public enum InAppType
{
	ThemeOlympics,
	ThemePixieGarden,
	ThemePrincessCastle,
	ThemeRock50,
	ThemeSalsaDance,
	ThemeHighSchoolDays,
	FSDanceMoves,
	FSSkatingTricks,
	FSBoostJump,
	FSBetterLanding,
	FSFreeSkates
}
