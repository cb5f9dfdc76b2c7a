/*
 * Drives the search window, the current-cell filter and count, and the composer list of the main
 * window against the three-tune test collection. Each test first loads a list into Form1: by a
 * scan, by an import or by an autoload. It then works the window through the Ui helpers and
 * compares the grid's Filename column afterwards. Handlers that open a modal window are posted,
 * and the test thread then waits for that window and answers it. Every test closes its window in a
 * finally block, so the next test starts with a new one.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace HVSCScanner.Tests
{
    public class SearchTests
    {
        /// <summary>Searches the main grid through the search window; returns the message shown.</summary>
        private static string Search(Form1 form, string field, string text)
        {
            Ui.Post(() => Ui.Call(form, "ShowSearchWindow"));
            SearchForm search = (SearchForm)Ui.WaitForForm(f => f is SearchForm);
            Ui.Run(() =>
            {
                search.ddl_fields.SelectedItem = field;
                Ui.Field<TextBox>(search, "txt_search").Text = text;
                Ui.Field<Button>(search, "btn_ok").PerformClick();
            });
            // The result message box shows after OK. AnswerMessage waits for it, clicks its OK
            // button and returns its text, for example "1 Items found".
            return Ui.AnswerMessage();
        }

        private static void SelectCell(Form1 form, string file, string column)
        {
            Ui.Run(() =>
            {
                DataGridView grid = TestData.Grid(form);
                grid.CurrentCell = TestData.Row(grid, file).Cells[column];
            });
        }

        /// <summary>
        /// CountDataItems reports in a message box, so it is posted for the same reason as the
        /// search window.
        /// </summary>
        private static string Count(Form1 form)
        {
            Ui.Post(() => Ui.Click(form, "CountDataItems"));
            return Ui.AnswerMessage();
        }

        /// <summary>
        /// Sorted, so that the tests compare sets of file names whatever order the grid shows them
        /// in.
        /// </summary>
        private static string[] Files(Form1 form)
        {
            return TestData.Column(form, "Filename").OrderBy(f => f).ToArray();
        }

        [Fact]
        public void SearchByAuthorShowsOnlyMatchingTunes()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                // Of the three authors, only Beta's "Bob Builder (Game Co)" holds "Builder".
                Assert.Equal("1 Items found", Search(form, "Author", "Builder"));
                Assert.Equal(new[] { "Beta.sid" }, Files(form));
                // A new search starts from the whole list again.
                Assert.Equal("1 Items found", Search(form, "Songname", "Gamma"));
                Assert.Equal(new[] { "Gamma.sid" }, Files(form));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void SearchWithoutMatchKeepsTheWholeList()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                // With no match the grid keeps all three rows instead of going empty.
                Assert.Equal("0 Items found", Search(form, "Author", "Nobody"));
                Assert.Equal(3, Files(form).Length);
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void SearchWithNothingLoadedSaysSo()
        {
            // The settings are saved but no scan is started, so the grid holds no data when the
            // search is asked for.
            TestData.Settings(TestData.NewCollection());
            Form1 form = TestData.Open();
            try
            {
                Ui.Post(() => Ui.Call(form, "ShowSearchWindow"));
                Assert.Equal("No data loaded", Ui.AnswerMessage());
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void FilterCountAndResetWorkOnTheCurrentCell()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                SelectCell(form, "Gamma.sid", "Author");
                // Only the start of the message is checked here; the later count compares the
                // whole text.
                Assert.StartsWith("Found 1 Items like Author like Hank Composer", Count(form));

                SelectCell(form, "Beta.sid", "Author");
                Ui.Run(() => Ui.Click(form, "FilterDataGrid"));
                Assert.Equal(new[] { "Beta.sid" }, Files(form));

                // The cell is selected again on the filtered grid, whose only row is Beta, before
                // counting.
                SelectCell(form, "Beta.sid", "Author");
                Assert.Equal("Found 1 Items like Author like Bob Builder (Game Co)", Count(form));

                // Reset brings back all three tunes, so the filter did not remove rows from the
                // loaded data itself.
                Ui.Run(() => Ui.Click(form, "ResetDataGrid"));
                Assert.Equal(new[] { "Alpha.sid", "Beta.sid", "Gamma.sid" }, Files(form));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void FilterOnACellOfASearchResultUsesThatCell()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                // The tune in the full list's last row, so a cell of the first row would differ.
                string last = TestData.Column(form, "Filename").Last();
                string author = TestData.Cell(form, last, "Author");
                // The first four characters of each author ("Anne", "Bob ", "Hank") differ, so the
                // prefix finds exactly the one tune.
                Assert.Equal("1 Items found", Search(form, "Author", author.Substring(0, 4)));
                SelectCell(form, last, "Author");
                Ui.Run(() => Ui.Click(form, "FilterDataGrid"));
                Assert.Equal(new[] { last }, Files(form));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void ComposerPickShowsOnlyThatComposersTunes()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                Ui.Run(() =>
                {
                    // FindStringExact gives the index of the item with exactly that text. Setting
                    // SelectedIndex raises the combo's selection change, which filters the grid.
                    ComboBox composers = Ui.Field<ComboBox>(form, "ddl_composers");
                    composers.SelectedIndex = composers.FindStringExact("Hank Composer");
                });
                Assert.Equal(new[] { "Gamma.sid" }, Files(form));

                // Typing completes a composer's name; Backspace takes the completion away.
                Func<string, Keys, string> type = (text, key) => Ui.Run(() =>
                {
                    ComboBox composers = Ui.Field<ComboBox>(form, "ddl_composers");
                    composers.Text = text;
                    Ui.Call(form, "ddl_composers_KeyUp", composers, new KeyEventArgs(key));
                    return composers.Text;
                });
                // "Ha" followed by the A key is completed to the only composer that starts with
                // it.
                Assert.Equal("Hank Composer", type("Ha", Keys.A));
                Assert.Equal("Ha", type("Ha", Keys.Back));
                // Shift let go after a capital keeps the completion selected, so typing goes on.
                type("H", Keys.H);
                // After "H" was completed to "Hank Composer", the Shift key-up leaves the part not
                // typed, "ank Composer", selected.
                Assert.Equal("ank Composer", Ui.Run(() =>
                {
                    ComboBox composers = Ui.Field<ComboBox>(form, "ddl_composers");
                    Ui.Call(form, "ddl_composers_KeyUp", composers, new KeyEventArgs(Keys.ShiftKey));
                    return composers.SelectedText;
                }));

                // The composers of a list are its distinct authors.
                Assert.Equal(3, Ui.Run(() =>
                {
                    // The copied backup table gets a duplicate of its first row that differs only
                    // in RelPath. That gives four rows but still three distinct authors, so the
                    // expected composer count stays 3.
                    DataTable twice = Ui.Field<DataTable>(form, "objBACKUP").Copy();
                    DataRow copy = twice.NewRow();
                    copy.ItemArray = twice.Rows[0].ItemArray;
                    copy["RelPath"] = "copy";
                    twice.Rows.Add(copy);
                    return ((DataTable)Ui.Call(form, "ComposersInCurrentDataView", twice)).Rows.Count;
                }));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void SearchFilterAndComposerWorkOnAnImportedList()
        {
            // The list is loaded through PlaylistTests rather than a scan, so search, filter and
            // composer choice are checked on a list that comes from an import.
            Form1 form = PlaylistTests.OpenSidToolImported(TestData.NewCollection());
            try
            {
                Assert.Equal("1 Items found", Search(form, "Author", "Anne"));
                Assert.Equal(new[] { "Alpha.sid" }, Files(form));

                // Reset first, so that the filter on Beta's author works on all three tunes and
                // not only on the search result.
                Ui.Run(() => Ui.Click(form, "ResetDataGrid"));
                SelectCell(form, "Beta.sid", "Author");
                Ui.Run(() => Ui.Click(form, "FilterDataGrid"));
                Assert.Equal(new[] { "Beta.sid" }, Files(form));

                Ui.Run(() =>
                {
                    // Here the composer is set by its text, and the selection handler is called
                    // directly instead of choosing an index.
                    Ui.Field<ComboBox>(form, "ddl_composers").Text = "Hank Composer";
                    Ui.Click(form, "ddl_composers_SelectedIndexChanged");
                });
                Assert.Equal(new[] { "Gamma.sid" }, Files(form));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void SearchAndComposerWorkOnAnAutoloadedList()
        {
            Form1 form = PlaylistTests.OpenCsvAutoloaded(TestData.NewCollection());
            try
            {
                Assert.Equal("1 Items found", Search(form, "Author", "Builder"));
                Assert.Equal(new[] { "Beta.sid" }, Files(form));

                Ui.Run(() =>
                {
                    ComboBox composers = Ui.Field<ComboBox>(form, "ddl_composers");
                    // FindString matches by prefix, so "Hank" finds "Hank Composer".
                    composers.SelectedIndex = composers.FindString("Hank");
                });
                Assert.Equal(new[] { "Gamma.sid" }, Files(form));
            }
            finally { TestData.Close(form); }
        }
    }
}
