/*
 * Plays background music through platform BGM players, cached by track name under a music asset
 * prefix, with one shared volume. Volume is either 1 (on) or 0 (muted). Toggling it applies the
 * value to every cached player and saves the options. Starting a track that is not cached first
 * stops and disposes all others, so Play normally leaves at most one player in the cache.
 */
using System;

using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;


namespace Tuffy {

    public class MusicSystem
    {
		public static MusicSystem Instance = new MusicSystem("/Application/assets/sounds/music/");
		
        public string AssetsPrefix;

        public Dictionary<string, BgmPlayer> MusicDatabase;
		
		public string currentTrack;
		
		public float bgmVolume = 1.0f;

        public MusicSystem(string assets_prefix)
        {
            AssetsPrefix = assets_prefix;
            MusicDatabase = new Dictionary<string, BgmPlayer>();
        }

        public void ClearMusicCache()
        {
            Console.WriteLine("Clearing music cache");

            foreach(var tune in MusicDatabase.Values)
            {
                tune.Stop();
                tune.Dispose();
            }

            MusicDatabase.Clear();
        }
		
        /// <summary>
        /// Any volume other than exactly 1 becomes 1, so a muted state of 0 switches back on.
        /// </summary>
        public void ToggleMusic()
        {
			if(bgmVolume.Equals(1.0f))
				bgmVolume = 0.0f;
			else
				bgmVolume = 1.0f;
			
			foreach(BgmPlayer tune in MusicDatabase.Values)
			{
				tune.Volume = bgmVolume;
			}
			DataManager.SaveOptions();
			
        }
		
		/// <summary>
		/// Unlike ToggleMusic, this does not save the options.
		/// </summary>
		public void MuteMusic()
		{
			bgmVolume = 0.0f;
            foreach(BgmPlayer tune in MusicDatabase.Values)
            {
                tune.Volume = 0.0f;
            }
		}

        public void StopAll()
        {
            foreach(var entryPair in MusicDatabase)
            {
                entryPair.Value.Stop();
                entryPair.Value.Dispose();
            }

            MusicDatabase.Clear();
        }

        /// <summary>
        /// Keeps the players cached so that Resume or a cached Play can restart them.
        /// </summary>
        public void StopNoDispose()
        {
             foreach(var entryPair in MusicDatabase)
            {
                entryPair.Value.Stop();
            }
        }

        public void Pause()
        {
            foreach (var entryPair in MusicDatabase)
            {
                entryPair.Value.Pause();
            }
        }

        /// <summary>
        /// Reapplies bgmVolume before resuming, so a mute or unmute made while paused takes effect.
        /// </summary>
        public void Resume()
        {
            foreach(var entryPair in MusicDatabase)
            {
				entryPair.Value.Volume = bgmVolume;
                entryPair.Value.Resume();
            }
        }

        /// <summary>
        /// A cached track is simply played again. A new track replaces everything, then gets a
        /// player that loops by default.
        /// </summary>
        void Play(string name, bool looping = true)
        {
            if(MusicDatabase.ContainsKey(name))
            {
                MusicDatabase[name].Play();
				MusicDatabase[name].Volume = bgmVolume ;
                return;
            }

            StopAll();
            var tuneAsset = new Bgm(AssetsPrefix + name);
            var tunePlayer = tuneAsset.CreatePlayer();
            MusicDatabase.Add(name, tunePlayer);

            tunePlayer.Loop = looping;
            MusicDatabase[name].Play();
			MusicDatabase[name].Volume = bgmVolume ;
            // Only the Bgm asset is disposed; the player created from it stays cached and playing.
            tuneAsset.Dispose();
        }
		
		/// <summary>
		/// When the name matches currentTrack, every cached player is restarted instead of loading
		/// anything.
		/// </summary>
		public void Replay(string name)
		{
			if(name == currentTrack)
			{
				foreach(var entryPair in MusicDatabase)
				{
					entryPair.Value.Volume = bgmVolume;
					entryPair.Value.Play();
				}
				return;
			}
			else
			{
				Play(name, true);
			}
		}

        public void PlayNoClobber(string name, bool looping = true)
        {
            Play(name, looping);
        }
		
		public bool IsMuted()
		{
			return (bgmVolume == 0.0f);
		}

    }
}
