/*
 * Loads tune lists from playlist files and moves rows between the main and secondary lists. CSV
 * and semicolon-separated text playlists are written next to the collection folder and named in
 * the stored settings for autoload before the window opens. SidTool (.stl) and SIDPLAY (.spl)
 * playlists are imported through their menu handlers, and each import is followed by three scan
 * questions, all answered No. OpenCsvAutoloaded and OpenSidToolImported are internal and return a
 * window holding the three test tunes, which the caller must close.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace HVSCScanner.Tests
{
    public class PlaylistTests
    {
        /// <summary>
        /// The data rows below follow this column order field by field and leave STIL, SIDData,
        /// SIDID and Path empty.
        /// </summary>
        private const string CsvHeader = "Filename,STIL,Author,Songname,ReleaseYear,Copyright,SIDData,SIDID,Path,Relpath,Runtime";

        /// <summary>Starts the window with the playlist autoloaded and waits for that many rows.</summary>
        internal static Form1 OpenAutoloaded(string c64, string name, string text, int rows)
        {
            TestData.Settings(c64);
            // The playlist goes beside the collection folder, not inside it.
            string file = Path.Combine(Path.GetDirectoryName(c64), name);
            File.WriteAllText(file, text);
            TestData.Store["AUTOLOADPLAYLIST"] = "true";
            TestData.Store["AUTOLOADPLAYLISTPATH"] = file;
            // Saved before Open, so the new window finds autoload on and the playlist path set
            // when it starts.
            TestData.Store.Save();
            Form1 form = TestData.Open();
            // The wait's result is not checked; callers assert on the rows, where a short list
            // shows up.
            Ui.WaitFor(() => TestData.Grid(form).Rows.Count == rows);
            return form;
        }

        internal static Form1 OpenCsvAutoloaded(string c64)
        {
            return OpenAutoloaded(c64, "list.csv", CsvHeader + "\r\n" +
                "Alpha.sid,,Anne Author,Alpha Tune,1987,1987 Demo Group,,,,DEMOS\\A\\Alpha.sid,0:05\r\n" +
                "Beta.sid,,Bob Builder (Game Co),Beta Tune,1989,1989 Game Co,,,,GAMES\\B\\Beta.sid,0:04\r\n" +
                "Gamma.sid,,Hank Composer,Gamma Tune,1991,1991 Hank,,,,MUSICIANS\\H\\Gamma.sid,0:06\r\n", 3);
        }

        /// <summary>Imports the collection's three tunes from a SidTool playlist, answering No to the scans.</summary>
        internal static Form1 OpenSidToolImported(string c64)
        {
            string stl = Path.Combine(Path.GetDirectoryName(c64), "list.stl");
            File.WriteAllText(stl,
                "Alpha Tune\r\nAnne Author\r\n1987 Demo Group\r\n2\r\nAlpha.sid\r\nDEMOS\\A\r\n\r\n" +
                "Beta Tune\r\nBob Builder (Game Co)\r\n1989 Game Co\r\n1\r\nBeta.sid\r\nGAMES\\B\r\n\r\n" +
                "Gamma Tune\r\nHank Composer\r\n1991 Hank\r\n3\r\nGamma.sid\r\nMUSICIANS\\H\r\n\r\n");
            return Import(c64, "sidToolPlaylistToolStripMenuItem_Click", stl);
        }

        private static Form1 Import(string c64, string handler, string file)
        {
            // The window opens with settings only, so the import is the only thing that fills the
            // grid.
            TestData.Settings(c64);
            Form1 form = TestData.Open();
            try
            {
                Ui.Post(() => Ui.Click(form, handler));
                Ui.AnswerFile(file);
                // The three questions must come in this order, each answered No, so no scan runs
                // after the import.
                Assert.Equal("Scan STIL?", Ui.AnswerMessage("No"));
                Assert.Equal("Scan Songlength's?", Ui.AnswerMessage("No"));
                Assert.Equal("Scan SIDID's?", Ui.AnswerMessage("No"));
                // From here on the caller owns the window; on any failure before this point it is
                // closed before the exception goes on.
                return form;
            }
            catch { TestData.Close(form); throw; }
        }


        [Fact]
        public void AutoloadedCsvPlaylistFillsTheMainGrid()
        {
            Form1 form = OpenCsvAutoloaded(TestData.NewCollection());
            try
            {
                Assert.Equal(new[] { "Alpha.sid", "Beta.sid", "Gamma.sid" }, TestData.Column(form, "Filename"));
                Assert.Equal(@"GAMES\B\Beta.sid", TestData.Cell(form, "Beta.sid", "Relpath"));
                Assert.Equal("1991", TestData.Cell(form, "Gamma.sid", "ReleaseYear"));
                // The runtime comes from the playlist as written; the scanned song lengths would
                // give "0:05 0:07".
                Assert.Equal("0:05", TestData.Cell(form, "Alpha.sid", "Runtime"));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void AutoloadedTextPlaylistSkipsLinesWithoutRelPath()
        {
            // Beta's tenth field, the relative path, is empty, so that line is skipped and only
            // two rows are waited for.
            Form1 form = OpenAutoloaded(TestData.NewCollection(), "list.txt",
                "Alpha.sid;;Anne;Alpha;1987;;;;;DEMOS\\A\\Alpha.sid;0:05\r\n" +
                "Beta.sid;;Bob;Beta;1989;;;;;;0:04\r\n" +
                "Gamma.sid;;Hank;Gamma;1991;;;;;MUSICIANS\\H\\Gamma.sid;0:06\r\n", 2);
            try
            {
                // Sorted because the order of the loaded rows is not assumed.
                Assert.Equal(new[] { "Alpha.sid", "Gamma.sid" }, TestData.Column(form, "Filename").OrderBy(f => f));
                Assert.Equal("Hank", TestData.Cell(form, "Gamma.sid", "Author"));
                Assert.Equal(@"DEMOS\A\Alpha.sid", TestData.Cell(form, "Alpha.sid", "Relpath"));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void SidToolImportShowsTunesWithYearFromTheSidFile()
        {
            string c64 = TestData.NewCollection();
            Form1 form = OpenSidToolImported(c64);
            try
            {
                Assert.Equal(new[] { "Alpha.sid", "Beta.sid", "Gamma.sid" }, TestData.Column(form, "Filename"));
                Assert.Equal("Bob Builder (Game Co)", TestData.Cell(form, "Beta.sid", "Author"));
                Assert.Equal("Beta Tune", TestData.Cell(form, "Beta.sid", "Songname"));
                Assert.Equal("1989", TestData.Cell(form, "Beta.sid", "ReleaseYear"));
                Assert.Equal(@"MUSICIANS\H\Gamma.sid", TestData.Cell(form, "Gamma.sid", "RelPath"));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void SidplayImportShowsTunesOfTheHeaderFolder()
        {
            string c64 = TestData.NewCollection();
            string spl = Path.Combine(Path.GetDirectoryName(c64), "list.spl");
            // The [Path] section sets the folder C:\HVSC\C64Music\MUSICIANS, and file=\H\Gamma.sid
            // is taken below it: the relative path becomes MUSICIANS\H\Gamma.sid, while Filename
            // keeps H\Gamma.sid as written.
            File.WriteAllText(spl, "[SIDPLAY/Windows Playlist]\r\n[Path]\r\nC:\\HVSC\\C64Music\\MUSICIANS\r\n\r\n" +
                "file=\\H\\Gamma.sid\r\nname=Gamma Tune\r\nauthor=Hank Composer\r\ncopyright=1991 Hank\r\n\r\n");
            Form1 form = Import(c64, "sIDPLAYPlaylistToolStripMenuItem_Click", spl);
            try
            {
                Assert.Equal(new[] { @"H\Gamma.sid" }, TestData.Column(form, "Filename"));
                Assert.Equal("Hank Composer", TestData.Column(form, "Author")[0]);
                Assert.Equal("Gamma Tune", TestData.Column(form, "Songname")[0]);
                Assert.Equal("1991", TestData.Column(form, "ReleaseYear")[0]);
                Assert.Equal(@"MUSICIANS\H\Gamma.sid", TestData.Column(form, "RelPath")[0]);
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void SidToolImportSkipsRecordsOfMissingTunesAndDuplicates()
        {
            string c64 = TestData.NewCollection();
            // With Beta's file gone, its record must be dropped.
            File.Delete(Path.Combine(c64, "GAMES", "B", "Beta.sid"));
            string stl = Path.Combine(Path.GetDirectoryName(c64), "list.stl");
            File.WriteAllText(stl,
                "Alpha Tune\r\nAnne Author\r\nx\r\n2\r\nAlpha.sid\r\nDEMOS\\A\r\n\r\n" +
                "Beta Tune\r\nBob Builder\r\nx\r\n1\r\nBeta.sid\r\nGAMES\\B\r\n\r\n" +
                "Alpha Tune\r\nAnne Author\r\nx\r\n2\r\nAlpha.sid\r\nDEMOS\\A\r\n\r\n");
            Form1 form = Import(c64, "sidToolPlaylistToolStripMenuItem_Click", stl);
            try
            {
                // Only one Alpha remains: the duplicate and the missing Beta are both skipped.
                Assert.Equal(new[] { "Alpha.sid" }, TestData.Column(form, "Filename"));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void SecondaryListTakesCurrentSelectedAndAllTunesAndClears()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                DataGridView main = TestData.Grid(form);
                // AddToSecondaryView takes the row of the current cell, here Beta.
                Ui.Run(() => { main.CurrentCell = TestData.Row(main, "Beta.sid").Cells["Filename"]; Ui.Click(form, "AddToSecondaryView"); });
                Assert.Equal(new[] { "Beta.sid" }, TestData.Column(form, "Filename", "dataGridView2"));

                // Selected Alpha and Gamma join Beta; the result is sorted because the order of
                // added rows is not assumed.
                Ui.Run(() => { main.ClearSelection(); TestData.Row(main, "Alpha.sid").Selected = true; TestData.Row(main, "Gamma.sid").Selected = true; Ui.Click(form, "AddSelectionToSecondaryView"); });
                Assert.Equal(new[] { "Alpha.sid", "Beta.sid", "Gamma.sid" }, TestData.Column(form, "Filename", "dataGridView2").OrderBy(s => s));

                Ui.Run(() => Ui.Click(form, "AddAllToSecondaryView"));
                // Adding all three again gives six rows, so the secondary list keeps duplicates.
                Assert.Equal(6, TestData.Column(form, "Filename", "dataGridView2").Length);

                Ui.Run(() => Ui.Click(form, "ClearSecondaryPlaylist"));
                Assert.Equal(0, Ui.Run(() => TestData.Grid(form, "dataGridView2").Rows.Count));

                // After clearing, the list fills again.
                Ui.Run(() => Ui.Click(form, "AddToSecondaryView"));
                Assert.Single(TestData.Column(form, "Filename", "dataGridView2"));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void RemoveDeletesTheSelectedRowFromSecondaryAndMainList()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                Ui.Run(() => Ui.Click(form, "AddAllToSecondaryView"));
                // Secondary goes first, while the main list is still full; in each grid the first
                // row is removed, and the remaining rows must stay in their order.
                foreach (string name in new[] { "dataGridView2", "dataGridView1" })
                {
                    DataGridView grid = TestData.Grid(form, name);
                    string[] before = TestData.Column(form, "Filename", name);
                    // The first row, so that dropping the last grid row instead would show.
                    Ui.Run(() => { grid.ClearSelection(); grid.Rows[0].Selected = true; });
                    Ui.Run(() => Ui.Click(form, name == "dataGridView1" ? "RemoveItemFromPrimaryPlaylist" : "RemoveItemFromSecondaryPlaylist"));
                    Assert.Equal(before.Skip(1), TestData.Column(form, "Filename", name));
                }
            }
            finally { TestData.Close(form); }
        }
    }
}
