// Stand-in for the PlayStation Mobile SDK: Sce.PlayStation.Core.Audio; players print what they would play.
using System;
using System.Globalization;
using System.IO;
using Sce.PlayStation.StandIn;

namespace Sce.PlayStation.Core.Audio
{
	public class Sound
	{
		readonly string name;

		public Sound(string fileName)
		{
			Device.Open(fileName).Dispose();
			name = Path.GetFileName(fileName);
		}

		public SoundPlayer CreatePlayer()
		{
			return new SoundPlayer(name);
		}
	}

	public class SoundPlayer
	{
		readonly string name;

		internal SoundPlayer(string name)
		{
			this.name = name;
		}

		public void Play()
		{
			Device.Print("[sound] " + name);
		}
	}

	public class Bgm : IDisposable
	{
		readonly string name;

		public Bgm(string fileName)
		{
			Device.Open(fileName).Dispose();
			name = Path.GetFileName(fileName);
		}

		public BgmPlayer CreatePlayer()
		{
			return new BgmPlayer(name);
		}

		/// <summary>
		/// Nothing is released here, unlike the SDK's Bgm, whose Dispose frees the loaded music.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class BgmPlayer : IDisposable
	{
		readonly string name;
		float volume = 1.0f;
		bool playing;
		bool paused;

		public bool Loop;

		internal BgmPlayer(string name)
		{
			this.name = name;
		}

		public float Volume
		{
			get { return volume; }
			set
			{
				if (value != volume)
				{
					volume = value;
					Print("volume " + value.ToString(CultureInfo.InvariantCulture));
				}
			}
		}

		public void Play()
		{
			playing = true;
			paused = false;
			Print("play");
		}

		public void Stop()
		{
			if (playing || paused)
			{
				playing = false;
				paused = false;
				Print("stop");
			}
		}

		public void Pause()
		{
			if (playing)
			{
				playing = false;
				paused = true;
				Print("pause");
			}
		}

		public void Resume()
		{
			if (paused)
			{
				playing = true;
				paused = false;
				Print("resume");
			}
		}

		public void Dispose()
		{
			Stop();
		}

		void Print(string what)
		{
			Device.Print("[music] " + name + " " + what);
		}
	}
}
