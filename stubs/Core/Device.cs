// Stand-in for the PlayStation Mobile SDK: the device, driven by a script of input commands read one line at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.StandIn
{
	public static class Device
	{
		public const int ScreenWidth = 960;
		public const int ScreenHeight = 544;

		public static TextReader Input = Console.In;
		public static TextWriter Output = Console.Out;
		public static Action EndOfInput = () => System.Environment.Exit(0);
		public static Action ShowScene;
		public static Action ShowUI;

		public static List<TouchData> Touches = new List<TouchData>();
		public static GamePadButtons Buttons;

		static int waitFrames;
		static int holdFrames;
		static GamePadButtons holdButtons;
		static int touchFrames;
		static bool touching;
		static float touchX;
		static float touchY;
		static string textAnswer;

		public static void Print(string line)
		{
			Output.WriteLine(line);
		}

		public static void Reset()
		{
			Touches.Clear();
			Buttons = 0;
			waitFrames = 0;
			holdFrames = 0;
			holdButtons = 0;
			touchFrames = 0;
			touching = false;
			textAnswer = null;
		}

		public static FileStream Open(string path)
		{
			if (!File.Exists(path))
			{
				throw new FileNotFoundException("file not found: " + path, path);
			}
			return File.OpenRead(path);
		}

		public static string TakeTextAnswer()
		{
			string answer = textAnswer;
			textAnswer = null;
			return answer;
		}

		public static void NextFrame()
		{
			Touches.Clear();
			Buttons = 0;
			if (touching)
			{
				// A touch goes Up on the frame after its count reaches zero, so a tap reads Down
				// on one frame and Up on the next, and "touch x y 3" reads Down, Move, Move, Up.
				Touches.Add(Touch(touchFrames > 0 ? TouchStatus.Move : TouchStatus.Up));
				Step(ref touchFrames);
				return;
			}
			while (waitFrames == 0 && holdFrames == 0 && touchFrames == 0)
			{
				string line = Input.ReadLine();
				if (line == null)
				{
					EndOfInput();
					return;
				}
				Read(line.Trim());
			}
			if (touchFrames > 0)
			{
				touching = true;
				Touches.Add(Touch(TouchStatus.Down));
				Step(ref touchFrames);
			}
			else if (holdFrames > 0)
			{
				Buttons = holdButtons;
				holdFrames--;
			}
			else
			{
				waitFrames--;
			}
		}

		static void Step(ref int frames)
		{
			if (frames > 0)
			{
				frames--;
			}
			else
			{
				touching = false;
			}
		}

		static TouchData Touch(TouchStatus status)
		{
			TouchData touch = new TouchData();
			touch.X = touchX;
			touch.Y = touchY;
			touch.Status = status;
			return touch;
		}

		static void Read(string line)
		{
			if (line.Length == 0 || line.StartsWith("#"))
			{
				return;
			}
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch (words[0])
				{
				case "wait":
					waitFrames = Number(words[1]);
					return;
				case "hold":
					GamePadButtons buttons = 0;
					foreach (string name in words[1].Split('+'))
					{
						buttons |= (GamePadButtons)Enum.Parse(typeof(GamePadButtons), name, true);
					}
					holdButtons = buttons;
					holdFrames = Number(words[2]);
					return;
				case "tap":
				case "touch":
					// Script coordinates are screen pixels, centred and scaled to the screen size:
					// "tap 480 272" gives 0, 0 and "tap 960 544" gives 0.5, 0.5.
					touchX = float.Parse(words[1], CultureInfo.InvariantCulture) / ScreenWidth - 0.5f;
					touchY = float.Parse(words[2], CultureInfo.InvariantCulture) / ScreenHeight - 0.5f;
					touchFrames = words[0] == "tap" ? 1 : Number(words[3]);
					return;
				case "text":
					textAnswer = line.Substring(4).Trim();
					return;
				case "show":
					if (ShowScene != null)
					{
						ShowScene();
					}
					if (ShowUI != null)
					{
						ShowUI();
					}
					return;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
			}
			Console.Error.WriteLine("[device] cannot read: " + line);
		}

		static int Number(string word)
		{
			int n = int.Parse(word, CultureInfo.InvariantCulture);
			if (n < 0)
			{
				throw new FormatException();
			}
			return n;
		}
	}
}
