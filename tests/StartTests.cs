/*
 * Checks the first boot and a restart from the saved prefs: the 3000 eraser points are granted
 * only once, and only the first launch signs in.
 */
using UnityEngine;
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void BootsToTheTitleWithTheFirstLaunchPoints()
	{
		Assert.Equal("Scene_Title", Screen);
		Assert.Equal(3000, GameSaveData.GetEraserPoint());
		Assert.True(Social.localUser.authenticated);	// the first launch signs in
	}

	[Fact]
	public void ASecondStartDoesNotGrantThePointsAgain()
	{
		Do("quit");
		PlayerPrefs.Save();
		Player.Boot(mPrefs);
		Do("wait 3");
		Assert.Equal(3000, GameSaveData.GetEraserPoint());
		Assert.False(Social.localUser.authenticated);
	}
}
