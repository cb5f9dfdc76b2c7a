/*
 * Round-trips tune lists through database files. A scanned collection's main or secondary list is
 * saved to a fresh temporary .mdb, then loaded into a new window, and the grids are compared by
 * filename. RunWithFile runs a menu handler, answers its file dialog and gives the handler 15
 * seconds to end; with overwrite set it goes through the save dialog's overwrite question instead.
 * Other tests cover saving an empty list, loading a file that is not a database, and loading or
 * rescanning while the main grid is scrolled fully right, where no error with DataGridView in its
 * stack trace may be recorded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace HVSCScanner.Tests
{
    public class ListTests
    {
        /// <summary>
        /// The GUID in "N" form (32 hex digits, no dashes) keeps each database name unique in the
        /// shared temp folder; no file is created here, so the first save finds none.
        /// </summary>
        private static string NewMdb()
        {
            return Path.Combine(Path.GetTempPath(), "hvsc-list-" + Guid.NewGuid().ToString("N") + ".mdb");
        }

        /// <summary>
        /// Starts a menu handler that opens a file dialog, answers it and waits till the handler
        /// ends. For a file that exists, a save dialog asks to overwrite: that click is posted and
        /// the question answered with OK.
        /// </summary>
        private static void RunWithFile(Form1 form, string handler, string file, bool overwrite = false)
        {
            // Set in a finally block, so the wait below ends even when the handler throws; the
            // final assertion only checks that the handler ended, not that it succeeded.
            ManualResetEvent done = new ManualResetEvent(false);
            Ui.Post(() => { try { Ui.Click(form, handler); } finally { done.Set(); } });
            if (!overwrite) Ui.AnswerFile(file);
            else
            {
                // Only a DialogForm whose owner field holds a FileDialog matches, so no other
                // DialogForm is taken for the save dialog.
                Form dialog = Ui.WaitForForm(f => f.GetType().Name == "DialogForm" && Ui.Field(f, "owner") is FileDialog);
                object owner = Ui.Run(() => Ui.Field(dialog, "owner"));
                // The name is typed into the dialog's combo box and the open/save button is
                // pressed, as a user would; for an existing file that press raises the overwrite
                // question.
                Ui.Run(() => ((Control)Ui.Field(owner, "fileNameComboBox")).Text = file);
                Ui.Post(() => ((Button)Ui.Field(owner, "openSaveButton")).PerformClick());
                Assert.Contains("overwrite", Ui.AnswerMessage("OK"));
            }
            // 15000 ms bounds the wait, and the failure message names the handler that did not
            // end.
            Assert.True(done.WaitOne(15000), handler + " did not end");
        }

        private static List<string> Files(Form1 form, string grid)
        {
            // Sorted, so tests compare against a fixed array without depending on the grid's row
            // order.
            return TestData.Column(form, "Filename", grid).OrderBy(s => s).ToList();
        }

        private static void SetRuntime(Form1 form, string relPath, string runtime)
        {
            // Rows.Find looks a row up by the table's primary key, so relPath must match a key
            // exactly, backslashes included; an unknown path gives null and the indexer then
            // throws.
            Ui.Run(() => ((DataTable)TestData.Grid(form).DataSource).Rows.Find(relPath)["Runtime"] = runtime);
        }

        /// <summary>Drags the main grid's scroll bar to its right end, as a user does.</summary>
        private static void ScrollFullyRight(Form1 form)
        {
            Ui.Run(() =>
            {
                HScrollBar bar = Ui.Field<HScrollBar>(TestData.Grid(form), "horizontalScrollBar");
                // Maximum - LargeChange + 1 is the highest value a drag can reach; for example,
                // Maximum 500 and LargeChange 101 give 400.
                bar.Value = bar.Maximum - bar.LargeChange + 1;
                // Setting Value raises no Scroll event, so the grid's scroll handler is called
                // with a ThumbPosition event to move the columns as a real drag would.
                Ui.Call(TestData.Grid(form), "OnHScrollBarScroll", bar, new ScrollEventArgs(ScrollEventType.ThumbPosition, bar.Value));
            });
        }

        [Fact]
        public void SaveMainAndLoadItInANewWindowLeavesOutUnknownRuntimes()
        {
            string mdb = NewMdb();
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                // Beta gets 99 and Gamma "Unknown"; only Alpha comes back below, so both count as
                // unknown runtimes and their rows are left out.
                SetRuntime(form, @"GAMES\B\Beta.sid", "99");
                SetRuntime(form, @"MUSICIANS\H\Gamma.sid", "Unknown");
                RunWithFile(form, "primaryToolStripMenuItem1_Click", mdb);
            }
            finally { TestData.Close(form); }

            // A new window shows that the rows come from the saved file and not from the first
            // window's state.
            form = TestData.Open();
            try
            {
                RunWithFile(form, "primaryToolStripMenuItem_Click", mdb);
                Assert.True(Ui.WaitFor(() => TestData.Grid(form).Rows.Count > 0), "nothing loaded");
                Assert.Equal(new[] { "Alpha.sid" }, Files(form, "dataGridView1"));
                // Alpha keeps both its scanned runtime and its STIL text through the save and
                // load.
                Assert.Equal("0:05 0:07", TestData.Cell(form, "Alpha.sid", "Runtime"));
                Assert.Contains("TITLE: Alpha (demo theme)", TestData.Cell(form, "Alpha.sid", "STIL"));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void SaveSecondaryAndLoadItAsSecondary()
        {
            string mdb = NewMdb();
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                Ui.Run(() => Ui.Call(form, "AddAllToSecondaryView", form, EventArgs.Empty));
                RunWithFile(form, "secondaryToolStripMenuItem1_Click", mdb);
            }
            finally { TestData.Close(form); }

            form = TestData.Open();
            try
            {
                RunWithFile(form, "secondaryToolStripMenuItem_Click", mdb);
                Assert.True(Ui.WaitFor(() => TestData.Grid(form, "dataGridView2").Rows.Count == 3), "secondary not loaded");
                Assert.Equal(new[] { "Alpha.sid", "Beta.sid", "Gamma.sid" }, Files(form, "dataGridView2"));
                // Loading a secondary file fills only dataGridView2, and the main grid stays
                // empty.
                Assert.Equal(0, Ui.Run(() => TestData.Grid(form).Rows.Count));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void SaveMainWithEmptyListSaysNoDataLoaded()
        {
            TestData.Settings(TestData.NewCollection());
            Form1 form = TestData.Open();
            try
            {
                Ui.Post(() => Ui.Click(form, "primaryToolStripMenuItem1_Click"));
                // With nothing scanned or loaded, the save handler shows this message instead of a
                // file dialog.
                Assert.Equal("No data loaded", Ui.AnswerMessage());
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void SaveMainOverAnExistingFileReplacesItsTunesAndLoadOrScanWorkScrolledRight()
        {
            string mdb = NewMdb();
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                RunWithFile(form, "primaryToolStripMenuItem1_Click", mdb);
                // The first save creates the file; the second saves over it and so must pass the
                // overwrite question.
                RunWithFile(form, "primaryToolStripMenuItem1_Click", mdb, overwrite: true);
                ScrollFullyRight(form);
                // Errors from the saves are dropped, so the check at the end covers only the load
                // and the scan that follow.
                lock (Ui.Errors) Ui.Errors.Clear();
                // The scanned table is kept so that a changed DataSource shows the load has taken
                // place.
                object scanned = Ui.Run(() => TestData.Grid(form).DataSource);
                RunWithFile(form, "primaryToolStripMenuItem_Click", mdb);
                Assert.True(Ui.WaitFor(() => TestData.Grid(form).DataSource != scanned), "nothing loaded");
                // Each tune comes back exactly once, so saving over the file replaced its rows
                // instead of adding to them.
                Assert.Equal(new[] { "Alpha.sid", "Beta.sid", "Gamma.sid" }, Files(form, "dataGridView1"));

                // A new scan from a scrolled grid, too.
                ScrollFullyRight(form);
                Ui.Run(() => Ui.Click(form, "scanHVSC_Click"));
                Assert.True(Ui.WaitFor(() => !Ui.Field<Panel>(form, "panel_scanstatus").Visible));
                lock (Ui.Errors) Assert.DoesNotContain(Ui.Errors, e => e.StackTrace.Contains("DataGridView"));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void LoadSecondaryFromAFileThatIsNoDatabaseSaysError()
        {
            string bad = NewMdb();
            File.WriteAllText(bad, "not a database");
            TestData.Settings(TestData.NewCollection());
            Form1 form = TestData.Open();
            try
            {
                RunWithFile(form, "secondaryToolStripMenuItem_Click", bad);
                // A file with text in place of a database gives a message starting "ERROR:", and
                // the secondary grid stays empty.
                Assert.StartsWith("ERROR:", Ui.AnswerMessage());
                Assert.Equal(0, Ui.Run(() => TestData.Grid(form, "dataGridView2").Rows.Count));
            }
            finally { TestData.Close(form); }
        }
    }
}
