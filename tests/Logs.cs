using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RLC3.Tests
{
	// テスト用の作業フォルダ、Form1 の操作、ログファイルの書き出し
	static class H
	{
		public static string Dir;

		// 作業フォルダを App.ExePath にして Form1 を開く（Program.Main と同じ App の設定）
		public static Form1 Start()
		{
			Dir = Path.Combine(Path.GetTempPath(), "rlc3_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			App.Name = "RLC 3.0.0";
			App.ExePath = Dir;
			App.SP = Path.DirectorySeparatorChar.ToString();
			App.TrackListDoc = null;
			App.CarImageDoc = null;
			ApSet.RE = null;
			ApSet.SE = new Series();
			Form1 f = new Form1();
			f.Show();
			return f;
		}

		public static T C<T>(Form f, string name) where T : Control { return (T)f.Controls.Find(name, true)[0]; }
		public static void Set(Form f, string name, string text) { C<TextBox>(f, name).Text = text; }
		public static void Click(Form f, string name) { C<Button>(f, name).PerformClick(); }
		public static string Read(string file) { return File.ReadAllText(Path.Combine(Dir, file)); }

		// GTR2 形式の .txt ログ（レースでも予選でも）
		public static string Txt(string file, string time, string scene, params string[] slots)
		{
			string s = "[Header]\nGame=GTR2\nTimeString=" + time + "\n\n[Race]\nScene=" + scene + "\nTrack Length=5000.0\n";
			for (int i = 0; i < slots.Length; i++) { s += string.Format("[Slot{0:000}]\n{1}", i, slots[i]); }
			File.WriteAllText(Path.Combine(Dir, file), s + "[END]\n");
			return Path.Combine(Dir, file);
		}

		// レースのスロット：ラップタイムを並べ、finished でなければ Engine でリタイヤ
		public static string Slot(string name, bool finished, params double[] laps)
		{
			string s = string.Format("Driver={0}\nVehicle=Car {0}\nTeam=Team {0}\nLaps={1}\n", name, laps.Length);
			double t = 0;
			for (int i = 0; i < laps.Length; i++)
			{
				s += string.Format(CultureInfo.InvariantCulture, "Lap=({0}, {1:0.000}, {2:0.000})\n", i, t, laps[i]);
				t += laps[i];
			}
			if (!finished) { return s + "RaceTime=DNF\nReason=1\n"; }
			return s + string.Format(CultureInfo.InvariantCulture, "RaceTime=0:{0:00}:{1:00.000}\n", (int)t / 60, t % 60);
		}

		public static string QSlot(string name, string best)
		{
			return string.Format("Driver={0}\nVehicle=Car {0}\nTeam=Team {0}\nBestLap={1}\n", name, best);
		}

		// rFactor 形式の .xml ログ
		public static string Xml(string file, string session, params string[] drivers)
		{
			string s = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<rFactorXML version=\"1.0\">\n<RaceResults>\n"
				+ "<TimeString>2008/01/12 20:00:00</TimeString>\n<Mod>Test.rfm</Mod>\n<TrackCourse>Test Circuit</TrackCourse>\n<TrackLength>4000.0</TrackLength>\n"
				+ "<" + session + ">\n<TimeString>2008/01/12 21:00:00</TimeString>\n<MostLapsCompleted>3</MostLapsCompleted>\n"
				+ string.Join("", drivers) + "</" + session + ">\n</RaceResults>\n</rFactorXML>\n";
			File.WriteAllText(Path.Combine(Dir, file), s);
			return Path.Combine(Dir, file);
		}

		public static string XDriver(string name, int pos, int grid, double best, params double[] laps)
		{
			string s = string.Format("<Driver>\n<Name>{0}</Name>\n<CarType>F1</CarType>\n<TeamName>Team</TeamName>\n<GridPos>{1}</GridPos>\n<Position>{2}</Position>\n", name, grid, pos);
			double t = 0;
			for (int i = 0; i < laps.Length; i++)
			{
				s += string.Format(CultureInfo.InvariantCulture, "<Lap num=\"{0}\" et=\"{1:0.000}\" s1=\"{2:0.000}\" s2=\"30.000\" s3=\"30.000\">{3:0.000}</Lap>\n", i + 1, t, laps[i] - 60, laps[i]);
				t += laps[i];
			}
			return s + string.Format(CultureInfo.InvariantCulture, "<BestLapTime>{0:0.000}</BestLapTime>\n<Laps>{1}</Laps>\n<FinishTime>{2:0.000}</FinishTime>\n<FinishStatus>Finished Normally</FinishStatus>\n</Driver>\n", best, laps.Length, t);
		}

		// Monza の 3 人のレース：Alice, Bob が完走、Carl は 1 周でリタイヤ
		public static string Monza(string file)
		{
			return Txt(file, "2008/01/12 21:30:00", @"GameData\Locations\Monza\2003_Monza.TRK",
				Slot("Alice", true, 110, 105, 106), Slot("Bob", true, 111, 106, 107), Slot("Carl", false, 115));
		}
	}
}
