/*
 * Turns race log files into HTML result pages, and combines several events into series pages.
 * ReadEventLog parses a text or XML log into a RaceEvent. AddReadQLog and SearchQLog attach
 * qualifying times, and Calc_missingData or Calc_missingDataXML rebuild absent lap and elapsed
 * times. Each Calc_*Rank helper sorts P by one key, stores 0-based positions and ID lists, then
 * re-sorts P by ID. Make_EventResult writes one event page with its PNG charts and an optional
 * CSV; it reads Stand_Final[0] and Stand_BestLap[0], so those lists must already be filled. A time
 * of 3600 marks a missing lap or qualifying time, and 86400 a missing elapsed or finish time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Xml;

namespace RLC3
{
    /// <summary>
    /// Every member is static and keeps no fields of its own; the cached track-name and car-image
    /// documents are stored on App, so a lookup result survives from one call to the next.
    /// </summary>
    public static class WideCodes
    {
        #region http/html出力用
        /// <summary>
        /// Series standings order: higher TotalPoint first, then more wins, then lower ID, so two
        /// different players never compare equal. Example: 30 points with 2 wins against 30 points
        /// with 1 win returns -1, so the two-win player ranks ahead.
        /// </summary>
        private static int CompareSeriesPoint(SeriesPerson x, SeriesPerson y)
        {
            if (x.TotalPoint > y.TotalPoint) { return -1; }
            if (x.TotalPoint < y.TotalPoint) { return 1; }
            if (x.Times_Won > y.Times_Won) { return -1; }
            if (x.Times_Won < y.Times_Won) { return 1; }
            if (x.ID > y.ID) { return 1; }
            if (x.ID < y.ID) { return -1; }
            return 0;
        }
        /// <summary>
        /// Orders players by more entries first, then by more laps run, then by lower ID; two
        /// distinct IDs always give a definite order.
        /// </summary>
        private static int CompareSeriesEntry(SeriesPerson x, SeriesPerson y)
        {
            if (x.Times_Entry > y.Times_Entry) { return -1; }
            if (x.Times_Entry < y.Times_Entry) { return 1; }
            if (x.RunLap > y.RunLap) { return -1; }
            if (x.RunLap < y.RunLap) { return 1; }
            if (x.ID > y.ID) { return 1; }
            if (x.ID < y.ID) { return -1; }
            return 0;
        }
        /// <summary>
        /// Used by make_EventList for the player table: most laps run first, then most entries,
        /// then lower ID.
        /// </summary>
        private static int CompareSeriesLaps(SeriesPerson x, SeriesPerson y)
        {
            if (x.RunLap > y.RunLap) { return -1; }
            if (x.RunLap < y.RunLap) { return 1; }
            if (x.Times_Entry > y.Times_Entry) { return -1; }
            if (x.Times_Entry < y.Times_Entry) { return 1; }
            if (x.ID > y.ID) { return 1; }
            if (x.ID < y.ID) { return -1; }
            return 0;
        }
        /// <summary>
        /// Most-selected car first; ties go to the lower ID, which is the order in which
        /// calc_series first met each car name.
        /// </summary>
        private static int CompareSeriesCar(SeriesCar x, SeriesCar y)
        {
            if (x.Times_Select > y.Times_Select) { return -1; }
            if (x.Times_Select < y.Times_Select) { return 1; }
            if (x.ID > y.ID) { return 1; }
            if (x.ID < y.ID) { return -1; }
            return 0;
        }
        /// <summary>
        /// Ascending by Date. Unlike the other comparers here it has no ID tie-break, so events
        /// with the same Date compare equal, and List.Sort, which is not stable, may leave them in
        /// any order.
        /// </summary>
        public static int CompareSEvent(RegEvent x, RegEvent y)
        {
            if (x.Date > y.Date) { return 1; }
            if (x.Date < y.Date) { return -1; }
            return 0;
        }

        /// <summary>
        /// Walks the events in OS.Rs in order, reading SEt.Reg at the same index. Each entry of
        /// rEv.P is added to a per-player record in OS.Sp, matched by name through OS.PlayerList.
        /// When Out_CarSelect is on, it is also added to a per-car record in OS.Sc, matched through
        /// the local CarList. The point table has 18 slots: slot 0 is the pole bonus, slots 1 to 15
        /// the scoring places, slot 16 any later place or a retirement, and slot 17 the fastest-lap
        /// bonus.
        /// </summary>
        public static void calc_series(Series SEt, OutSeries OS, ProgressBar PB)
        {
            // One progress step per event, taken after each event at the end of the outer loop.
            PB.Step = 1;
            List<string> CarList = new List<string>();

            // Default point table from the series setting. Slots the string does not supply stay
            // 0, so "0,10,6,4" gives 10, 6 and 4 points to the first three places and nothing from
            // 4th place on.
            string[] dp = SEt.Point.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int[] point = new int[18];
            for (int cc = 0; cc < dp.Length; cc++) { point[cc] = System.Convert.ToInt32(dp[cc]); }

            //各種変数の準備
            int[] iPoint = new int[18];
            // cc_ev indexes the event, its SEt.Reg entry and each player's Point and Won arrays,
            // so OS.Rs and SEt.Reg must be in the same order and of at least the same length.
            int cc_ev = 0;
            foreach (RaceEvent rEv in OS.Rs)
            {
                // A non-empty per-event Point string replaces the whole table for that event, and
                // it must hold all 18 values because all 18 are read. An empty string copies the
                // default table instead.
                if (SEt.Reg[cc_ev].Point != "")
                {
                    dp = SEt.Reg[cc_ev].Point.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int cc = 0; cc < 18; cc++) { iPoint[cc] = System.Convert.ToInt32(dp[cc]); }
                }
                else
                {
                    for (int cc = 0; cc < 18; cc++) { iPoint[cc] = point[cc]; }
                }

                // Series totals: laps and entries are summed over events, and TotalLength is laps
                // times the per-lap course length, in metres, since the overview divides it by
                // 1000 to show km.
                OS.TotalLap += rEv.Lap;
                OS.TotalLength += (rEv.Lap * rEv.Cource_Length);
                OS.TotalPlayer += rEv.P.Count;

                // position is the entry's index in rEv.P, so that list is read as finishing order
                // with 0 as the winner; ExRtPos is the separate scoring place used to index the
                // point table.
                int position = 0;
                int ExRtPos = 0;
                // ExRtPos counts 1-based scoring places. With PExRetire set, retired entries do
                // not advance it, so finishers behind them move up. Example: A finished, B
                // retired, C finished gives A slot 1, B slot 16 and C slot 2. Without PExRetire
                // every entry advances. The cap at 16 puts 16th place and later on slot 16.
                foreach (EventPerson P in rEv.P)
                {
                    //除外制度時の順位の確定
                    if (P.Reason == "-" || !SEt.PExRetire) { ExRtPos++; if (ExRtPos > 16) { ExRtPos = 16; } }

                    //プレイヤー情報
                    int sID;
                    // Linear lookup by exact name. When the loop runs off the end, sID equals the
                    // count, which marks a player not seen before.
                    for (sID = 0; sID < OS.PlayerList.Count; sID++) { if (OS.PlayerList[sID] == P.Name) { break; } }
                    if (sID == OS.PlayerList.Count)
                    {
                        //新規プレイヤーなら
                        OS.PlayerList.Add(P.Name);
                        // The new record is appended at index sID, so OS.Sp and OS.PlayerList stay
                        // parallel and ID equals the list index; both lists must already be
                        // index-aligned on entry.
                        OS.Sp.Add(new SeriesPerson());
                        OS.Sp[sID].ID = sID;
                        OS.Sp[sID].Name = P.Name;
                        OS.Sp[sID].Point = new int[OS.Rs.Count];
                        // -1 marks an event the player did not enter. It renders as an empty
                        // standings cell and is skipped by the final total, unlike a real score of
                        // 0.
                        for (int cc = 0; cc < OS.Sp[sID].Point.Length; cc++) { OS.Sp[sID].Point[cc] = -1; }
                        OS.Sp[sID].Won = new bool[OS.Rs.Count];
                    }

                    //成績の集計
                    OS.Sp[sID].Times_Entry++;
                    // Finish_Addup sums 1-based places for the average. Finish_Best keeps the
                    // 0-based minimum and is converted to 1-based once all events are processed.
                    OS.Sp[sID].Finish_Addup += (position + 1);
                    if (position < OS.Sp[sID].Finish_Best) { OS.Sp[sID].Finish_Best = position; }

                    // A Reason of "-" is what both log readers store for a normal finish; any
                    // other Reason counts as a retirement.
                    if (P.Reason != "-")
                    {
                        OS.Sp[sID].Times_Retire++;
                    }
                    else
                    {
                        // A separate sum over finished races only, which make_PlayerRecord
                        // averages over entries minus retirements.
                        OS.Sp[sID].Finish_Addup_Noretire += (position + 1);
                    }

                    // Only the first entry of the list counts as a win, whatever its Reason.
                    if (position == 0) { OS.Sp[sID].Times_Won++; OS.Sp[sID].Won[cc_ev] = true; }

                    // A normal finisher, or any entry when retirements are not excluded, takes the
                    // slot for its scoring place; a retirement under PExRetire takes slot 16.
                    if (P.Reason == "-" || !SEt.PExRetire)
                    {
                        OS.Sp[sID].Point[cc_ev] = iPoint[ExRtPos];
                    }
                    else
                    {
                        OS.Sp[sID].Point[cc_ev] = iPoint[16];
                    }

                    // A Pos_BestLap of 0 means the event's fastest lap, and slot 17 is added on
                    // top of the place points.
                    if (P.Pos_BestLap == 0) { OS.Sp[sID].Times_Fastest++; OS.Sp[sID].Point[cc_ev] += iPoint[17]; }

                    // The top-three count uses list position, not ExRtPos, so retired entries
                    // ahead still occupy places.
                    if (position < 3) { OS.Sp[sID].Times_Top3++; }

                    //予選集計
                    if (rEv.Qual == true)
                    {
                        // Qualifying figures only count events that had qualifying, so Qual_Count
                        // can be lower than Times_Entry. A Pos_Qual of 0 is pole position and
                        // earns slot 0 on top of the other points.
                        OS.Sp[sID].Qual_Count++;
                        OS.Sp[sID].Qual_Addup += (P.Pos_Qual + 1);
                        if (P.Pos_Qual < OS.Sp[sID].Qual_Best) { OS.Sp[sID].Qual_Best = P.Pos_Qual; }

                        if (P.Pos_Qual == 0) { OS.Sp[sID].Times_Pole++; OS.Sp[sID].Point[cc_ev] += iPoint[0]; }
                    }

                    //距離 周回集計
                    OS.Sp[sID].RunLap += P.RunLap;
                    // RunLap_Base adds the full race distance for every entry, so RunLap /
                    // RunLap_Base is the share of scheduled laps completed; the two length fields
                    // do the same in metres.
                    OS.Sp[sID].RunLap_Base += rEv.Lap;
                    OS.Sp[sID].RunLength += (P.RunLap * rEv.Cource_Length);
                    OS.Sp[sID].RunLength_Base += (rEv.Lap * rEv.Cource_Length);

                    //自動車集計
                    if (SEt.Out_CarSelect)
                    {
                        int cID;
                        // Cars are matched by exact name through the local CarList, whose index
                        // doubles as the index into OS.Sc. OS.Sc must therefore be empty when this
                        // method starts, or the two lists would not line up.
                        for (cID = 0; cID < CarList.Count; cID++) { if (CarList[cID] == P.CarName) { break; } }
                        if (cID == CarList.Count)
                        {
                            //新規車種
                            CarList.Add(P.CarName);
                            OS.Sc.Add(new SeriesCar());
                            OS.Sc[cID].ID = cID;
                            OS.Sc[cID].Name = P.CarName;
                        }
                        // Times_Select counts every entry that used this car; it is the numerator
                        // of the selection rate in make_CarSelect.
                        OS.Sc[cID].Times_Select++;
                        // Adds the player's points for this event to the car's total. Those points
                        // already include the pole and fastest-lap bonuses added above.
                        OS.Sc[cID].Point += OS.Sp[sID].Point[cc_ev];
                        // Car podiums and wins also follow list position, not the scoring place.
                        if (position < 3)
                        {
                            OS.Sc[cID].Times_Top3++;
                            if (position == 0)
                            {
                                OS.Sc[cID].Times_Won++;
                            }
                        }
                    }

                    //for文用の変数加算
                    position++;
                }
                // Move on to the next event's Reg entry and array slot.
                cc_ev++;
                PB.PerformStep();
                PB.Update();
            }

            {
                // Final pass per player. Only positive event points are summed, so the -1
                // not-entered marks never subtract. The 0-based best places are turned 1-based for
                // display.
                for (int cc = 0; cc < OS.Sp.Count; cc++)
                {
                    foreach (int iP in OS.Sp[cc].Point)
                    {
                        if (iP > 0) { OS.Sp[cc].TotalPoint += iP; }
                    }
                    OS.Sp[cc].Finish_Best++;
                    OS.Sp[cc].Qual_Best++;
                }
            }
        }

        /// <summary>
        /// Writes the standings page &lt;OutFolder&gt;&lt;OutFileName&gt;.html: a points grid with
        /// one column per event, grouped course headers, heat-aware date links and a legend of the
        /// point table. OS.Sp is re-sorted by CompareSeriesPoint here, and later callers see that
        /// order. The HTML is built in a memory stream and then copied line by line to the file in
        /// OS.Encode.
        /// </summary>
        public static void make_DriverPoint(Series SEt, OutSeries OS, ProgressBar PB)
        {
            // Progress advances by 13 per event, inside the date-link loop further down.
            PB.Step = 13;
            OS.Sp.Sort(CompareSeriesPoint);
            using (MemoryStream MS = new MemoryStream(51200))
            using (StreamWriter HT = new StreamWriter(MS, System.Text.Encoding.GetEncoding(OS.Encode), MS.Capacity))
            {

                //HTMLヘッダ部の作成
                makeHTML_header(HT, OS.DocType, System.Text.Encoding.GetEncoding(OS.Encode));

                // Venom is set when OutFolder matches this fixed folder pattern; it adds a
                // script-type meta tag here and a script include at the end of the page.
                string reg = @"\\\\results\.example\\HTTP\\RaceResult\\[^\\]+\\";
                bool Venom = Regex.IsMatch(SEt.OutFolder, reg);
                if (Venom) { HT.WriteLine("<meta http-equiv=\"Content-Script-Type\" content=\"text/javascript\" />"); }

                // The title tag gets the series title with any markup stripped; the h1 below
                // writes the title with its markup.
                HT.WriteLine("<title>{0}</title>", System.Text.RegularExpressions.Regex.Replace(SEt.Title, "<[^>]*?>", ""));
                // Both the stylesheet and the recorded output title come from the first event, so
                // OS.Rs must not be empty.
                HT.WriteLine("<link rel=\"stylesheet\" type=\"text/css\" href=\"{0}\" />", Get_CSSName(OS.Rs[0].Title));
                // make_EventList adds this title only when no standings page is written, so each
                // series records it once.
                OS.OutTitles.Add(OS.Rs[0].Title);

                HT.WriteLine("</head>");
                HT.WriteLine();

                // The SERIES body id is shared with the event-list page, so both pages are styled
                // the same way.
                HT.WriteLine("<body id=\"SERIES\">");

                HT.WriteLine("<h1>{0}</h1>", SEt.Title);
                HT.WriteLine();

                //サーキットログへのリンク
                if (SEt.Out_EventList || SEt.Out_PlayerRecord || SEt.Out_CarSelect)
                {
                    // Links to the _000 page written by make_EventList, which exists only when at
                    // least one of these three parts is enabled.
                    HT.WriteLine("<p><a href=\"{0}_000.html\">&gt;Event List</a></p>", SEt.OutFileName);
                }


                //各種成績の出力
                //ドライバーポイント
                HT.WriteLine("<h2>Driver Standings</h2>");
                HT.WriteLine("<table summary=\"Drivers Point Standings\" id=\"POINT_RESULTS\">");
                HT.WriteLine("  <colgroup>");
                HT.WriteLine("    <col class=\"col_posi\" />");
                HT.WriteLine("    <col class=\"col_name\" />");
                HT.WriteLine("    <col class=\"col_tota\" span=\"2\" />");
                // One point column per registered event. The body writes one cell per OS.Rs entry,
                // so the two counts are expected to match.
                HT.WriteLine("    <col class=\"col_poin\" span=\"{0:0}\" />", SEt.Reg.Count);
                HT.WriteLine("  </colgroup>");

                HT.WriteLine("  <thead>");
                HT.WriteLine("    <tr class=\"t_head\">");
                HT.WriteLine("      <td rowspan=\"2\">Pos</td>");
                HT.WriteLine("      <td rowspan=\"2\">Driver Name</td>");
                HT.WriteLine("      <td rowspan=\"2\">Total<br />Point</td>");
                HT.WriteLine("      <td rowspan=\"2\">Ave.<br />Point</td>");

                //ここでコース名列の出力
                string lastName = "";
                int lastCol = 0;
                Font f = new Font("Arial", 14, GraphicsUnit.Pixel);
                string str;
                int w;
                bool reduc;
                // First header row: consecutive events at the same Course_IDName share one cell
                // with a colspan. For the XML-log title the full course name is shown, for the
                // others the ID name. Example: three events at one course followed by one at
                // another give a cell with colspan 3 and a single cell.
                for (int cc = 0; cc < OS.Rs.Count; cc++)
                {
                    // The title compared here is the one ReadLog_xml assigns.
                    if (OS.Rs[cc].Title == "rFactor") { str = OS.Rs[cc].Course_FullName; }
                    else { str = OS.Rs[cc].Course_IDName; }

                    // lastName is empty at the start of each group; while the name stays the same,
                    // the column count grows.
                    if (lastName == "") { lastName = str; lastCol = 1; }
                    else if (lastName == str) { lastCol++; }

                    // A group closes at the last event, or where the next event's Course_IDName
                    // differs.
                    if ((cc == OS.Rs.Count - 1) || (OS.Rs[cc].Course_IDName != OS.Rs[cc + 1].Course_IDName))
                    {
                        // Display clean-up: one upper-case course token is title-cased, and
                        // underscores become spaces.
                        lastName = lastName.Replace("ANDERSTORP", "Anderstorp").Replace("_", " ");
                        w = TextRenderer.MeasureText(lastName, f).Width;

                        // If the name's width at 14 px is more than 35 px per spanned column, the
                        // words Raceway and Circuit are removed and the small-text class is added.
                        // Example: a 120 px name over 3 columns (105 px) is shortened.
                        if (w > lastCol * 35)
                        {
                            reduc = true;
                            lastName = System.Text.RegularExpressions.Regex.Replace(lastName, "([Rr]aceway|[Cc]ircuit)", "");
                        }
                        else { reduc = false; }

                        // A one-event group gets no colspan attribute; reduc adds the smal2 class
                        // in either form.
                        if (lastCol == 1)
                        {
                            HT.WriteLine("      <td{1}>{0}</td>", lastName, reduc ? " class=\"smal2\"" : "");
                        }
                        else
                        {
                            HT.WriteLine("      <td colspan=\"{1:0}\"{2}>{0}</td>", lastName, lastCol, reduc ? " class=\"smal2\"" : "");
                        }
                        // Clearing lastName starts the next group.
                        lastName = "";
                    }
                }
                f.Dispose();
                //コース名列終了

                HT.WriteLine("    </tr>");

                HT.WriteLine("    <tr class=\"t_head\">");

                //ここでどこかに遷移するリンク列の出力
                lastCol = 0;
                string lastDate = "";
                bool HEAT = false;
                double pDiff = 10.0;

                // Second header row: one date link per event. Events starting less than 3 hours
                // after the previous start count as heats of one meeting, labelled with the
                // meeting's first date and a running HEAT number. Example: starts at 10:00, 11:00
                // and 20:00 on one day give HEAT1, HEAT2, then a plain date.
                for (int cc = 0; cc < OS.Rs.Count; cc++)
                {
                    lastCol++;
                    // A gap of 3 hours or more since the previous start ends any open heat group.
                    if (cc > 0)
                    {
                        TimeSpan sp = OS.Rs[cc].Time_start.Subtract(OS.Rs[cc - 1].Time_start);
                        pDiff = sp.TotalHours;
                        if (pDiff >= 3.0) { HEAT = false; }
                    }
                    // A next event within 3 hours opens a group here, restarting the count at 1.
                    // While the group stays open, lastCol keeps counting from the increment above.
                    if (cc < OS.Rs.Count - 1)
                    {
                        pDiff = OS.Rs[cc + 1].Time_start.Subtract(OS.Rs[cc].Time_start).TotalHours;
                        if (pDiff < 3.0 && !HEAT)
                        {
                            HEAT = true;
                            lastDate = OS.Rs[cc].Time_start.ToString("M/d");
                            lastCol = 1;
                        }
                    }

                    if (HEAT)
                    {
                        // Only the file name is linked, so the event pages must sit in the same
                        // folder as this page.
                        HT.WriteLine("      <td><a href=\"{0}\">{1}<br />HEAT{2:0}</a></td>", Path.GetFileName(OS.Rs[cc].OutFileName), lastDate, lastCol);
                    }
                    else
                    {
                        HT.WriteLine("      <td><a href=\"{0}\">{1:M/d}</a></td>", Path.GetFileName(OS.Rs[cc].OutFileName), OS.Rs[cc].Time_start);
                    }

                    // Each event advances the progress bar by 13, the step set at the top.
                    PB.PerformStep();
                    PB.Update();
                }
                //どこかに遷移するリンク列終了
                HT.WriteLine("    </tr>");
                HT.WriteLine("  </thead>");

                HT.WriteLine("  <tbody>");

                //プレイヤーごとのループ
                lastCol = 0;
                // One row per player in points order. The break relies on the descending sort:
                // every later player also has 0 points and is left off.
                for (int cc = 0; cc < OS.Sp.Count; cc++)
                {
                    if (OS.Sp[cc].TotalPoint == 0) { break; }//ポイント無しの表示はスルー

                    //順位の確定
                    if (cc == 0 || (OS.Sp[cc].TotalPoint < OS.Sp[cc - 1].TotalPoint))
                    {
                        // Tied totals share a place, because the place moves to cc + 1 only when
                        // the total drops. Totals 50, 50 and 40 show places 1, 1 and 3.
                        lastCol = cc + 1;
                    }

                    // Row classes alternate by list index, independent of shared places.
                    HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(cc));
                    HT.WriteLine("      <td>{0:0}</td>", lastCol);
                    HT.WriteLine("      <td class=\"left\">{0}</td>", OS.Sp[cc].Name_safe);
                    HT.WriteLine("      <td>{0:0}</td>", OS.Sp[cc].TotalPoint);
                    // The average is taken over all entries, including events that scored 0.
                    HT.WriteLine("      <td>{0:0.0}</td>", (float)OS.Sp[cc].TotalPoint / (float)OS.Sp[cc].Times_Entry);

                    for (int cc_ev = 0; cc_ev < OS.Rs.Count; cc_ev++)
                    {
                        // A -1 means the player did not start that event and gives an empty cell;
                        // events the player won get the top class.
                        if (OS.Sp[cc].Point[cc_ev] >= 0)
                        {
                            HT.WriteLine("      <td{1}>{0:0}</td>", OS.Sp[cc].Point[cc_ev], OS.Sp[cc].Won[cc_ev] ? " class=\"top\"" : "");
                        }
                        else
                        {
                            HT.WriteLine("      <td></td>");
                        }
                    }

                    HT.WriteLine("    </tr>");
                }

                HT.WriteLine("  </tbody>");
                HT.WriteLine("</table>");
                HT.WriteLine("<p>When the date part is clicked, details of the race are displayed.</p>");
                HT.WriteLine();

                //ポイント制度
                HT.WriteLine("<h2>Point scale</h2>");

                HT.WriteLine("<table summary=\"Point scale\">");

                HT.WriteLine("  <thead>");
                HT.WriteLine("    <tr class=\"head\">");
                HT.WriteLine("      <td>Condition</td>");
                HT.WriteLine("      <td>Point awarded</td>");
                HT.WriteLine("    </tr>");
                HT.WriteLine("  </thead>");

                HT.WriteLine("  <tbody>");

                // The legend re-reads the default table from SEt.Point, so per-event overrides do
                // not appear here.
                String[] dispoint = SEt.Point.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int[] pointw = new int[18];
                for (int cc = 0; cc < dispoint.Length; cc++)
                {
                    pointw[cc] = System.Convert.ToInt32(dispoint[cc]);
                }

                // lino starts at 1 and is pre-incremented, so the first legend row uses class
                // 'odd'.
                int lino = 1;

                // Finds the last place whose points differ from the next place; every place after
                // it shares one value. Example: 0,10,8,6,5,4,3,2,1 followed by zeros stops at 8,
                // so rows for the leader to 8th are listed.
                for (lastCol = 15; lastCol > 0; lastCol--)
                {
                    if (pointw[lastCol] != pointw[lastCol + 1]) { break; }
                }
                // lastCol reaches 0 only when places 1 to 16 all score the same; then no per-place
                // rows are written.
                if (lastCol > 0)
                {
                    for (int cc = 1; cc <= lastCol; cc++)
                    {
                        switch (cc)
                        {
                            case 1:
                                lastName = "Race leader";
                                break;
                            case 2:
                                lastName = "Finish 2nd";
                                break;
                            case 3:
                                lastName = "Finish 3rd";
                                break;
                            default:
                                lastName = String.Format("Finish {0:0}th", cc);
                                break;
                        }
                        HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(++lino));
                        HT.WriteLine("      <td>{0}</td>", lastName);
                        HT.WriteLine("      <td>{0:0}</td>", pointw[cc]);
                        HT.WriteLine("    </tr>");
                    }
                }

                // Slots 16, 0 and 17 get a legend row only when they award something.
                if (pointw[16] > 0)
                {
                    HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(++lino));
                    HT.WriteLine("      <td>Finish other position</td>");
                    HT.WriteLine("      <td>{0:0}</td>", pointw[16]);
                    HT.WriteLine("    </tr>");
                }

                if (pointw[0] > 0)
                {
                    HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(++lino));
                    HT.WriteLine("      <td>Qualifying leader</td>");
                    HT.WriteLine("      <td>{0:0}</td>", pointw[0]);
                    HT.WriteLine("    </tr>");
                }
                if (pointw[17] > 0)
                {
                    HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(++lino));
                    HT.WriteLine("      <td>Fastest lap</td>");
                    HT.WriteLine("      <td>{0:0}</td>", pointw[17]);
                    HT.WriteLine("    </tr>");
                }

                HT.WriteLine("  </tbody>");
                HT.WriteLine("</table>");
                HT.WriteLine();

                // The closing script include that pairs with the Venom meta tag above.
                if (Venom)
                {
                    //javascriptを読み込む
                    HT.WriteLine("<script type=\"text/javascript\" src=\"../../acc10.js\"></script>");
                }

                // The page ends with an HTML comment carrying App.Name.
                HT.WriteLine("<!-- {0} -->", App.Name);
                HT.WriteLine("</body>");
                HT.WriteLine("</html>");

                // The flush must come before the rewind; otherwise the buffered tail of the page
                // would be missing from the copy.
                HT.Flush();
                MS.Position = 0;

                using (StreamReader SR = new StreamReader(MS, System.Text.Encoding.GetEncoding(OS.Encode)))
                {
                    // OutFolder is concatenated directly, so it must already end with a path
                    // separator.
                    str = string.Format("{0}{1}.html", SEt.OutFolder, SEt.OutFileName);
                    using (StreamWriter SW = new StreamWriter(str, false, System.Text.Encoding.GetEncoding(OS.Encode)))
                    {
                        while (!SR.EndOfStream)
                        {
                            // DocType 401 selects HTML 4.01, so the XHTML-style ' />' written
                            // throughout is turned into '>'. Other types are copied as written.
                            if (OS.DocType == 401)
                            {
                                SW.WriteLine(SR.ReadLine().Replace(" />", ">"));
                            }
                            else
                            {
                                SW.WriteLine(SR.ReadLine());
                            }
                        }
                        SW.Close();
                    }

                    HT.Close();
                    SR.Close();
                    MS.Close();
                }
            }
        }

        /// <summary>
        /// Writes the companion page &lt;OutFileName&gt;_000.html: a series overview, then the
        /// event list, player table and car table as enabled. OS.Sp is re-sorted by laps, so its
        /// order after this call differs from the one make_DriverPoint leaves. Output takes the
        /// same buffer-then-copy path as the standings page.
        /// </summary>
        public static void make_EventList(Series SEt, OutSeries OS, ProgressBar PB)
        {
            OS.Sp.Sort(CompareSeriesLaps);
            using (MemoryStream MS = new MemoryStream(51200))
            using (StreamWriter HT = new StreamWriter(MS, System.Text.Encoding.GetEncoding(OS.Encode), MS.Capacity))
            {
                //HTMLヘッダ部の作成
                makeHTML_header(HT, OS.DocType, System.Text.Encoding.GetEncoding(OS.Encode));

                // Same Venom folder test and meta tag as on the standings page.
                string reg = @"\\\\results\.example\\HTTP\\RaceResult\\[^\\]+\\";
                bool Venom = Regex.IsMatch(SEt.OutFolder, reg);
                if (Venom) { HT.WriteLine("<meta http-equiv=\"Content-Script-Type\" content=\"text/javascript\" />"); }

                HT.WriteLine("<title>{0}</title>", System.Text.RegularExpressions.Regex.Replace(SEt.Title, "<[^>]*?>", ""));
                HT.WriteLine("<link rel=\"stylesheet\" type=\"text/css\" href=\"{0}\" />", Get_CSSName(OS.Rs[0].Title));
                // The output title is recorded here only when no standings page was made, so each
                // series adds it once.
                if (!SEt.Out_DriverPoint) { OS.OutTitles.Add(OS.Rs[0].Title); }

                //ソートスクリプトも必要
                HT.WriteLine("<script type=\"text/javascript\" src=\"tablesort.js\"></script>");

                HT.WriteLine("</head>");
                HT.WriteLine();

                HT.WriteLine("<body id=\"SERIES\">");
                HT.WriteLine("<h1>{0}</h1>", SEt.Title);
                HT.WriteLine();

                // A link back to the standings page, written only when that page is produced.
                if (SEt.Out_DriverPoint)
                {
                    HT.WriteLine("<p><a href=\"{0}.html\">&gt;Driver Standings</a></p>", SEt.OutFileName);
                }
                // The note tells readers that clicking a header sorts the table with the script
                // included above.
                HT.WriteLine("<p>表のヘッダーをクリックするとその項目で表を並べ替えます。<br />表が大きいときはちょっと時間が掛かります。（JavaScriptを使用）</p>");
                HT.WriteLine();

                //Series Over View 文は必須
                make_SeriesOver(HT, OS, SEt);

                // The three tables read OS as calc_series left it; make_EventList_d also re-sorts
                // every event's P by finishing place.
                if (SEt.Out_EventList) { make_EventList_d(HT, OS); } //個別イベントリスト

                if (SEt.Out_PlayerRecord) { make_PlayerRecord(HT, OS); }//プレイヤライストリスト

                if (SEt.Out_CarSelect) { make_CarSelect(HT, OS); }//自動車名一覧

                // The closing script include, paired with the Venom meta tag.
                if (Venom) { HT.WriteLine("<script type=\"text/javascript\" src=\"../../acc10.js\"></script>"); }
                HT.WriteLine("<!-- {0} -->", App.Name);
                HT.WriteLine("</body>");
                HT.WriteLine("</html>");

                HT.Flush();
                MS.Position = 0;

                using (StreamReader SR = new StreamReader(MS, System.Text.Encoding.GetEncoding(OS.Encode)))
                {
                    // The output name is <OutFolder><OutFileName>_000.html, the target of the link
                    // on the standings page.
                    string str = string.Format("{0}{1}_000.html", SEt.OutFolder, SEt.OutFileName);
                    using (StreamWriter SW = new StreamWriter(str, false, System.Text.Encoding.GetEncoding(OS.Encode)))
                    {
                        while (!SR.EndOfStream)
                        {
                            if (OS.DocType == 401)
                            {
                                SW.WriteLine(SR.ReadLine().Replace(" />", ">"));
                            }
                            else
                            {
                                SW.WriteLine(SR.ReadLine());
                            }
                        }
                        SW.Close();
                    }

                    HT.Close();
                    SR.Close();
                    MS.Close();
                    // Progress advances by three steps per event in one go, after the file is
                    // written.
                    PB.Increment(OS.Rs.Count * 3);
                }
            }
        }
        //////イベント集計表の作成
        #region シリーズ概略部出力
        private static void make_SeriesOver(StreamWriter HT, OutSeries OS, Series SEt)
        {
            // Writes four fixed rows: event count, total laps, total distance in km, and unique
            // and total entrants. Row classes alternate starting from 'odd'.
            HT.WriteLine("<h2>Series Overview</h2>");

            HT.WriteLine("<table summary=\"Series Overview\" id=\"OVERVIEW\">");
            HT.WriteLine("  <colgroup>");
            HT.WriteLine("    <col />");
            HT.WriteLine("    <col />");
            HT.WriteLine("  </colgroup>");
            HT.WriteLine("  <tbody>");

            int irow = 0;
            //開催戦数
            HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(irow++));
            HT.WriteLine("      <td class=\"left\">イベント数</td>");
            HT.WriteLine("      <td class=\"right\">{0:0}戦</td>", OS.Rs.Count);
            HT.WriteLine("    </tr>");

            //総周回数
            HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(irow++));
            HT.WriteLine("      <td class=\"left\">総周回数</td>");
            HT.WriteLine("      <td class=\"right\">{0:0}周</td>", OS.TotalLap);
            HT.WriteLine("    </tr>");

            //距離
            HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(irow++));
            HT.WriteLine("      <td class=\"left\">総レース距離</td>");
            // TotalLength is in metres and is shown as km with one decimal.
            HT.WriteLine("      <td class=\"right\">{0:0.0}km</td>", OS.TotalLength / 1000);
            HT.WriteLine("    </tr>");

            //エントリー数
            HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(irow++));
            HT.WriteLine("      <td class=\"left\">参加人数（unique / total）</td>");
            // The format arguments are crossed: {1} is the unique player count OS.Sp.Count, and
            // {0} the total of entries across all events.
            HT.WriteLine("      <td class=\"right\">{1:0} / {0:0}人</td>", OS.TotalPlayer, OS.Sp.Count);
            HT.WriteLine("    </tr>");

            HT.WriteLine("  </tbody>");
            HT.WriteLine("</table>");
            HT.WriteLine();
            return;
        }
        #endregion

        #region 個別イベント出力
        /// <summary>
        /// One row per event in OS.Rs order, numbered from 001 and linked to its page. The columns
        /// are date, start time, course, the winner's duration in minutes, laps, entrants, winner
        /// and the winner's car.
        /// </summary>
        private static void make_EventList_d(StreamWriter HT, OutSeries OS)
        {
            HT.WriteLine("<h2>Event List</h2>");
            HT.WriteLine("<table summary=\"Event list\" id=\"EVENT_LIST\">");

            HT.WriteLine("  <colgroup>");
            HT.WriteLine("    <col class=\"col_id\" />");
            HT.WriteLine("    <col class=\"col_date\" />");
            HT.WriteLine("    <col class=\"col_time\" />");
            HT.WriteLine("    <col class=\"col_track\" />");
            HT.WriteLine("    <col class=\"col_time\" />");
            HT.WriteLine("    <col class=\"col_lap\" />");
            HT.WriteLine("    <col class=\"col_entry\" />");
            HT.WriteLine("    <col class=\"col_name\" />");
            HT.WriteLine("    <col class=\"col_car\" />");
            HT.WriteLine("  </colgroup>");

            // Each sortable header calls the page-script function ST with the table id, the column
            // index, a type letter and a number; onclick and onkeypress get the same call.
            string sortHead = "      <td class=\"link_sort\" onclick=\"ST('EVENT_LIST', {0:0}, '{1}', {2:0})\" onkeypress=\"ST('EVENT_LIST', {0:0}, '{1}', {2:0})\">{3}</td>";
            HT.WriteLine("  <thead>");
            HT.WriteLine("    <tr class=\"t_head\">");

            HT.WriteLine(sortHead, 0, "s", 3, "ID");
            HT.WriteLine(sortHead, 1, "s", 3, "Date");
            HT.WriteLine(sortHead, 2, "s", 3, "Start");
            HT.WriteLine(sortHead, 3, "s", 3, "Track");
            HT.WriteLine(sortHead, 4, "s", 3, "Time");
            HT.WriteLine(sortHead, 5, "n", 1, "Laps");
            HT.WriteLine(sortHead, 6, "n", 1, "Entry");
            HT.WriteLine(sortHead, 7, "s", 3, "Winner");
            HT.WriteLine(sortHead, 8, "s", 3, "Car");
            HT.WriteLine("    </tr>");
            HT.WriteLine("  </thead>");

            HT.WriteLine("  <tbody>");
            int cc;
            for (cc = 0; cc < OS.Rs.Count; cc++)
            {
                // Sorting by Pos_Finish makes P[0] the winner for the cells below, and the sort
                // remains on the event's list after this method.
                OS.Rs[cc].P.Sort(CompareRaceOrderID);
                HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(cc));

                // The three-digit number is the event's position in OS.Rs, not a stored ID.
                HT.WriteLine("      <td><a href=\"{1}\">{0:000}</a></td>", cc + 1, Path.GetFileName(OS.Rs[cc].OutFileName));
                HT.Write("      <td>{0:M/d}</td>", OS.Rs[cc].Time_start);
                HT.WriteLine("<td>{0:HH:mm}</td>", OS.Rs[cc].Time_start);
                HT.WriteLine("      <td class=\"left\">{0}</td>", OS.Rs[cc].Course_FullName);
                // Duration is the winner's FinishTime in seconds divided by 60 and printed without
                // decimals.
                HT.Write("      <td>{0:0}min</td>", OS.Rs[cc].P[0].FinishTime / 60);
                HT.Write("<td>{0:0}</td>", OS.Rs[cc].Lap);
                HT.WriteLine("<td>{0:0}</td>", OS.Rs[cc].P.Count);
                HT.WriteLine("      <td class=\"left\">{0}</td>", OS.Rs[cc].P[0].Name_safe);
                HT.WriteLine("      <td class=\"left\">{0}</td>", OS.Rs[cc].P[0].CarName_safe);

                HT.WriteLine("    </tr>");

            }
            HT.WriteLine("  </tbody>");
            HT.WriteLine("</table>");
            HT.WriteLine("<p>通番の部分をクリックするとそのレースの詳細を表示します</p>");
            HT.WriteLine();
        }
        #endregion

        #region 個人記録出力
        /// <summary>
        /// Writes the per-player table in the current OS.Sp order, under a three-row header. The
        /// points column appears only when some player has a positive TotalPoint. Averages divide
        /// by entries, qualifying count or finishes, and the lap share divides laps run by laps
        /// scheduled.
        /// </summary>
        private static void make_PlayerRecord(StreamWriter HT, OutSeries OS)
        {
            //ポイントの有無を確認、無ければポイント関連を省略
            string sortHead;
            // showP stays false when every total is 0, which is the case for a series whose point
            // table awards nothing.
            bool showP = false;
            foreach (SeriesPerson sP in OS.Sp)
            {
                if (sP.TotalPoint > 0) { showP = true; break; }
            }

            HT.WriteLine("<h2>Player Results</h2>");
            HT.WriteLine("<table id=\"PLAYER_RESULT\" summary=\"Player List\">");

            HT.WriteLine("  <colgroup>");
            HT.WriteLine("    <col class=\"col_id\" />");
            HT.WriteLine("    <col class=\"col_name\" />");
            HT.WriteLine("    <col class=\"col_dat2\" span=\"2\" />");
            HT.WriteLine("    <col class=\"col_dat3\" />");
            HT.WriteLine("    <col class=\"col_dat2\" span=\"5\" />");
            HT.WriteLine("    <col class=\"col_dat3\" span=\"7\" />");
            HT.WriteLine("    <col class=\"col_dat4\" />");
            HT.WriteLine("  </colgroup>");

            sortHead = "      <td{4} class=\"link_sort\" onclick=\"ST('PLAYER_RESULT', {0:0}, '{1}', {2:0})\" onkeypress=\"ST('PLAYER_RESULT', {0:0}, '{1}', {2:0})\">{3}</td>";
            HT.WriteLine("  <thead>");
            HT.WriteLine("    <tr class=\"t_head\">");

            // Headers spanning three rows sort their own column. The grouped qualifying, race and
            // lap headers are split across rows two and three, each cell with its own column
            // index.
            HT.WriteLine(sortHead, 0, "s", 3, "ID", " rowspan = \"3\"");
            HT.WriteLine(sortHead, 1, "s", 3, "エントリー名", " rowspan = \"3\"");
            HT.WriteLine(sortHead, 2, "n", 1, "参加<br />回数", " rowspan = \"3\"");
            HT.WriteLine(sortHead, 3, "n", 1, "完走<br />回数", " rowspan = \"3\"");
            HT.WriteLine(sortHead, 4, "n", 1, "完走率", " rowspan = \"3\"");

            HT.WriteLine("      <td colspan=\"2\">予選順位</td>");
            HT.WriteLine("      <td colspan=\"3\">決勝順位</td>");

            HT.WriteLine(sortHead, 10, "n", 1, "ポール<br />回数", " rowspan = \"3\"");
            HT.WriteLine(sortHead, 11, "n", 1, "優勝<br />回数", " rowspan = \"3\"");
            HT.WriteLine(sortHead, 12, "n", 1, "表彰台<br />回数", " rowspan = \"3\"");
            HT.WriteLine(sortHead, 13, "n", 1, "Fastest<br />回数", " rowspan = \"3\"");
            // The points header is added only with showP; the matching body cell below follows the
            // same flag.
            if (showP) { HT.WriteLine(sortHead, 14, "n", 1, "獲得<br />Point", " rowspan = \"3\""); }
            HT.WriteLine("      <td rowspan=\"2\" colspan=\"2\">参加時の<br />周回消化</td>");
            HT.WriteLine(sortHead, 17, "n", 1, "走行距離", " rowspan = \"3\"");
            HT.WriteLine("    </tr>");

            HT.WriteLine("    <tr class=\"t_head\">");

            HT.WriteLine(sortHead, 5, "n", 3, "最高", " rowspan = \"2\"");
            HT.WriteLine(sortHead, 6, "n", 3, "平均", " rowspan = \"2\"");
            HT.WriteLine(sortHead, 7, "n", 3, "最高", " rowspan = \"2\"");
            HT.WriteLine("      <td colspan=\"2\">平均</td>");
            HT.WriteLine("    </tr>");

            HT.WriteLine("    <tr class=\"t_head\">");
            HT.WriteLine(sortHead, 8, "n", 3, "参加", "");
            HT.WriteLine(sortHead, 9, "n", 3, "完走", "");
            HT.WriteLine(sortHead, 15, "n", 1, "周回数", "");
            HT.WriteLine(sortHead, 16, "n", 1, "%", "");
            HT.WriteLine("    </tr>");
            HT.WriteLine("  </thead>");

            HT.WriteLine("  <tbody>");
            int row = 0;
            foreach (SeriesPerson sP in OS.Sp)
            {
                // row is incremented before its value is printed, so IDs start at 001 while row
                // classes start from index 0.
                HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(row++));
                HT.WriteLine("      <td>{0:000}</td>", row);
                HT.WriteLine("      <td class=\"left\">{0}</td>", sP.Name_safe);
                HT.WriteLine("      <td>{0:0}</td>", sP.Times_Entry);
                HT.WriteLine("      <td>{0:0}</td>", sP.Times_Entry - sP.Times_Retire);
                // Finish rate is (entries - retirements) / entries as a percentage with one
                // decimal: 5 entries with 1 retirement show 80.0%.
                HT.WriteLine("      <td>{0:0.0%}</td>", (float)(sP.Times_Entry - sP.Times_Retire) / (float)sP.Times_Entry);
                // Qual_Best and Finish_Best were turned 1-based at the end of calc_series.
                HT.WriteLine("      <td>{0:0}</td>", sP.Qual_Best);
                // The qualifying average divides summed 1-based qualifying places by the number of
                // events that had qualifying.
                HT.WriteLine("      <td>{0:0.0}</td>", (float)sP.Qual_Addup / (float)sP.Qual_Count);
                HT.WriteLine("      <td>{0:0}</td>", sP.Finish_Best);
                HT.WriteLine("      <td>{0:0.0}</td>", (float)sP.Finish_Addup / (float)sP.Times_Entry);
                // A player who retired every time has no finishes to average, so a dash is shown
                // instead of a division by zero.
                if (sP.Times_Entry == sP.Times_Retire)
                {
                    HT.WriteLine("      <td>-</td>");
                }
                else
                {
                    HT.WriteLine("      <td>{0:0.0}</td>", (float)sP.Finish_Addup_Noretire / (float)(sP.Times_Entry - sP.Times_Retire));
                }
                HT.WriteLine("      <td>{0:0}</td>", sP.Times_Pole);
                HT.WriteLine("      <td>{0:0}</td>", sP.Times_Won);
                HT.WriteLine("      <td>{0:0}</td>", sP.Times_Top3);
                HT.WriteLine("      <td>{0:0}</td>", sP.Times_Fastest);
                if (showP) { HT.WriteLine("      <td>{0:0}</td>", sP.TotalPoint); }
                HT.WriteLine("      <td>{0:0}</td>", sP.RunLap);
                // Share of scheduled laps completed: 450 of 500 shows 90.0%.
                HT.WriteLine("      <td>{0:0.0%}</td>", (float)sP.RunLap / (float)sP.RunLap_Base);
                // Distance is in metres, shown as whole km with thousands separators.
                HT.WriteLine("      <td class=\"right\">{0:#,##0}km</td>", sP.RunLength / 1000);
                HT.WriteLine("    </tr>");
            }
            HT.WriteLine("  </tbody>");
            HT.WriteLine("</table>");
            HT.WriteLine();
            return;
        }
        #endregion

        #region 車名集計
        /// <summary>
        /// Sorts OS.Sc by selections and writes one row per car. Selection rate is selections over
        /// all entries of the series, so 12 of 40 entries shows 30.0%. Car points are the summed
        /// event points of the drivers who used the car.
        /// </summary>
        private static void make_CarSelect(StreamWriter HT, OutSeries OS)
        {
            OS.Sc.Sort(CompareSeriesCar);

            string sortHead = "      <td class=\"link_sort\" onclick=\"ST('CAR_STANDINGS', {0:0}, '{1}', {2:0})\" onkeypress=\"ST('CAR_STANDINGS', {0:0}, '{1}', {2:0})\">{3}</td>";
            HT.WriteLine("<h2>Car Type Standings</h2>");
            HT.WriteLine("<table id=\"CAR_STANDINGS\" summary=\"Car Selected\">");
            HT.WriteLine("  <thead>");
            HT.WriteLine("    <tr class=\"t_head\">");
            HT.WriteLine(sortHead, 0, "n", 3, "ID");
            HT.WriteLine(sortHead, 1, "s", 3, "車名");
            HT.WriteLine(sortHead, 2, "n", 1, "参加台数");
            HT.WriteLine(sortHead, 3, "n", 1, "選択率");
            HT.WriteLine(sortHead, 4, "n", 1, "獲得<br />ポイント");
            HT.WriteLine(sortHead, 5, "n", 1, "優勝<br />回数");
            HT.WriteLine(sortHead, 6, "n", 1, "表彰台<br />回数");
            HT.WriteLine("    </tr>");
            HT.WriteLine("  </thead>");

            HT.WriteLine("  <tbody>");
            int cc = 0;
            foreach (SeriesCar sC in OS.Sc)
            {
                // cc is incremented before it is printed, so car numbering starts at 01.
                HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(cc++));
                HT.WriteLine("      <td>{0:00}</td>", cc);
                HT.WriteLine("      <td class=\"left\">{0}</td>", sC.Name_safe);
                HT.WriteLine("      <td>{0:0}</td>", sC.Times_Select);
                // TotalPlayer counts entries across all events, not unique players.
                HT.WriteLine("      <td>{0:0.0%}</td>", (float)sC.Times_Select / (float)OS.TotalPlayer);
                HT.WriteLine("      <td>{0:0}</td>", sC.Point);
                HT.WriteLine("      <td>{0:0}</td>", sC.Times_Won);
                HT.WriteLine("      <td>{0:0}</td>", sC.Times_Top3);
                HT.WriteLine("    </tr>");
            }

            HT.WriteLine("  </tbody>");
            HT.WriteLine("</table>");
            HT.WriteLine();
            return;
        }
        #endregion
        #endregion

        #region 内部用メソッド
        //奇数行偶数行切り替え
        private static string EveorOdd(int i)
        {
            // Even indices get 'odd', matching a 1-based row count: index 0 is row 1.
            if ((i % 2) == 0) { return "odd"; } else { return "eve"; }
        }

        //ドライバー名変化処理
        private static string NameConv(string N)
        {
            // Formats a driver name for a column head. A name wider than 69 px at 14 px is split
            // once, at the first space, else the first hyphen, else the first '['; the hyphen or
            // bracket is kept at the start of the second line. A wide name with none of these gets
            // the small-text class instead. Example: a wide "ABC DEF" becomes "ABC<br />DEF".
            Font F = new Font("Arial", 14, GraphicsUnit.Pixel);

            int Len = TextRenderer.MeasureText(N, F).Width;
            bool small = false;
            string[] n = new string[] { N, "" };
            if (Len > 69)
            {
                if (N.Contains(" "))
                {
                    n = N.Split(new char[] { ' ' }, 2);
                }
                else if (N.Contains("-"))
                {
                    n = N.Split(new char[] { '-' }, 2);
                    n[1] = "-" + n[1];
                }
                else if (N.Contains("["))
                {
                    n = N.Split(new char[] { '[' }, 2);
                    n[1] = "[" + n[1];
                }
                else
                {
                    small = true;
                }
            }

            // Each part is HTML-escaped separately, with ampersand first so the entities added
            // afterwards are not escaped again; the split works on the raw text.
            N = n[0].Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
            // A second line is added only after a split; the small class applies only when the
            // name was too wide and could not be split.
            if (n[1] != "")
            {
                N = N + "<br />" + n[1].Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
            }
            else if (small)
            {
                N = String.Format("<span class=\"smal2\">{0}</span>", N);
            }
            return N;
        }

        /// <summary>
        /// Maps a log's Title to a stylesheet file name; any title not listed falls back to
        /// result_gtr.css.
        /// </summary>
        public static string Get_CSSName(string Title)
        {
            switch (Title)
            {
                case "GTR":
                    return "result_gtr.css";
                case "GTR2":
                    return "result_gtr2.css";
                case "GT Legends":
                    return "result_gtl.css";
                case "RACE":
                    return "result_race.css";
                case "RACE 07":
                    return "result_race07.css";
                case "rFactor":
                    return "result_rf.css";
                default:
                    return "result_gtr.css";
            }
        }

        //時盤の数値化
        private static decimal Str2Sec(string TimeStr)
        {
            // Parses 's', 'm:s' or 'h:m:s' into seconds: one part is seconds, two parts add
            // minutes times 60, three parts add hours times 3600. Example: '1:23.456' gives 60 +
            // 23.456 = 83.456. More than three parts give 0. Convert parses with the current
            // culture, so the decimal separator follows the machine's settings.
            string[] dp = TimeStr.Split(new char[] { ':' });
            decimal dt;
            try
            {
                switch (dp.Length)
                {
                    default:
                        dt = 0;
                        break;
                    case 1:
                        dt = System.Convert.ToDecimal(dp[0]);
                        break;
                    case 2:
                        dt = System.Convert.ToInt32(dp[0]) * 60;
                        dt += System.Convert.ToDecimal(dp[1]);
                        break;
                    case 3:
                        dt = System.Convert.ToInt32(dp[0]) * 3600;
                        dt += System.Convert.ToInt32(dp[1]) * 60;
                        dt += System.Convert.ToDecimal(dp[2]);
                        break;
                }
            }
            catch
            {
                // Any parse failure returns -2, which ReadLog_txt treats as an unusable qualifying
                // time and AddReadQLog_txt as no time.
                dt = -2;
            }
            return dt;
        }

        //出力用
        public static string Sec2Str(decimal TimeDec)
        {
            // Formats seconds with milliseconds: under 60 as 's.fff', under 3600 as 'm:ss.fff',
            // otherwise 'h:mm:ss.fff'. Example: 83.456 gives '1:23.456'; 3725.5 gives hour 1,
            // remainder 125.5, so '1:02:05.500'. Negative values take the first branch and print
            // as plain negative seconds.
            if (TimeDec < 60) { return TimeDec.ToString("0.000"); }
            if (TimeDec < 3600) { return String.Format("{0:0}:{1:00.000}", ((int)TimeDec) / 60, TimeDec % 60); }
            int iTime = ((int)TimeDec) / 3600;
            decimal ssec = TimeDec - iTime * 3600;
            return String.Format("{0:0}:{1:00}:{2:00.000}", iTime, ((int)ssec) / 60, (ssec % 60));
        }

        //リタイア理由
        private static string RetireNum2Str(int RNum)
        {
            // Maps the numeric retirement code of text logs to a label. The caller never passes 0,
            // and codes outside 1 to 9 become 'DNF'.
            switch (RNum)
            {
                default:
                    return "DNF";
                case 1:
                    return "Engine";
                case 2:
                    return "Gearbox";
                case 3:
                    return "Clutch";
                case 4:
                    return "Suspension";
                case 5:
                    return "Brakes";
                case 6:
                    return "Accident";
                case 7:
                    return "Stall";
                case 8:
                    return "Electrical";
                case 9:
                    return "Fuel";
            }
        }

        //ドライバー名からIndexを検索
        public static int GetName2Index(string PName, RaceEvent E)
        {
            // Returns the position of the first entry with this exact Name in E.P's current order,
            // or -1. P is re-sorted often, so the index stays valid only until the next sort.
            int id = 0;
            foreach (EventPerson P in E.P)
            {
                if (PName == P.Name) { return id; }
                id++;
            }
            return -1;
        }

        //クラスIDからIndexを検索
        public static int GetID2Index(int SearchID, RaceEvent E)
        {
            // Like GetName2Index but by ID. It turns an ID from a Stand_* list into an index into
            // P under whatever order P has at the moment.
            int id = 0;
            foreach (EventPerson P in E.P)
            {
                if (SearchID == P.ID) { return id; }
                id++;
            }
            return -1;
        }

        //レース結果優勝者を確定
        public static string Calc_RaceWinner(RaceEvent OEv)
        {
            // The winner is the quickest FinishTime among entries that both completed the full Lap
            // count and finished normally. Starting from 86400 means an unset finish time never
            // wins, and an empty string is returned when no entry qualifies.
            decimal etime = 86400;
            string ename = "";
            foreach (EventPerson EP in OEv.P)
            {
                if ((EP.RunLap == OEv.Lap) && (EP.Reason == "-"))
                {
                    if (EP.FinishTime < etime) { ename = EP.Name; etime = EP.FinishTime; }
                }
            }
            return ename;
        }

        //ファイナル順位計算
        public static void Calc_FinalRank(RaceEvent O_Event)
        {
            // Stand_Final receives IDs in finishing order and each entry's Pos_Finish its 0-based
            // place. P is then put back into ID order, so with IDs numbered from 0, as both
            // readers assign them, the list index equals the ID again.
            O_Event.Stand_Final.Clear();
            O_Event.P.Sort(CompareRaceOrder);
            for (int cPl = 0; cPl < O_Event.P.Count; cPl++) { O_Event.P[cPl].Pos_Finish = cPl; O_Event.Stand_Final.Add(O_Event.P[cPl].ID); }
            O_Event.P.Sort(CompareID);
        }
        //ベストラップ順位計算
        public static void Calc_BestlapRank(RaceEvent O_Event)
        {
            // Same pattern for best laps: Pos_BestLap and Stand_BestLap follow CompareBestlap, so
            // entries without a valid lap (3600) come last.
            O_Event.Stand_BestLap.Clear();
            O_Event.P.Sort(CompareBestlap);
            for (int cPl = 0; cPl < O_Event.P.Count; cPl++) { O_Event.P[cPl].Pos_BestLap = cPl; O_Event.Stand_BestLap.Add(O_Event.P[cPl].ID); }
            O_Event.P.Sort(CompareID);
        }
        /// <summary>
        /// Qualifying order also becomes the starting grid, except for the XML-log title, whose
        /// grid comes from GridPos in ReadLog_xml and is left as is. Entries without a time (3600)
        /// sort last, and ties go by ID.
        /// </summary>
        public static void Calc_QualRank(RaceEvent O_Event)
        {
            O_Event.Stand_Qual = new List<int>();
            if (O_Event.Title != "rFactor")
            {
                O_Event.Stand_Grid = new List<int>();
            }
            O_Event.P.Sort(CompareQualTime);
            for (int cPl = 0; cPl < O_Event.P.Count; cPl++)
            {
                O_Event.P[cPl].Pos_Qual = cPl;
                O_Event.Stand_Qual.Add(O_Event.P[cPl].ID);
                if (O_Event.Title != "rFactor")
                {
                    O_Event.P[cPl].Pos_Start = cPl;
                    O_Event.Stand_Grid.Add(O_Event.P[cPl].ID);
                }
            }
            O_Event.P.Sort(CompareID);
        }

        //ソート用メソッド
        public static int CompareBestlapID(EventPerson x, EventPerson y)
        {
            // Orders by Pos_BestLap, the 0-based rank set by Calc_BestlapRank. Like the other *ID
            // comparers below, it has no tie-break, so equal positions compare equal.
            if (x.Pos_BestLap > y.Pos_BestLap) { return 1; }
            if (x.Pos_BestLap < y.Pos_BestLap) { return -1; }
            return 0;
        }
        /// <summary>
        /// Grid order by Pos_Start. ReadLog_xml and Calc_missingData use it to walk entries from
        /// the front of the grid.
        /// </summary>
        public static int CompareSTID(EventPerson x, EventPerson y)
        {
            if (x.Pos_Start > y.Pos_Start) { return 1; }
            if (x.Pos_Start < y.Pos_Start) { return -1; }
            return 0;
        }
        /// <summary>
        /// Finishing order by Pos_Finish; the output methods sort by it before writing race tables,
        /// charts and the CSV.
        /// </summary>
        public static int CompareRaceOrderID(EventPerson x, EventPerson y)
        {
            if (x.Pos_Finish > y.Pos_Finish) { return 1; }
            if (x.Pos_Finish < y.Pos_Finish) { return -1; }
            return 0;
        }
        /// <summary>
        /// Qualifying order by Pos_Qual, the rank set by Calc_QualRank; makeHTML_qual sorts by it.
        /// </summary>
        public static int CompareQualID(EventPerson x, EventPerson y)
        {
            if (x.Pos_Qual > y.Pos_Qual) { return 1; }
            if (x.Pos_Qual < y.Pos_Qual) { return -1; }
            return 0;
        }

        /// <summary>
        /// Restores list order after the rank helpers. Both readers number IDs 0, 1, 2 and so on,
        /// in the order entries end up in P.
        /// </summary>
        public static int CompareID(EventPerson x, EventPerson y)
        {
            if (x.ID > y.ID) { return 1; }
            if (x.ID < y.ID) { return -1; }
            return 0;
        }
        /// <summary>
        /// Finishing order for the rank helpers: more laps first, then lower FinishTime, so an
        /// unset finish time (86400) sorts behind real ones, then lower ID.
        /// </summary>
        private static int CompareRaceOrder(EventPerson x, EventPerson y)//タイム集計時用
        {
            //失格者は走行周回数を-1000として扱う

            //走行周回数が多い順
            int i = x.RunLap;
            // A disqualified entry loses 1000 laps: with 20 laps it compares as -980, so it sorts
            // behind every entry that was not disqualified, as long as races stay under 1000 laps.
            if (x.Reason == "DQ") { i -= 1000; }
            int j = y.RunLap;
            if (y.Reason == "DQ") { j -= 1000; }
            if (i < j) { return 1; }
            if (i > j) { return -1; }

            //走行タイムが速い順
            if (x.FinishTime > y.FinishTime) { return 1; }
            if (x.FinishTime < y.FinishTime) { return -1; }

            if (x.ID > y.ID) { return 1; }
            if (x.ID < y.ID) { return -1; }

            return 0;
        }
        /// <summary>
        /// Lower personal best first, then lower ID; entries with no valid lap keep 3600 and sort
        /// last.
        /// </summary>
        private static int CompareBestlap(EventPerson x, EventPerson y)//自己ベスト記録順ソート
        {
            if (x.BestLapTime > y.BestLapTime) { return 1; }
            if (x.BestLapTime < y.BestLapTime) { return -1; }
            if (x.ID > y.ID) { return 1; }
            if (x.ID < y.ID) { return -1; }
            return 0;
        }
        /// <summary>
        /// Lower qualifying time first, then lower ID; entries without a time hold 3600 and sort
        /// last.
        /// </summary>
        private static int CompareQualTime(EventPerson x, EventPerson y)//予選ソート用
        {
            if (x.QualTime > y.QualTime) { return 1; }
            if (x.QualTime < y.QualTime) { return -1; }
            if (x.ID > y.ID) { return 1; }
            if (x.ID < y.ID) { return -1; }
            return 0;
        }

        //CSVファイル作成
        public static void CSVOuter(RaceEvent SEv)
        {
            // Writes the lap data as CSV next to the HTML file, one column per entry in finishing
            // order. It writes a name row, LapTimes rows for laps 0 to Lap-1, TimeTables rows for
            // 0 to Lap (one extra row, the crossing after the last lap), then the finish and
            // qualifying times. The inner loops take Entry as the column count, so it must equal
            // P.Count.
            SEv.P.Sort(CompareRaceOrderID);
            string str = "";
            // The output path is OutFileName with its extension changed to .csv.
            using (StreamWriter SW = new StreamWriter(Path.ChangeExtension(SEv.OutFileName, ".csv")))
            {
                SW.Write(",");
                // Commas inside names become underscores so they do not shift the columns.
                foreach (EventPerson ep in SEv.P) { SW.Write(ep.Name.Replace(",", "_") + ","); }
                SW.WriteLine();
                SW.WriteLine("LapTimes");
                for (int cp = 0; cp < SEv.Lap; cp++)
                {
                    SW.Write(cp.ToString("0") + ",");
                    for (int cl = 0; cl < SEv.Entry; cl++)
                    {
                        str = SEv.P[cl].Lap[cp].LapTime.ToString("0.000");
                        // The sentinel test is on the formatted text: a lap time of 3600 (no lap)
                        // is written as 0.
                        if (str == "3600.000") { str = "0"; }
                        SW.Write(str + ",");
                    }
                    SW.WriteLine();
                }
                // One more row than LapTimes, because Lap has Lap + 1 slots and the last holds the
                // crossing after the final lap; 86400 is written as 0.
                SW.WriteLine("TimeTables");
                for (int cp = 0; cp <= SEv.Lap; cp++)
                {
                    SW.Write(cp.ToString("0") + ",");
                    for (int cl = 0; cl < SEv.Entry; cl++)
                    {
                        str = SEv.P[cl].Lap[cp].TimeTable.ToString("0.000");
                        if (str == "86400.000") { str = "0"; }
                        SW.Write(str + ",");
                    }
                    SW.WriteLine();
                }

                // Finish times are written as stored, including the 86400 sentinel.
                SW.WriteLine("FinishTimes");
                SW.Write(",");
                foreach (EventPerson ep in SEv.P)
                {
                    str = ep.FinishTime.ToString("0.000");
                    SW.Write(str + ",");
                }
                SW.WriteLine();
                // Qualifying times of 3600 (no time) are written as 0.
                SW.WriteLine("QualifyTimes");
                SW.Write(",");
                foreach (EventPerson ep in SEv.P)
                {
                    str = ep.QualTime.ToString("0.000");
                    if (str == "3600.000") { str = "0"; }
                    SW.Write(str + ",");
                }
            }
        }
        #endregion
        #region コース名取得
        /// <summary>
        /// Looks up a display name for a course ID in RLC_trackname.xml next to the executable. The
        /// document is loaded once into App.TrackListDoc and reused afterwards. A missing file
        /// returns "" without caching, so the file is checked again on the next call. "" also means
        /// the course is not listed.
        /// </summary>
        private static string GetCourseName(string Title, string IDName)
        {
            if (App.TrackListDoc == null)
            {
                //リストファイルの確認
                string trackpath = App.ExePath + App.SP + @"RLC_trackname.xml";
                if (!File.Exists(trackpath)) { return ""; }
                App.TrackListDoc = new XmlDocument();
                App.TrackListDoc.Load(trackpath);
            }
            if (App.TrackListDoc == null) { return ""; }

            // The game is matched by Title inside single quotes, and the Track by its path
            // attribute; the ID goes through XQ so apostrophes and double quotes in it still
            // match.
            XmlNode n = App.TrackListDoc.SelectSingleNode(string.Format("/RLC_trackname/game[@name='{0}']/Track[@path={1}]", Title, XQ(IDName)));
            if (n != null)
            {
                XmlElement xe = (XmlElement)n;
                return xe.GetAttribute("name");
            }
            return "";
        }

        /// <summary>
        /// Asks the user for a course name in Form4, pre-filled with the ID, and returns what was
        /// typed. A Yes result returns the name without saving. Any other result adds a Track
        /// element under the title's game node, creating that node when needed, then saves the file
        /// and reloads it into App.TrackListDoc.
        /// </summary>
        private static string SetCourseName(string Title, string IDName)
        {
            DialogResult dr;
            string str;
            using (Form4 f = new Form4())
            {
                f.textBox1.Text = IDName;
                f.textBox2.Text = IDName;
                f.StartPosition = FormStartPosition.CenterScreen;
                f.ShowInTaskbar = true;
                f.Text = App.Name + " -コース名の設定";
                // When a Form1 whose Text is not "-" is open, the dialog centres on its parent and
                // stays off the taskbar; otherwise it keeps the centred, own-taskbar setup above.
                foreach (Form of in Application.OpenForms)
                {
                    if (of.Name == "Form1" && of.Text != "-")
                    {
                        f.StartPosition = FormStartPosition.CenterParent;
                        f.ShowInTaskbar = false;
                        f.Text = "コース名の設定";
                        break;
                    }
                }

                // Blocks until the dialog closes; textBox2 holds the name, which defaults to the
                // ID if left unchanged.
                dr = f.ShowDialog();
                str = f.textBox2.Text;
                f.Dispose();
            }

            // Yes uses the typed name for this run only and leaves the XML unchanged.
            if (dr == DialogResult.Yes) { return str; }

            //XML書き込み
            if (App.TrackListDoc == null) { return str; }

            XmlElement xe = App.TrackListDoc.CreateElement("Track");
            xe.SetAttribute("path", IDName);
            xe.SetAttribute("name", str);

            // Finds or creates the game element for this title before the new Track is appended.
            XmlNode n = App.TrackListDoc.SelectSingleNode(string.Format("/RLC_trackname/game[@name='{0}']", Title));
            if (n == null)
            {
                XmlNode n2 = App.TrackListDoc.SelectSingleNode("/RLC_trackname");
                if (n2 == null)
                {
                    XmlElement xe2 = App.TrackListDoc.CreateElement("RLC_trackname");
                    xe2.SetAttribute("version", "1.0");
                    XmlNode n3 = App.TrackListDoc.DocumentElement;
                    n3.AppendChild(xe2);
                    n2 = App.TrackListDoc.SelectSingleNode("/RLC_trackname");
                }
                XmlElement xe3 = App.TrackListDoc.CreateElement("game");
                xe3.SetAttribute("name", Title);
                n2.AppendChild(xe3);
                n = App.TrackListDoc.SelectSingleNode(string.Format("/RLC_trackname/game[@name='{0}']", Title));
            }

            if (n != null)
            {
                //登録＆保存
                n.AppendChild(xe);
                string trackpath = App.ExePath + App.SP + @"RLC_trackname.xml";
                // After saving, the document is reloaded from disk so the cached copy matches the
                // file.
                App.TrackListDoc.Save(trackpath);
                //再読み込み
                App.TrackListDoc = new XmlDocument();
                App.TrackListDoc.Load(trackpath);
            }

            return str;
        }

        #endregion
        #region 車種画像取得
        /// <summary>
        /// Finds a car image path for the background of result tables. The first lookup wants an
        /// exact team match under the car, the second the entry whose team is 'none'. The result is
        /// the text of the Path element, or "" if neither exists. RLC_image.xml is cached in
        /// App.CarImageDoc the same way as the track list.
        /// </summary>
        private static string GetCarImage(string Title, string CarName, string TeamName)
        {
            if (App.CarImageDoc == null)
            {
                //リストファイルの確認
                string carimagepath = App.ExePath + App.SP + @"RLC_image.xml";
                if (!File.Exists(carimagepath)) { return ""; }
                App.CarImageDoc = new XmlDocument();
                App.CarImageDoc.Load(carimagepath);
            }
            if (App.CarImageDoc == null) { return ""; }

            string str;
            XmlNode n;
            str = string.Format("/RLC_Carimage/game[@name='{0}']/CarType[@name={1}]/Path[@team={2}]", Title, XQ(CarName), XQ(TeamName));
            n = App.CarImageDoc.SelectSingleNode(str);
            // FirstChild of the Path element is its text node, whose Value is the image path.
            if (n != null) { return n.FirstChild.Value; }

            str = string.Format("/RLC_Carimage/game[@name='{0}']/CarType[@name={1}]/Path[@team='{2}']", Title, XQ(CarName), "none");
            n = App.CarImageDoc.SelectSingleNode(str);
            if (n != null) { return n.FirstChild.Value; }
            return "";
        }

        //XPath の文字列リテラル（' や " を含む名前も引けるように）
        private static string XQ(string s)
        {
            // Builds an XPath string literal. No apostrophe gives single quotes; an apostrophe
            // without double quotes gives double quotes; both give concat() with each apostrophe
            // as its own "'" piece. Example: a'b"c becomes concat('a', "'", 'b"c'). A null string
            // yields ''.
            if (s == null || !s.Contains("'")) { return "'" + s + "'"; }
            if (!s.Contains("\"")) { return "\"" + s + "\""; }
            return "concat('" + s.Replace("'", "', \"'\", '") + "')";
        }

        #endregion

        #region 重量ハンデ計算用メソッド
        /// <summary>
        /// Heaviest weight first; ties go by name through string.CompareTo, which compares with the
        /// current culture.
        /// </summary>
        public static int CompareWeightList(class_WL x, class_WL y)//ウェイトリスト出力用
        {
            if (x.Weight > y.Weight) { return -1; }
            if (x.Weight < y.Weight) { return 1; }
            if (x.Name.CompareTo(y.Name) > 0) { return 1; }
            if (x.Name.CompareTo(y.Name) < 0) { return -1; }
            return 0;
        }
        /// <summary>
        /// Index of the first entry with this exact name, or -1; an empty list also returns -1.
        /// </summary>
        public static int SearchWL_Name(List<class_WL> tempWL, string TargetName)
        {
            if (tempWL.Count == 0) { return -1; }
            for (int cc = 0; cc < tempWL.Count; cc++)
            {
                if (tempWL[cc].Name == TargetName) { return cc; }
            }
            return -1;
        }
        /// <summary>
        /// Weight of the first entry with this name, or 0 when absent, so the caller cannot tell a
        /// missing name from a 0 kg entry.
        /// </summary>
        public static int SearchWL_Mass(List<class_WL> tempWL, string TargetName)
        {
            if (tempWL.Count == 0) { return 0; }
            for (int cc = 0; cc < tempWL.Count; cc++)
            {
                if (tempWL[cc].Name == TargetName) { return tempWL[cc].Weight; }
            }
            return 0;
        }
        #endregion
        #region ログ読み込み系
        #region レースログ本体
        //レースログ本体
        public static RaceEvent ReadEventLog(string LogName)
        {
            // Creates a RaceEvent with empty standing lists and P, then parses by extension,
            // case-insensitive: .txt and .xml go to their readers. Any other extension leaves the
            // event unparsed with Success untouched. The readers set 1 on success and other codes
            // for empty files, bad headers or missing race data.
            RaceEvent OEv = new RaceEvent();
            OEv.Stand_BestLap = new List<int>();
            OEv.Stand_Final = new List<int>();
            OEv.Stand_Grid = new List<int>();
            OEv.Stand_Qual = new List<int>();

            OEv.Log_Race = LogName;
            OEv.Log_Qual = "";
            OEv.P = new List<EventPerson>();

            // A missing file sets Success to 2.
            if (File.Exists(OEv.Log_Race))
            {
                switch (Path.GetExtension(OEv.Log_Race).ToLower())
                {
                    case ".txt":
                        ReadLog_txt(OEv);
                        break;
                    case ".xml":
                        ReadLog_xml(OEv);
                        break;
                    default:
                        break;
                }
            }
            else { OEv.Success = 2; }
            return OEv;
        }
        //レースログ本体(txt)
        private static void ReadLog_txt(RaceEvent Eve)
        {
            // Parses an INI-style text log made of [Section] headers and key=value lines. Header
            // and Race keys fill the event. Each [Slot...] section builds one EventPerson in TEP,
            // committed when the next Slot or END header arrives. Afterwards IDs are numbered in
            // list order, qualifying is enabled only if usable, and short runs are padded with
            // placeholder laps. S3EL records that some QualTime was over-long or unparsable.
            bool S3EL = false;
            // The reader is closed by hand on every exit, including the early returns below.
            StreamReader SR = new StreamReader(Eve.Log_Race);

            // An empty file sets Success 6.
            if (SR.Peek() == -1) { Eve.Success = 6; SR.Close(); SR.Dispose(); return; }
            string str = SR.ReadLine();
            // The first line must be [Header] or start with a fixed marker; anything else sets
            // Success 3. With the marker, no section is active until the first bracket line.
            if (str != "[Header]" && !str.StartsWith("//[[gMa1")) { Eve.Success = 3; SR.Close(); SR.Dispose(); return; }

            string str2 = "";
            if (str == "[Header]") { str2 = "Header"; }

            //ドライバー毎の処理
            int cc = 0;
            string[] dp, dp2;
            EventPerson TEP = new EventPerson();
            TEP.FinishTime = new decimal(86400);
            TEP.Lap = new List<LapData>();
            // Names holds the committed driver names in the same order as Eve.P, so one index
            // serves both lists.
            List<string> Names = new List<string>();
            while (SR.Peek() != -1)
            {
                // Each line is trimmed and split on every '='; only exactly two-part lines get
                // their value trimmed.
                str = SR.ReadLine().Trim();
                dp = str.Split(new char[] { '=' });
                if (dp.Length == 2) { dp[1] = dp[1].Trim(); }

                //セクション判別とスロット切り替え
                if ((dp.Length == 1) && System.Text.RegularExpressions.Regex.IsMatch(dp[0], @"^\[.*\]"))
                {
                    // A line that is only a bracketed name switches the current section; the
                    // brackets are stripped, so str2 holds names such as Slot003 or END.
                    str2 = dp[0].TrimStart(new char[] { '[' }).TrimEnd(new char[] { ']' });
                    if (str2.StartsWith("Slot") || str2 == "END")
                    {
                        // Commit the previous slot; nothing is committed before a slot has set a
                        // Driver name. A name already stored keeps only the run with more laps.
                        if (TEP.Name != null)//同じドライバー名のみ、一つのログにまとめる
                        {
                            bool chAdd = true;
                            int ck = 0;
                            foreach (string NS in Names)
                            {
                                if (NS == TEP.Name)
                                {
                                    // If the stored run has at least as many laps, the new one is
                                    // dropped. Otherwise the stored one is removed and the new one
                                    // appended. Example: stored 10 laps, new 12 laps, so the
                                    // 12-lap run replaces it at the end of the list.
                                    if (Eve.P[ck].RunLap >= TEP.RunLap) { chAdd = false; break; }
                                    else { Eve.P.RemoveAt(ck); Names.RemoveAt(ck); Eve.Entry--; break; }
                                }
                                ck++;
                            }
                            if (chAdd)
                            {
                                // The best lap is the lowest lap time among laps not marked Cut;
                                // 3600 remains when there are none.
                                TEP.BestLapTime = 3600;
                                foreach (LapData LD in TEP.Lap)
                                {
                                    if (LD.Cut == false)
                                    {
                                        if (LD.LapTime < TEP.BestLapTime) { TEP.BestLapTime = LD.LapTime; }
                                    }
                                }
                                Eve.P.Add(TEP);
                                Names.Add(TEP.Name);
                                Eve.Entry++;
                            }
                            // A fresh TEP, with the 86400 finish sentinel and an empty lap list,
                            // collects the next slot.
                            TEP = new EventPerson();
                            TEP.FinishTime = new decimal(86400);
                            TEP.Lap = new List<LapData>();
                        }
                        // END stops reading, and any later lines are ignored.
                        if (str2 == "END") { break; }
                    }
                }

                //[Race]と[Header]の読み取り
                if (System.Text.RegularExpressions.Regex.IsMatch(str2, "(Header|Race)"))
                {
                    // Event-level keys are read from any section whose name contains Header or
                    // Race, because the pattern is not anchored.
                    switch (dp[0])
                    {
                        default:
                            break;
                        case "Game":
                            // The title drops a DEMO marker so that demo and full logs carry the
                            // same Title.
                            Eve.Title = dp[1].Replace("DEMO", "").Trim();
                            break;
                        case "TimeString":
                            Eve.Time_start = System.DateTime.Parse(dp[1]);
                            break;
                        case "Scene":
                            Eve.Course_FileName = dp[1];
                            // The course ID is the scene file name without its extension. The
                            // display name comes from the track list. If the course is not listed
                            // and App.SetTrackName is on, the user is asked, and the answer may be
                            // saved; otherwise the ID itself is shown.
                            Eve.Course_IDName = Path.GetFileNameWithoutExtension(Eve.Course_FileName);
                            str = GetCourseName(Eve.Title, Eve.Course_IDName);
                            if (str != "") { Eve.Course_FullName = str; }
                            else if (App.SetTrackName)
                            {
                                str = SetCourseName(Eve.Title, Eve.Course_IDName);
                                Eve.Course_FullName = str;
                            }
                            else
                            {
                                Eve.Course_FullName = Eve.Course_IDName;
                            }
                            break;

                        case "Track Length":
                            // Per-lap course length, used in metres by the series totals and the
                            // summary.
                            Eve.Cource_Length = Convert.ToDouble(dp[1]);
                            break;
                    }

                }

                //スロット部分の格納
                if (str2.StartsWith("Slot"))
                {
                    //スロットタイトル文字列
                    //     サーキット結果:Driver,Vehicle,VehicleNumber,Team,QualTime,Laps,RaceTime,MinSectortime 
                    //     マルチ結果  :Driver,Vehicle,VehicleNumber,Team      ,Laps,RaceTime,BestLap,BestSectortime 
                    switch (dp[0])
                    {
                        // Keys inside a Slot section. Driver also records the slot name, which
                        // AddReadQLog_txt uses to match qualifying entries.
                        case "Driver":
                            TEP.Name = dp[1];
                            TEP.SlotName = str2;
                            break;

                        case "Vehicle":
                            TEP.CarName = dp[1];
                            // One title's vehicle names carry a 'Teams - ' prefix. It is removed
                            // here and likewise in AddReadQLog_txt, so car names from race and
                            // qualifying logs match.
                            if (Eve.Title == "GTR") { TEP.CarName = TEP.CarName.Replace("Teams - ", ""); }
                            break;

                        case "VehicleNumber":
                            TEP.CarNumber = Convert.ToInt32(dp[1]);
                            break;

                        case "Team":
                            TEP.TeamName = dp[1];
                            break;

                        case "QualTime":
                            // A value over 10 characters, or one Str2Sec cannot parse (-2), sets
                            // S3EL, which later turns qualifying off for the whole event.
                            if (dp[1].Length > 10) { S3EL = true; }
                            else
                            {
                                TEP.QualTime = Str2Sec(dp[1]);
                                if (TEP.QualTime == -2) { S3EL = true; }
                            }
                            break;

                        case "Laps":
                            // Laps allocates RunLap + 1 slots. Slot i holds lap i's time and the
                            // elapsed time when it began; the last slot holds the elapsed time
                            // after the final lap. All slots start as cut and gray with 3600 and
                            // 86400, so Lap lines must follow Laps within a slot. Eve.Lap becomes
                            // the largest lap count seen.
                            TEP.RunLap = Convert.ToInt32(dp[1]);
                            for (int cp = 0; cp <= TEP.RunLap; cp++)
                            {
                                TEP.Lap.Add(new LapData());
                                TEP.Lap[cp].Cut = true;
                                TEP.Lap[cp].Pit = false;
                                TEP.Lap[cp].Gray = true;
                                TEP.Lap[cp].LapTime = 3600;
                                TEP.Lap[cp].TimeTable = 86400;
                            }
                            if (TEP.RunLap > Eve.Lap) { Eve.Lap = TEP.RunLap; }
                            break;

                        case "Lap":

                            // A Lap value looks like '(n, elapsed, laptime)'. After removing the
                            // parentheses and spaces, index 0 is the 0-based lap, 1 the elapsed
                            // time and 2 the lap time. Example: '(3, 245.120, 81.330)' sets Lap[3]
                            // to 81.33 s with elapsed 245.12.
                            dp2 = dp[1].TrimStart(new char[] { '(' }).TrimEnd(new char[] { ')' }).Replace(" ", "").Split(new char[] { ',' });
                            cc = Convert.ToInt32(dp2[0]);
                            TEP.Lap[cc].Cut = false;
                            TEP.Lap[cc].Gray = false;
                            TEP.Lap[cc].LapTime = Str2Sec(dp2[2]);
                            // For every title but one, the elapsed value belongs to this lap. For
                            // that one title it is stored on the previous lap, and this lap's
                            // start is that value plus the previous lap time, when that time is
                            // known. Example: elapsed 160 on lap 2, with lap 1 at 80 s, sets
                            // Lap[1] to 160 and Lap[2] to 240.
                            if (Eve.Title != "RACE 07")
                            {
                                TEP.Lap[cc].TimeTable = Str2Sec(dp2[1]);
                                // A logged -1 means no elapsed time and becomes the 86400
                                // sentinel.
                                if (TEP.Lap[cc].TimeTable == -1) { TEP.Lap[cc].TimeTable = 86400; }
                            }
                            else
                            {
                                if (cc > 0)
                                {
                                    TEP.Lap[cc - 1].TimeTable = Str2Sec(dp2[1]);
                                    if (TEP.Lap[cc - 1].LapTime < 3600)
                                    {
                                        TEP.Lap[cc].TimeTable = Str2Sec(dp2[1]) + TEP.Lap[cc - 1].LapTime;
                                    }
                                }
                            }
                            break;
                        case "RaceTime":
                            // A value with ':' is a finish time and marks a normal finish. Any
                            // other text, such as a status word, becomes the Reason and leaves
                            // FinishTime at 86400.
                            if (dp[1].Contains(":"))
                            {
                                TEP.FinishTime = Str2Sec(dp[1]);
                                TEP.Reason = "-";
                            }
                            else
                            {
                                TEP.Reason = dp[1];
                            }
                            break;
                        case "Reason":
                            // A non-zero retirement code replaces the Reason taken from RaceTime
                            // with its label.
                            if (dp[1] != "0")
                            {
                                TEP.Reason = RetireNum2Str(Convert.ToInt32(dp[1]));
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            SR.Close();
            SR.Dispose();

            //タイム行存在チェックとプレイヤーIDの付与
            bool QTYM = false;
            // After all slots, IDs follow list order. QTYM records any positive qualifying time,
            // QHAI turns false on any unparsable one, and a 0 becomes 3600 (no time).
            bool QHAI = true;
            cc = 0;
            for (; cc < Eve.P.Count; cc++)
            {
                Eve.P[cc].ID = cc;//IDを付与しておく
                if (Eve.P[cc].QualTime > 0) { QTYM = true; }
                else if (Eve.P[cc].QualTime == -2) { QHAI = false; }
                else if (Eve.P[cc].QualTime == 0) { Eve.P[cc].QualTime = 3600; }
            }
            // Qualifying counts only if some time exists, none failed to parse and no value was
            // over-long; then Calc_QualRank sets positions and the grid. Otherwise every
            // qualifying time is reset to 3600.
            if (QTYM && QHAI && !S3EL) { Eve.Qual = true; Calc_QualRank(Eve); }
            else
            {
                Eve.Qual = false;
                cc = 0;
                for (; cc < Eve.P.Count; cc++)
                {
                    Eve.P[cc].QualTime = 3600;
                }
            }

            //周回数に差があったらダミー周回データを追加する
            cc = 0;
            // Pads shorter runs with placeholder laps so every entry has Lap + 1 slots. Example:
            // Lap 20 and RunLap 15 give 16 slots, so 5 are added to make 21.
            for (; cc < Eve.P.Count; cc++)
            {
                if (Eve.P[cc].RunLap < Eve.Lap)
                {
                    for (int ccc = 0; ccc < Eve.Lap - Eve.P[cc].RunLap; ccc++)
                    {
                        Eve.P[cc].Lap.Add(new LapData());
                        int tempL = Eve.P[cc].Lap.Count - 1;
                        Eve.P[cc].Lap[tempL].Cut = true;
                        Eve.P[cc].Lap[tempL].Pit = false;
                        Eve.P[cc].Lap[tempL].Gray = true;
                        Eve.P[cc].Lap[tempL].LapTime = 3600;
                        Eve.P[cc].Lap[tempL].TimeTable = 86400;
                    }
                }
            }//ダミー周データ追加完了

            // Success 1 signals a parsed log.
            Eve.Success = 1;
            return;
        }
        //レースログ本体(XML)
        private static void ReadLog_xml(RaceEvent Eve)
        {
            // Parses an XML results log. The file is copied into a memory stream as UTF-8, so it
            // can be checked line by line and then parsed twice. The first pass reads event data
            // and drivers; a second pass, only if the Stream section held Penalty elements, counts
            // penalties per driver. ID is the index of the driver currently being filled.
            int ID=-1;
            MemoryStream MSo = new MemoryStream();
            StreamWriter SWo = new StreamWriter(MSo, System.Text.Encoding.UTF8);
            using (StreamReader SRo = new StreamReader(Eve.Log_Race, System.Text.Encoding.UTF8))
            {
                SWo.Write(SRo.ReadToEnd());
                SRo.Close();
            }
            SWo.Flush();

            // An empty file sets Success 6, and the first line must be exactly this UTF-8
            // declaration, otherwise Success is 3.
            if (MSo.Length == 0) { Eve.Success = 6; return; }
            MSo.Seek(0, SeekOrigin.Begin);
            StreamReader SR = new StreamReader(MSo, System.Text.Encoding.UTF8);
            if (SR.ReadLine() != "<?xml version=\"1.0\" encoding=\"utf-8\"?>") { Eve.Success = 3; return; }

            // Comments and whitespace nodes are skipped, so Read() lands on elements and text. A
            // null XmlResolver keeps external resources from being fetched while DTDs are allowed.
            // CloseInput false keeps MSo open for the second pass.
            XmlReaderSettings SET = new XmlReaderSettings();
            SET.IgnoreComments = true;
            SET.IgnoreWhitespace = true;
            SET.ProhibitDtd = false;
            SET.XmlResolver = null;
            SET.CloseInput = false;

            MSo.Seek(0, SeekOrigin.Begin);
            XmlReader XR = XmlReader.Create(MSo, SET);
            // pass[0..2] hold the current element names at depths 1 to 3, a running path that
            // routes each element.
            string[] pass = new string[] { "", "", "", "", "" };
            bool RootOK = false, ResultOK = false;
            bool OmitStream = false;

            while (XR.Read())
            {
                // Stops at the closing root element.
                if (XR.Name == "rFactorXML" && XR.NodeType == XmlNodeType.EndElement) { break; }
                if (XR.NodeType == XmlNodeType.Element)
                {
                    if (!RootOK)
                    {
                        // Nothing is processed until the expected root element has been seen at
                        // depth 0; finding it sets the Title.
                        if (XR.Depth == 0 && XR.Name == "rFactorXML")
                        {
                            Eve.Title = "rFactor";
                            RootOK = true;
                        }
                        else { continue; }
                    }
                    switch (XR.Depth)
                    {
                        case 1:
                            pass[0] = XR.Name;
                            break;
                        case 2:
                            pass[1] = XR.Name;
                            // A Race element at depth 2 marks the log as holding race results;
                            // without one the log fails with Success 7 after the loop.
                            if (XR.Name == "Race") { ResultOK = true; }
                            break;
                        case 3:
                            pass[2] = XR.Name;
                            break;

                    }

                    //サマリー部分
                    if (pass[0] == "RaceResults" && XR.Depth <= 2)
                    {
                        // Summary fields sit directly under RaceResults; each case calls Read()
                        // once to move onto the text node before taking its Value.
                        switch (XR.Name)
                        {
                            default:
                                break;

                            case "TimeString":
                                XR.Read();
                                // Time_master is the log's own TimeString, used later to match
                                // qualifying logs; the race start is read from the Race section
                                // instead.
                                Eve.Time_master = System.DateTime.Parse(XR.Value);
                                break;

                            case "Mod":
                                XR.Read();
                                // Only the mod's file name, without folder or extension, is kept.
                                Eve.ModName = Path.GetFileNameWithoutExtension(XR.Value);
                                break;

                            case "TrackCourse":
                                XR.Read();
                                Eve.Course_FullName = XR.Value;
                                Eve.Course_IDName = XR.Value.Replace(" ", "");
                                // The ID name drops spaces. If it is longer than 15 characters it
                                // also loses Raceway or Speedway, and if it is still too long,
                                // Circuit. Example: 'North Valley Speedway' becomes
                                // 'NorthValleySpeedway' (19 characters), then 'NorthValley'.
                                if (Eve.Course_IDName.Length > 15)
                                {
                                    Eve.Course_IDName = System.Text.RegularExpressions.Regex.Replace(Eve.Course_IDName, "([Rr]ace|[Ss]peed)way", "");
                                }
                                if (Eve.Course_IDName.Length > 15)
                                {
                                    Eve.Course_IDName = System.Text.RegularExpressions.Regex.Replace(Eve.Course_IDName, "[Cc]ircuit", "");
                                }
                                break;

                            case "TrackLength":
                                XR.Read();
                                Eve.Cource_Length = Convert.ToDouble(XR.Value);
                                break;

                            // Race settings for the summary row: integer multipliers and the
                            // mechanical-failure mode code.
                            case "MechFailRate":
                                XR.Read();
                                Eve.set_MechFail = Convert.ToInt32(XR.Value);
                                break;

                            case "DamageMult":
                                XR.Read();
                                Eve.set_Damage = Convert.ToInt32(XR.Value);
                                break;

                            case "FuelMult":
                                XR.Read();
                                Eve.set_FuelUsage = Convert.ToInt32(XR.Value);
                                break;

                            case "TireMult":
                                XR.Read();
                                Eve.set_TireUsage = Convert.ToInt32(XR.Value);
                                break;
                        }
                        // Summary elements never carry driver data, so the rest of the loop body
                        // is skipped.
                        continue;
                    }

                    //race
                    if (pass[1] == "Race" && XR.Depth == 3)
                    {
                        // Race-level fields at depth 3.
                        switch (XR.Name)
                        {
                            case "TimeString":
                                XR.Read();
                                // The race start shown on the page and used for the replay search.
                                Eve.Time_start = System.DateTime.Parse(XR.Value);
                                break;
                            case "Stream":
                                // The Stream element is read to its end tag only to learn whether
                                // any Penalty element appears; the penalty names are parsed in the
                                // second pass.
                                while (!(XR.NodeType == XmlNodeType.EndElement && XR.Name == "Stream"))
                                {
                                    if (XR.NodeType == XmlNodeType.Element && XR.Name == "Penalty")
                                    {
                                        OmitStream = true;
                                    }
                                    XR.Read();
                                }
                                break;

                            case "MostLapsCompleted":
                                XR.Read();
                                // MostLapsCompleted sets Lap, which sizes each driver's lap list
                                // below, so it must come before the Driver elements.
                                Eve.Lap = Convert.ToInt32(XR.Value);
                                break;
                        }
                    }

                    //結果詳細表示
                    if (pass[1] == "Race" && pass[2] == "Driver")
                    {
                        // Entered on the first child of a Driver, at depth 4. The inner loop reads
                        // that driver's children until the depth returns to 3 at the Driver end
                        // tag.
                        while (XR.Depth > 3)
                        {
                            if (XR.NodeType == XmlNodeType.Element)
                            {
                                switch (XR.Name)
                                {
                                    case "Name":
                                        XR.Read();
                                        // Name starts a new entry whose ID is its list index, with
                                        // every time at its sentinel and Lap + 1 placeholder laps.
                                        // Later fields of the same Driver write to P[ID], so Name
                                        // must come first.
                                        ID = Eve.P.Count;
                                        Eve.P.Add(new EventPerson());
                                        Eve.P[ID].ID = ID;
                                        Eve.P[ID].Name = XR.Value;
                                        Eve.P[ID].QualTime = 3600;
                                        Eve.P[ID].FinishTime = 86400;
                                        Eve.P[ID].BestLapTime = 3600;
                                        Eve.P[ID].Lap = new List<LapData>();
                                        for (int cp = 0; cp <= Eve.Lap; cp++)
                                        {
                                            Eve.P[ID].Lap.Add(new LapData());
                                            Eve.P[ID].Lap[cp].Cut = true;
                                            Eve.P[ID].Lap[cp].Gray = true;
                                            Eve.P[ID].Lap[cp].LapTime = 3600;
                                            Eve.P[ID].Lap[cp].Pit = false;
                                            Eve.P[ID].Lap[cp].TimeTable = 86400;
                                        }
                                        break;
                                    case "CarType":
                                        XR.Read();
                                        Eve.P[ID].CarName = XR.Value;
                                        break;
                                    case "TeamName":
                                        XR.Read();
                                        Eve.P[ID].TeamName = XR.Value;
                                        break;
                                    case "GridPos":
                                        XR.Read();
                                        Eve.P[ID].Pos_Start = Convert.ToInt32(XR.Value);
                                        break;
                                    case "Position":
                                        XR.Read();
                                        // Position is 1-based in the file and stored 0-based.
                                        Eve.P[ID].Pos_Finish = Convert.ToInt32(XR.Value) - 1;
                                        break;
                                    case "BestLapTime":
                                        XR.Read();
                                        Eve.P[ID].BestLapTime = Convert.ToDecimal(XR.Value);
                                        break;
                                    case "FinishTime":
                                        XR.Read();
                                        Eve.P[ID].FinishTime = Convert.ToDecimal(XR.Value);
                                        break;
                                    case "Laps":
                                        XR.Read();
                                        Eve.P[ID].RunLap = Convert.ToInt32(XR.Value);
                                        break;
                                    case "FinishStatus":
                                        XR.Read();
                                        // A normal finish is stored as '-', the marker the rest of
                                        // the code checks; other statuses keep their text, and
                                        // DNFReason replaces it when present.
                                        if (XR.Value == "Finished Normally") { Eve.P[ID].Reason = "-"; }
                                        else { Eve.P[ID].Reason = XR.Value; }
                                        break;
                                    case "DNFReason":
                                        XR.Read();
                                        Eve.P[ID].Reason = XR.Value;
                                        break;
                                    case "PenaltyMass":
                                        XR.Read();
                                        // A fractional penalty mass is truncated to whole
                                        // kilograms.
                                        Eve.P[ID].WeightMass_Final = (int)Convert.ToDouble(XR.Value);
                                        break;
                                    case "Lap":
                                        //属性を持って来て
                                        XR.MoveToAttribute("num");
                                        // num is 1-based, so tempN is the slot index.
                                        int tempN = Convert.ToInt32(XR.Value) - 1;

                                        try
                                        {
                                            // et is the elapsed time at the lap's start and s1 to
                                            // s3 are the sector splits; pit only needs to be
                                            // present. A conversion failure marks the lap Cut,
                                            // although a valid lap time read next clears it again.
                                            if (XR.MoveToAttribute("et")) { Eve.P[ID].Lap[tempN].TimeTable = Convert.ToDecimal(XR.Value); }
                                            if (XR.MoveToAttribute("s1")) { Eve.P[ID].Lap[tempN].SplitTime[0] = Convert.ToDecimal(XR.Value); }
                                            if (XR.MoveToAttribute("s2")) { Eve.P[ID].Lap[tempN].SplitTime[1] = Convert.ToDecimal(XR.Value); }
                                            if (XR.MoveToAttribute("s3")) { Eve.P[ID].Lap[tempN].SplitTime[2] = Convert.ToDecimal(XR.Value); }
                                            if (XR.MoveToAttribute("pit")) { Eve.P[ID].Lap[tempN].Pit = true; }
                                        }
                                        catch (Exception)
                                        {
                                            Eve.P[ID].Lap[tempN].Cut = true;
                                        }
                                        XR.Read();
                                        // The element's text is the lap time. A value starting
                                        // with '-' means no valid time, so the lap stays cut and
                                        // gray.
                                        if (!XR.Value.StartsWith("-"))
                                        {
                                            Eve.P[ID].Lap[tempN].LapTime = Convert.ToDecimal(XR.Value);
                                            Eve.P[ID].Lap[tempN].Cut = false;
                                            Eve.P[ID].Lap[tempN].Gray = false;
                                        }
                                        break;
                                }
                            }
                            XR.Read();
                        }
                    }
                }
            }

            //ペナ情報確認開始

            if (!ResultOK) { Eve.Success = 7; return; }
            XR.Close();
            // Second pass over the same memory stream, limited to the Stream section. For Penalty
            // text containing 'received', the driver name is the text before the space that
            // precedes it, and an exact name match adds one to Penalty_Count. Example: 'ABC
            // received ...' counts for ABC.
            if (OmitStream)
            {
                MSo.Seek(0, SeekOrigin.Begin);
                XmlReader XRo = XmlReader.Create(MSo, SET);
                OmitStream = false;
                while (XRo.Read())
                {
                    if (XRo.Name == "Stream" && XRo.NodeType == XmlNodeType.EndElement) { break; }
                    if (XRo.NodeType == XmlNodeType.Element)
                    {
                        // OmitStream is reused here to mean 'inside Stream', so Penalty elements
                        // elsewhere are ignored.
                        if (XRo.Name == "Stream" && XRo.NodeType == XmlNodeType.Element) { OmitStream = true; }
                        if (OmitStream && XRo.Name == "Penalty")
                        {
                            XRo.Read();
                            if (XRo.Value.Contains("received"))
                            {
                                string penName = XRo.Value.Remove(XRo.Value.IndexOf("received") - 1);
                                for (ID = 0; ID < Eve.P.Count; ID++)
                                {
                                    if (Eve.P[ID].Name == penName) { Eve.P[ID].Penalty_Count++; break; }
                                }
                            }
                        }
                    }
                }
                XRo.Close();
            }//ペナ情報取得完了
            MSo.Close();

            // Entry mirrors the list size. Finishing order from Position is renumbered 0, 1, 2
            // into Pos_Finish and Stand_Final, and grid order from GridPos the same way into
            // Pos_Start and Stand_Grid.
            Eve.Entry = Eve.P.Count;
            Eve.P.Sort(CompareRaceOrderID);
            for (int cPl = 0; cPl < Eve.P.Count; cPl++)
            {
                Eve.P[cPl].Pos_Finish = cPl;
                Eve.Stand_Final.Add(Eve.P[cPl].ID);
            }
            // P stays in grid order after this reader, not ID order. Stand_BestLap is not filled
            // here.
            Eve.P.Sort(CompareSTID);
            for (int cPl = 0; cPl < Eve.P.Count; cPl++)
            {
                Eve.P[cPl].Pos_Start = cPl;
                Eve.Stand_Grid.Add(Eve.P[cPl].ID);
            }
            // Qual is false because qualifying comes from a separate file.
            Eve.Qual = false;
            Eve.Success = 1;
        }
        #endregion
        #region 未記入データを推測して記入する
        /// <summary>
        /// Repairs text-log timing in place, working in grid order, which it leaves on P. It finds
        /// the clock offset bf, adds missing start times, fills missing elapsed and lap times from
        /// neighbours, interpolates gaps, and finally derives time penalties. Throughout, 3600
        /// means no lap time and 86400 no elapsed time; Entry serves as the entry count.
        /// </summary>
        public static void Calc_missingData(RaceEvent Ev)
        {
            int cc, ccc, cp;
            decimal dc, dd;
            // bf stays -1 when no entry qualifies, and every step that needs it is then skipped.
            decimal bf = -1;

            // bf comes from the first entry in grid order with more than one lap, a finish time
            // and an uncut last lap: last lap start + last lap time - FinishTime, the elapsed
            // clock at the race start. Example: a last lap starting at 1250.0 and taking 80.0 s,
            // with finish 1300.0, gives bf = 30.0.
            Ev.P.Sort(CompareSTID);
            foreach (EventPerson EP in Ev.P)
            {
                if (EP.RunLap > 1 && EP.FinishTime < 86400 && !(EP.Lap[EP.RunLap - 1].Cut))
                {
                    bf = EP.Lap[EP.RunLap - 1].TimeTable + EP.Lap[EP.RunLap - 1].LapTime - EP.FinishTime;
                    break;
                }
            }

            //スタート時タイム付加
            cc = 0;
            // If lap 0 has a time but no start and lap 1 has a start, lap 0's start is lap 1's
            // start minus lap 0's time. Only entries with more than two laps are handled.
            for (; cc < Ev.Entry; cc++)
            {
                if (Ev.P[cc].RunLap > 2)
                {
                    if (Ev.P[cc].Lap[0].TimeTable == 86400 && Ev.P[cc].Lap[0].LapTime < 3600 && Ev.P[cc].Lap[1].TimeTable < 86400)
                    {
                        Ev.P[cc].Lap[0].TimeTable = Ev.P[cc].Lap[1].TimeTable - Ev.P[cc].Lap[0].LapTime;
                    }
                }
            }

            //スタートチェック
            bool STA = false;
            // STA is set when any entry with laps still lacks a start time.
            foreach (EventPerson EP in Ev.P)
            {
                if (EP.RunLap > 0 && EP.Lap[0].TimeTable == 86400) { STA = true; }
            }
            //スタート時タイムが無い場合は前後から補間する
            if (STA)
            {
                // Missing starts are linearly interpolated between the nearest grid neighbours
                // with known starts: ss is the last known one before the gap and sp the next found
                // after it. Example: index 2 at 10.0 and index 5 at 11.5 give index 3 10.5 and
                // index 4 11.0. Gaps without a known start on both sides are left alone.
                int ss = -1, sp = -1;
                cc = 0;
                for (; cc < Ev.Entry - 1; cc++)
                {
                    if (Ev.P[cc].Lap[0].TimeTable < 86400 && Ev.P[cc].RunLap > 0) { ss = cc; }
                    if (Ev.P[cc].Lap[0].TimeTable == 86400 && Ev.P[cc].RunLap > 0 && ss >= 0)
                    {
                        sp = cc;
                        while (Ev.P[sp].Lap[0].TimeTable == 86400)
                        {
                            sp++;
                            if (sp == Ev.Entry - 1) { break; }
                        }
                        if (Ev.P[sp].Lap[0].TimeTable < 86400)
                        {
                            dc = Ev.P[ss].Lap[0].TimeTable;
                            ccc = ss + 1;
                            for (; ccc < sp; ccc++)
                            {
                                Ev.P[ccc].Lap[0].TimeTable = dc + (Ev.P[sp].Lap[0].TimeTable - dc) / (sp - ss) * (ccc - ss);
                            }
                        }
                    }
                }
            }//スタートチェック終了

            //行間の補完
            cc = 0;
            // Per entry with laps: fills the crossing after the last lap, FinishTime, missing
            // starts and missing lap times. The first three checks repeat on every lap iteration,
            // but each gives the same result every time.
            for (; cc < Ev.Entry; cc++)
            {
                cp = Ev.P[cc].RunLap;
                if (cp > 0)
                {
                    //最終ラップのTimeTable補完
                    ccc = 0;
                    for (; ccc < cp; ccc++)
                    {
                        dc = Ev.P[cc].Lap[ccc].LapTime;
                        dd = Ev.P[cc].Lap[ccc].TimeTable;
                        // A normal finisher with a known last lap gets its final crossing as last
                        // lap start plus last lap time.
                        if (Ev.P[cc].Reason == "-" && Ev.P[cc].Lap[cp - 1].LapTime < 3600 && Ev.P[cc].Lap[cp - 1].TimeTable < 86400)
                        {
                            Ev.P[cc].Lap[cp].TimeTable = Ev.P[cc].Lap[cp - 1].LapTime + Ev.P[cc].Lap[cp - 1].TimeTable;
                        }
                        // Otherwise, when bf is known, the final crossing is FinishTime + bf.
                        if (Ev.P[cc].Lap[cp].TimeTable == 86400 && Ev.P[cc].FinishTime < 86400 && bf > -1)
                        {
                            Ev.P[cc].Lap[cp].TimeTable = Ev.P[cc].FinishTime + bf;
                        }
                        // A missing FinishTime is rebuilt as the last lap's end minus bf, for
                        // entries with more than one lap.
                        if (cp > 1 && Ev.P[cc].FinishTime == 86400 && Ev.P[cc].Lap[cp - 1].LapTime < 3600 && Ev.P[cc].Lap[cp - 1].TimeTable < 86400 && bf > -1)
                        {
                            Ev.P[cc].FinishTime = Ev.P[cc].Lap[cp - 1].LapTime + Ev.P[cc].Lap[cp - 1].TimeTable - bf;
                        }

                        // A missing start for this lap comes from the previous lap's start plus
                        // its time, or else from the next lap's start minus this lap's time.
                        if (dd == 86400)
                        {
                            if (ccc > 0 && Ev.P[cc].Lap[ccc - 1].LapTime < 3600 && Ev.P[cc].Lap[ccc - 1].TimeTable < 86400)//手前に表示ある
                            {
                                Ev.P[cc].Lap[ccc].TimeTable = Ev.P[cc].Lap[ccc - 1].LapTime + Ev.P[cc].Lap[ccc - 1].TimeTable;
                            }
                            else if (Ev.P[cc].Lap[ccc].LapTime < 3600 && Ev.P[cc].Lap[ccc + 1].TimeTable < 86400)//奥に表示ある
                            {
                                Ev.P[cc].Lap[ccc].TimeTable = Ev.P[cc].Lap[ccc + 1].TimeTable - Ev.P[cc].Lap[ccc].LapTime;
                            }
                        }
                        // A missing lap time is the next start minus this start. Laps 0 and 1
                        // rebuilt this way are marked Gray, later ones are not.
                        if (dc == 3600 && Ev.P[cc].Lap[ccc].TimeTable < 86400 && Ev.P[cc].Lap[ccc + 1].TimeTable < 86400)
                        {
                            Ev.P[cc].Lap[ccc].LapTime = Ev.P[cc].Lap[ccc + 1].TimeTable - Ev.P[cc].Lap[ccc].TimeTable;
                            if (ccc < 2) { Ev.P[cc].Lap[ccc].Gray = true; }
                            else { Ev.P[cc].Lap[ccc].Gray = false; }
                        }
                    }
                }
            }

            //周回抜け行の補完
            cc = 0;
            // Interpolates runs of missing starts for entries with three or more laps. sp is the
            // last lap with a known start. Once a lap without a lap time has been seen (STA), the
            // next known start ends the gap and the starts between are spaced evenly. Example: sp
            // 4 at 400 and ep 7 at 640 give a step of 80, so laps 5 and 6 start at 480 and 560.
            for (; cc < Ev.Entry; cc++)
            {
                if (Ev.P[cc].RunLap >= 3)
                {
                    int sp = -1, ep = -1;
                    STA = false;
                    bool CHG = false;
                    for (ccc = 0; ccc <= Ev.P[cc].RunLap; ccc++)
                    {
                        if (Ev.P[cc].Lap[ccc].TimeTable < 86400)
                        {
                            if (STA && sp >= 0)
                            {
                                ep = ccc;
                                STA = false;
                                CHG = true;
                                decimal bd = Ev.P[cc].Lap[sp].TimeTable;
                                decimal ed = Ev.P[cc].Lap[ep].TimeTable;
                                decimal ld = (ed - bd) / (ep - sp);
                                for (cp = sp + 1; cp < ep; cp++)
                                {
                                    Ev.P[cc].Lap[cp].TimeTable = bd + ld * (cp - sp);
                                }
                            }
                            else { sp = ccc; }
                        }
                        if (Ev.P[cc].Lap[ccc].LapTime == 3600 && ccc < Ev.P[cc].RunLap) { STA = true; }
                    }

                    //ラップ終了後の処理
                    if (CHG)
                    {
                        // When any interpolation happened, lap times of laps 1 to RunLap-1 still
                        // at 3600 are rebuilt from consecutive starts.
                        for (ccc = 1; ccc < Ev.P[cc].RunLap; ccc++)
                        {
                            if (Ev.P[cc].Lap[ccc].LapTime == 3600 && Ev.P[cc].Lap[ccc].TimeTable < 86400 && Ev.P[cc].Lap[ccc + 1].TimeTable < 86400)
                            {
                                Ev.P[cc].Lap[ccc].LapTime = Ev.P[cc].Lap[ccc + 1].TimeTable - Ev.P[cc].Lap[ccc].TimeTable;
                            }
                        }
                    }
                }
            }

            //ペナルティ検査
            if (bf > -1)
            {
                // Time penalties. For normal finishers with an uncut last lap, dc is the entry's
                // own clock offset. An offset more than 3 s below bf means FinishTime runs later
                // than the last crossing by bf - dc seconds. Example: bf 30, last lap start 1200,
                // lap 80 and FinishTime 1301 give dc -21 and a gap of 51.
                cc = 0;
                for (; cc < Ev.Entry; cc++)
                {
                    cp = Ev.P[cc].RunLap;
                    if (Ev.P[cc].Reason == "-" && cp > 0 && !Ev.P[cc].Lap[cp - 1].Cut)
                    {
                        dc = Ev.P[cc].Lap[cp - 1].LapTime + Ev.P[cc].Lap[cp - 1].TimeTable - Ev.P[cc].FinishTime;
                        if (bf - dc > 3)
                        {
                            dd = bf - dc;
                            // The gap snaps to 25, 50, 75 or 100 when within 2 s, otherwise it is
                            // truncated; the 51 s example becomes 50. makeHTML_race then shows
                            // FinishTime minus the penalty and '+50sec.'.
                            if (Math.Abs(25 - dd) < 2) { ccc = 25; }
                            else if (Math.Abs(50 - dd) < 2) { ccc = 50; }
                            else if (Math.Abs(75 - dd) < 2) { ccc = 75; }
                            else if (Math.Abs(100 - dd) < 2) { ccc = 100; }
                            else { ccc = (int)dd; }
                            Ev.P[cc].Penalty_Time = ccc;
                        }
                    }
                }
            }

        }

        #region XMLでの補修
        /// <summary>
        /// Lighter repair for XML logs, which already carry elapsed times per lap. For each entry
        /// with laps it fills the crossing after the last lap and FinishTime. It then walks
        /// forward, filling missing starts from the previous lap and missing lap times from
        /// consecutive starts.
        /// </summary>
        public static void Calc_missingDataXML(RaceEvent Ev)
        {
            //補修の為の基準値を選択する
            decimal bf = -1;
            // bf is the first known lap-0 start in P's current order, taken as the clock at the
            // race start.
            foreach (EventPerson EP in Ev.P)
            {
                if (EP.RunLap > 0 && EP.Lap[0].TimeTable < 86400)
                {
                    bf = EP.Lap[0].TimeTable;
                    break;
                }
            }

            //各ドライバーで漏れた部分埋め処理
            int cc, i;
            for (cc = 0; cc < Ev.P.Count; cc++)
            {
                int iL = Ev.P[cc].RunLap;
                if (iL > 0)
                {
                    // The final crossing comes from the last lap when both its start and time are
                    // known, else from FinishTime + bf when bf is positive.
                    if (Ev.P[cc].Lap[iL - 1].TimeTable < 86400 && Ev.P[cc].Lap[iL - 1].LapTime < 3600)
                    {
                        Ev.P[cc].Lap[iL].TimeTable = Ev.P[cc].Lap[iL - 1].TimeTable + Ev.P[cc].Lap[iL - 1].LapTime;
                    }
                    else if (bf > 0 && Ev.P[cc].FinishTime < 86400)
                    {
                        Ev.P[cc].Lap[iL].TimeTable = Ev.P[cc].FinishTime + bf;
                    }
                    // A missing FinishTime is rebuilt as the final crossing minus bf.
                    if (Ev.P[cc].FinishTime == 86400 && Ev.P[cc].Lap[iL].TimeTable < 86400 && bf > 0)
                    {
                        Ev.P[cc].FinishTime = Ev.P[cc].Lap[iL].TimeTable - bf;
                    }

                    for (i = 0; i < Ev.P[cc].RunLap; i++)
                    {
                        // A TimeTable above 86399 is the 86400 sentinel; it is filled from the
                        // previous lap when that lap is complete.
                        if (i > 0 && Ev.P[cc].Lap[i].TimeTable > 86399 && Ev.P[cc].Lap[i - 1].TimeTable < 86400 && Ev.P[cc].Lap[i - 1].LapTime < 3600)
                        {
                            Ev.P[cc].Lap[i].TimeTable = Ev.P[cc].Lap[i - 1].TimeTable + Ev.P[cc].Lap[i - 1].LapTime;
                        }
                        if (Ev.P[cc].Lap[i].LapTime == 3600 && Ev.P[cc].Lap[i].TimeTable < 86400 && Ev.P[cc].Lap[i + 1].TimeTable < 86400)
                        {
                            Ev.P[cc].Lap[i].LapTime = Ev.P[cc].Lap[i + 1].TimeTable - Ev.P[cc].Lap[i].TimeTable;
                            // A lap time rebuilt from starts clears Gray here for every lap,
                            // whereas the text-log repair keeps laps 0 and 1 gray.
                            Ev.P[cc].Lap[i].Gray = false;
                        }
                    }
                }
            }
        }
        #endregion
        #endregion
        #region クオリファイ行の読み取り
        /// <summary>
        /// Attaches a qualifying log to a race event and returns the same event. Success is preset
        /// to 99 and ends at 0 only when a reader succeeds; any other final value clears Log_Qual.
        /// Pos_Qual and Stand_Qual are not set here, while makeHTML_qual and the summary read them,
        /// so Calc_QualRank has to run after a successful load.
        /// </summary>
        public static RaceEvent AddReadQLog(string QF, RaceEvent Ev)
        {
            Ev.Success = 99;
            // Giving the race log itself as qualifying sets Success 7; a missing file sets 4.
            if (QF == Ev.Log_Race) { Ev.Success = 7; return Ev; }
            if (File.Exists(QF))
            {
                Ev.Log_Qual = QF;
                switch (Path.GetExtension(QF).ToLower())
                {
                    case ".txt":
                        AddReadQLog_txt(Ev);
                        break;
                    case ".xml":
                        if (CheckXMLLog(QF, "Qualify") == Ev.Time_master)
                        {
                            AddReadQLog_xml(Ev);
                        }
                        break;
                    default:
                        break;
                }
            }
            else { Ev.Success = 4; }
            if (Ev.Success > 0) { Ev.Log_Qual = ""; }
            return Ev;
        }

        private static void AddReadQLog_txt(RaceEvent Ev)
        {
            List<QualWorkPlayer> PTem = new List<QualWorkPlayer>();
            int MatchCount = 0;

            using (StreamReader QR = new StreamReader(Ev.Log_Qual))
            {
                if (QR.Peek() == -1) { Ev.Success = 5; return; }

                string str = QR.ReadLine();
                if (str != "[Header]" && !str.StartsWith("//[[gMa1")) { Ev.Success = 6; return; }

                while (QR.Peek() != -1)
                {
                    string[] dp = QR.ReadLine().Trim().Split(new char[] { '=' });
                    if (dp.Length == 2) { dp[1] = dp[1].Trim(); }
                    switch (dp[0])
                    {
                        case "Game":
                            dp[1] = dp[1].Replace(" DEMO", "");
                            if (Ev.Title != dp[1]) { Ev.Success = 1; return; }
                            MatchCount++;
                            break;
                        case "TimeString":
                            DateTime pDT = System.DateTime.Parse(dp[1]);
                            TimeSpan twDT = Ev.Time_start.Subtract(pDT);
                            if (twDT.TotalSeconds <= 0 || twDT.TotalMinutes > 300) { Ev.Success = 3; return; }
                            MatchCount++;
                            break;
                        case "Scene":
                            if (Ev.Course_FileName != dp[1]) { Ev.Success = 2; return; }
                            MatchCount++;
                            break;
                    }
                    if (MatchCount == 3) { break; }
                }

                if (MatchCount != 3) { return; }


                MatchCount = -1;
                while (QR.Peek() != -1)
                {
                    string[] dp = QR.ReadLine().Trim().Split(new char[] { '=' });
                    if (dp.Length == 2) { dp[1] = dp[1].Trim(); }
                    if (dp[0].StartsWith("[Slot"))
                    {
                        MatchCount = PTem.Count;
                        PTem.Add(new QualWorkPlayer());
                        PTem[MatchCount].SlotName = dp[0].TrimStart(new char[] { '[' }).TrimEnd(new char[] { ']' });
                        PTem[MatchCount].Time = 3600;
                    }
                    switch (dp[0])
                    {
                        case "Driver":
                            PTem[MatchCount].Name = dp[1];
                            break;
                        case "Vehicle":
                            if (Ev.Title == "GTR") { dp[1] = dp[1].Replace("Teams - ", ""); }
                            PTem[MatchCount].Car = dp[1];
                            break;
                        case "VehicleNumber":
                            PTem[MatchCount].Number = Convert.ToInt32(dp[1]);
                            break;
                        case "Team":
                            PTem[MatchCount].Team = dp[1];
                            break;

                        case "BestLap":
                            if (dp[1].Length > 10)
                            {
                                PTem[MatchCount].Time = 3600;
                            }
                            else
                            {
                                PTem[MatchCount].Time = Str2Sec(dp[1]);
                                if (PTem[MatchCount].Time < 0) { PTem[MatchCount].Time = 3600; }
                            }
                            break;
                    }
                }
                QR.Close();
            }

            if (MatchCount < 0) { return; }

            //ここからがコピー処理
            for (int cc = 0; cc < Ev.P.Count; cc++) { Ev.P[cc].QualTime = 3600; }
            for (int cc = 0; cc < PTem.Count; cc++)
            {
                int cs = 0, id = -1;
                foreach (EventPerson EP in Ev.P)
                {
                    if (PTem[cc].SlotName == EP.SlotName && PTem[cc].Name == EP.Name && PTem[cc].Team == EP.TeamName && PTem[cc].Car == EP.CarName) { id = cs; break; }
                    cs++;
                }
                if (id >= 0) { Ev.P[id].QualTime = PTem[cc].Time; }
            }
            Ev.Qual = true;
            Ev.Success = 0;
        }

        private static void AddReadQLog_xml(RaceEvent Ev)
        {
            XmlReaderSettings SET = new XmlReaderSettings();
            SET.IgnoreComments = true;
            SET.IgnoreWhitespace = true;
            SET.ProhibitDtd = false;
            SET.XmlResolver = null;
            SET.CloseInput = false;

            using (XmlReader XR = XmlReader.Create(Ev.Log_Qual, SET))
            {
                //クオリファイ行が見つかるまで探索
                if (!XR.ReadToFollowing("Qualify")) { Ev.Success = 99; return; }
                for (int cc = 0; cc < Ev.P.Count; cc++) { Ev.P[cc].QualTime = 3600; }
                QualWorkPlayer TempQP = new QualWorkPlayer();
                TempQP.Time = 3600;

                bool PlayerDepth = false;
                while (XR.Read())
                {
                    if (XR.Name == "Qualify" && XR.NodeType == XmlNodeType.EndElement) { break; }
                    if (XR.Name == "Driver" && XR.NodeType == XmlNodeType.EndElement)
                    {
                        PlayerDepth = false;
                        if (TempQP.Name != null)
                        {
                            for (int cc = 0; cc < Ev.P.Count; cc++)
                            {
                                if (TempQP.Name == Ev.P[cc].Name && TempQP.Car == Ev.P[cc].CarName && TempQP.Team == Ev.P[cc].TeamName)
                                {
                                    Ev.P[cc].QualTime = TempQP.Time;
                                    Ev.P[cc].WeightMass_Qual = TempQP.Weight;
                                    break;
                                }
                            }
                        }
                    }
                    else if (XR.NodeType == XmlNodeType.Element)
                    {
                        if (XR.Name == "Driver")
                        {
                            PlayerDepth = true;
                            TempQP = new QualWorkPlayer();
                            TempQP.Time = 3600;
                        }

                        if (PlayerDepth)
                        {
                            switch (XR.Name)
                            {
                                case "Name":
                                    XR.Read();
                                    TempQP.Name = XR.Value;
                                    break;
                                case "CarType":
                                    XR.Read();
                                    TempQP.Car = XR.Value;
                                    break;
                                case "TeamName":
                                    XR.Read();
                                    TempQP.Team = XR.Value;
                                    break;
                                case "BestLapTime":
                                    XR.Read();
                                    TempQP.Time = Convert.ToDecimal(XR.Value);
                                    break;
                                case "PenaltyMass":
                                    XR.Read();
                                    TempQP.Weight = (int)Convert.ToDouble(XR.Value);
                                    break;
                            }
                        }
                    }
                }
                XR.Close();
            }

            Ev.Qual = false;
            foreach (EventPerson EP in Ev.P)
            {
                if (EP.QualTime < 3600)
                {
                    Ev.Qual = true;
                    Ev.Success = 0;
                    break;
                }
            }
        }

        public static bool SearchQLog(RaceEvent Ev)
        {
            DirectoryInfo DR = new DirectoryInfo(Path.GetDirectoryName(Ev.Log_Race));
            string sdr = string.Format("{0:yyyy_MM_dd_}*Q.xml", Ev.Time_master);
            FileInfo[] FIs = DR.GetFiles(sdr);
            if (FIs.Length > 0)
            {
                foreach (FileInfo FI in FIs)
                {
                    if (CheckXMLLog(FI.FullName, "Qualify") == Ev.Time_master)
                    {
                        AddReadQLog(FI.FullName, Ev);
                        if (Ev.Qual) { return true; }
                    }
                }
            }
            FIs = DR.GetFiles("*.xml");
            if (FIs.Length > 0)
            {
                foreach (FileInfo FI in FIs)
                {
                    if (CheckXMLLog(FI.FullName, "Qualify") == Ev.Time_master)
                    {
                        AddReadQLog(FI.FullName, Ev);
                        if (Ev.Qual) { return true; }
                    }
                }
            }
            return false;
        }

        private static DateTime CheckXMLLog(string FileName, string Session)
        {
            DateTime logTime = System.DateTime.Parse("1977/03/25 00:00:00");
            using (FileStream FR = new FileStream(FileName, FileMode.Open, FileAccess.Read))
            {
                if (FR.Length == 0) { return logTime; }
                StreamReader SR = new StreamReader(FR, System.Text.Encoding.UTF8);
                if (SR.ReadLine() != "<?xml version=\"1.0\" encoding=\"utf-8\"?>") { return logTime; }

                XmlReaderSettings SET = new XmlReaderSettings();
                SET.IgnoreComments = true;
                SET.IgnoreWhitespace = true;
                SET.ProhibitDtd = false;
                SET.XmlResolver = null;
                SET.CloseInput = false;

                FR.Seek(0, SeekOrigin.Begin);
                XmlReader XR = XmlReader.Create(FR, SET);
                int matchC = 0;
                while (XR.Read() && matchC < 3)
                {
                    if (XR.NodeType == XmlNodeType.Element)
                    {
                        if (XR.Depth == 0 && XR.Name == "rFactorXML") { matchC++; }
                        if (XR.Depth == 2)
                        {
                            switch (XR.Name)
                            {
                                case "TimeString":
                                    XR.Read();
                                    logTime = System.DateTime.Parse(XR.Value);
                                    matchC++;
                                    break;
                                case "Qualify":
                                    if (Session == "Qualify") { matchC++; } else { matchC = 50; }
                                    break;
                                case "Race":
                                    if (Session == "Race") { matchC++; } else { matchC = 50; }
                                    break;
                                case "Warmup":
                                    if (Session == "Warmup") { matchC++; } else { matchC = 50; }
                                    break;
                                case "Practice":
                                    if (Session == "Practice") { matchC++; } else { matchC = 50; }
                                    break;
                            }
                        }
                    }
                }
                if (matchC != 3) { logTime = System.DateTime.Parse("1977/03/25 00:00:00"); }
                XR.Close();

                SR.Close();
                FR.Close();
            }
            return logTime;
        }
        #endregion
        #endregion

        #region イベント結果ファイル作成
        #region http/html出力用

        public static void Make_EventResult(RaceEvent Ev, string plusTitle)
        {
            string[] sp_title;

            using (MemoryStream MS = new MemoryStream(51200))
            {
                Bitmap Png = new Bitmap(2, 2, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                Bitmap Png2 = new Bitmap(2, 2, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                sp_title = plusTitle.Split(new char[] { ':' });

                using (StreamWriter HT = new StreamWriter(MS, System.Text.Encoding.GetEncoding(Ev.Out_Enc), MS.Capacity))
                {
                    HT.AutoFlush = false;
                    //HTMLヘッダ部の作成
                    makeHTML_header(HT, Ev.Out_Format, System.Text.Encoding.GetEncoding(Ev.Out_Enc));

                    string reg = @"\\\\results\.example\\HTTP\\RaceResult\\[^\\]+";
                    bool Venom = Regex.IsMatch(Path.GetDirectoryName(Ev.OutFileName), reg);
                    if (Venom) { HT.WriteLine("<meta http-equiv=\"Content-Script-Type\" content=\"text/javascript\" />"); }
                    HT.WriteLine("<title>{0}-{1:yyyy/MM/dd} {2}</title>", Ev.Title, Ev.Time_start, Ev.Course_FullName);
                    if (Ev.CSS_InName == "" || !File.Exists(Ev.CSS_InName))
                    {
                        HT.WriteLine("<link rel=\"stylesheet\" type=\"text/css\" href=\"{0}\" />", Get_CSSName(Ev.Title));
                    }
                    else
                    {
                        HT.WriteLine("<style>");
                        HT.WriteLine("<!--");
                        string acs = "";
                        using (StreamReader SR = new StreamReader(Ev.CSS_InName))
                        {
                            while (SR.Peek() != -1)
                            {
                                acs = SR.ReadLine().Trim();
                                if (acs == "") { continue; }
                                if (acs.ToLower().StartsWith("@charset")) { continue; }
                                if (acs.StartsWith("/*") && acs.EndsWith("*/")) { continue; }
                                HT.Write(acs);
                                if (acs.Contains("}")) { HT.WriteLine(); }
                            }
                            SR.Close();
                        }
                        HT.WriteLine("-->");
                        HT.WriteLine("</style>");
                    }
                    HT.WriteLine("</head>");
                    HT.WriteLine();

                    switch (Ev.Title)
                    {
                        case "GTR":
                            reg = "GTR_RACE_RESULTS";
                            break;
                        case "GTR2":
                            reg = "GTR2_RACE_RESULTS";
                            break;
                        case "rFactor":
                            reg = "RFACTOR_RACE_RESULTS";
                            break;
                        case "RACE":
                            reg = "RACE_RACE_RESULTS";
                            break;
                        case "RACE 07":
                            reg = "RACE07_RACE_RESULTS";
                            break;
                        default:
                            reg = "RACE_RESULTS";
                            break;
                    }

                    HT.WriteLine("<body id=\"{0}\">", reg);
                    HT.WriteLine("<h1>{0} Race Result</h1>", Ev.Title);
                    HT.WriteLine();

                    if (sp_title.Length > 1)
                    {
                        HT.WriteLine("<h2>{0}</h2>", sp_title[0]);
                        reg = "<p>&nbsp;";
                        if (sp_title[1] != "")
                        {
                            reg += string.Format("<a href=\"{0}\">Prev</a> - ", sp_title[1]);
                        }
                        else
                        {
                            reg += "Prev - ";
                        }
                        reg += sp_title[3];
                        if (sp_title[2] != "")
                        {
                            reg += string.Format(" - <a href=\"{0}\">Next</a>", sp_title[2]);
                        }
                        else
                        {
                            reg += " - Next";
                        }
                        reg += "</p>";
                        HT.WriteLine(reg);
                        HT.WriteLine();
                    }


                    //リプレイリンク作成
                    if (App.ProsessReplay) { makeReplayLink(HT, Ev); }

                    //サマリー作成
                    makeHTML_summary(HT, Ev);
                    //予選結果作成
                    if (Ev.Out_QualResult)
                    {
                        if (Ev.Title == "rFactor" && !Ev.Qual)
                        {
                            makeHTML_grid(HT, Ev);
                        }
                        else { makeHTML_qual(HT, Ev); }
                    }

                    //決勝結果作成
                    if (Ev.Out_RaceResult) { makeHTML_race(HT, Ev); }

                    //ベストラップ結果作成
                    if (Ev.Out_BestLapResult) { makeHTML_bestlaps(HT, Ev); }

                    //周回ラップリスト作成
                    Ev.P.Sort(CompareRaceOrderID);
                    if (Ev.Out_LapList) { makeHTML_laplist(HT, Ev); }

                    //イベント資料部の作成
                    if ((Ev.Out_OrderGraph || Ev.Out_TimeGraph)) { HT.WriteLine("<div id=\"GRAPH\">"); HT.WriteLine("  <h2>Chart</h2>"); }
                    if (Ev.Out_OrderGraph)
                    {
                        Png.Dispose(); Png = makeGRAPH_order(Ev);
                        HT.WriteLine("  <img src=\"{0}\" alt=\"Order Graph\" class=\"order_graph\" width=\"{1:0}\" height=\"{2:0}\" />", Path.GetFileNameWithoutExtension(Ev.OutFileName) + ".png", Png.Width, Png.Height);
                    }
                    if (Ev.Out_TimeGraph)
                    {
                        Png2.Dispose(); Png2 = makeGRAPH_TimeDiff(Ev);
                        if (Png2.Width == 5) { Ev.Out_TimeGraph = false; }
                        else
                        {
                            HT.WriteLine("  <img src=\"{0}\" alt=\"Time Graph\" class=\"time_graph\" width=\"{1:0}\" height=\"{2:0}\" />", Path.GetFileNameWithoutExtension(Ev.OutFileName) + "_2.png", Png2.Width, Png2.Height);
                        }
                    }
                    if ((Ev.Out_OrderGraph || Ev.Out_TimeGraph)) { HT.WriteLine("</div>"); HT.WriteLine(); }

                    //セクタータイムチャート（小数点以下２桁）
                    if (Ev.Out_SectorList) { makeHTML_sectorlist(HT, Ev); }

                    if (Venom) { HT.WriteLine("<script type=\"text/javascript\" src=\"../../acc10.js\"></script>"); }
                    HT.WriteLine("<!-- {0} -->", (App.Quick) ? App.Name + "q" : App.Name);

                    //後処理
                    HT.WriteLine("</body>");
                    HT.WriteLine("</html>");

                    HT.Flush();
                    MS.Position = 0;

                    using (StreamReader SR = new StreamReader(MS, System.Text.Encoding.GetEncoding(Ev.Out_Enc)))
                    {
                        if (Ev.Out_Format == 401)
                        {
                            reg = SR.ReadToEnd().Replace(" />", ">");
                        }
                        else
                        {
                            reg = SR.ReadToEnd();
                        }
                        SR.Close();
                    }

                    bool willOut = true;

                    //既存ファイルと比較してファイル出力の必要性を判定する
                    if (sp_title.Length > 1 && File.Exists(Ev.OutFileName))
                    {
                        string wstr;

                        using (StreamReader SR = new StreamReader(Ev.OutFileName))
                        {
                            wstr = SR.ReadToEnd();
                            SR.Close();
                        }

                        if (wstr != null && wstr == reg) { willOut = false; }
                    }

                    if (willOut)
                    {
                        using (StreamWriter SW = new StreamWriter(Ev.OutFileName, false, System.Text.Encoding.GetEncoding(Ev.Out_Enc)))
                        {
                            SW.AutoFlush = false;
                            SW.Write(reg);
                            SW.Close();
                        }
                    }

                    reg = Ev.OutFileName.Replace(".html", ".png");
                    if (Ev.Out_OrderGraph) { if (willOut || !File.Exists(reg)) { Png.Save(reg, System.Drawing.Imaging.ImageFormat.Png); } }
                    reg = Ev.OutFileName.Replace(".html", "_2.png");
                    if (Ev.Out_TimeGraph) { if (willOut || !File.Exists(reg)) { Png2.Save(reg, System.Drawing.Imaging.ImageFormat.Png); } }
                    Png.Dispose(); Png2.Dispose();
                }
            }

            if (Ev.Out_CSS) { CSVOuter(Ev); }
            //出力終わり
        }


        #region HTML出力
        private static void makeHTML_header(StreamWriter HT, int DocType, Encoding Ec)
        {
            switch (DocType)
            {
                case 11:
                    HT.WriteLine("<?xml version=\"1.0\" encoding=\"{0}\"?>", Ec.WebName);
                    HT.WriteLine("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">");
                    HT.WriteLine("<html xmlns=\"http://www.w3.org/1999/xhtml\" xml:lang=\"ja\" lang=\"ja\">");
                    HT.WriteLine("<head>");
                    HT.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset={0}\" />", Ec.WebName);
                    HT.WriteLine("<meta http-equiv=\"Content-Style-Type\" content=\"text/css\" />");
                    HT.WriteLine("<meta name=\"ROBOTS\" content=\"NOINDEX,NOFOLLOW\" />");
                    break;
                case 401:
                    HT.WriteLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">");
                    HT.WriteLine("<html lang=\"ja\">");
                    HT.WriteLine("<head>");
                    HT.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset={0}\">", Ec.WebName);
                    HT.WriteLine("<meta http-equiv=\"Content-Language\" content=\"ja\">");
                    HT.WriteLine("<meta http-equiv=\"Content-Style-Type\" content=\"text/css\">");
                    HT.WriteLine("<meta name=\"ROBOTS\" content=\"NOINDEX,NOFOLLOW\">");
                    break;
            }
        }
        //サーキット情報概略部出力
        #region サーキット情報部出力
        private static void makeHTML_summary(StreamWriter HT, RaceEvent Ev)
        {
            HT.WriteLine("<table id=\"SUMMARY\" summary=\"Summary\">");
            if (Ev.Title == "rFactor")
            {
                HT.WriteLine("  <tr>");
                HT.WriteLine("    <td>Mod</td>");
                HT.WriteLine("    <td colspan=\"4\">{0}</td>", Ev.ModName);
                HT.WriteLine("  </tr>");
            }
            HT.WriteLine("  <tr>");
            HT.WriteLine("    <td>Track</td>");
            HT.WriteLine("    <td colspan=\"4\">{0}<br />&nbsp;{1:#,###,##0}m / Lap</td>", Ev.Course_FullName, Ev.Cource_Length);
            HT.WriteLine("  </tr>");
            if (Ev.Title == "rFactor")
            {
                string rp = string.Format("Tire wear: x{0:0}, Fuel usage: x{1:0}<br />Damage Rate: {2:0}%, Mechanical Fail: ", Ev.set_TireUsage, Ev.set_FuelUsage, Ev.set_Damage);
                switch (Ev.set_MechFail)
                {
                    case 0:
                        rp += "None";
                        break;
                    case 1:
                        rp += "Normal";
                        break;
                    case 2:
                        rp += "Time Scaled";
                        break;
                    default:
                        rp += "-";
                        break;
                }
                HT.WriteLine("  <tr>");
                HT.WriteLine("    <td>Race Setting</td>");
                HT.WriteLine("    <td colspan=\"4\">{0}</td>", rp);
                HT.WriteLine("  </tr>");
            }
            HT.WriteLine("  <tr>");
            HT.WriteLine("    <td>Race Start</td>");
            HT.WriteLine("    <td colspan=\"4\">{0:yyyy.MM/dd -HH:mm}</td>", Ev.Time_start);
            HT.WriteLine("  </tr>");
            int Rid = GetID2Index(Ev.Stand_Final[0], Ev);
            HT.WriteLine("  <tr>");
            HT.WriteLine("    <td>Race Leader</td>");
            HT.WriteLine("    <td>{0}</td>", Ev.P[Rid].Name_safe);
            HT.WriteLine("    <td>{0}</td>", Ev.P[Rid].CarName_safe);
            HT.WriteLine("    <td>{0}</td>", Ev.Title != "GT Legends" ? Ev.P[Rid].TeamName_safe : "#" + Ev.P[Rid].CarNumber.ToString("0"));
            HT.WriteLine("    <td class=\"right\">{0}</td>", Sec2Str(Ev.P[Rid].FinishTime));
            HT.WriteLine("  </tr>");
            if (Ev.Qual)
            {
                Rid = GetID2Index(Ev.Stand_Qual[0], Ev);
                HT.WriteLine("  <tr>");
                HT.WriteLine("    <td>Qualify Leader</td>");
                HT.WriteLine("    <td>{0}</td>", Ev.P[Rid].Name_safe);
                HT.WriteLine("    <td>{0}</td>", Ev.P[Rid].CarName_safe);
                HT.WriteLine("    <td>{0}</td>", Ev.Title != "GT Legends" ? Ev.P[Rid].TeamName_safe : "#" + Ev.P[Rid].CarNumber.ToString("0"));
                HT.WriteLine("    <td class=\"right\">{0}</td>", Sec2Str(Ev.P[Rid].QualTime));
                HT.WriteLine("  </tr>");
            }
            Rid = GetID2Index(Ev.Stand_BestLap[0], Ev);
            HT.WriteLine("  <tr>");
            HT.WriteLine("    <td>Fastest Lap</td>");
            HT.WriteLine("    <td>{0}</td>", Ev.P[Rid].Name_safe);
            HT.WriteLine("    <td>{0}</td>", Ev.P[Rid].CarName_safe);
            HT.WriteLine("    <td>{0}</td>", Ev.Title != "GT Legends" ? Ev.P[Rid].TeamName_safe : "#" + Ev.P[Rid].CarNumber.ToString("0"));
            HT.WriteLine("    <td class=\"right\">{0}</td>", Sec2Str(Ev.P[Rid].BestLapTime));
            HT.WriteLine("  </tr>");

            decimal bTm;
            if (Ev.Title == "rFactor")
            {
                for (int cc = 0; cc < 3; cc++)
                {
                    bTm = 3600;
                    Rid = -1;
                    foreach (EventPerson EVP in Ev.P)
                    {
                        foreach (LapData LD in EVP.Lap)
                        {
                            if (LD.SplitTime[cc] < bTm)
                            {
                                bTm = LD.SplitTime[cc];
                                Rid = EVP.ID;
                            }
                        }
                    }
                    if (Rid >= 0)
                    {
                        Rid = GetID2Index(Rid, Ev);
                        HT.WriteLine("  <tr>");
                        HT.WriteLine("    <td>(Sector{0:0})</td>", cc + 1);
                        HT.WriteLine("    <td>{0}</td>", Ev.P[Rid].Name_safe);
                        HT.WriteLine("    <td>{0}</td>", Ev.P[Rid].CarName_safe);
                        HT.WriteLine("    <td>{0}</td>", Ev.Title != "GT Legends" ? Ev.P[Rid].TeamName_safe : "#" + Ev.P[Rid].CarNumber.ToString("0"));
                        HT.WriteLine("    <td class=\"right\">{0}</td>", Sec2Str(bTm));
                        HT.WriteLine("  </tr>");
                    }
                }
            }

            HT.WriteLine("</table>");
            HT.WriteLine();
            return;
        }
        #endregion
        #region 予選部出力
        private static void makeHTML_qual(StreamWriter HT, RaceEvent Ev)
        {
            Ev.P.Sort(CompareQualID);
            bool showWG = false;
            foreach (EventPerson EP in Ev.P)
            {
                if (EP.WeightMass_Qual > 0) { showWG = true; break; }
            }
            HT.WriteLine("<div id=\"QUALIFYING\">");
            HT.WriteLine("<h2>Qualifying Results</h2>");
            string carimg = "";
            if (App.UsebackImage)
            {
                carimg = GetCarImage(Ev.Title, Ev.P[0].CarName, Ev.P[0].TeamName);
                if (carimg != "") { carimg = String.Format(" style=\"background-image:url('{0}')\"", carimg); }
            }

            HT.WriteLine("<table summary=\"Qualifying\"{0}>", carimg);
            HT.WriteLine("  <thead>");


            HT.WriteLine("    <tr class=\"t_head\">");
            HT.WriteLine("      <td rowspan=\"2\">Pos</td>");
            HT.WriteLine("      <td rowspan=\"2\">Driver</td>");
            HT.WriteLine("      <td rowspan=\"2\">Car</td>");
            if (Ev.Title != "GT Legends") { HT.WriteLine("      <td rowspan=\"2\">Team</td>"); }
            if (showWG) { HT.WriteLine("      <td rowspan=\"2\">Weight<br />handicap</td>"); }
            HT.WriteLine("      <td rowspan=\"2\" class=\"center\">Time</td>");
            HT.WriteLine("      <td colspan=\"2\" class=\"center\">Gap</td>");
            HT.WriteLine("    </tr>");
            HT.WriteLine("    <tr class=\"t_head\">");
            HT.WriteLine("      <td class=\"center\">Sec</td>");
            HT.WriteLine("      <td class=\"center\">%</td>");
            HT.WriteLine("    </tr>");

            HT.WriteLine("  </thead>");

            HT.WriteLine("  <tbody>");

            int cc = 0;
            decimal bestTime = Ev.P[0].QualTime;
            foreach (EventPerson EP in Ev.P)
            {
                HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(cc));
                HT.WriteLine("      <td class=\"center\">{0}</td>", cc + 1);
                HT.WriteLine("      <td>{0}</td>", EP.Name_safe);
                HT.WriteLine("      <td>{0}</td>", EP.CarName_safe);
                if (Ev.Title != "GT Legends") { HT.WriteLine("      <td>{0}</td>", EP.TeamName_safe); }
                if (showWG)
                {
                    if (EP.WeightMass_Qual == 0)
                    {
                        if (Ev.Title != "rFactor")
                        {
                            HT.WriteLine("      <td class=\"right\">0kg&nbsp;</td>");
                        }
                        else
                        {
                            HT.WriteLine("      <td></td>");
                        }
                    }
                    else
                    {
                        HT.WriteLine("      <td class=\"right\">+{0:0}kg&nbsp;</td>", EP.WeightMass_Qual);
                    }
                }

                if (EP.QualTime < 3600)
                {
                    HT.WriteLine("      <td class=\"right\">{0}</td>", Sec2Str(EP.QualTime));
                    HT.WriteLine("      <td class=\"right\">+{0}</td>", Sec2Str(EP.QualTime - bestTime));
                    HT.WriteLine("      <td>{0:0.0%}</td>", (EP.QualTime / bestTime));
                }
                else
                {
                    HT.WriteLine("      <td colspan=\"3\" class=\"center\">No time</td>");
                }
                HT.WriteLine("    </tr>");
                cc++;
            }

            HT.WriteLine("  </tbody>");
            HT.WriteLine("</table>");
            HT.WriteLine("</div>");
            HT.WriteLine();
            return;
        }
        #endregion
        #region ｆなんとかスターティンググリット
        private static void makeHTML_grid(StreamWriter HT, RaceEvent Ev)
        {
            Ev.P.Sort(CompareSTID);
            bool showWG = false;
            foreach (EventPerson EP in Ev.P)
            {
                if (EP.WeightMass_Final > 0) { showWG = true; break; }
            }
            HT.WriteLine("<div id=\"QUALIFYING\">");
            HT.WriteLine("<h2>Starting Gird</h2>");
            string carimg = "";
            if (App.UsebackImage)
            {
                carimg = GetCarImage(Ev.Title, Ev.P[0].CarName, Ev.P[0].TeamName);
                if (carimg != "") { carimg = String.Format(" style=\"background-image:url('{0}')\"", carimg); }
            }

            HT.WriteLine("<table summary=\"Qualifying\"{0}>", carimg);
            HT.WriteLine("  <thead>");


            HT.WriteLine("    <tr class=\"t_head\">");
            HT.WriteLine("      <td>Pos</td>");
            HT.WriteLine("      <td>Driver</td>");
            HT.WriteLine("      <td>Car</td>");
            HT.WriteLine("      <td>Team</td>");
            if (showWG) { HT.WriteLine("      <td>Weight<br />handicap</td>"); }
            HT.WriteLine("    </tr>");

            HT.WriteLine("  </thead>");

            HT.WriteLine("  <tbody>");

            int cc = 0;
            foreach (EventPerson EP in Ev.P)
            {
                HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(cc));
                HT.WriteLine("      <td class=\"center\">{0}</td>", cc + 1);
                HT.WriteLine("      <td>{0}</td>", EP.Name_safe);
                HT.WriteLine("      <td>{0}</td>", EP.CarName_safe);
                HT.WriteLine("      <td>{0}</td>", EP.TeamName_safe);

                if (showWG)
                {
                    if (EP.WeightMass_Final == 0)
                    {
                        if (Ev.Title != "rFactor")
                        {
                            HT.WriteLine("      <td class=\"right\">0kg&nbsp;</td>");
                        }
                        else
                        {
                            HT.WriteLine("      <td></td>");
                        }
                    }
                    else
                    {
                        HT.WriteLine("      <td class=\"right\">{0}kg&nbsp;</td>", EP.WeightMass_Final);
                    }
                }
                HT.WriteLine("    </tr>");
                cc++;
            }

            HT.WriteLine("  </tbody>");
            HT.WriteLine("</table>");
            HT.WriteLine("</div>");
            HT.WriteLine();
            return;
        }
        #endregion
        #region 決勝結果部出力
        private static void makeHTML_race(StreamWriter HT, RaceEvent Ev)
        {
            Ev.P.Sort(CompareRaceOrderID);
            int cc;
            bool showWG = false;
            foreach (EventPerson EP in Ev.P)
            {
                if (EP.WeightMass_Final > 0) { showWG = true; break; }
            }

            bool showCar, showTeam, sameCar;
            //車名チェッカー 全車名が同じだったらfalse
            if (Ev.Title == "GT Legends") { showCar = true; showTeam = false; }
            else
            {
                sameCar = true;
                for (cc = 1; cc < Ev.P.Count; cc++)
                {
                    if (Ev.P[0].CarName != Ev.P[cc].CarName) { sameCar = false; break; }
                }
                if (sameCar) { showCar = false; }
                else { showCar = true; }
                if (sameCar || Ev.Title == "rFactor") { showTeam = true; } else { showTeam = false; }
            }

            HT.WriteLine("<div id=\"RACE_RESULTS\">");
            HT.WriteLine("<h2>Race Results</h2>");
            string carimg = "";
            if (App.UsebackImage)
            {
                carimg = GetCarImage(Ev.Title, Ev.P[0].CarName, Ev.P[0].TeamName);
                if (carimg != "") { carimg = String.Format(" style=\"background-image:url('{0}')\"", carimg); }
            }

            HT.WriteLine("<table summary=\"Race results\"{0}>", carimg);
            HT.WriteLine("  <thead>");

            HT.WriteLine("    <tr class=\"t_head\">");
            HT.WriteLine("      <td colspan=\"2\" class=\"center\">Position</td>");
            HT.WriteLine("      <td rowspan=\"2\">Driver</td>");
            if (showCar) { HT.WriteLine("      <td rowspan=\"2\">Car</td>"); }
            if (showTeam) { HT.WriteLine("      <td rowspan=\"2\">Team</td>"); }
            if (showWG) { HT.WriteLine("      <td rowspan=\"2\">Weight<br />handicap</td>"); }
            HT.WriteLine("      <td rowspan=\"2\" class=\"center\">Finish time<br />/ Status</td>");
            HT.WriteLine("      <td rowspan=\"2\">Laps</td>");
            HT.WriteLine("      <td rowspan=\"2\" colspan=\"2\" class=\"center\">Gap</td>");
            HT.WriteLine("      <td rowspan=\"2\" class=\"center\">Best Lap</td>");
            if (Ev.Title == "rFactor") { HT.WriteLine("      <td rowspan=\"2\" class=\"center\">Penalty</td>"); }
            HT.WriteLine("    </tr>");

            HT.WriteLine("    <tr class=\"t_head\">");
            HT.WriteLine("      <td>Finish</td>");
            HT.WriteLine("      <td>Start</td>");
            HT.WriteLine("    </tr>");
            HT.WriteLine("  </thead>");


            HT.WriteLine("  <tbody>");

            string str;
            //プレイヤーごとのループ
            for (cc = 0; cc < Ev.P.Count; cc++)
            {
                HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(cc));
                HT.WriteLine("      <td class=\"center\">{0:0}</td>", cc + 1);
                HT.WriteLine("      <td class=\"center\">{0}</td>", (Ev.Qual || (Ev.Title == "rFactor")) ? (Ev.P[cc].Pos_Start + 1).ToString("0") : "-");
                HT.WriteLine("      <td>{0}</td>", Ev.P[cc].Name_safe);
                if (showCar) { HT.WriteLine("      <td>{0}</td>", Ev.P[cc].CarName_safe); }
                if (showTeam) { HT.WriteLine("      <td>{0}</td>", Ev.P[cc].TeamName_safe); }
                if (showWG)
                {
                    if (Ev.P[cc].WeightMass_Final == 0)
                    {
                        if (Ev.Title != "rFactor")
                        {
                            HT.WriteLine("      <td class=\"right\">0kg&nbsp;</td>");
                        }
                        else
                        {
                            HT.WriteLine("      <td></td>");
                        }
                    }
                    else
                    {
                        HT.WriteLine("      <td class=\"right\">+{0:0}kg&nbsp;</td>", Ev.P[cc].WeightMass_Final);
                    }
                }
                if (Ev.P[cc].Reason == "-")
                {
                    if (Ev.P[cc].Penalty_Time == 0)
                    {
                        HT.WriteLine("      <td class=\"right\">{0}</td>", Sec2Str(Ev.P[cc].FinishTime));
                    }
                    else
                    {
                        HT.WriteLine("      <td class=\"right\">{0}<br />+{1:0}sec.</td>", Sec2Str(Ev.P[cc].FinishTime - Ev.P[cc].Penalty_Time), Ev.P[cc].Penalty_Time);
                    }
                }
                else { HT.WriteLine("      <td class=\"center\">{0}</td>", Ev.P[cc].Reason); }
                HT.WriteLine("      <td class=\"center\">{0}</td>", Ev.P[cc].RunLap);
                if (cc == 0) { str = "-"; } else
                {
                    int sg = Ev.P[0].RunLap - Ev.P[cc].RunLap;
                    if (sg == 0 && Ev.P[cc].FinishTime < 86400) { str = "+" + Sec2Str(Ev.P[cc].FinishTime - Ev.P[0].FinishTime); }
                    else { str = String.Format("+{0:0}Lap{1}", sg, (sg < 2) ? "" : "s"); }
                }
                HT.WriteLine("      <td class=\"{1}\">{0}</td>", str, (str == "-") ? "center" : "right");
                if (cc == 0 || Ev.P[cc].Reason == "DQ") { str = "-"; } else
                {
                    int sg = Ev.P[cc - 1].RunLap - Ev.P[cc].RunLap;
                    if (sg == 0 && Ev.P[cc].FinishTime < 86400 && Ev.P[cc - 1].FinishTime < 86400) { str = "+" + Sec2Str(Ev.P[cc].FinishTime - Ev.P[cc - 1].FinishTime); }
                    else { str = String.Format("+{0:0}Lap{1}", sg, (sg < 2) ? "" : "s"); }
                }
                HT.WriteLine("      <td class=\"{1}\">{0}</td>", str, (str == "-") ? "center" : "right");
                if (Ev.P[cc].BestLapTime == 3600) { str = "-"; }
                else if (Ev.P[cc].BestLapTime == Ev.P[GetID2Index(Ev.Stand_BestLap[0], Ev)].BestLapTime) { str = String.Format("<span class=\"fastest\">{0}</span>", Sec2Str(Ev.P[cc].BestLapTime)); }
                else { str = Sec2Str(Ev.P[cc].BestLapTime); }
                HT.WriteLine("      <td class=\"{1}\">{0}</td>", str, (str == "-") ? "center" : "right");
                if (Ev.Title == "rFactor") { HT.WriteLine("      <td class=\"center\">{0}</td>", Ev.P[cc].Penalty_Count); }

                HT.WriteLine("    </tr>");

            }

            HT.WriteLine("  </tbody>");
            HT.WriteLine("</table>");
            HT.WriteLine("</div>");
            HT.WriteLine();
            return;
        }
        #endregion
        #region ベストラップ出力
        private static void makeHTML_bestlaps(StreamWriter HT, RaceEvent Ev)
        {
            Ev.P.Sort(CompareBestlapID);
            bool showWG = false;
            foreach (EventPerson EP in Ev.P)
            {
                if (EP.WeightMass_Final > 0) { showWG = true; break; }
            }

            HT.WriteLine("<div id=\"FASTEST\">");
            HT.WriteLine("<h2>Fastest Lap</h2>");
            string carimg = "";
            if (App.UsebackImage)
            {
                carimg = GetCarImage(Ev.Title, Ev.P[0].CarName, Ev.P[0].TeamName);
                if (carimg != "") { carimg = String.Format(" style=\"background-image:url('{0}')\"", carimg); }
            }

            HT.WriteLine("<table summary=\"Fastest lap\"{0}>", carimg);
            HT.WriteLine("  <thead>");

            HT.WriteLine("    <tr class=\"t_head\">");
            HT.WriteLine("      <td rowspan=\"2\">Pos</td>");
            HT.WriteLine("      <td rowspan=\"2\">Driver</td>");
            HT.WriteLine("      <td rowspan=\"2\">Car</td>");
            if (Ev.Title != "GT Legends") { HT.WriteLine("      <td rowspan=\"2\">Team</td>"); }
            if (showWG) { HT.WriteLine("      <td rowspan=\"2\">Weight<br />handicap</td>"); }
            HT.WriteLine("      <td rowspan=\"2\" class=\"center\">Time</td>");
            HT.WriteLine("      <td rowspan=\"2\" class=\"center\">Lap</td>");
            HT.WriteLine("      <td colspan=\"2\" class=\"center\">Gap</td>");
            HT.WriteLine("    </tr>");
            HT.WriteLine("    <tr class=\"t_head\">");
            HT.WriteLine("      <td class=\"center\">Sec</td>");
            HT.WriteLine("      <td class=\"center\">%</td>");
            HT.WriteLine("    </tr>");

            HT.WriteLine("  </thead>");

            HT.WriteLine("  <tbody>");

            int cc = 0;
            int ii;

            decimal bestTime = Ev.P[0].BestLapTime;
            foreach (EventPerson EP in Ev.P)
            {
                HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(cc));
                HT.WriteLine("      <td class=\"center\">{0:0}</td>", cc + 1);
                HT.WriteLine("      <td>{0}</td>", EP.Name_safe);
                HT.WriteLine("      <td>{0}</td>", EP.CarName_safe);
                if (Ev.Title != "GT Legends") { HT.WriteLine("      <td>{0}</td>", EP.TeamName_safe); }
                if (showWG)
                {
                    if (EP.WeightMass_Final == 0)
                    {
                        if (Ev.Title != "rFactor")
                        {
                            HT.WriteLine("      <td class=\"right\">0kg&nbsp;</td>");
                        }
                        else
                        {
                            HT.WriteLine("      <td></td>");
                        }
                    }
                    else
                    {
                        HT.WriteLine("      <td class=\"right\">+{0:0}kg&nbsp;</td>", EP.WeightMass_Final);
                    }
                }

                if (EP.BestLapTime < 3600)
                {
                    HT.WriteLine("      <td class=\"right\">{0}</td>", Sec2Str(EP.BestLapTime));
                    ii = 0;
                    while (EP.BestLapTime != EP.Lap[ii++].LapTime) { }
                    HT.WriteLine("      <td class=\"center\">{0}</td>", ii);
                    HT.WriteLine("      <td class=\"right\">+{0}</td>", Sec2Str(EP.BestLapTime - bestTime));
                    HT.WriteLine("      <td class=\"right\">{0:0.0%}</td>", (EP.BestLapTime / bestTime));
                }
                else
                {
                    HT.WriteLine("      <td colspan=\"4\" class=\"center\">-</td>");
                }
                HT.WriteLine("    </tr>");
                cc++;
            }

            HT.WriteLine("  </tbody>");
            HT.WriteLine("</table>");
            HT.WriteLine("</div>");
            HT.WriteLine();
            return;
        }
        #endregion
        #region マルチテーブル出力
        private static void makeHTML_multiltable(StreamWriter HT, RaceEvent Ev)
        {
            string str = "";
            int cc = 2;
            decimal qTime = 3600;

            //スタート順位列の有無
            bool showStart = true;
            if (Ev.Title != "rFactor" && Ev.Qual) { showStart = false; }

            Ev.P.Sort(CompareRaceOrderID);
            if (Ev.Qual)
            {
                qTime = Ev.P[GetID2Index(Ev.Stand_Qual[0], Ev)].QualTime;
            }
            decimal bTime = Ev.P[GetID2Index(Ev.Stand_BestLap[0], Ev)].BestLapTime;

            HT.WriteLine("<div id=\"MULTI_TABLE\">");
            HT.WriteLine("<h2>Race Result</h2>");
            HT.WriteLine("<table summary=\"Multi table\">");
            HT.WriteLine("  <thead>");

            HT.WriteLine("    <tr class=\"t_head\">");
            if (Ev.Qual) { cc++; }
            if (showStart) { cc++; }
            HT.WriteLine("      <td colspan=\"{0:0}\" class=\"center\">Position</td>", cc);
            HT.WriteLine("      <td rowspan=\"2\">Name</td>");
            HT.WriteLine("      <td rowspan=\"2\">Car</td>");
            if (Ev.Title != "GT Legends") { HT.WriteLine("      <td rowspan=\"2\">Team</td>"); }
            if (Ev.Qual) { HT.WriteLine("      <td colspan=\"2\" class=\"center\">Qualify</td>"); }
            HT.WriteLine("      <td colspan=\"2\" class=\"center\">Final</td>");
            HT.WriteLine("      <td colspan=\"2\" class=\"center\">Bestlap</td>");
            HT.WriteLine("    </tr>");
            HT.WriteLine("    <tr class=\"t_head\">");
            if (Ev.Qual) { HT.WriteLine("      <td>Qual</td>"); }
            if (showStart) { HT.WriteLine("      <td>Start</td>"); }
            HT.WriteLine("      <td>Finish</td>");
            HT.WriteLine("      <td>Bestlap</td>");
            if (Ev.Qual)
            {
                HT.WriteLine("      <td class=\"center\">Time</td>");
                HT.WriteLine("      <td class=\"center\">Gap</td>");
            }
            HT.WriteLine("      <td class=\"center\">Time</td>");
            HT.WriteLine("      <td class=\"center\">Gap</td>");
            HT.WriteLine("      <td class=\"center\">Time</td>");
            HT.WriteLine("      <td class=\"center\">Gap</td>");

            HT.WriteLine("    </tr>");

            HT.WriteLine("  </thead>");

            HT.WriteLine("  <tbody>");

            cc = 0;
            foreach (EventPerson EP in Ev.P)
            {
                HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(cc));
                if (Ev.Qual) { HT.WriteLine("      <td class=\"center\">{0:0}</td>", EP.Pos_Qual + 1); }
                if (showStart) { HT.WriteLine("      <td class=\"center\">{0}</td>", (Ev.Qual || (Ev.Title == "rFactor")) ? (EP.Pos_Start + 1).ToString("0") : "-"); }
                HT.WriteLine("      <td class=\"center\">{0:0}</td>", EP.Pos_Finish + 1);
                HT.WriteLine("      <td class=\"center\">{0:0}</td>", EP.Pos_BestLap + 1);
                HT.WriteLine("      <td>{0}</td>", EP.Name_safe);
                HT.WriteLine("      <td>{0}</td>", EP.CarName_safe);
                if (Ev.Title != "GT Legends") { HT.WriteLine("      <td>{0}</td>", EP.TeamName_safe); }
                if (Ev.Qual)
                {
                    if (EP.QualTime < 3600)
                    {
                        str = Sec2Str(EP.QualTime);
                        if (EP.QualTime == qTime) { str = "<span class=\"fastest\">" + str + "</span>"; }
                        HT.WriteLine("      <td class=\"right\">{0}</td>", str);
                        HT.WriteLine("      <td class=\"right\">+{0}</td>", Sec2Str(EP.QualTime - qTime));
                    }
                    else
                    {
                        HT.WriteLine("      <td class=\"center\">-</td>");
                        HT.WriteLine("      <td class=\"center\">-</td>");
                    }
                }
                if (EP.Reason == "-")
                {
                    str = Sec2Str(EP.FinishTime);
                    if (EP.FinishTime == Ev.P[0].FinishTime) { str = "<span class=\"fastest\">" + str + "</span>"; }
                    HT.WriteLine("      <td class=\"right\">{0}</td>", str);
                    if (EP.RunLap == Ev.P[0].RunLap && EP.FinishTime < 86400) { HT.WriteLine("      <td class=\"right\">+{0}</td>", Sec2Str(EP.FinishTime - Ev.P[0].FinishTime)); }
                    else { HT.WriteLine("      <td class=\"right\">+{0}Lap{1}</td>", Ev.P[0].RunLap - EP.RunLap, (Ev.P[0].RunLap - EP.RunLap > 1) ? "s" : ""); }
                }
                else
                {
                    HT.WriteLine("      <td class=\"center\">{0}</td>", EP.Reason);
                    HT.WriteLine("      <td class=\"center\">-</td>");
                }
                if (EP.BestLapTime < 3600)
                {
                    str = Sec2Str(EP.BestLapTime);
                    if (EP.BestLapTime == bTime) { str = "<span class=\"fastest\">" + str + "</span>"; }
                    HT.WriteLine("      <td class=\"right\">{0}</td>", str);
                    HT.WriteLine("      <td class=\"right\">+{0}</td>", Sec2Str(EP.BestLapTime - bTime));
                }
                else
                {
                    HT.WriteLine("      <td class=\"center\">-</td>");
                    HT.WriteLine("      <td class=\"center\">-</td>");
                }
                HT.WriteLine("    </tr>");
                cc++;
            }

            HT.WriteLine("  </tbody>");
            HT.WriteLine("</table>");
            HT.WriteLine("</div>");
            HT.WriteLine();
            return;
        }
        #endregion
        #region ラップチャート
        private static void makeHTML_laplist(StreamWriter HT, RaceEvent Ev)
        {
            string[,] str = new string[Ev.P.Count, Ev.Lap];
            int cc, ccc;
            LapData LD;
            for (cc = 0; cc < Ev.P.Count; cc++)
            {
                for (ccc = 0; ccc < Ev.Lap; ccc++)
                {
                    if (Ev.P[cc].RunLap <= ccc)
                    {
                        str[cc, ccc] = "<td>";
                        continue;
                    }
                    LD = (LapData)Ev.P[cc].Lap[ccc].Clone();
                    if (LD.Cut)
                    {
                        if (LD.Gray || LD.LapTime == 3600)
                        {
                            str[cc, ccc] = "<td><span class=\"cut\">cut&nbsp;</span>";
                        }
                        else
                        {
                            str[cc, ccc] = String.Format("<td><span class=\"cut\">{0}</span>", Sec2Str(LD.LapTime));
                        }
                    }
                    else if (Ev.P[cc].BestLapTime == LD.LapTime)
                    {
                        str[cc, ccc] = String.Format("<td><span class=\"fastest\">{0}</span>", Sec2Str(LD.LapTime));
                    }
                    else if (LD.LapTime > Ev.P[cc].BestLapTime + 20)
                    {
                        str[cc, ccc] = String.Format("<td><span class=\"slowlap\">{0}</span>", Sec2Str(LD.LapTime));
                    }
                    else
                    {
                        str[cc, ccc] = String.Format("<td>{0}", Sec2Str(LD.LapTime));
                    }
                    if (LD.Pit) { str[cc, ccc] = str[cc, ccc].Replace("<td>", "<td class=\"pit\">"); }
                }
            }

            HT.WriteLine("<div id=\"LAP_CHART\">");
            HT.WriteLine("<h2>Lap Time List</h2>");

            //一つ目のテーブル出力
            int Is_Cell = 0, Io_Cell = Ev.P.Count - 1;
            int cls = 0;
            if (Io_Cell > 10) { Io_Cell = (int)(Io_Cell / 2 + 0.5); }

            HT.WriteLine("<table summary=\"Lap chart\">");
            HT.WriteLine("  <colgroup>");
            HT.WriteLine("    <col class=\"lapnum\" />");
            HT.WriteLine("    <col class=\"laptime\" span=\"{0:0}\" />", Io_Cell - Is_Cell + 1);
            HT.WriteLine("  </colgroup>");

            HT.WriteLine("  <thead>");

            HT.WriteLine("    <tr class=\"t_head\">");
            HT.WriteLine("      <td>Lap</td>");
            for (int pCell = Is_Cell; pCell <= Io_Cell; pCell++)
            {
                HT.WriteLine("      <td>{0}</td>", NameConv(Ev.P[pCell].Name));
            }
            HT.WriteLine("    </tr>");
            HT.WriteLine("  </thead>");

            HT.WriteLine("  <tbody>");

            for (int lcc = 0; lcc < Ev.Lap; lcc++)
            {
                HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(cls++));
                HT.WriteLine("      <td class=\"center\">{0:0}</td>", cls);
                for (int pCell = Is_Cell; pCell <= Io_Cell; pCell++)
                {
                    HT.WriteLine("      {0}</td>", str[pCell, lcc]);
                }
                HT.WriteLine("    </tr>");
            }

            HT.WriteLine("  </tbody>");
            HT.WriteLine("</table>");


            //二つ目があったらテーブル出力
            if (Io_Cell < Ev.P.Count - 1)
            {
                cls = 0;

                Is_Cell = Io_Cell + 1;
                Io_Cell = Ev.P.Count - 1;

                int mLap = 0;
                for (int pCell = Is_Cell; pCell <= Io_Cell; pCell++)
                {
                    if (Ev.P[pCell].RunLap > mLap) { mLap = Ev.P[pCell].RunLap; }
                }
                if (mLap < Ev.Lap) { mLap++; }

                HT.WriteLine("<table summary=\"Lap chart\">");
                HT.WriteLine("  <colgroup>");
                HT.WriteLine("    <col class=\"lapnum\" />");
                HT.WriteLine("    <col class=\"laptime\" span=\"{0:0}\" />", Io_Cell - Is_Cell + 1);
                HT.WriteLine("  </colgroup>");

                HT.WriteLine("  <thead>");

                HT.WriteLine("    <tr class=\"t_head\">");
                HT.WriteLine("      <td>Lap</td>");
                for (int pCell = Is_Cell; pCell <= Io_Cell; pCell++)
                {
                    HT.WriteLine("      <td>{0}</td>", NameConv(Ev.P[pCell].Name));
                }
                HT.WriteLine("    </tr>");
                HT.WriteLine("  </thead>");

                HT.WriteLine("  <tbody>");

                for (int lcc = 0; lcc < mLap; lcc++)
                {
                    HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(cls++));
                    HT.WriteLine("      <td class=\"center\">{0:0}</td>", cls);
                    for (int pCell = Is_Cell; pCell <= Io_Cell; pCell++)
                    {
                        HT.WriteLine("      {0}</td>", str[pCell, lcc]);
                    }
                    HT.WriteLine("    </tr>");
                }

                HT.WriteLine("  </tbody>");
                HT.WriteLine("</table>");
            }

            //説明
            HT.WriteLine("<table class=\"exp\" summary=\"exp\">");
            HT.WriteLine("  <tr class=\"eve\">");
            HT.WriteLine("    <td><span class=\"fastest\">Fastest lap</span></td>");
            HT.WriteLine("    <td><span class=\"cut\">Shortcut lap</span></td>");
            switch (Ev.Title)
            {
                case "rFactor":
                    HT.WriteLine("    <td class=\"pit\">Pit in</td>");
                    break;
                default:
                    HT.WriteLine("    <td><span class=\"slowlap\">Slow Lap</span></td>");
                    break;
            }
            HT.WriteLine("  </tr>");
            HT.WriteLine("</table>");

            HT.WriteLine("</div>");
            HT.WriteLine();
            return;
        }
        #endregion
        #region セクター/ラップチャート出力
        private static void makeHTML_sectorlist(StreamWriter HT, RaceEvent Ev)
        {
            string[,,] str = new string[Ev.P.Count, Ev.Lap, 4];
            decimal[] minSec = new decimal[3];
            int cc, ccc;
            LapData LD;
            for (cc = 0; cc < Ev.P.Count; cc++)
            {
                for (ccc = 0; ccc < 3; ccc++)
                {
                    minSec[ccc] = 3600;
                    foreach (LapData ld in Ev.P[cc].Lap)
                    {
                        if (ld.SplitTime[ccc] < minSec[ccc]) { minSec[ccc] = ld.SplitTime[ccc]; }
                    }
                }

                for (ccc = 0; ccc < Ev.Lap; ccc++)
                {
                    if (Ev.P[cc].RunLap <= ccc)
                    {
                        str[cc, ccc, 3] = "<td colspan=\"3\" rowspan=\"2\">";
                        str[cc, ccc, 0] = "Q";
                        continue;
                    }
                    LD = (LapData)Ev.P[cc].Lap[ccc].Clone();
                    if (LD.Cut)
                    {
                        if (LD.Gray || LD.LapTime == 3600)
                        {
                            str[cc, ccc, 3] = "<td colspan=\"3\"><span class=\"cut\">cut&nbsp;</span>";
                        }
                        else
                        {
                            str[cc, ccc, 3] = String.Format("<td colspan=\"3\"><span class=\"cut\">{0}</span>", Sec2Str(LD.LapTime));
                        }
                    }
                    else if (Ev.P[cc].BestLapTime == LD.LapTime)
                    {
                        str[cc, ccc, 3] = String.Format("<td colspan=\"3\"><span class=\"fastest\">{0}</span>", Sec2Str(LD.LapTime));
                    }
                    else if (LD.LapTime > Ev.P[cc].BestLapTime + 20)
                    {
                        str[cc, ccc, 3] = String.Format("<td colspan=\"3\"><span class=\"slowlap\">{0}</span>", Sec2Str(LD.LapTime));
                    }
                    else
                    {
                        str[cc, ccc, 3] = String.Format("<td colspan=\"3\">{0}", Sec2Str(LD.LapTime));
                    }
                    for (int k = 0; k < 3; k++)
                    {
                        if (LD.SplitTime[k] == 3600) { str[cc, ccc, k] = "<td>-"; }
                        else if (LD.SplitTime[k] == minSec[k])
                        {
                            str[cc, ccc, k] = String.Format("<td><span class=\"fastest\">{0:0.00}</span>", LD.SplitTime[k]);
                        }
                        else
                        {
                            str[cc, ccc, k] = String.Format("<td>{0:0.00}", LD.SplitTime[k]);
                        }
                    }
                    if (LD.Pit)
                    {
                        str[cc, ccc, 3] = str[cc, ccc, 3].Replace("<td colspan=\"3\">", "<td colspan=\"3\" class=\"pit\">");
                        str[cc, ccc, 0] = str[cc, ccc, 0].Replace("<td>", "<td class=\"pit\">");
                        str[cc, ccc, 1] = str[cc, ccc, 1].Replace("<td>", "<td class=\"pit\">");
                        str[cc, ccc, 2] = str[cc, ccc, 2].Replace("<td>", "<td class=\"pit\">");
                    }
                }
            }

            HT.WriteLine("<div id=\"SECTOR_CHART\">");
            HT.WriteLine("<h2>Lap and Sector Time List</h2>");

            //一つ目のテーブル出力
            int Is_Cell = 0, Io_Cell = Ev.P.Count - 1;
            int cls = 0;
            if (Io_Cell > 10) { Io_Cell = (int)(Io_Cell / 2 + 0.5); }

            HT.WriteLine("<table summary=\"sector chart\">");
            HT.WriteLine("  <colgroup>");
            HT.WriteLine("    <col class=\"lapnum\" />");
            HT.WriteLine("    <col class=\"sec_tim\" span=\"{0:0}\" />", (Io_Cell - Is_Cell + 1) * 3);
            HT.WriteLine("  </colgroup>");
            HT.WriteLine("  <thead>");

            HT.WriteLine("    <tr class=\"t_head\">");
            HT.WriteLine("      <td>Lap</td>");
            for (int pCell = Is_Cell; pCell <= Io_Cell; pCell++)
            {
                HT.WriteLine("      <td colspan=\"3\">{0}</td>", NameConv(Ev.P[pCell].Name));
            }
            HT.WriteLine("    </tr>");
            HT.WriteLine("  </thead>");

            HT.WriteLine("  <tbody>");

            for (int lcc = 0; lcc < Ev.Lap; lcc++)
            {
                HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(cls));
                HT.WriteLine("      <td rowspan=\"2\" class=\"center\">{0:0}</td>", cls + 1);
                for (int pCell = Is_Cell; pCell <= Io_Cell; pCell++)
                {
                    HT.WriteLine("      {0}</td>", str[pCell, lcc, 3]);
                }
                HT.WriteLine("    </tr>");

                HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(cls++));
                for (int pCell = Is_Cell; pCell <= Io_Cell; pCell++)
                {
                    if (str[pCell, lcc, 0] != "Q")
                    {
                        HT.Write("      {0}</td>", str[pCell, lcc, 0]);
                        HT.Write("{0}</td>", str[pCell, lcc, 1]);
                        HT.Write("{0}</td>", str[pCell, lcc, 2]);
                        HT.WriteLine();
                    }
                }
                HT.WriteLine("    </tr>");
            }

            HT.WriteLine("  </tbody>");
            HT.WriteLine("</table>");


            //二つ目があったらテーブル出力
            if (Io_Cell < Ev.P.Count - 1)
            {
                cls = 0;

                Is_Cell = Io_Cell + 1;
                Io_Cell = Ev.P.Count - 1;

                int mLap = 0;
                for (int pCell = Is_Cell; pCell <= Io_Cell; pCell++)
                {
                    if (Ev.P[pCell].RunLap > mLap) { mLap = Ev.P[pCell].RunLap; }
                }
                if (mLap < Ev.Lap) { mLap = Ev.Lap; }

                HT.WriteLine("<table summary=\"sector chart\">");
                HT.WriteLine("  <colgroup>");
                HT.WriteLine("    <col class=\"lapnum\" />");
                HT.WriteLine("    <col class=\"sec_tim\" span=\"{0:0}\" />", (Io_Cell - Is_Cell + 1) * 3);
                HT.WriteLine("  </colgroup>");
                HT.WriteLine("  <thead>");

                HT.WriteLine("    <tr class=\"t_head\">");
                HT.WriteLine("      <td>Lap</td>");
                for (int pCell = Is_Cell; pCell <= Io_Cell; pCell++)
                {
                    HT.WriteLine("      <td colspan=\"3\">{0}</td>", NameConv(Ev.P[pCell].Name));
                }
                HT.WriteLine("    </tr>");
                HT.WriteLine("  </thead>");

                HT.WriteLine("  <tbody>");

                for (int lcc = 0; lcc < mLap; lcc++)
                {
                    HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(cls));
                    HT.WriteLine("      <td rowspan=\"2\" class=\"center\">{0:0}</td>", cls + 1);
                    for (int pCell = Is_Cell; pCell <= Io_Cell; pCell++)
                    {
                        HT.WriteLine("      {0}</td>", str[pCell, lcc, 3]);
                    }
                    HT.WriteLine("    </tr>");

                    HT.WriteLine("    <tr class=\"{0}\">", EveorOdd(cls++));
                    for (int pCell = Is_Cell; pCell <= Io_Cell; pCell++)
                    {
                        if (str[pCell, lcc, 0] != "Q")
                        {
                            HT.Write("      {0}</td>", str[pCell, lcc, 0]);
                            HT.Write("{0}</td>", str[pCell, lcc, 1]);
                            HT.Write("{0}</td>", str[pCell, lcc, 2]);
                            HT.WriteLine();
                        }
                    }
                    HT.WriteLine("    </tr>");
                }

                HT.WriteLine("  </tbody>");
                HT.WriteLine("</table>");
            }
            HT.WriteLine("</div>");
            HT.WriteLine();
            return;
        }
        #endregion
        #region グラフィック出力
        private static Bitmap makeGRAPH_order(RaceEvent Ev)
        {
            int xcc, ycc, chs;
            int[,] iOrder = new int[Ev.Lap + 1, Ev.Entry];
            for (xcc = 0; xcc <= Ev.Lap; xcc++)
            {
                for (ycc = 0; ycc < Ev.Entry; ycc++) { iOrder[xcc, ycc] = ycc; }
            }
            if (Ev.Qual || (Ev.Title == "rFactor"))
            {
                chs = 1;
                for (xcc = 0; xcc < Ev.Entry; xcc++) { iOrder[0, xcc] = Ev.P[xcc].Pos_Start; }
            }
            else
            {
                chs = 2;
            }


            int Tcc, Tcc2, Tcc3;
            int[] Wk;
            decimal Clb, Ple;
            int Xpoint, Ypoint, Zpoint;

            for (Tcc = 1; Tcc < Ev.Lap; Tcc++)
            {
                Wk = new int[Ev.Entry];
                for (xcc = 0; xcc < Ev.Entry; xcc++) { Wk[xcc] = xcc; }
                for (xcc = 0; xcc < Ev.Entry - 1; xcc++)
                {
                    for (ycc = 0; ycc < Ev.Entry - 1; ycc++)
                    {
                        Tcc2 = Wk[ycc];
                        Tcc3 = Wk[ycc + 1];

                        if (Tcc > Ev.P[Tcc2].RunLap) { Clb = 86500 + Ev.P[Tcc2].Pos_Finish; }
                        else { Clb = Ev.P[Tcc2].Lap[Tcc].TimeTable; }

                        if (Tcc > Ev.P[Tcc3].RunLap) { Ple = 86500 + Ev.P[Tcc3].Pos_Finish; }
                        else { Ple = Ev.P[Tcc3].Lap[Tcc].TimeTable; }

                        if (Clb > Ple) { Wk[ycc] = Tcc3; Wk[ycc + 1] = Tcc2; }
                    }
                }
                for (xcc = 0; xcc < Ev.Entry; xcc++) { iOrder[Tcc, Wk[xcc]] = xcc; }
            }

            for (xcc = 0; xcc < Ev.Entry - 1; xcc++) { iOrder[Ev.Lap, xcc] = Ev.P[xcc].Pos_Finish; }

            Xpoint = 45;
            Ypoint = 35;

            int DX = 475 / Ev.Lap;
            if (DX > 40) { DX = 40; }
            else if (DX < 15) { DX = 15; }
            else if (DX < 20) { DX = 20; }

            int DY = 400 / (Ev.Entry + 1);
            if (DY < 15) { DY = 15; }
            else if (DY > 21) { DY = 21; }

            int sizeX = DX * Ev.Lap;
            int sizeY = DY * (Ev.Entry + 1);

            Zpoint = 0;

            Font FT = new Font("Arial", 14, GraphicsUnit.Pixel);
            Tcc2 = 0;
            foreach (EventPerson EP in Ev.P)
            {
                Tcc3 = TextRenderer.MeasureText(String.Format("{0:0}:{1}", Tcc2++, EP.Name), FT).Width;
                if (Tcc3 > Zpoint) { Zpoint = Tcc3; }
            }

            int ImgX = Xpoint + sizeX + Zpoint + 20;
            int ImgY = Ypoint + sizeY + 16;

            string[] ks = new string[] { "none", "FFFFFF", "222222" };
            foreach (string srh in App.GC)
            {
                ks = srh.Split(new char[] { ':' }, 3);
                if (ks[0] == Ev.Title) { break; }
            }

            Color LineCor = Color.FromArgb(0x999999);
            Pen PenG = new Pen(new SolidBrush(Color.FromArgb(255, Color.FromArgb(0xA8A8A8))), 0.5f);
            Bitmap bitImage = new Bitmap(ImgX, ImgY, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics graph = Graphics.FromImage(bitImage);
            graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            Color cBk = Color.FromArgb(int.Parse(ks[2], System.Globalization.NumberStyles.AllowHexSpecifier));
            graph.Clear(Color.FromArgb(255, cBk));
            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

            SolidBrush backBrush = new SolidBrush(Color.FromArgb(255, LineCor));
            graph.FillRectangle(backBrush, Xpoint, Ypoint, sizeX, sizeY);
            backBrush = new SolidBrush(Color.FromArgb(255, Color.FromArgb(int.Parse(ks[1], System.Globalization.NumberStyles.AllowHexSpecifier))));

            FT = new Font("Arial", 13, GraphicsUnit.Pixel);
            Zpoint = 0;

            string lbl;
            int lblX, lblW;
            for (xcc = 0; xcc <= Ev.Lap; xcc++)
            {
                graph.DrawLine(PenG, Xpoint + xcc * DX, Ypoint - 1, Xpoint + xcc * DX, Ypoint + sizeY);
                lbl = (xcc + 1).ToString("0");
                if (xcc == Ev.Lap) { lbl = "F"; }
                lblW = TextRenderer.MeasureText(lbl, FT).Width;
                lblX = Xpoint + xcc * DX - lblW / 2 + 2;
                if (lblX > Zpoint)
                {
                    graph.DrawString(lbl, FT, backBrush, lblX, Ypoint - 16);
                    Zpoint = lblX + lblW;
                }
            }
            for (xcc = 0; xcc <= Ev.Entry + 1; xcc++)
            {
                graph.DrawLine(PenG, Xpoint, Ypoint + xcc * DY, Xpoint + sizeX, Ypoint + xcc * DY);
                if (xcc > 0 && xcc <= Ev.Entry) { graph.DrawString(xcc.ToString("0"), FT, backBrush, Xpoint - 18 - TextRenderer.MeasureText(xcc.ToString("0"), FT).Width / 2, Ypoint + xcc * DY - 8); }
            }
            PenG.Dispose();

            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            FT = new Font("Arial", 14, GraphicsUnit.Pixel);
            //ライン描画
            for (ycc = Ev.Entry - 1; ycc >= 0; ycc--)
            {
                Pen pen = new Pen(Color.FromArgb(245, Ev.P[ycc].UniqColor), 2);
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                Point pp = new Point();
                Point pe = new Point();
                for (Tcc = chs; Tcc <= Ev.Lap; Tcc++)
                {
                    if (Tcc == 1)
                    {
                        pe.X = Xpoint - 8;
                        pe.Y = Ypoint + DY * (iOrder[0, ycc] + 1);
                        pp.X = Xpoint;
                        pp.Y = pe.Y;
                        graph.DrawLine(pen, pp, pe);
                    }
                    if (Tcc == 2 && chs == 2) { pp.X = Xpoint; pp.Y = Ypoint + DY * (iOrder[1, ycc] + 1); }
                    if (Ev.P[ycc].RunLap >= Tcc)
                    {
                        pe.X = Tcc * DX + Xpoint;
                        pe.Y = (iOrder[Tcc, ycc] + 1) * DY + Ypoint;
                        if (Ev.P[ycc].Lap[Tcc - 1].Cut) { pen.DashPattern = new float[] { 1.2f, 0.9f }; pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom; }
                        if ((Ev.P[ycc].RunLap == Tcc) && (Ev.P[ycc].RunLap < Ev.Lap)) { pen.EndCap = System.Drawing.Drawing2D.LineCap.RoundAnchor; }
                        graph.DrawLine(pen, pp, pe);
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        pp = pe;
                    }
                    else
                    {
                        pen.Width = 1f;
                        pe.X = Tcc * DX + Xpoint;
                        pe.Y = (iOrder[Tcc, ycc] + 1) * DY + Ypoint;
                        if ((pp.Y != pe.Y) || (Tcc == Ev.Lap) || (iOrder[Tcc, ycc] != iOrder[Tcc + 1, ycc]))
                        {
                            pen.EndCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
                            pen.DashPattern = new float[] { 4, 2.5f }; pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                            graph.DrawLine(pen, pp, pe);
                            pp = pe;
                        }
                    }
                }
                pen.EndCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
                graph.DrawLine(pen, pp.X, pp.Y, pp.X + 10, pp.Y);
                graph.DrawString(String.Format("{0:0}:{1}", ycc + 1, Ev.P[ycc].Name), FT, backBrush, pe.X + 10, pe.Y - 8);
                pen.Dispose();
            }

            FT = new Font("Verdana", 15, GraphicsUnit.Pixel);
            backBrush = new SolidBrush(Color.FromArgb(255, Color.FromArgb(0)));
            graph.DrawString("Lap Order:", FT, backBrush, 3, 1);
            backBrush = new SolidBrush(Color.FromArgb(255, Color.FromArgb(int.Parse(ks[1], System.Globalization.NumberStyles.AllowHexSpecifier))));
            graph.DrawString("Lap Order:", FT, backBrush, 2, 0);
            backBrush.Dispose();
            graph.Dispose();

            return bitImage;
        }


        private static Bitmap makeGRAPH_TimeDiff(RaceEvent Ev)
        {
            int xcc, ycc, Tcc;
            int Xpoint, Ypoint, Zpoint;

            Xpoint = 45;
            Ypoint = 35;

            int DX = 475 / Ev.Lap;
            if (DX > 40) { DX = 40; }
            else if (DX < 15) { DX = 15; }
            else if (DX < 20) { DX = 20; }

            int DY = 400 / (Ev.Entry + 1);
            if (DY < 15) { DY = 15; }
            else if (DY > 21) { DY = 21; }

            int sizeX = DX * Ev.Lap;
            int sizeY = DY * (Ev.Entry + 1);

            Zpoint = 0;

            Font FT = new Font("Arial", 14, GraphicsUnit.Pixel);
            int Tcc2 = 0;
            foreach (EventPerson EP in Ev.P)
            {
                xcc = TextRenderer.MeasureText(String.Format("{0:0}:{1}", Tcc2++, EP.Name), FT).Width;
                if (xcc > Zpoint) { Zpoint = xcc; }
            }

            int ImgX = Xpoint + sizeX + Zpoint + 20;
            int ImgY = Ypoint + sizeY + 16;

            //スタート時の最小タイムを求める
            decimal minTm = 86400;
            foreach (EventPerson EP in Ev.P)
            {
                if (minTm > EP.Lap[0].TimeTable && EP.RunLap > 1) { minTm = EP.Lap[0].TimeTable; }
            }
            //avgは一位の平均ラップ
            decimal avgTm = (Ev.P[0].Lap[Ev.P[0].RunLap].TimeTable - minTm) / Ev.P[0].RunLap;

            //タイム差は単純にスタートから終了までのタイム
            decimal maxTm = 0, minTm2 = 0, maxTmFin = 0;
            decimal tmp;
            string txt;
            int chs;

            foreach (EventPerson EP in Ev.P)
            {
                if (EP.RunLap > 0)
                {
                    for (xcc = 0; xcc <= Ev.Lap; xcc++)
                    {
                        tmp = EP.Lap[xcc].TimeTable;
                        if (tmp < 24 * 3600)
                        {
                            tmp = tmp - avgTm * xcc - minTm;
                            if (tmp < minTm2) { minTm2 = tmp; }
                            if (tmp > maxTm) { maxTm = tmp; }
                            if (Ev.Lap == EP.RunLap)
                            {
                                if (tmp > maxTmFin) { maxTmFin = tmp; }
                            }
                        }
                    }
                }
            }

            //表示範囲とスケールの計算
            decimal dsp_tm = 10;

            switch (App.TGMode)
            {
                case 1:
                    dsp_tm = maxTm * 1.1m;
                    break;
                case 2:
                    dsp_tm = maxTmFin * 1.1m;
                    break;
                case 3:
                    dsp_tm = avgTm;
                    break;
                case 4:
                    dsp_tm = App.TGSecSet;
                    break;

                default:
                    List<decimal> dp = new List<decimal>();
                    decimal pMax;

                    foreach (EventPerson EP in Ev.P)
                    {
                        if (EP.RunLap != 0)
                        {
                            pMax = 0;
                            xcc = 0;
                            foreach (LapData LD in EP.Lap)
                            {
                                if (LD.TimeTable < 86400)
                                {
                                    tmp = LD.TimeTable - (avgTm * xcc++) - minTm;
                                    if (pMax < tmp) { pMax = tmp; }
                                }
                            }
                            if (pMax > 0) { dp.Add(pMax); }
                        }
                    }

                    chs = 0;
                    foreach (decimal dg in dp)
                    {
                        if (dg < maxTmFin) { chs++; }
                    }
                    if ((float)chs / (float)dp.Count > 0.7)
                    {
                        dsp_tm = maxTmFin * 1.1m;
                    }
                    else
                    {
                        bool chl = false;
                        for (decimal mul = 1.0m; mul < 6.1m; mul += 0.5m)
                        {
                            if (maxTm < avgTm * mul)
                            {
                                dsp_tm = maxTm * 1.1m;
                                chl = true;
                                break;
                            }
                            chs = 0;
                            foreach (decimal dg in dp)
                            {
                                if (dg < avgTm * mul) { chs++; }
                            }
                            if ((float)chs / (float)dp.Count > 0.85)
                            {
                                dsp_tm = avgTm * mul;
                                chl = true;
                                break;
                            }
                        }
                        if (!chl)
                        {
                            dsp_tm = maxTm * 1.1m;
                        }
                    }
                    break;
            }

            minTm2 *= 1.05m;
            tmp = (dsp_tm - minTm2) / sizeY;
            if (tmp == 0)
            {
                txt = "時間差変動グラフの出力ができません。\nおそらくログファイルが異常だと思われます。\n[" + Ev.Log_Race + "]";
                MessageBox.Show(txt, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new Bitmap(5, 5, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            }

            string[] ks = new string[] { "none", "FFFFFF", "222222" };
            foreach (string srh in App.GC)
            {
                ks = srh.Split(new char[] { ':' }, 3);
                if (ks[0] == Ev.Title) { break; }
            }

            Color LineCor = Color.FromArgb(0x999999);
            Pen PenG = new Pen(new SolidBrush(Color.FromArgb(255, Color.FromArgb(0xA8A8A8))), 0.5f);
            Pen PenR = new Pen(new SolidBrush(Color.FromArgb(255, Color.FromArgb(0xC0C0C0))), 0.5f);
            Bitmap bitImage = new Bitmap(ImgX, ImgY, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics graph = Graphics.FromImage(bitImage);
            graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            Color cBk = Color.FromArgb(int.Parse(ks[2], System.Globalization.NumberStyles.AllowHexSpecifier));
            graph.Clear(Color.FromArgb(255, cBk));
            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

            SolidBrush backBrush = new SolidBrush(Color.FromArgb(255, LineCor));
            graph.FillRectangle(backBrush, Xpoint, Ypoint, sizeX, sizeY);
            backBrush = new SolidBrush(Color.FromArgb(255, Color.FromArgb(int.Parse(ks[1], System.Globalization.NumberStyles.AllowHexSpecifier))));

            FT = new Font("Arial", 13, GraphicsUnit.Pixel);
            Zpoint = 0;

            string lbl;
            int lblX, lblW;
            for (xcc = 0; xcc <= Ev.Lap; xcc++)
            {
                graph.DrawLine(PenG, Xpoint + xcc * DX, Ypoint - 1, Xpoint + xcc * DX, Ypoint + sizeY - 1);
                lbl = (xcc + 1).ToString("0");
                if (xcc == Ev.Lap) { lbl = "F"; }
                lblW = TextRenderer.MeasureText(lbl, FT).Width;
                lblX = Xpoint + xcc * DX - lblW / 2 + 2;
                if (lblX > Zpoint)
                {
                    graph.DrawString(lbl, FT, backBrush, lblX, Ypoint - 16);
                    Zpoint = lblX + lblW;
                }
            }
            chs = Convert.ToInt32(-minTm2 / tmp) + Ypoint;
            graph.DrawLine(PenR, Xpoint - 1, chs, Xpoint + sizeX, chs);
            graph.DrawString("0", FT, backBrush, Xpoint - 13, chs - 7);
            for (xcc = chs - 35; xcc > Ypoint; xcc -= 35)
            {
                graph.DrawLine(PenG, Xpoint, xcc, Xpoint + sizeX, xcc);
                decimal dx = Math.Abs(minTm2 + (xcc - Ypoint) * tmp);
                txt = dx.ToString("0.0");
                Zpoint = TextRenderer.MeasureText(txt, FT).Width;
                graph.DrawString(txt, FT, backBrush, Xpoint - Zpoint + 3, xcc - 7);
            }
            for (xcc = chs + 35; xcc < (Ypoint + sizeY); xcc += 35)
            {
                graph.DrawLine(PenG, Xpoint, xcc, Xpoint + sizeX, xcc);
                if (xcc < (Ypoint + sizeY) - 15)
                {
                    decimal dx = minTm2 + (xcc - Ypoint) * tmp;
                    txt = dx.ToString("0.0");
                    Zpoint = TextRenderer.MeasureText(txt, FT).Width;
                    graph.DrawString(txt, FT, backBrush, Xpoint - Zpoint + 3, xcc - 7);
                }
            }

            graph.DrawString("(sec)", FT, backBrush, Xpoint - 35, Ypoint + sizeY - 12);

            PenR.Dispose();
            PenG.Dispose();

            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            FT = new Font("Arial", 13, GraphicsUnit.Pixel);
            Point[] pTm = new Point[Ev.P.Count];

            decimal diff;
            for (ycc = Ev.Entry - 1; ycc >= 0; ycc--)
            {
                if (Ev.P[ycc].RunLap != 0)
                {
                    Pen pen = new Pen(Color.FromArgb(230, Ev.P[ycc].UniqColor), 1.9f);
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    bool bPush = false;
                    Point pp = new Point();
                    Point pe = new Point();
                    for (Tcc = 0; Tcc <= Ev.P[ycc].RunLap; Tcc++)
                    {
                        if (Ev.P[ycc].Lap[Tcc].TimeTable < 86400)
                        {
                            diff = avgTm * Tcc + minTm;
                            diff = Ev.P[ycc].Lap[Tcc].TimeTable - diff;
                            if (!bPush)
                            {
                                bPush = true;
                                pp.X = Tcc * DX + Xpoint;
                                pp.Y = Convert.ToInt32((diff - minTm2) / tmp) + Ypoint;
                            }
                            else
                            {
                                pe.X = Tcc * DX + Xpoint;
                                pe.Y = Convert.ToInt32((diff - minTm2) / tmp) + Ypoint;
                                if ((Tcc == Ev.P[ycc].RunLap) && (Ev.Lap > Ev.P[ycc].RunLap)) { pen.EndCap = System.Drawing.Drawing2D.LineCap.RoundAnchor; }
                                if (Ev.P[ycc].Lap[Tcc - 1].Cut) { pen.DashPattern = new float[] { 1.2f, 0.9f }; pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom; }
                                graph.DrawLine(pen, pp, pe);
                                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                                pp = pe;
                                pTm[ycc] = pe;
                            }
                        }
                    }
                    pen.Dispose();
                }
            }

            //下にベース貼り付け
            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            graph.FillRectangle(new SolidBrush(Color.FromArgb(255, cBk)), Xpoint, Ypoint + sizeY, sizeX, 100);

            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            //ドライバー名の表示位置決定、重なる場合は上下にずらす
            bool[] YosanFlag = new bool[ImgY];//各行ごとに使われているか記載
            bool[] AfterFlag = new bool[Ev.Entry];

            for (ycc = 0; ycc < Ev.Entry; ycc++)
            {
                if (pTm[ycc].X == 0) { AfterFlag[ycc] = true; continue; }
                if (pTm[ycc].Y > Ypoint + sizeY) { continue; }//グラフ範囲外なら置かない
                bool jv = false;
                int Yp = pTm[ycc].Y;
                for (xcc = Yp - 5; xcc < Yp + 8; xcc++)
                {
                    if (YosanFlag[xcc] == true) { jv = true; break; }
                }

                if (jv == true)
                {
                    bool wjv = false;
                    int wYp = Yp + 50;
                    if (wYp > Ypoint + sizeY) { wYp = Ypoint + sizeY; }
                    for (chs = Yp; chs <= wYp; chs++)
                    {
                        wjv = false;
                        for (xcc = chs - 5; xcc < chs + 8; xcc++)
                        {
                            if (YosanFlag[xcc] == true) { wjv = true; break; }
                        }

                        if (wjv == false) { Yp = chs; jv = false; break; }
                    }
                }

                if (jv == true)
                {
                    bool xjv = false;
                    int xYp = Yp - 30;
                    if (xYp < Ypoint) { xYp = Ypoint; }
                    for (chs = Yp; chs > xYp; chs--)
                    {
                        xjv = false;
                        for (xcc = chs - 5; xcc < chs + 8; xcc++)
                        {
                            if (YosanFlag[xcc] == true) { xjv = true; break; }
                        }
                        if (xjv == false) { Yp = chs; jv = false; break; }
                    }
                }

                if (jv == true)
                {
                    bool zjv = false;
                    if (Yp + 50 < Ypoint + sizeY)
                    {
                        for (chs = Yp + 50; chs < Ypoint + sizeY; chs++)
                        {
                            zjv = false;
                            for (xcc = chs - 5; xcc < chs + 8; xcc++)
                            {
                                if (YosanFlag[xcc] == true) { zjv = true; break; }
                            }
                            if (zjv == false) { Yp = chs; jv = false; break; }
                        }
                    }
                }

                if (jv == false)
                {
                    Pen cPen = new Pen(new SolidBrush(Color.FromArgb(230, Ev.P[ycc].UniqColor)), 1.9f);
                    if (pTm[ycc].X < Xpoint + sizeX)
                    {
                        cPen.Width = 1f;
                        cPen.DashPattern = new float[] { 4, 2.5f };
                        cPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                    }
                    graph.DrawLine(cPen, pTm[ycc].X, pTm[ycc].Y, Xpoint + sizeX + 8, Yp);
                    int Xchek = Xpoint + sizeX + 13 + ((Ev.Lap == Ev.P[ycc].RunLap) ? 0 : 5);
                    graph.DrawLine(cPen, Xpoint + sizeX + 8, Yp, Xchek, Yp);
                    graph.DrawString(String.Format("{0:0}:{1}", ycc + 1, Ev.P[ycc].Name), FT, backBrush, Xchek - 1, Yp - 8);
                    for (xcc = Yp - 5; xcc < Yp + 8; xcc++) { YosanFlag[xcc] = true; }
                    AfterFlag[ycc] = true;
                }

            }

            //未処理車のLINE&text処理部
            chs = Ypoint + sizeY - 10;

            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            for (ycc = Ev.Entry - 1; ycc >= 0; ycc--)
            {
                if (AfterFlag[ycc] == false)
                {
                    Pen pen = new Pen(new SolidBrush(Color.FromArgb(230, Ev.P[ycc].UniqColor)), 2.5f);
                    graph.DrawLine(pen, Xpoint + 8, chs, Xpoint + 25, chs);
                    graph.DrawString(String.Format("{0:0}:{1}", ycc + 1, Ev.P[ycc].Name), FT, new SolidBrush(Color.FromArgb(200, Color.FromArgb(100, 100, 100))), Xpoint + 25, chs - 7);
                    graph.DrawString(String.Format("{0:0}:{1}", ycc + 1, Ev.P[ycc].Name), FT, new SolidBrush(Color.FromArgb(255, Color.FromArgb(250, 250, 250))), Xpoint + 24, chs - 8);
                    chs -= 16;
                }
            }

            txt = "Time Difference:";
            FT = new Font("Verdana", 15, GraphicsUnit.Pixel);
            backBrush = new SolidBrush(Color.FromArgb(255, Color.FromArgb(0x303030)));
            graph.DrawString(txt, FT, backBrush, 3, 1);
            backBrush = new SolidBrush(Color.FromArgb(255, Color.FromArgb(int.Parse(ks[1], System.Globalization.NumberStyles.AllowHexSpecifier))));
            graph.DrawString(txt, FT, backBrush, 2, 0);
            FT = new Font("Arial", 13, GraphicsUnit.Pixel);
            txt = String.Format("Average laptime of winner: {0}", Sec2Str(avgTm));

            graph.DrawString(txt, FT, backBrush, Xpoint + sizeX - TextRenderer.MeasureText(txt, FT).Width, Ypoint + sizeY - 1);
            backBrush.Dispose();
            graph.Dispose();

            return bitImage;
        }

        //リプレイファイルの読み込み
        private static void makeReplayLink(StreamWriter HT, RaceEvent Ev)
        {
            string vcrName = System.IO.Path.GetFileNameWithoutExtension(Ev.OutFileName) + ".vcr";
            if (System.IO.File.Exists(System.IO.Path.GetDirectoryName(Ev.OutFileName) + App.SP + vcrName))
            {
                HT.WriteLine("<p><a href=\"{0}\">&gt;Replay File Download</a></p>", vcrName);
                return;
            }

            string replDL = "";
            decimal fisLT = 0;
            DateTime dateLST;
            DirectoryInfo DRp;
            FileInfo[] FIp;
            TimeSpan ts;

            switch (Ev.Title)
            {
                case "GTR":
                    replDL = string.Format("{0}{1}ReplayData", App.Path_GTR, App.SP);
                    break;
                case "GTR2":
                    replDL = string.Format("{0}{1}ReplayData", App.Path_GTR2, App.SP);
                    break;
                case "GT Legends":
                    replDL = string.Format("{0}{1}ReplayData", App.Path_GTL, App.SP);
                    break;
                case "rFactor":
                    replDL = string.Format("{0}{1}ReplayFridge{1}Replays", App.Path_rF, App.SP);
                    break;
                default:
                    return;
            }
            if (!System.IO.Directory.Exists(replDL)) { return; }
            foreach (EventPerson EP in Ev.P)
            {
                if (EP.FinishTime < 86400)
                {
                    if (EP.FinishTime > fisLT) { fisLT = EP.FinishTime; }
                }
            }

            dateLST = Ev.Time_start.AddSeconds((double)fisLT);

            DRp = new DirectoryInfo(replDL);
            FIp = DRp.GetFiles("*.vcr", System.IO.SearchOption.AllDirectories);
            if (FIp.Length == 0) { return; }

            foreach (FileInfo FI in FIp)
            {
                ts = FI.LastWriteTime.Subtract(dateLST);
                if (ts.TotalSeconds > 0 && ts.TotalDays < 1 && ts.TotalMinutes < 15)
                {
                    System.IO.File.Copy(FI.FullName, System.IO.Path.GetDirectoryName(Ev.OutFileName) + App.SP + vcrName);
                    HT.WriteLine("<p><a href=\"{0}\">&gt;Replay File Download</a></p>", vcrName);
                    break;
                }
            }
            return;
        }
        #endregion
        #endregion

        #region ログの削除前チェック
        public static void Check_EventOutItem_in(RaceEvent Ev)
        {
            Ev.Out_RaceResult = true;
            Ev.Out_BestLapResult = true;
            Ev.Out_LapList = true;
            if (Ev.Qual || (Ev.Title == "rFactor")) { Ev.Out_QualResult = true; }
            if (Ev.Title == "rFactor") { Ev.Out_SectorList = true; }
            if (Ev.Lap > 2 && Ev.Entry <= 40)
            {
                Ev.Out_OrderGraph = true;
                Ev.Out_TimeGraph = true;
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
