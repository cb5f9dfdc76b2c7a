/*
 * Exercises the main window's player controls on Linux. Playing starts /usr/bin/sidplayfp, and the
 * form keeps that process's id in intSidPlayProcessID, where 0 means no player is running. The
 * tests read the process's command line from /proc to see which tune and subtune were requested.
 * Play, stop, next, previous, double-click, the subtune slider, jukebox and repeat timing, pause,
 * the dump panel and WAV export are each started through the form's own handlers and checked
 * through its fields, labels and files. Most tests begin from TestData.OpenScanned, so the three
 * test tunes sit in rows 0 to 2.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace HVSCScanner.Tests
{
    public class PlaybackTests
    {
        private static int Pid(Form1 form)
        {
            // This is 0 after stop or when nothing could be played.
            return Ui.Run(() => Ui.Field<int>(form, "intSidPlayProcessID"));
        }

        /// <summary>The command line of the running player process, once it has started the player.</summary>
        private static string PlayerArgs(int pid)
        {
            // /proc/<pid>/cmdline separates arguments with NUL bytes; turning them into spaces
            // leaves a trailing space, which is why tests match the relative path plus " ". The
            // loop reads up to 100 times, 50 ms apart (about 5 seconds), because the process may
            // not yet have become the player; after that it returns whatever it read last.
            string args = "";
            for (int i = 0; i < 100 && !args.StartsWith("/usr/bin/sidplayfp"); i++, System.Threading.Thread.Sleep(50))
                args = File.ReadAllText("/proc/" + pid + "/cmdline").Replace('\0', ' ');
            return args;
        }

        private static string RelPath(Form1 form, int row)
        {
            // Grid paths use backslashes, and the process starter turns them into '/' on the
            // player's command line, so the same turn is made here for comparison.
            return Ui.Run(() => TestData.Grid(form).Rows[row].Cells["RelPath"].Value.ToString()).Replace('\\', '/');
        }

        private static int PlayAndWait(Form1 form)
        {
            Ui.Run(() => Ui.Click(form, "btn_play_Click"));
            // A non-zero id means a player process has started.
            Assert.True(Ui.WaitFor(() => Ui.Field<int>(form, "intSidPlayProcessID") != 0));
            return Pid(form);
        }

        /// <summary>Checks "Play time" in the options panel and enters the seconds.</summary>
        private static void SetPlayTime(Form1 form, string seconds)
        {
            Ui.Run(() =>
            {
                Ui.Field<CheckBox>(form, "chkbox_manualplaytime").Checked = true;
                Ui.Field<TextBox>(form, "txt_deftime").Text = seconds;
                // Setting Text raises no Leave event, so txt_deftime_Leave is called directly to
                // make the form act on the new seconds.
                Ui.Call(form, "txt_deftime_Leave", form, EventArgs.Empty);
            });
        }

        [Fact]
        public void PlayStartsThePlayerOnTheFirstTuneAndStopEndsIt()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                int pid = PlayAndWait(form);
                Assert.StartsWith("/usr/bin/sidplayfp", PlayerArgs(pid));
                // The first row's path with the trailing space must end the command line, so the
                // player got that tune and no further argument.
                Assert.EndsWith(RelPath(form, 0) + " ", PlayerArgs(pid));
                Assert.True(Ui.WaitFor(() => Ui.Field<Label>(form, "lbl_status").Text.StartsWith("Now playing : ")));
                string song = Ui.Run(() => TestData.Grid(form).Rows[0].Cells["Songname"].Value.ToString());
                Assert.Contains(song, Ui.Run(() => Ui.Field<Label>(form, "lbl_status").Text));

                Ui.Run(() => Ui.Click(form, "btn_stop_Click"));
                Assert.Equal(0, Pid(form));
                // A stopped player either stays a zombie (state Z in /proc/<pid>/stat) until it is
                // reaped or is gone, in which case the read throws an IOException; both count as
                // ended.
                Assert.True(Ui.WaitFor(() => { try { return File.ReadAllText("/proc/" + pid + "/stat").Contains(" Z "); } catch (IOException) { return true; } }));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void NextAndPreviousSwitchTheProcessAndTheRow()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                int first = PlayAndWait(form);
                Ui.Run(() => Ui.Click(form, "btn_nexttune_Click"));
                // The id must be non-zero and also differ from the first player's, which shows a
                // new player started and not just that the old id is still kept.
                Assert.True(Ui.WaitFor(() => Ui.Field<int>(form, "intSidPlayProcessID") != 0 && Ui.Field<int>(form, "intSidPlayProcessID") != first));
                Assert.Equal(1, Ui.Run(() => TestData.Grid(form).CurrentRow.Index));
                Assert.EndsWith(RelPath(form, 1) + " ", PlayerArgs(Pid(form)));

                int second = Pid(form);
                Ui.Run(() => Ui.Click(form, "btn_prevtune_Click"));
                Assert.True(Ui.WaitFor(() => Ui.Field<int>(form, "intSidPlayProcessID") != 0 && Ui.Field<int>(form, "intSidPlayProcessID") != second));
                // Previous moves the current row back from 1 to 0.
                Assert.Equal(0, Ui.Run(() => TestData.Grid(form).CurrentRow.Index));
                Assert.EndsWith(RelPath(form, 0) + " ", PlayerArgs(Pid(form)));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void DoubleClickPlaysThatRowAndTheSliderRestartsItAtTheSubtune()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                // Gamma's row is found by filename because the tests do not rely on the grid's row
                // order; column 0 is passed as the clicked cell.
                int row = Ui.Run(() => TestData.Row(TestData.Grid(form), "Gamma.sid").Index);
                Ui.Run(() => Ui.Call(form, "dataGridView1_CellDoubleClick", form, new DataGridViewCellEventArgs(0, row)));
                int pid = Pid(form);
                Assert.NotEqual(0, pid);
                Assert.EndsWith("MUSICIANS/H/Gamma.sid ", PlayerArgs(pid));

                // Gamma has three song lengths, so the slider shows 1 to 3, at the file's start song.
                TrackBar slider = Ui.Field<TrackBar>(form, "trackBar2");
                Assert.True(Ui.Run(() => slider.Visible));
                // Setting Value raises no Scroll event, so trackBar2_Scroll is called to restart
                // the player; the new command line carries -o3 for the chosen subtune.
                Assert.Equal(3, Ui.Run(() => slider.Maximum));
                Ui.Run(() => { slider.Value = 3; Ui.Call(form, "trackBar2_Scroll", slider, EventArgs.Empty); });
                Assert.NotEqual(pid, Pid(form));
                Assert.Contains("-o3 ", PlayerArgs(Pid(form)));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void JukeboxMovesOnAfterTheManualPlayTimeAndAfterTheSongLength()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                SetPlayTime(form, "2");
                // The test never sets jukebox mode, so it must already be on in a new window.
                Assert.True(Ui.Run(() => Ui.Field<CheckBox>(form, "chkbox_jukeboxmode").Checked));
                PlayAndWait(form);
                // With a 2-second play time the form moves on to row 1; 8000 ms leaves room for
                // startup.
                Assert.True(Ui.WaitFor(() => Ui.Field<int>(form, "intCurrentTuneInDataGridView") == 1, 8000));

                // Song lengths instead: every test tune is shorter than 8 seconds.
                Ui.Run(() => Ui.Field<CheckBox>(form, "chkbox_playsonglength").Checked = true);
                // 12000 ms leaves room beyond the longest song length for the move on to row 2.
                Assert.True(Ui.WaitFor(() => Ui.Field<int>(form, "intCurrentTuneInDataGridView") == 2, 12000));
                Assert.True(Ui.WaitFor(() => Ui.Field<int>(form, "intSidPlayProcessID") != 0));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void RepeatWithHardRestartRestartsTheTuneThenMovesOn()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                // Repeat twice with a hard restart: after each 2-second play the same tune starts
                // again in a new process before the form moves on.
                SetPlayTime(form, "2");
                Ui.Run(() =>
                {
                    Ui.Field<CheckBox>(form, "chkbox_repeat").Checked = true;
                    Ui.Field<TextBox>(form, "txt_repeattimes").Text = "2";
                    // The Leave handler makes the form take up the repeat count typed above.
                    Ui.Click(form, "txt_repeattimes_Leave");
                    Ui.Field<CheckBox>(form, "chkbox_hardrestart").Checked = true;
                });
                int first = PlayAndWait(form);
                Assert.True(Ui.WaitFor(() => Ui.Field<int>(form, "intSidPlayProcessID") != first, 6000));
                // A new process while the current row is still 0 shows a restart of the same tune,
                // not a move to the next one.
                Assert.Equal(0, Ui.Run(() => Ui.Field<int>(form, "intCurrentTuneInDataGridView")));
                Assert.True(Ui.WaitFor(() => Ui.Field<int>(form, "intCurrentTuneInDataGridView") == 1, 8000));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void PauseShowsPausedAndStopsThePlayTimer()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                PlayAndWait(form);
                // While a tune plays, btn_unpause_Click pauses: it sets bolPlayerPaused, stops
                // timerPlaySong so the play timing halts, and shows the play button again.
                Ui.Run(() => Ui.Click(form, "btn_unpause_Click"));
                Assert.True(Ui.Run(() => Ui.Field<bool>(form, "bolPlayerPaused")));
                Assert.False(Ui.Run(() => Ui.Field<System.Timers.Timer>(form, "timerPlaySong").Enabled));
                Assert.True(Ui.Run(() => Ui.Field<Button>(form, "btn_play").Visible));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void PlayWithNothingLoadedSaysNoDataLoaded()
        {
            TestData.Settings(TestData.NewCollection());
            Form1 form = TestData.Open();
            try
            {
                Ui.Run(() => Ui.Click(form, "btn_play_Click"));
                // This message appears in lbl_info rather than in a message box, and no player is
                // started.
                Assert.Equal("No data loaded", Ui.Run(() => Ui.Field<Label>(form, "lbl_info").Text));
                Assert.Equal(0, Pid(form));
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void SiddumpListsTheStandInsTableForThePlayingTune()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                PlayAndWait(form);
                Ui.Run(() => Ui.Click(form, "SidDump_Click"));
                ListBox list = Ui.Field<ListBox>(form, "listBox1");
                Assert.True(Ui.Run(() => Ui.Field<Panel>(form, "panel_siddump").Visible));
                string lines = Ui.Run(() => string.Join("\n", System.Linq.Enumerable.Cast<object>(list.Items)));
                Assert.Contains("| Frame |", lines);
                // The dump panel lists a table with a Frame column header and a line giving the
                // tune's play address.
                Assert.Contains("Play address: $1006", lines);
            }
            finally { TestData.Close(form); }
        }

        [Fact]
        public void DumpToWavWritesAWaveFileThroughTheConverterAndCancelWritesNothing()
        {
            string c64 = TestData.NewCollection();
            Form1 form = TestData.OpenScanned(c64);
            string wav = Path.Combine(Path.GetTempPath(), "dump-" + Guid.NewGuid().ToString("N") + ".wav");
            // A converter that writes more than a pipe holds before it converts.
            string chatty = wav + ".sh";
            // The C# "\\0" becomes \0 in the script, so tr turns the 200000 zero bytes into x
            // characters on standard output; exec then runs sid2wav with the same arguments via
            // "$@". The form has to keep reading that output, or the export would not finish.
            File.WriteAllText(chatty, "#!/bin/sh\nhead -c 200000 /dev/zero | tr '\\0' x\nexec " + Path.Combine(TestData.Repo, "stubs", "sid2wav", "sid2wav") + " \"$@\"\n");
            Process.Start("chmod", "+x " + chatty).WaitForExit();
            try
            {
                PlayAndWait(form);
                Ui.Post(() => Ui.Click(form, "Sid2Wav_Click"));
                Form dialog = Ui.WaitForForm(f => f.GetType().Name == "DialogForm");
                // Cancel is found by its text with the & mnemonic marker removed, so "&Cancel"
                // also matches.
                Ui.Run(() => Ui.Controls(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Cancel").PerformClick());
                string beside = Path.Combine(c64, RelPath(form, 0).Replace(".sid", ".wav"));
                // After Cancel, no .wav may appear beside the tune during the whole 3-second wait,
                // hence Assert.False.
                Assert.False(Ui.WaitFor(() => File.Exists(beside), 3000));

                // SIDPLAYDOSPath now names the script, so the second export runs through it.
                Ui.Run(() => Ui.SetField(form, "SIDPLAYDOSPath", chatty));
                Ui.Post(() => Ui.Click(form, "Sid2Wav_Click"));
                Ui.AnswerFile(wav);
                Assert.Contains("created", Ui.AnswerMessage());
                byte[] head = new byte[4];
                using (FileStream s = File.OpenRead(wav)) s.Read(head, 0, 4);
                // A WAVE file begins with the four ASCII bytes "RIFF", which shows the converter
                // wrote a real file.
                Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(head));

                Ui.Post(() => Ui.Click(form, "Sid2MP3_Click"));
                // MP3 export only answers with this message.
                Assert.Equal("Next version :-)", Ui.AnswerMessage());
            }
            finally { TestData.Close(form); }
        }
    }
}
