using System;
using UnityEngine;
using Xunit;

// Job 1 (start and new save), 2 (login bonus) and 3 (save, pause and quit).
public class StartTests : GameTest
{
	[Fact]
	public void FirstStartWritesTheNewSaveAndASecondKeepsIt()
	{
		StartGame();
		Assert.Equal(1, PrefInt("GAME_INIT"));
		Assert.Equal(RodBase.KIND.DEFAULT, Data.GetEquipRod());
		Assert.True(Data.GetUnlockMap(MAP_KIND.BRINONO_LAND));
		Assert.True(Data.GetUnlockMap(MAP_KIND.SKY_LAND));
		Assert.False(Data.GetUnlockMap(MAP_KIND.SNOW_LAND));
		Assert.Equal(10, Data.GetHungry());
		Assert.Equal(100, Data.GetEquipRodHP(RodBase.KIND.DEFAULT));
		Data.AddPoint(250);
		Engine.Quit();

		Restart();
		StartGame();
		Assert.Equal(250, Data.GetPoint());
		Assert.Equal(1, Data.GetEquipLureCount(LureBase.KIND.DEFAULT));
	}
}
