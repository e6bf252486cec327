/*
 * Saves and loads three kinds of data as BinaryFormatter files under /Documents: sound options,
 * cumulative play records and a death count. Each Save writes a whole object with SerializeObject.
 * Each Load reads one back with DeserializeObject, which accepts only the three save types and
 * yields null for a missing or unreadable file. ReportStats and IncrementDeathCouter load the
 * current record, change it and write it back, so a write to the same file between those steps
 * would be overwritten.
 */
using System;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Environment;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

namespace Tuffy
{
	public static class DataManager
	{
		private const string optionsFilepath = "/Documents/prefs.dat";
		private const string profileFilepath = "/Documents/stats.dat";
		private const string deathsFilepath = "/Documents/deathCount.dat";
		
		/// <summary>
		/// Limits deserialization to the three save classes by full type name, ignoring the
		/// assembly name. Any other type throws a SerializationException, which DeserializeObject
		/// turns into null.
		/// </summary>
		private sealed class SaveDataBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(ProfileSaveData).FullName)
					return typeof(ProfileSaveData);
				if (typeName == typeof(OptionsSaveData).FullName)
					return typeof(OptionsSaveData);
				if (typeName == typeof(DeathCountData).FullName)
					return typeof(DeathCountData);
				
				throw new SerializationException("Unexpected type in save data: " + typeName);
			}
		}
		
		public static void SerializeObject(string filename, object objectToSerialize)
		{
			// FileMode.Create replaces any existing file, so each save overwrites the previous one
			// entirely.
			Stream stream = File.Open(filename, FileMode.Create);
			BinaryFormatter bFormatter = new BinaryFormatter();
			bFormatter.Serialize(stream, objectToSerialize);
			stream.Close();
		}
		
		/// <summary>
		/// Returns null both when the file is absent and when deserialization raises a
		/// SerializationException; other exceptions, such as I/O errors, reach the caller.
		/// </summary>
		public static object DeserializeObject(string filename)
		{
			if (File.Exists(filename))
			{
				object obj;
				
				using (Stream stream = File.Open(filename,FileMode.Open))
				{
					try
					{
						BinaryFormatter bFormatter = new BinaryFormatter();
						bFormatter.Binder = new SaveDataBinder();
						obj  = bFormatter.Deserialize(stream);
					}
					catch (SerializationException ex)
					{
						Console.WriteLine("Failed to deserialize. Reason: " + ex.Message);
						return null;
					}
				}
				return obj;
			}
			else
				return null;
		}
		
		public static void SaveOptions()
		{
			OptionsSaveData options = new OptionsSaveData();
			
			// Stores whether sound is on, which is the inverse of the muted flags.
			options.musicOn = !MusicSystem.Instance.IsMuted();
			options.sfxOn = !AudioManager.IsMuted();
			
			SerializeObject(optionsFilepath, options);
		}
		
		public static OptionsSaveData LoadOptions()
		{
			// Returns null when no readable options file exists, so callers must handle that case.
			return (OptionsSaveData)DeserializeObject(optionsFilepath);
		}
		
		public static void SaveStats(ProfileSaveData profile)
		{
			SerializeObject(profileFilepath, profile);
		}
		
		public static ProfileSaveData LoadStats()
		{
			// A missing or unreadable file yields a fresh profile with default values, so this
			// never returns null.
			ProfileSaveData profile = (ProfileSaveData)DeserializeObject(profileFilepath);
			
			if (profile != null)
				return profile;
			else
				return new ProfileSaveData();
		}
		
		public static void ReportStats(RoundStatistics stats)
		{
			//get statistics from disk.
			ProfileSaveData profile = LoadStats();
			
			//create a new profile if none exists.
			if (profile == null)
				profile = new ProfileSaveData();
						
			//check and see what records have been broken.
			
			//bones
			if (stats.bones > profile.mostBones)
				profile.mostBones = stats.bones;
				
			//time attack
			if (stats.cleared)
			{
				// A bestTime below zero means no clear is recorded yet. For example, with bestTime
				// -1, a clear in 95.5 seconds sets bestTime to 95.5 and bestTimeBones to that
				// round's bones.
				if (stats.time < profile.bestTime || profile.bestTime < 0)
				{
					profile.bestTime = stats.time;
					profile.bestTimeBones = stats.bones;
				}
			}
			
			//all bones
			if (stats.cleared && stats.bones == 108)
			{
				// Same negative-value rule as bestTime, but only for a cleared round with exactly
				// 108 bones.
				if (stats.time < profile.bestAllBoneTime|| profile.bestAllBoneTime < 0)
				{
					profile.bestAllBoneTime = stats.time;
				}
			}
			
			//add statistics.
			
			profile.totalTime += stats.time;
			
			Console.WriteLine("previous total bones: " + profile.totalBones);
			
			// Totals grow for every reported round, cleared or not, and totalTime likewise adds
			// each round's time.
			profile.totalBones  += stats.bones;
			
			Console.WriteLine("new total bones: " + profile.totalBones + " (saving...)");
			
			SaveStats(profile);		
		}
		
		public static DeathCountData LoadDeathCount()
		{
			// A missing or unreadable file starts the count from the class default of 1.
			DeathCountData dcount = (DeathCountData)DeserializeObject(deathsFilepath);
			
			if (dcount == null)
				dcount = new DeathCountData();
			
			return dcount;
		}
		
		public static void SaveDeathCount(DeathCountData dcount)
		{
			SerializeObject(deathsFilepath, dcount);
		}
		
		public static void IncrementDeathCouter()
		{
			// Reads, increments and rewrites the file on each call; with no file, the first call
			// saves 2.
			DeathCountData dcount = LoadDeathCount();
			
			dcount.tuffiesExpired++;
			
			SaveDeathCount(dcount);
		}
		
		public static uint GetDeathCount()
		{
			return LoadDeathCount().tuffiesExpired;
		}
	}
	
	[Serializable()]
	public class ProfileSaveData : ISerializable
	{
		public uint mostBones = 0;
		/// <summary>
		/// -1 marks no recorded time, and ReportStats treats any negative value as beaten by the
		/// next clear.
		/// </summary>
		public float bestTime = -1;
		public uint bestTimeBones = 0;
		public float bestAllBoneTime = -1;	
		public uint totalBones = 0;
		public float totalTime = 0;
		
		public ProfileSaveData()
		{
		}
		
		/// <summary>
		/// Keys read here must match those written in GetObjectData; a file written without one of
		/// these keys cannot be read back into this class.
		/// </summary>
		public ProfileSaveData (SerializationInfo info, StreamingContext ctxt)
		{
			mostBones = (uint)info.GetValue("mostBones", typeof(uint));
			bestTimeBones = (uint)info.GetValue("bestTimeBones", typeof(uint));
			totalBones = (uint)info.GetValue("totalBones", typeof(uint));
			bestTime = (float)info.GetValue("bestTime", typeof(float));
			bestAllBoneTime = (float)info.GetValue("bestAllBoneTime", typeof(float));
			totalTime = (float)info.GetValue("totalTime", typeof(float));
		}
		
		public void GetObjectData (SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue ("mostBones", mostBones);
			info.AddValue ("bestTimeBones", bestTimeBones);
			info.AddValue ("totalBones", totalBones);
			info.AddValue ("bestTime", bestTime);
			info.AddValue ("bestAllBoneTime", bestAllBoneTime);
			info.AddValue ("totalTime", totalTime);
		}
	}
	
	/// <summary>
	/// Holds one round's results for ReportStats; unlike the save classes, it is not serializable.
	/// </summary>
	public class RoundStatistics
	{
		public uint bones = 0;
		public float time = 0;
		public bool cleared = false;
		
		public RoundStatistics()
		{
		}
	}
	
	[Serializable()]
	public class OptionsSaveData : ISerializable
	{
		public bool musicOn;
		public bool sfxOn;
		
		public OptionsSaveData()
		{
		}
		
		public OptionsSaveData (SerializationInfo info, StreamingContext ctxt)
		{
			//Reconstructor for saved options
			musicOn = (bool)info.GetValue("musicOn", typeof(bool));
			sfxOn = (bool)info.GetValue("sfxOn", typeof(bool));
		}
		
		public void GetObjectData (SerializationInfo info, StreamingContext ctxt)
		{
			//Deconstructor for saved options
			info.AddValue ("musicOn", musicOn);
			info.AddValue ("sfxOn", sfxOn);
		}
	}

	[Serializable()]
	public class DeathCountData : ISerializable
	{
		/// <summary>
		/// Default used when no death file can be read.
		/// </summary>
		public uint tuffiesExpired = 1;
		
		public DeathCountData()
		{
		}
		
		public DeathCountData (SerializationInfo info, StreamingContext ctxt)
		{
			tuffiesExpired = (uint)info.GetValue("tuffiesExpired", typeof(uint));
		}
		
		public void GetObjectData (SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue ("tuffiesExpired", tuffiesExpired);
		}
	}
}
