/*
 * xUnit tests that drive Form1 through its controls or call WideCodes directly, then check the
 * HTML, images and CSV that are written, or the Success codes.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace RLC3.Tests
{
	public class EventTests
	{
		[Fact]
		public void TxtRaceWithQualLogGivesPageGraphsAndCsv()
		{
			Form1 f = H.Start();
			H.Set(f, "RaceLog", H.Monza("race.txt"));
			H.Set(f, "QualLog", H.Txt("qual.txt", "2008/01/12 21:00:00", @"GameData\Locations\Monza\2003_Monza.TRK",
				H.QSlot("Alice", "1:46.000"), H.QSlot("Bob", "1:44.000"), H.QSlot("Carl", "1:45.000")));
			H.Click(f, "LoadButton");
			H.Set(f, "OutFile", Path.Combine(H.Dir, "out.html"));
			H.C<System.Windows.Forms.CheckBox>(f, "OutCSV").Checked = true;
			H.Click(f, "WriteButton");

			string page = H.Read("out.html");
			string race = page.Substring(page.IndexOf("RACE_RESULTS"));
			// Compares positions in the text after RACE_RESULTS, so the race table must list
			// Alice, then Bob, then Carl.
			Assert.True(race.IndexOf(">Alice<") < race.IndexOf(">Bob<") && race.IndexOf(">Bob<") < race.IndexOf(">Carl<"));
			Assert.Contains(">Engine<", race);
			// Bob has the fastest of the three qualifying times (1:44.000 against 1:45.000 and
			// 1:46.000), so he must appear as qualify leader.
			Assert.Matches(@"Qualify Leader</td>\s*<td>Bob</td>", page);
			Assert.Contains("2003_Monza", page);
			// Two graph images must be written next to the page, named after it: out.png and
			// out_2.png.
			Assert.True(File.Exists(Path.Combine(H.Dir, "out.png")));
			Assert.True(File.Exists(Path.Combine(H.Dir, "out_2.png")));
			// The CSV is written next to the page, and its first line must start with the three
			// names in race order.
			Assert.StartsWith(",Alice,Bob,Carl,", H.Read("out.csv"));
		}

		[Fact]
		public void XmlRaceFindsItsQualifyingLogInTheSameFolder()
		{
			Form1 f = H.Start();
			H.Set(f, "RaceLog", H.Xml("race.xml", "Race",
				H.XDriver("Alice", 2, 2, 99, 100, 99, 99.5), H.XDriver("Bob", 1, 1, 98, 99, 98, 99)));
			string qual = H.Xml("2008_01_12_1Q.xml", "Qualify", H.XDriver("Alice", 1, 1, 95), H.XDriver("Bob", 2, 2, 96));
			H.Click(f, "LoadButton");
			// QualLog is left empty, so the qualifying file has to be found during loading and
			// recorded as Log_Qual.
			Assert.Equal(qual, ApSet.RE.Log_Qual);
			H.Set(f, "OutFile", Path.Combine(H.Dir, "rf.html"));
			H.Click(f, "WriteButton");

			string page = H.Read("rf.html");
			Assert.Matches(@"Qualify Leader</td>\s*<td>Alice</td>", page);
			Assert.Matches(@"Race Leader</td>\s*<td>Bob</td>", page);
			Assert.Contains("Test Circuit", page);
			Assert.True(File.Exists(Path.Combine(H.Dir, "rf.png")));
			Assert.True(File.Exists(Path.Combine(H.Dir, "rf_2.png")));
		}

		[Fact]
		public void LoadRefusesWhatIsNotALogAndAQualLogOfAnotherTrack()
		{
			H.Start();
			File.WriteAllText(Path.Combine(H.Dir, "note.txt"), "hello\n");
			// A text file that is not a log gives 3, which RaceError reports as not being a race
			// log.
			Assert.Equal(3, WideCodes.ReadEventLog(Path.Combine(H.Dir, "note.txt")).Success);

			RaceEvent Ev = WideCodes.ReadEventLog(H.Monza("race.txt"));
			Assert.Equal(1, Ev.Success);
			WideCodes.AddReadQLog(H.Txt("qual.txt", "2008/01/12 21:00:00", @"GameData\Locations\Spa\Spa.TRK", H.QSlot("Bob", "1:44.000")), Ev);
			// A qualifying log from another track gives 2 (success is 0 for this call, not 1), and
			// the event keeps no qualifying path or data.
			Assert.Equal(2, Ev.Success);
			Assert.Equal("", Ev.Log_Qual);
			Assert.False(Ev.Qual);
		}

		[Fact]
		public void AmpersandsAndALeadingTagInNamesAreWrittenAsHtml()
		{
			Form1 f = H.Start();
			H.Set(f, "RaceLog", H.Txt("race.txt", "2008/01/12 21:30:00", @"GameData\Locations\Monza\2003_Monza.TRK",
				H.Slot("[RLC]Tom&JerryWithAVeryLongName", true, 110, 105), H.Slot("Bob", true, 111, 106)));
			H.Click(f, "LoadButton");
			H.Set(f, "OutFile", Path.Combine(H.Dir, "amp.html"));
			H.C<System.Windows.Forms.CheckBox>(f, "OutLapList").Checked = true;
			H.Click(f, "WriteButton");

			string page = H.Read("amp.html");
			// Every "&" in the page must start an entity, meaning it is followed by a lowercase
			// letter or "#".
			Assert.DoesNotMatch("&[^a-z#]", page);
			Assert.Contains("<td>Car [RLC]Tom&amp;JerryWithAVeryLongName</td>", page);
			Assert.Contains("<td>Team [RLC]Tom&amp;JerryWithAVeryLongName</td>", page);
			Assert.Contains("<br />[RLC]Tom&amp;JerryWithAVeryLongName", page);
		}

		[Fact]
		public void ADriverInTwoSlotsKeepsOnlyTheLongerRun()
		{
			H.Start();
			RaceEvent Ev = WideCodes.ReadEventLog(H.Txt("race.txt", "2008/01/12 21:30:00", @"GameData\Locations\Monza\2003_Monza.TRK",
				H.Slot("Alice", false, 110), H.Slot("Bob", true, 111, 106, 107), H.Slot("Alice", true, 110, 105, 106)));
			Assert.Equal(1, Ev.Success);
			// The name given in two slots counts once, so Entry is 2 and matches the number of
			// entries in P.
			Assert.Equal(2, Ev.Entry);
			Assert.Equal(Ev.P.Count, Ev.Entry);
			// The Alice entry that is kept must have RunLap 3.
			Assert.Equal(3, Ev.P.Find(p => p.Name == "Alice").RunLap);
		}
	}
}
