using UnityEngine;
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void BootsToTheTitleWithTheFirstLaunchPoints()
	{
		Assert.Equal("Scene_Title", Screen);
		Assert.Equal(3000, GameSaveData.GetEraserPoint());
	}

	[Fact]
	public void ASecondStartDoesNotGrantThePointsAgain()
	{
		Do("quit");
		PlayerPrefs.Save();
		Player.Boot(mPrefs);
		Do("wait 3");
		Assert.Equal(3000, GameSaveData.GetEraserPoint());
	}
}
