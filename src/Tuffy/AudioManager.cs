/*
 * Caches one sound player per sound file under a shared root folder and plays sounds unless muted.
 * The first play of a name creates its player, and later plays reuse it. The mute flag is saved
 * along with the other options.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;

namespace Tuffy {
    public static class AudioManager
    {
        public static string directoryRoot = "/Application/assets/sounds/sfx/";

        static Dictionary<string,SoundPlayer> audioCache = new Dictionary<string, SoundPlayer>();
        
        static bool muted = false;
        /// <summary>
        /// Takes a name relative to directoryRoot and caches the player under the full path, so a
        /// second call with the same name does nothing.
        /// </summary>
        public static void LoadSound(string filename)
        {

			filename = directoryRoot + filename;

            if(audioCache.ContainsKey(filename))
            {
                 return;
            }
            Sound newSound = new Sound(filename);
            SoundPlayer newPlayer = newSound.CreatePlayer();
			
            audioCache[filename] = newPlayer;
            return;
        }
        
        public static void PlaySound(string filename)
        {
            if(muted)
				return;
			
			string fullPath = directoryRoot + filename;
            
			// Passes the bare name, because LoadSound adds the root itself; the lookup below then
			// uses the full path.
			LoadSound(filename);
			
            audioCache[fullPath].Play();


        }
		
		public static void ToggleSound()
		{
			muted = !muted;
			DataManager.SaveOptions();
		}
		
		public static bool IsMuted()
		{
			return muted;
		}

    }
}
