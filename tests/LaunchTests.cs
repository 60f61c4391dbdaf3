// The launch: scene 0 and the plug-in object that lives through every scene.
using Xunit;

public class LaunchTests : HostTest
{
	[Fact]
	public void LoaderStartsAdsAnalyticsAndTheStoreThenLoadsTheMenu()
	{
		// One second is enough for the launch scene to hand over to the menu. The plug-ins have
		// logged their start-up lines by then, and with nothing bought all four purchase flags
		// still add up to 0.
		Play("wait 1");
		Assert.Equal("Main Menu", UnityEngine.Application.loadedLevelName);
		Assert.Contains("[ads] ChartBoost would show an interstitial at Initialize", host.Log);
		Assert.Contains(host.Log, l => l.StartsWith("[analytics] Flurry would record a session"));
		Assert.Contains("[store] inventory: nothing bought", host.Log);
		Assert.Equal(0, Game.isFreeSkatesUnlocked + Game.FSTricks + Game.FSDanceMoves + Game.isOlympicsRinkUnlocked);
		Assert.False(Game.IsAllPlayerUnlocked());
	}
}
