using System;
using System.IO;
using System.Runtime.Serialization;
using Xunit;

namespace Tuffy.Tests
{
	/// <summary>
	/// The saved records in /Documents: best and all-bones times, totals, the death count, and the
	/// binder that lets only the game's own save types out of a file.
	/// </summary>
	public class DataManagerTests
	{
		[Serializable]
		public class Intruder : ISerializable
		{
			public static bool Built;
			
			public Intruder()
			{
			}
			
			protected Intruder(SerializationInfo info, StreamingContext context)
			{
				Built = true;
			}
			
			public void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				info.AddValue("payload", 1);
			}
		}
		
		private static void Round(uint bones, float time, bool cleared)
		{
			RoundStatistics round = new RoundStatistics();
			round.bones = bones;
			round.time = time;
			round.cleared = cleared;
			DataManager.ReportStats(round);
		}
		
		[Fact]
		public void RoundsKeepTheBestOfEachRecordAndAddUpTheTotals()
		{
			GameRun.Start();
			ProfileSaveData fresh = DataManager.LoadStats();
			Assert.Equal(-1, fresh.bestTime);
			Assert.Equal(-1, fresh.bestAllBoneTime);
			
			// A death sets no time, however good.
			Round(5, 10, false);
			ProfileSaveData p = DataManager.LoadStats();
			Assert.Equal(5u, p.mostBones);
			Assert.Equal(-1, p.bestTime);
			
			// The first clear sets the best time with its bones; a slower clear with more bones
			// raises only the most bones.
			Round(3, 80, true);
			Assert.Equal(5u, DataManager.LoadStats().mostBones);
			Round(7, 90, true);
			p = DataManager.LoadStats();
			Assert.Equal(7u, p.mostBones);
			Assert.Equal(80, p.bestTime);
			Assert.Equal(3u, p.bestTimeBones);
			Assert.Equal(-1, p.bestAllBoneTime);
			
			// All 108 bones: only a clear counts, and only a faster one replaces it.
			Round(108, 150, false);
			Assert.Equal(-1, DataManager.LoadStats().bestAllBoneTime);
			Round(108, 200, true);
			Round(108, 250, true);
			p = DataManager.LoadStats();
			Assert.Equal(200, p.bestAllBoneTime);
			Assert.Equal(80, p.bestTime);
			Round(107, 60, true);
			Round(108, 190, true);
			p = DataManager.LoadStats();
			Assert.Equal(190, p.bestAllBoneTime);
			Assert.Equal(60, p.bestTime);
			Assert.Equal(107u, p.bestTimeBones);
			Assert.Equal(108u, p.mostBones);
			
			Assert.Equal(5u + 3 + 7 + 108 + 108 + 108 + 107 + 108, p.totalBones);
			Assert.Equal(10f + 80 + 90 + 150 + 200 + 250 + 60 + 190, p.totalTime);
		}
		
		[Fact]
		public void TheDeathCountStartsAtOneAndEachDeathAddsOneToTheSavedCount()
		{
			GameRun.Start();
			Assert.Equal(1u, DataManager.GetDeathCount());
			DataManager.IncrementDeathCouter();
			DataManager.IncrementDeathCouter();
			Assert.Equal(3u, DataManager.GetDeathCount());
			Assert.Equal(3u, DataManager.LoadDeathCount().tuffiesExpired);
			File.Delete("/Documents/deathCount.dat");
			Assert.Equal(1u, DataManager.GetDeathCount());
		}
		
		[Fact]
		public void ASaveHoldingAnotherTypeIsRefusedUnbuiltAndReadAsNoSave()
		{
			GameRun.Start();
			Intruder.Built = false;
			foreach (string file in new string[] { "stats.dat", "deathCount.dat", "prefs.dat" })
			{
				DataManager.SerializeObject("/Documents/" + file, new Intruder());
			}
			
			ProfileSaveData stats = DataManager.LoadStats();
			Assert.Equal(0u, stats.mostBones);
			Assert.Equal(-1, stats.bestTime);
			Assert.Equal(1u, DataManager.GetDeathCount());
			Assert.Null(DataManager.LoadOptions());
			Assert.False(Intruder.Built);
			
			// The game's own types still come back.
			DataManager.IncrementDeathCouter();
			Assert.Equal(2u, DataManager.GetDeathCount());
		}
	}
}
