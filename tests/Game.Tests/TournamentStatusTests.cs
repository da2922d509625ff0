using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 6: Tournament.Status is one code, ETournStatus (-1 locked, 0 enabled, 1 won), which the tournament counters and
// the cloud merge compare against; checked on the save data of a booted game (its tournaments read from Resources/init).
public class TournamentStatusTests : GameTest
{
	SaveData NewSave()
	{
		TestGame.Boot(folder);
		return PersistenceData.Instance.SaveData;
	}

	[Fact]
	public void CloudMergeKeepsLocalWinsAndGrantsThePrizeOfACloudWin()
	{
		SaveData save = NewSave();
		TournamentsData data = save.TournamentsData;
		while (!data.T_Warsaw.WonMatch()) { }
		Assert.Equal((int)ETournStatus.Won, data.T_Warsaw.Status);
		int prize = data.T_Tokio.IdPrize;
		Assert.NotEqual(1, save.SkinTab[prize]);

		// an older cloud copy: Warsaw enabled, Tokyo won, Berlin enabled, the rest locked
		save.MergeCloudTournaments("0,1,0," + string.Concat(Enumerable.Repeat("-1,", 33)));

		Assert.Equal(new[] { 1, 1, 0, -1 }, data.TourArr.Take(4).Select(t => t.Status));
		Assert.True(data.T_Tokio.TakePrize);
		Assert.Equal(1, save.SkinTab[prize]);
	}

	[Fact]
	public void CountersCountWonTournamentsAndFindTheFirstStartedOne()
	{
		TournamentsData data = NewSave().TournamentsData;
		Assert.Equal(new[] { 0, -1 }, data.TourArr.Take(2).Select(t => t.Status));
		Assert.Equal(0, data.GetWonTournamentsCount());
		Assert.Equal("S3_US_LosAngeles_Match01", data.GetHighestTournamentMatch());

		data.TourArr[0].Status = 1;
		data.TourWeatherArr[0].Status = 1;
		data.TourUSAArr[1].Status = 0;
		data.TourMachineArr[0].Status = 1;
		Assert.Equal(2, data.GetWonTournamentsCount());
		Assert.Equal("S3_US_Alaska_Match01", data.GetHighestTournamentMatch());
		Assert.Equal(2, data.GetFinishedChallengeAmount());
		Assert.False(data.IsAllChallengeFinished());
		data.TourMachineArr.ForEach(t => t.Status = 1);
		Assert.True(data.IsAllChallengeFinished());
	}
}
