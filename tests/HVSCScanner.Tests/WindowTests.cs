/*
 * Tests the main window's behaviour beyond search. This covers the settings dialog, the options
 * and display panels, the glow-text paint, the info panel and view sizes, column width, volume,
 * fade-out, OS naming and the CSDB page scrape. Most tests save settings with TestData, open a
 * Form1 and change it through fields and handlers reached by reflection. Many then call Restart,
 * which closes the window and builds a new one from the settings saved on disk. That shows a
 * choice was kept and not only held in memory. Volume tests fake an XP osInfo so the window uses
 * waveOut, and read the level back through Form1's waveOut imports. The CSDB test calls a private
 * static parser directly, without a window.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace HVSCScanner.Tests
{
    public class WindowTests
    {
        [Fact]
        public void StartShowsTheWindowWithTitleAndMenu()
        {
            TestData.Settings(TestData.NewCollection());
            Form1 form = TestData.Open();
            try
            {
                Assert.True(Ui.Run(() => form.Visible));
                // Only the title's start is checked.
                Assert.StartsWith("HVSC Monger", Ui.Run(() => form.Text));
                MenuStrip menu = Ui.Field<MenuStrip>(form, "menuStrip1");
                Assert.Contains("Menu", Ui.Run(() => menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToList()));
            }
            finally { TestData.Close(form); }
        }

        // ---- helpers ----

        /// <summary>Closes the window and opens a new one from the settings as saved on disk.</summary>
        private static Form1 Restart(Form1 old)
        {
            // Order matters. The old window closes first, then Reload drops the in-memory values,
            // so the new window can only see what was written to disk.
            Close(old);
            TestData.Store.Reload();
            return TestData.Open();
        }

        private static void Close(Form1 form)
        {
            // Skips a null form and one already closed, for example by btn_close_Click. That lets
            // finally blocks call it without checking.
            if (form != null) Ui.Run(() => { if (!form.IsDisposed) form.Close(); });
        }

        private static bool Checked(Form1 form, string box)
        {
            return Ui.Run(() => Ui.Field<CheckBox>(form, box).Checked);
        }

        /// <summary>
        /// A single left click at (1, 1) with no wheel movement. A new instance is made on each
        /// read.
        /// </summary>
        private static MouseEventArgs LeftClick { get { return new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0); } }

        private static SettingsForm OpenSettings(Form1 form)
        {
            // Settings_Click shows the dialog modally, so it is posted and the dialog is then
            // waited for from the test thread.
            Ui.Post(() => Ui.Click(form, "Settings_Click"));
            return (SettingsForm)Ui.WaitForForm(f => f is SettingsForm);
        }

        private static string Text(SettingsForm dialog, string box)
        {
            return Ui.Run(() => Ui.Field<TextBox>(dialog, box).Text);
        }

        /// <summary>Clicks the dialog's button and waits until Settings_Click has returned.</summary>
        private static void Press(SettingsForm dialog, string button)
        {
            // The click makes the dialog close, and after that the rest of Settings_Click runs on
            // the window thread.
            Ui.Run(() => Ui.Field<Button>(dialog, button).PerformClick());
            Assert.True(Ui.WaitFor(() => !dialog.Visible));
            // This empty invoke is queued behind the remainder of Settings_Click, so it returns
            // only after that handler has finished applying or dropping the values.
            Ui.Run(() => { });
        }

        private static Form1 OpenXp()
        {
            return Ui.Run(() =>
            {
                Form1 f = new Form1();
                // Set before Show, so the window already has a Win32NT 5.1 (Windows XP) osInfo
                // when it loads and picks the volume path for that system.
                Ui.SetField(f, "osInfo", new OperatingSystem(PlatformID.Win32NT, new Version(5, 1, 2600, 0)));
                f.Show();
                return f;
            });
        }

        private static void Scan(Form1 form)
        {
            Ui.Run(() => Ui.Click(form, "scanHVSC_Click"));
            // Same wait as TestData.OpenScanned, but for a window that is already open.
            Assert.True(Ui.WaitFor(() => TestData.Grid(form).Rows.Count == 3), "scan did not fill the grid");
        }

        private static uint Wave()
        {
            uint v;
            // A zero handle addresses the default wave-out device. Of the packed value, the low
            // word holds the left channel and the high word the right channel.
            Form1.waveOutGetVolume(IntPtr.Zero, out v);
            return v;
        }

        private static uint Both(int level)
        {
            // The shift binds before the OR, so both channels get the level. Both(30000) is 30000
            // + 30000 × 65536 = 1,966,110,000.
            return (uint)level | (uint)level << 16;
        }

        /// <summary>Moves the volume slider as the user does.</summary>
        private static void Slide(Form1 form, int value)
        {
            // Setting Value in code does not raise Scroll, so the scroll handler is called as a
            // user drag would trigger it.
            Ui.Run(() => { Ui.Field<TrackBar>(form, "trackBar1").Value = value; Ui.Click(form, "trackBar1_Scroll"); });
        }

        // ---- 1. settings ----

        [Fact]
        public void SettingsOkKeepsPathsAcrossARestartAndShowsThemAgain()
        {
            TestData.Settings(TestData.NewCollection());
            // A second collection, different from the one saved just above, so a path kept by OK
            // can be told apart from the starting path.
            string c64 = TestData.NewCollection();
            // A GUID makes the player path unique, so no value left from an earlier run can match
            // it by chance.
            string player = "/opt/test/sidplayfp-" + Guid.NewGuid().ToString("N");
            Form1 form = TestData.Open();
            try
            {
                SettingsForm dialog = OpenSettings(form);
                Ui.Run(() =>
                {
                    Ui.Field<TextBox>(dialog, "txt_hvscpath").Text = c64;
                    Ui.Field<TextBox>(dialog, "txt_sidplaypath").Text = player;
                });
                Press(dialog, "btn_ok");
                // OK takes effect on the open window at once, before any restart.
                Assert.Equal(c64, Ui.Run(() => form.HVSCBasePath));

                form = Restart(form);
                Assert.Equal(c64, Ui.Run(() => form.HVSCBasePath));
                Assert.Equal(player, Ui.Run(() => form.SIDPLAYPath));
                dialog = OpenSettings(form);
                Assert.Equal(c64, Text(dialog, "txt_hvscpath"));
                Assert.Equal(player, Text(dialog, "txt_sidplaypath"));
                // Cancel closes the dialog that was reopened only to read its fields.
                Press(dialog, "btn_cancel");
            }
            finally { Close(form); }
        }

        [Fact]
        public void SettingsCancelChangesNothing()
        {
            string c64 = TestData.NewCollection();
            TestData.Settings(c64);
            Form1 form = TestData.Open();
            try
            {
                SettingsForm dialog = OpenSettings(form);
                Ui.Run(() =>
                {
                    // Both paths are changed in the dialog, then dropped by Cancel. The window and
                    // the saved store must both keep the starting values.
                    Ui.Field<TextBox>(dialog, "txt_hvscpath").Text = "/elsewhere/C64Music";
                    Ui.Field<TextBox>(dialog, "txt_sidplaypath").Text = "/elsewhere/player";
                });
                Press(dialog, "btn_cancel");
                Assert.Equal(c64, Ui.Run(() => form.HVSCBasePath));
                Assert.Equal("/usr/bin/sidplayfp", Ui.Run(() => form.SIDPLAYPath));

                form = Restart(form);
                Assert.Equal(c64, (string)TestData.Store["HVSCPath"]);
                dialog = OpenSettings(form);
                Assert.Equal(c64, Text(dialog, "txt_hvscpath"));
                Assert.Equal("/usr/bin/sidplayfp", Text(dialog, "txt_sidplaypath"));
                Press(dialog, "btn_cancel");
            }
            finally { Close(form); }
        }

        // ---- 2. options panel ----

        [Fact]
        public void OptionsPanelOpensClosesAndItsChoicesSurviveARestart()
        {
            TestData.Settings(TestData.NewCollection());
            Form1 form = TestData.Open();
            try
            {
                Panel panel = Ui.Field<Panel>(form, "optionspanel");
                // The same label click opens the panel and, a second time, closes it.
                Ui.Run(() => Ui.Call(form, "LBL_PlayerOptions_MouseClick", form, LeftClick));
                Assert.True(Ui.Run(() => panel.Visible));
                Ui.Run(() =>
                {
                    Ui.Field<CheckBox>(form, "chkbox_randomplay").Checked = true;
                    Ui.Field<CheckBox>(form, "chkbox_fadeout").Checked = true;
                    Ui.Field<CheckBox>(form, "chkbox_manualplaytime").Checked = true;
                    Ui.Field<TextBox>(form, "txt_deftime").Text = "3";
                    // Calling the Leave handler takes in the typed time as leaving the box would.
                    Ui.Click(form, "txt_deftime_Leave");
                });
                Ui.Run(() => Ui.Call(form, "LBL_PlayerOptions_MouseClick", form, LeftClick));
                Assert.False(Ui.Run(() => panel.Visible));

                form = Restart(form);
                Assert.True(Checked(form, "chkbox_randomplay"));
                Assert.True(Checked(form, "chkbox_fadeout"));
                Assert.True(Checked(form, "chkbox_manualplaytime"));
                Assert.Equal("3", Ui.Run(() => Ui.Field<TextBox>(form, "txt_deftime").Text));
                Assert.True(Ui.Run(() => form.PLAYDEFTIME));
                // The boxes shown and the properties behind them are both checked after the
                // restart.
                Assert.Equal(3, Ui.Run(() => form.DEFTIME));
            }
            finally { Close(form); }
        }

        [Fact]
        public void PlayTimeInMinutesAndSecondsIsTakenAsSeconds()
        {
            TestData.Settings(TestData.NewCollection());
            Form1 form = TestData.Open();
            try
            {
                Ui.Run(() =>
                {
                    Ui.Field<CheckBox>(form, "chkbox_manualplaytime").Checked = true;
                    // A time written as m:ss is taken in seconds: 1:05 is 1 × 60 + 5 = 65.
                    Ui.Field<TextBox>(form, "txt_deftime").Text = "1:05";
                    Ui.Click(form, "txt_deftime_Leave");
                });
                Assert.Equal(65, Ui.Run(() => form.DEFTIME));

                form = Restart(form);
                Assert.True(Ui.Run(() => form.PLAYDEFTIME));
                Assert.Equal(65, Ui.Run(() => form.DEFTIME));
            }
            finally { Close(form); }
        }

        [Fact]
        public void HardRestartOnRepeatSurvivesARestart()
        {
            TestData.Settings(TestData.NewCollection());
            Form1 form = TestData.Open();
            try
            {
                Ui.Run(() =>
                {
                    Ui.Field<CheckBox>(form, "chkbox_repeat").Checked = true;
                    Ui.Field<TextBox>(form, "txt_repeattimes").Text = "2";
                    // The repeat count is taken in by the Leave handler, as with the play time.
                    Ui.Click(form, "txt_repeattimes_Leave");
                    Ui.Field<CheckBox>(form, "chkbox_hardrestart").Checked = true;
                });

                form = Restart(form);
                Assert.Equal(2, Ui.Run(() => form.REPEATTIMES));
                Assert.True(Checked(form, "chkbox_hardrestart"));
                Assert.True(Ui.Run(() => form.HARDRESTART));
            }
            finally { Close(form); }
        }

        // ---- 3. display panel ----

        [Fact]
        public void DisplayPanelCyclesAndTheChoiceIsKept()
        {
            TestData.Settings(TestData.NewCollection());
            Form1 form = TestData.Open();
            try
            {
                PictureBox pic = Ui.Field<PictureBox>(form, "picBack");
                // Each click moves one step through the cycle and returns the state that results.
                Func<string> click = () => Ui.Run(() => { Ui.Call(form, "picBack_MouseClick", pic, LeftClick); return form.strPanelState; });
                Assert.Equal("SCROLLER", Ui.Run(() => form.strPanelState));
                // From SCROLLER the cycle goes to TEXTLINE, then to TEXTLINE_FX, then back to
                // SCROLLER. Four clicks therefore end on TEXTLINE.
                Assert.Equal("TEXTLINE", click());
                Assert.Equal("TEXTLINE_FX", click());
                Assert.Equal("SCROLLER", click());
                Assert.Equal("TEXTLINE", click());

                form = Restart(form);
                // The test never saves MAINPANEL itself, so after Reload the value must have been
                // written by the window.
                Assert.Equal("TEXTLINE", (string)TestData.Store["MAINPANEL"]);
                Assert.Equal("TEXTLINE", Ui.Run(() => form.strPanelState));
            }
            finally { Close(form); }
        }

        [Fact]
        public void DisplayPanelCycleGoesOnFromTheKeptChoice()
        {
            TestData.Settings(TestData.NewCollection());
            // Stored before the window opens, so the window starts on TEXTLINE and one click must
            // go on to TEXTLINE_FX.
            TestData.Store["MAINPANEL"] = "TEXTLINE";
            TestData.Store.Save();
            Form1 form = TestData.Open();
            try
            {
                PictureBox pic = Ui.Field<PictureBox>(form, "picBack");
                Ui.Run(() => Ui.Call(form, "picBack_MouseClick", pic, LeftClick));
                Assert.Equal("TEXTLINE_FX", Ui.Run(() => form.strPanelState));
            }
            finally { Close(form); }
        }

        [Fact]
        public void GlowTextPanelPaintsInTheEmbeddedFontWithoutEatingMemory()
        {
            Form1 form = TestData.OpenScanned(TestData.NewCollection());
            try
            {
                // The display font as the constructor unpacks and loads it from the program.
                string ttf = Path.Combine(Path.GetTempPath(), "font-" + Guid.NewGuid().ToString("N") + ".ttf");
                // Written to a unique temporary file, since AddFontFile loads a font from a path.
                using (Stream res = typeof(Form1).Assembly.GetManifestResourceStream("HSVC_Manager.Resources.Digitek.ttf"))
                using (FileStream file = File.Create(ttf)) res.CopyTo(file);
                // The state is set directly to TEXTLINE_FX so that the paint draws the glow text.
                Ui.Run(() => { Ui.Field<PrivateFontCollection>(form, "pfc").AddFontFile(ttf); form.strPanelState = "TEXTLINE_FX"; });
                PictureBox pic = Ui.Field<PictureBox>(form, "picBack");
                long before = Process.GetCurrentProcess().WorkingSet64, grown = 0;
                // Paints up to 40 times into a bitmap the size of the picture box. The loop stops
                // early once the working set has grown by 300 MB (300 × 2^20 = 314,572,800 bytes),
                // so a leak fails without filling memory.
                for (int i = 0; i < 40 && grown < 300L << 20; i++)
                {
                    Ui.Run(() =>
                    {
                        using (Bitmap canvas = new Bitmap(pic.Width, pic.Height))
                        using (Graphics g = Graphics.FromImage(canvas))
                            Ui.Call(form, "picBack_Paint", pic, new PaintEventArgs(g, pic.ClientRectangle));
                    });
                    grown = Process.GetCurrentProcess().WorkingSet64 - before;
                }
                // The limit is 200 MB, below the stop point, so a loop ended by the 300 MB check
                // always fails here.
                Assert.True(grown < 200L << 20, "grew by " + (grown >> 20) + " MB");
                // After painting, the window holds its text bitmap in _bmpText.
                Assert.NotNull(Ui.Field<Bitmap>(form, "_bmpText"));
            }
            finally { TestData.Close(form); }
        }

        // ---- 4. info panel, views, window buttons ----

        [Fact]
        public void InfoPanelViewsMinimizeAndClose()
        {
            TestData.Settings(TestData.NewCollection());
            Form1 form = TestData.Open();
            try
            {
                Panel info = Ui.Field<Panel>(form, "panel2");
                DataGridView grid = TestData.Grid(form);
                // Info_Click shows the info panel and button1_Click hides it again.
                Ui.Run(() => Ui.Click(form, "Info_Click"));
                Assert.True(Ui.Run(() => info.Visible));
                Ui.Run(() => Ui.Click(form, "button1_Click"));
                Assert.False(Ui.Run(() => info.Visible));

                // The normal size is taken before the minimal view, so the shrink can be checked
                // in both directions.
                Size normal = Ui.Run(() => form.Size);
                Ui.Run(() => Ui.Click(form, "MinimalView_Click"));
                Assert.False(Ui.Run(() => grid.Visible));
                Size small = Ui.Run(() => form.Size);
                Assert.True(small.Width < normal.Width && small.Height < normal.Height, "minimal view did not shrink: " + small);
                Ui.Run(() => Ui.Click(form, "NormalView_Click"));
                Assert.True(Ui.Run(() => grid.Visible));
                // The normal view sets a fixed 950 by 475 window rather than returning to the size
                // read before.
                Assert.Equal(new Size(950, 475), Ui.Run(() => form.Size));

                // Xvfb has no window manager to iconify the window, and Mono's WindowState getter
                // reads the state back from X: read the state the window asked for instead.
                Assert.Equal(FormWindowState.Minimized, Ui.Run(() => { Ui.Click(form, "btn_minimize_Click"); return Ui.Field(form, "window_state"); }));
                // The close button must actually close the window, not only hide it. The later
                // check also requires the window to leave Application.OpenForms.
                Ui.Run(() => Ui.Click(form, "btn_close_Click"));
                Assert.True(Ui.WaitFor(() => form.IsDisposed || !form.Visible));
                Assert.DoesNotContain(form, Ui.Run(() => Application.OpenForms.Cast<Form>().ToList()));
            }
            finally { Close(form); }
        }

        // ---- 5. column layout ----

        [Fact]
        public void ColumnWidthIsRestoredInANewWindow()
        {
            string c64 = TestData.NewCollection();
            Form1 form = TestData.OpenScanned(c64);
            try
            {
                // Adding 17 plus a random 1 to 59 makes the new width differ from the current one
                // and, very likely, from any width an earlier run saved.
                int width = Ui.Run(() => TestData.Grid(form).Columns["Author"].Width) + 17 + new Random().Next(1, 60);
                Ui.Run(() => TestData.Grid(form).Columns["Author"].Width = width);
                // Closing the window is what writes the width. The new window is opened through
                // OpenScanned, whose Settings call does not touch column widths, so the saved
                // width survives.
                Close(form);

                form = TestData.OpenScanned(c64);
                Assert.Equal(width, Ui.Run(() => TestData.Grid(form).Columns["Author"].Width));
            }
            finally { Close(form); }
        }

        // ---- 6. volume ----

        [Fact]
        public void XpVolumeSliderAndWheelSetTheWaveLevel()
        {
            TestData.Settings(TestData.NewCollection());
            Form1 form = OpenXp();
            try
            {
                TrackBar bar = Ui.Field<TrackBar>(form, "trackBar1");
                // One wheel notch is a delta of ±120.
                Action<int> wheel = delta => Ui.Run(() => Ui.Call(form, "trackBar1_MouseWheel", bar, new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta)));

                Slide(form, 30000);
                Assert.Equal(Both(30000), Wave());
                // A notch down takes 5000 off: 30000 becomes 25000 on the slider and on both wave
                // channels.
                wheel(-120);
                Assert.Equal(25000, Ui.Run(() => bar.Value));
                Assert.Equal(Both(25000), Wave());
                wheel(120);
                Assert.Equal(Both(30000), Wave());
                Slide(form, 63000);
                // 63000 + 5000 would be 68000, so the slider and the wave level stop at the top
                // value, 65535.
                wheel(120);
                Assert.Equal(65535, Ui.Run(() => bar.Value));
                Assert.Equal(Both(65535), Wave());
            }
            finally { Close(form); }
        }

        [Fact]
        public void XpFadeOutLowersTheLevelToZeroThenMovesToTheNextTune()
        {
            TestData.Settings(TestData.NewCollection());
            Form1 form = OpenXp();
            try
            {
                Scan(form);
                Slide(form, 65535);
                Timer timer3 = Ui.Field<Timer>(form, "timer3");
                // The whole fade runs inside one invoke. The real timer cannot fire in between,
                // because its ticks need the window thread's message loop. The test calls
                // timer3_Tick itself until the handler turns the timer off, with at most 1000
                // ticks.
                List<uint> levels = Ui.Run(() =>
                {
                    Ui.SetField(form, "intCurrentTuneInDataGridView", 0);
                    timer3.Enabled = true;
                    List<uint> seen = new List<uint> { Wave() };
                    for (int i = 0; i < 1000 && timer3.Enabled; i++)
                    {
                        Ui.Click(form, "timer3_Tick");
                        seen.Add(Wave());
                    }
                    return seen;
                });
                // The fade must take more than ten steps and start at full volume.
                Assert.True(levels.Count > 10, "fade took " + levels.Count + " steps");
                Assert.Equal(Both(65535), levels[0]);
                Assert.Equal(0u, levels.Last());
                // Each step must be strictly lower than the one before and keep both channels
                // equal.
                for (int i = 1; i < levels.Count; i++)
                {
                    Assert.True(levels[i] < levels[i - 1], "level rose at step " + i);
                    Assert.Equal(levels[i] & 0xFFFF, levels[i] >> 16);
                }
                Assert.False(Ui.Run(() => timer3.Enabled));
                // After the fade the timer stops and the current tune moves from row 0 to row 1.
                Assert.Equal(1, Ui.Field<int>(form, "intCurrentTuneInDataGridView"));
            }
            finally { Close(form); }
        }

        [Fact]
        public void OnUnixTheOsIsNoWindowsVersionAndTheSliderSetsNothing()
        {
            TestData.Settings(TestData.NewCollection());
            Form1 form = TestData.Open();
            try
            {
                // A Unix osInfo of version 6.7 is set on a window that is already open.
                Ui.SetField(form, "osInfo", new OperatingSystem(PlatformID.Unix, new Version(6, 7, 0)));
                string name = ((string)Ui.Run(() => Ui.Call(form, "getOSInfo"))).ToLower();
                Assert.DoesNotContain("xp", name);
                Assert.DoesNotContain("vista", name);
                // The name must not contain "7", so version 6.7 must not be reported as Windows 7.
                Assert.DoesNotContain("7", name);

                // A known level is set first. A slider move that does nothing leaves exactly this
                // value in place.
                Form1.waveOutSetVolume(IntPtr.Zero, Both(12345));
                Slide(form, 50000);
                Assert.Equal(Both(12345), Wave());
            }
            finally { Close(form); }
        }

        [Fact]
        public void CsdbPageScrapeTakesMainContentThatSpansLines()
        {
            // The page has the two marker comments with content on separate lines between them.
            string page = "<html><!-- ----- START MAIN CONTENT ----- -->\n<b>Release</b>\n<i>info</i>\n<!-- ----- END MAIN CONTENT ----- --></html>";
            // GetFirstParagraph is private and static, so it is called by reflection with no
            // instance. The expected result is the text between the markers, including its inner
            // line break but not the line breaks right after the start marker and before the end
            // marker.
            Assert.Equal("<b>Release</b>\n<i>info</i>", typeof(Form1).GetMethod("GetFirstParagraph", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { page }));
        }
    }
}
