using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace RLC3.Tests
{
	public class OptionTests
	{
		static string Write(Form1 f)
		{
			H.Set(f, "OutFile", Path.Combine(H.Dir, "out.html"));
			H.Click(f, "WriteButton");
			return H.Read("out.html");
		}

		[Fact]
		public void ListedTrackIsShownByItsRegisteredName()
		{
			Form1 f = H.Start();
			File.WriteAllText(Path.Combine(H.Dir, "RLC_trackname.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<RLC_trackname version=\"1.0\"><game name=\"GTR2\"><Track path=\"2003_Monza\" name=\"Autodromo di Monza\" /></game></RLC_trackname>");
			H.C<CheckBox>(f, "SetTrack").Checked = true;
			H.Set(f, "RaceLog", H.Monza("race.txt"));
			H.Click(f, "LoadButton");
			Assert.Contains("Autodromo di Monza<br />", Write(f));
		}

		[Fact]
		public void ReplayWrittenAfterTheRaceIsCopiedAndLinked()
		{
			Form1 f = H.Start();
			Directory.CreateDirectory(Path.Combine(H.Dir, "GTR2", "ReplayData"));
			string vcr = Path.Combine(H.Dir, "GTR2", "ReplayData", "race.vcr");
			File.WriteAllText(vcr, "replay");
			File.SetLastWriteTime(vcr, new DateTime(2008, 1, 12, 21, 30, 0).AddSeconds(324 + 300));
			H.C<CheckBox>(f, "Replay").Checked = true;
			H.Set(f, "PathGTR2", Path.Combine(H.Dir, "GTR2"));
			H.Set(f, "RaceLog", H.Monza("race.txt"));
			H.Click(f, "LoadButton");
			Assert.Contains("<a href=\"out.vcr\">&gt;Replay File Download</a>", Write(f));
			Assert.Equal("replay", H.Read("out.vcr"));
		}

		[Fact]
		public void QuickMarkCarImageAndTimeGraphScale()
		{
			Form1 f = H.Start();
			File.WriteAllText(Path.Combine(H.Dir, "RLC_image.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<RLC_Carimage version=\"1.0\"><game name=\"GTR2\"><CarType name=\"Car Alice\"><Path team=\"none\">img/alice.jpg</Path></CarType></game></RLC_Carimage>");
			H.Set(f, "RaceLog", H.Monza("race.txt"));
			H.Click(f, "LoadButton");
			string page = Write(f);
			Assert.Contains("<!-- RLC 3.0.0 -->", page);
			Assert.DoesNotContain("background-image", page);
			byte[] auto = File.ReadAllBytes(Path.Combine(H.Dir, "out_2.png"));

			H.C<CheckBox>(f, "QuickMode").Checked = true;
			H.C<CheckBox>(f, "BackImage").Checked = true;
			H.C<ComboBox>(f, "TGModeBox").SelectedIndex = 4;
			H.Set(f, "TGSec", "30");
			page = Write(f);
			Assert.Contains("<!-- RLC 3.0.0q -->", page);
			Assert.Contains("<table summary=\"Race results\" style=\"background-image:url('img/alice.jpg')\">", page);
			Assert.NotEqual(auto, File.ReadAllBytes(Path.Combine(H.Dir, "out_2.png")));
		}
	}
}
