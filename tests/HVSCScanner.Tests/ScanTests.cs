/*
 * Checks the scans over a test collection: the full HVSC scan that fills one row per tune, and the
 * STIL, song-length and SIDID scans that fill their columns in the loaded list. Besides cell
 * values, it covers the messages for nothing loaded, an empty or null base path, a moved
 * collection folder and a missing STIL.txt. It also checks that STIL.txt is read anew on every
 * scan, that a filtered view is widened back to the whole list, and that the SIDID scan works with
 * cross-thread checks switched on.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace HVSCScanner.Tests
{
    public class ScanTests
    {
        [Fact]
        public void ScanHvscFillsOneRowPerTuneWithStilAndSongLengths()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                Assert.Equal("Anne Author", TestData.Cell(form, "Alpha.sid", "Author"));
                Assert.Equal("Alpha Tune", TestData.Cell(form, "Alpha.sid", "Songname"));
                Assert.Equal("1987", TestData.Cell(form, "Alpha.sid", "ReleaseYear"));
                Assert.Equal(@"DEMOS\A\Alpha.sid", TestData.Cell(form, "Alpha.sid", "RelPath"));
                Assert.Contains("TITLE: Alpha (demo theme)", TestData.Cell(form, "Alpha.sid", "STIL"));
                // Gamma's three song lengths are joined by single spaces in file order.
                Assert.Equal("0:06 0:03 0:09", TestData.Cell(form, "Gamma.sid", "Runtime"));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void ScanStilAndScanSongLengthsFillTheirColumnsAfterAPlainScan()
        {
            // Both extra scans are left out, so the STIL and Runtime cells start empty.
            Form1 form = TestData.OpenScanned(TestData.NewCollection(), stil: false, songLengths: false);
            try
            {
                Assert.Equal("", TestData.Cell(form, "Alpha.sid", "STIL"));
                Ui.Run(() => Ui.Click(form, "scanSTIL_Click"));
                Assert.Contains("TITLE: Alpha (demo theme)", TestData.Cell(form, "Alpha.sid", "STIL"));
                Assert.Contains("COMMENT: Made for the test.", TestData.Cell(form, "Gamma.sid", "STIL"));
                // Beta has no STIL entry, so its cell stays empty after the scan.
                Assert.Equal("", TestData.Cell(form, "Beta.sid", "STIL"));

                Assert.Equal("", TestData.Cell(form, "Alpha.sid", "Runtime"));
                Ui.Run(() => Ui.Click(form, "scanSongLengths_Click"));
                Assert.Equal("0:05 0:07", TestData.Cell(form, "Alpha.sid", "Runtime"));
                Assert.Equal("0:04", TestData.Cell(form, "Beta.sid", "Runtime"));
                // The song-length scan fills cells but adds no rows.
                Assert.Equal(3, Ui.Run(() => TestData.Grid(form).Rows.Count));
            }
            finally { TestData.Close(form); }
        }

        /// <summary>
        /// Each of the three column scans needs a loaded list first.
        /// </summary>
        [Theory]
        [InlineData("scanSTIL_Click")]
        [InlineData("scanSongLengths_Click")]
        [InlineData("scanSIDID_Click")]
        public void ScansWithNothingLoadedSayNoDataLoaded(string handler)
        {
            TestData.Settings(TestData.NewCollection());
            Form1 form = TestData.Open();
            try
            {
                Ui.Post(() => Ui.Click(form, handler));
                Assert.Equal("No data loaded", Ui.AnswerMessage());
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void ScanHvscWithEmptyBasePathSaysBasepathNotDefined()
        {
            // An empty base path stops the scan before any row is added.
            TestData.Settings("");
            Form1 form = TestData.Open();
            try
            {
                Ui.Post(() => Ui.Click(form, "scanHVSC_Click"));
                Assert.Equal("HVSC Basepath not defined", Ui.AnswerMessage());
                Assert.Equal(0, Ui.Run(() => TestData.Grid(form).Rows.Count));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void ScanHvscWithNoBasePathKeepsTheListAndOnAMissingFolderSaysWhy()
        {
            string c64 = TestData.NewCollection();
            Form1 form = TestData.OpenScanned(c64);
            try
            {
                // A null base path gives the same message, and the three rows already scanned are
                // kept.
                Ui.Run(() => Ui.SetField(form, "_HVSCBasePath", null));
                Ui.Post(() => Ui.Click(form, "scanHVSC_Click"));
                Assert.Equal("HVSC Basepath not defined", Ui.AnswerMessage());
                Assert.Equal(3, Ui.Run(() => TestData.Grid(form).Rows.Count));

                Ui.Run(() => Ui.SetField(form, "_HVSCBasePath", c64));
                // With the folder moved away, the message must contain "C64Music" and the scan
                // status panel must be hidden again.
                Directory.Move(c64, c64 + ".moved");
                Ui.Post(() => Ui.Click(form, "scanHVSC_Click"));
                Assert.Contains("C64Music", Ui.AnswerMessage());
                Assert.False(Ui.Run(() => Ui.Field<Panel>(form, "panel_scanstatus").Visible));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void ScanSididNamesEachTunesPlayer()
        {
            // As under a debugger on Windows: a control touched from a scan's worker throws.
            Control.CheckForIllegalCrossThreadCalls = true;
            // Starts as null, so the finally block only closes a window that really opened.
            Form1 form = null;
            try
            {
                form = TestData.OpenScanned(TestData.NewCollection());
                Ui.Run(() => Ui.Click(form, "scanSIDID_Click"));
                // The scan may still be running after the click returns, so the cells are polled;
                // on failure the message shows both values read.
                Assert.True(Ui.WaitFor(() => TestData.Cell(form, "Alpha.sid", "SIDID") == "Test_Player"
                    && TestData.Cell(form, "Beta.sid", "SIDID") == "Rob_Hubbard"),
                    "SIDID: " + TestData.Cell(form, "Alpha.sid", "SIDID") + "/" + TestData.Cell(form, "Beta.sid", "SIDID"));
                // No player is identified for Gamma, so its SIDID stays empty.
                Assert.Equal("", TestData.Cell(form, "Gamma.sid", "SIDID"));
            }
            finally { Control.CheckForIllegalCrossThreadCalls = false; if (form != null) TestData.Close(form); }
        }

        [Fact]
        public void ScanStilReadsStilTxtAfreshEachTime()
        {
            string c64 = TestData.NewCollection();
            Form1 form = TestData.OpenScanned(c64);
            try
            {
                string stil = Path.Combine(c64, "DOCUMENTS", "STIL.txt");
                // STIL.txt is changed after the first scan; the next scan must show the new title,
                // so it cannot reuse an earlier read.
                File.WriteAllText(stil, File.ReadAllText(stil).Replace("Alpha (demo theme)", "Alpha (new theme)"));
                Ui.Run(() => Ui.Click(form, "scanSTIL_Click"));
                Assert.Contains("TITLE: Alpha (new theme)", TestData.Cell(form, "Alpha.sid", "STIL"));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void ScanStilWithoutStilTxtSaysErrorAndKeepsTheList()
        {
            string c64 = TestData.NewCollection();
            Form1 form = TestData.OpenScanned(c64, stil: false, songLengths: false);
            try
            {
                File.Delete(Path.Combine(c64, "DOCUMENTS", "STIL.txt"));
                Ui.Post(() => Ui.Click(form, "scanSTIL_Click"));
                // Without STIL.txt the scan reports an error, and the three rows stay in place.
                Assert.Equal("Error while reading STIL", Ui.AnswerMessage());
                Assert.Equal(3, Ui.Run(() => TestData.Grid(form).Rows.Count));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void ScanStilFromAFilteredViewWorksOnTheWholeList()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection(), stil: false, songLengths: false);
            try
            {
                Ui.Run(() =>
                {
                    DataGridView grid = TestData.Grid(form);
                    // Filtering on Alpha's Author cell narrows the grid to one row before the
                    // scan.
                    grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["Filename"].Value.ToString() == "Alpha.sid").Cells["Author"];
                    Ui.Call(form, "FilterDataGrid", form, EventArgs.Empty);
                });
                Assert.Equal(1, Ui.Run(() => TestData.Grid(form).Rows.Count));
                Ui.Run(() => Ui.Click(form, "scanSTIL_Click"));
                // The STIL scan brings back all three rows and fills Gamma's STIL too, even though
                // Gamma was filtered out.
                Assert.Equal(3, Ui.Run(() => TestData.Grid(form).Rows.Count));
                Assert.Contains("TITLE: Gamma (remix)", TestData.Cell(form, "Gamma.sid", "STIL"));
            }
            finally { TestData.Close(form); }
        }
    }
}
