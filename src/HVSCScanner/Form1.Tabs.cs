/*
 * Drives the player window's tabs. The playback buttons start, pause, skip and stop external
 * player processes over the rows of dataGridView1, and the picture box repaints either a scroller
 * or a text line for the current row. The option checkboxes write their settings through
 * SettingsHandler, while two BackgroundWorkers scan a folder tree into a DataTable and then apply
 * SIDID signatures to it. Playback state lives in shared fields that the handlers read and change:
 * intCurrentTuneInDataGridView is the grid row, intSidPlayProcessID is compared with 0 to tell
 * whether a player was started, and bolPlayerPaused and intStopPressed choose which branch play
 * and next take. GetInfoFromSid reads fixed byte offsets from each file for the scan, and
 * DVtoDatatable turns a filtered view back into a new table.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Data;
using System.IO;
using System.Collections;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Microsoft.Win32;
using ADOX;
using HVSC_Manager;
using HVSC_Manager.Classes;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using CoreAudioApi;

namespace HVSCScanner
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region "RIP-playing tab"

        /// <summary>
        /// Shows each folder from EnumerateHVSCFolders in its own message box, one box per entry;
        /// an empty list shows nothing.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            ArrayList arrFolders = EnumerateHVSCFolders();

            for (int j = 0; j < arrFolders.Count ; j++)
            {
                MessageBox.Show(arrFolders[j].ToString ());
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            panel2.Hide();
        }

        /// <summary>
        /// Focus goes back to the grid after the panel closes, so keyboard navigation continues
        /// there.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            panel3.Hide();
            dataGridView1.Focus();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            panel_siddump.Hide();
        }

        /// <summary>
        /// Play has three outcomes. With no grid source it only reports. When paused, it resumes
        /// the existing process and restarts timerPlaySong. Otherwise it picks the row to play and
        /// starts timerPlaySong only if no process ID is recorded. This handler never calls PlaySid
        /// itself.
        /// </summary>
        private void btn_play_Click(object sender, EventArgs e)
        {
            // Runs before the data check, so the volume is reset even when nothing is loaded.
            ResetVolume();

            if (dataGridView1.DataSource == null)
            {
                lbl_info.Text = "No data loaded";
                return;
            }

            // The row index used below refers to dataGridView1, so the second view is left first.
            if (bolSecondViewActive) ActivateMainView();

            bolManualPlay = false;

            // Play and pause share one spot on the form; only one of the two buttons is visible at
            // a time.
            btn_pause.Visible = true;
            btn_play.Visible = false;


            if (bolPlayerPaused)
            {
                ResumePlayer();
                timerPlaySong.Start();
                bolPlayerPaused = false;
            }
            else
            {
                // player is not paused(and not stopped) so let's play the thing...

                if (RANDOMPLAY && intStopPressed == 0)
                {
                    // Next(0, Count) returns 0 to Count-1, for example 0 to 99 for 100 rows. When
                    // intStopPressed is 1, neither branch runs, so play keeps the row that was
                    // current at stop.
                    Random r = new Random();
                    intCurrentTuneInDataGridView = r.Next(0, dataGridView1.Rows.Count);
                }
                else if (!RANDOMPLAY && intStopPressed == 0)
                    intCurrentTuneInDataGridView = 0;

                UpdateDatagridCurrentTune();

                SetSubtuneSlider();

                // Only when no process ID is recorded does the play time restart from 0 and the
                // timer start; with an ID recorded, the timer is left as it is.
                if (intSidPlayProcessID == 0)
                {
                    intPlayingsince = 0;

                    if (!bolTimerActive)
                    {
                        bolTimerActive = true;
                    }
                                       
                    timerPlaySong.Start();
                    
                }

                // Reading RelPath from a row index past the last row, or from a null cell, throws;
                // the catch ends the handler with the timer already started.
                try
                {
                    lbl_info.Text = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["RelPath"].Value.ToString();
                }
                catch (Exception)
                {

                    return;
                }

            }
        }
         
        /// <summary>
        /// Next works only while a process ID is recorded and stop has not been pressed. It kills
        /// that process, advances to the following row (or a random one) and wraps past the end.
        /// After stop, it instead restarts the current row at subtune 0 and clears the stop flag.
        /// </summary>
        private void btn_nexttune_Click(object sender, EventArgs e)
        {
            ResetVolume();
           
            bolManualPlay = false;

            if (intStopPressed == 0)
            {
                if (intSidPlayProcessID != 0)
                {
                    // Setting OUT makes NoScroller raise the overlay opacity by 8 on each paint
                    // while timer3 runs, covering the title until the opacity passes 255 and the
                    // state becomes HOLD.
                    strPanelFade = "OUT";

                    if (bolSecondViewActive) ActivateMainView();
                                                                               
                    KillProcess(intSidPlayProcessID);
                    
                    intPlayingsince = 0;

                    if (RANDOMPLAY)
                    {
                        Random r = new Random();
                        intCurrentTuneInDataGridView = r.Next(0, dataGridView1.Rows.Count);
                    }
                    else intCurrentTuneInDataGridView++;

                    // Wraps at the end: with 10 rows, index 9 becomes 10 and then 0.
                    if (intCurrentTuneInDataGridView > dataGridView1.Rows.Count - 1) intCurrentTuneInDataGridView = 0;
                                        
                    // Moving CurrentCell selects the new row and scrolls it into view.
                    dataGridView1.CurrentCell = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells[0];
                  
                    if (bolManualPlay)
                    {
                        intSidPlayProcessID = PlaySid(strBasePath + "\\" + dataGridView1.Rows[intCurrentTuneInDataGridView].Cells[9].Value.ToString(), 0);
                    }

                    lbl_info.Text = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["RelPath"].Value.ToString();

                    SetSubtuneSlider();
                }
            }
            else
            {
                // Cells[9] matches the tenth column of the scanned table, RelPath, which is joined
                // to strBasePath with a backslash; subtune 0 is passed.
                intSidPlayProcessID = PlaySid(strBasePath + "\\" + dataGridView1.Rows[intCurrentTuneInDataGridView].Cells[9].Value.ToString(), 0);
                intStopPressed = 0;
            }

        }

        /// <summary>
        /// Mirrors next, but without the stop check. With no process ID recorded it only shows the
        /// no-data message and returns.
        /// </summary>
        private void btn_prevtune_Click(object sender, EventArgs e)
        {
            ResetVolume();
           
            bolManualPlay = false;

            if (intSidPlayProcessID != 0)
            {
                strPanelFade = "OUT";

                if (bolSecondViewActive) ActivateMainView();

                KillProcess(intSidPlayProcessID);
                
                intPlayingsince = 0;

                if (RANDOMPLAY)
                {
                    Random r = new Random();
                    intCurrentTuneInDataGridView = r.Next(0, dataGridView1.Rows.Count);
                }
                else intCurrentTuneInDataGridView--;

                // Wraps at the start: index 0 becomes -1 and then Count-1, for example 9 for 10
                // rows.
                if (intCurrentTuneInDataGridView == -1) intCurrentTuneInDataGridView = (dataGridView1.Rows.Count - 1);
                
                dataGridView1.CurrentCell = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells[0];

                if (intCurrentTuneInDataGridView == -1) intCurrentTuneInDataGridView = (dataGridView1.Rows.Count);
               
                if (bolManualPlay)
                {
                    intSidPlayProcessID = PlaySid(strBasePath + "\\" + dataGridView1.Rows[intCurrentTuneInDataGridView].Cells[9].Value.ToString(), 0);
                }

                lbl_info.Text = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["RelPath"].Value.ToString();

                SetSubtuneSlider();

                UpdateDatagridCurrentTune();
            }
            else
            {
                lbl_info.Text = "No data loaded";
                return;
            }

        }
       
        /// <summary>
        /// Stop toggles intStopPressed between 0 and 1, so a second press clears it again. While it
        /// is 1, play keeps the current row and next restarts that row instead of advancing.
        /// </summary>
        private void btn_stop_Click(object sender, EventArgs e)
        {
            if (intStopPressed == 0) intStopPressed = 1; else intStopPressed = 0;

            btn_pause.Visible = false;
            btn_play.Visible = true;
           
            lbl_status.Text = "";
            lbl_info.Text = "";

            // Minimum and Value are zeroed before Maximum, so the subtune slider's range collapses
            // to 0..0 without Value ever lying outside it.
            trackBar2.Minimum = 0;
            trackBar2.Value = 0;
            trackBar2.Maximum = 0;
            trackBar2.Visible = false;

            // Repaints the display so the cleared labels show at once.
            picBack.Refresh();

            bolPlayerPaused = false;
            
            StopAllPlaying();

        }

        /// <summary>
        /// Despite its name, this handler toggles between pause and resume. It acts only while a
        /// process ID is recorded, and timer1 and timer2 run only during the pause.
        /// </summary>
        private void btn_unpause_Click(object sender, EventArgs e)
        {
            if (intSidPlayProcessID != 0 && bolPlayerPaused)
            {
                if (bolSecondViewActive) ActivateMainView();

                btn_pause.Visible = true;
                btn_play.Visible = false;

                // Resuming restarts the play timer and stops the two pause-time timers before the
                // player itself resumes.
                timerPlaySong.Start();
                timer1.Stop();
                timer2.Stop();

                bolPlayerPaused = false;
                ResumePlayer();

                SetSubtuneSlider();

            }
            else if (intSidPlayProcessID != 0 && !bolPlayerPaused)
            {
                btn_pause.Visible = false;
                btn_play.Visible = true;

                // Stopping timerPlaySong freezes play-time tracking while paused.
                timerPlaySong.Stop();
                timer1.Start();
                timer2.Start();
                PausePlayer();
                bolPlayerPaused = true;
            }
        }
        
        /// <summary>
        /// The wheel changes volume only when bolNoVolumeWheel is off and the OS string contains
        /// "xp". Each notch moves trackBar1 by 5000, clamped to the bar's range: with Minimum 0, a
        /// value of 3000 scrolled down becomes 0.
        /// </summary>
        private void trackBar1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!bolNoVolumeWheel)
            {
                if (getOSInfo().ToLower().Contains("xp"))
                {

                    try
                    {
                        if (e.Delta < 0)
                        {
                            if (trackBar1.Value - 5000 < trackBar1.Minimum)
                                trackBar1.Value = trackBar1.Minimum;
                            else
                                trackBar1.Value = trackBar1.Value - 5000;

                            // The mixer is updated first, then the new value is remembered in
                            // intCurrentVolume.
                            UpdateVolume(trackBar1.Value);
                            intCurrentVolume = trackBar1.Value;
                        }
                        else if (e.Delta > 0)
                        {
                            if (trackBar1.Value + 5000 > trackBar1.Maximum)
                                trackBar1.Value = trackBar1.Maximum;
                            else
                                trackBar1.Value = trackBar1.Value + 5000;

                            UpdateVolume(trackBar1.Value);
                            intCurrentVolume = trackBar1.Value;

                        }
                    }
                    catch (Exception)
                    {
                    }
                }
             }
        }
             
        /// <summary>
        /// Toggles the options panel. The label turns gray while the panel is open, and its stored
        /// back color is restored when it closes.
        /// </summary>
        private void LBL_PlayerOptions_MouseClick(object sender, MouseEventArgs e)
        {
            if (optionspanel.Visible)
            {
                optionspanel.Visible = false;
                LBL_PlayerOptions.BackColor = (Color) this.objBackColor;
            }
            else
            {
                optionspanel.Visible = true;
                LBL_PlayerOptions.BackColor = Color.Gray;
            }
        }

        /// <summary>
        /// Each click cycles strPanelState through SCROLLER, TEXTLINE and TEXTLINE_FX and back. An
        /// unknown state gives IndexOf -1, plus 1 is 0, so the cycle starts at SCROLLER.
        /// </summary>
        private void picBack_MouseClick(object sender, MouseEventArgs e)
        {
            ArrayList chosen = new ArrayList();

            chosen.Add("SCROLLER");
            chosen.Add("TEXTLINE");
            chosen.Add("TEXTLINE_FX");

            intHelperCounter = chosen.IndexOf(strPanelState) + 1;
            if (intHelperCounter > chosen.Count - 1) intHelperCounter = 0;

            strPanelState = chosen[intHelperCounter].ToString();

        }

        private void dataGridView2_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {

        }
        
        /// <summary>
        /// Ctrl+F opens the search window, and the key is still passed to the base class, so it is
        /// not marked as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.F))
            {
                ShowSearchWindow();
            }
            
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// bolStopAction is read by the scan loop before each top-level folder, so a running scan
        /// ends after the folder it is in.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            bolStopAction = true;
            panel_scanstatus.Visible = false;
        }

        /// <summary>
        /// Tab 0 shows the main grid with the composer list, and tab 1 shows the second grid.
        /// bolSecondViewActive records which is shown for the playback handlers. Other tab indices
        /// change nothing.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
            {
                dataGridView1.Visible = true;
                dataGridView2.Visible = false;
                dataGridView1.Focus();   
                bolSecondViewActive = false;
                ddl_composers.Visible = true;
                    
            }
            if (tabControl1.SelectedIndex == 1)
            {
                dataGridView1.Visible = false;
                dataGridView2.Visible = true;
                bolSecondViewActive = true;
                dataGridView2.Focus();
                ddl_composers.Visible = false;
            }
        }

        /// <summary>
        /// Lets a left-button drag on panel1 move the window: mouse capture is released and the
        /// window receives a non-client button-down on its caption.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }

        /// <summary>
        /// The filter is built on a fresh DataView over objBACKUP, the unfiltered copy, so
        /// successive composer choices never narrow each other.
        /// </summary>
        private void ddl_composers_SelectedIndexChanged(object sender, EventArgs e)
        {
            bolSearchViewActive = false;

            try
            {
                DataView dv = new DataView(objBACKUP);
                // The column name comes from the Author column's header text. Single quotes are
                // doubled for the filter syntax and the value may match anywhere, so ab'c becomes
                // like '%ab''c%'.
                dv.RowFilter = dataGridView1.Columns["Author"].HeaderText + " like '%" + ddl_composers.Text.Replace("'", "''") + "%'";

                dataGridView1.DataSource = dv;
                bolSearchViewActive = true;
                LoadDataGridSettings();
            }
            catch (Exception)
            {
                // If the view or its filter fails, the full table is bound again and
                // bolSearchViewActive stays false.
                dataGridView1.DataSource = objBACKUP;
                LoadDataGridSettings();
            }
           

        }

        /// <summary>
        /// On XP the raw bar value goes to the mixer. On Vista or 7 the endpoint scalar becomes
        /// value/100, so 50 gives 0.5, and the peak multiplier becomes value*5, so 250. The check
        /// for "7" matches any OS string containing that digit.
        /// </summary>
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            if (getOSInfo().ToLower().Contains("xp"))
                AudioMixerHelper.SetVolume(trackBar1.Value); // for XP

            if (getOSInfo().ToLower().Contains("vista") || getOSInfo().ToLower().Contains("7"))
            {              
                device.AudioEndpointVolume.MasterVolumeLevelScalar = trackBar1.Value / 100f;
                intPeakMultiplier = trackBar1.Value * 5;
                
                // floatLastVol only follows the slider while timer3 is not running.
                if (!timer3.Enabled)
                {
                    floatLastVol = device.AudioEndpointVolume.MasterVolumeLevelScalar;
                }

                
            }
        }

        /// <summary>
        /// Moving the subtune slider kills the current process and starts the same row again at the
        /// chosen subtune; bolManualPlay marks this as a manual start.
        /// </summary>
        private void trackBar2_Scroll(object sender, EventArgs e)
        {
            lbl_subtune.Visible = true;

            bolManualPlay = true;
            KillProcess(intSidPlayProcessID);
            intPlayingsince = 0;
            intSidPlayProcessID = PlaySid(strBasePath + "\\" + dataGridView1.Rows[intCurrentTuneInDataGridView].Cells[9].Value.ToString(), trackBar2.Value);
            lbl_subtune.Text = trackBar2.Value.ToString();
        }
        
        /*  ~~~~~~~  Scroller paint routine(s)  ~~~~~~~   */
        
        private void picBack_Paint(object sender, PaintEventArgs e)
        {
            // Any panel state other than SCROLLER is drawn by NoScroller, which handles both
            // TEXTLINE and TEXTLINE_FX.
            if (strPanelState == "SCROLLER") PlayScroller(e); else NoScroller(e);
            
        }

        /// <summary>
        /// Draws the title line for the current row, the three info labels, and a fade overlay
        /// whose alpha is intOpacy. Every failure inside the drawing is swallowed, so a missing row
        /// simply leaves the frame without text.
        /// </summary>
        private void NoScroller(PaintEventArgs e)
        {
            // The color index advances once per paint and wraps at arrCols.Count, so the colors
            // cycle.
            intColCount++;
            if (intColCount == arrCols.Count) intColCount = 0;

            int fontsize = 12;

            // The overlay only fades in while timer3 is enabled; each paint adds 8 until the
            // opacity passes 255.
            if (strPanelFade == "OUT" && timer3.Enabled)
            {
                if (intOpacy < 255) intOpacy += 8;

                if (intOpacy > 255 || intOpacy < 1)
                {
                    strPanelFade = "HOLD";
                }
            }

            try
            {
                string strOutput;
                strOutput = dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["Songname"].Value.ToString() + " BY "
                + dataGridView1.Rows[intCurrentTuneInDataGridView].Cells["Author"].Value.ToString();

                // Once the overlay is fully opaque during timer3, the text is blanked.
                if (timer3.Enabled && intOpacy > 254) strOutput = "";

                Int32 starttext = 5;

                // The later check wins: text shorter than 32 gets size 16 and starts at 15, even
                // where the length check above set 8.
                if (strOutput.Length > 39) fontsize = 8;

                if (strOutput.Length < 32)
                {
                    fontsize = 16;
                    starttext = 15;
                }

                FontFamily fontFamily = pfc.Families[0];
                Font font = new Font(fontFamily, fontsize, FontStyle.Regular, GraphicsUnit.Point);
                lbl_status.Font = font;

                // The text rectangle sits 10 pixels in from the top left of picBack. The overlay
                // rectangle is a 50-pixel band starting at y 15 across the full width.
                RectangleF drawRect = new Rectangle(10, 10, picBack.Width - 10, picBack.Height - 40);
                RectangleF drawRect1 = new Rectangle(0, 15, picBack.Width, 50);


                Color dyncol;
                Color dyncol1 = default(Color);

                if (intOpacy > 255 || intOpacy < 1) strPanelFade = "HOLD";

                // Colors cycle from the two palettes only once the fade is done; during a fade the
                // text is white and dyncol1 stays the default color.
                if (strPanelFade == "HOLD" && !timer3.Enabled) 
                {
                    dyncol = (Color)arrCols[intColCount];
                    dyncol1 = (Color)arrCols1[intColCount];
                }
                else
                {
                    dyncol = Color.White; 
                }

                StringFormat drawFormat = new StringFormat();
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Center;

                if (strPanelState ==  "TEXTLINE_FX")
                {
                    // The previous bitmap is disposed before being replaced, because the FX mode
                    // builds a new one on every paint.
                    if (_bmpText != null) _bmpText.Dispose();
                    _bmpText = (Bitmap)FancyText.ImageFromText(strOutput, font, dyncol, dyncol1);
                    e.Graphics.DrawImage(_bmpText, new Rectangle(starttext, 30, 
                        picBack.Width - 10, picBack.Height - 80));
                }
                else
                    e.Graphics.DrawString(strOutput, font, new SolidBrush(dyncol), drawRect, drawFormat);

                // The play time, info and misc labels are drawn at fixed offsets from fixpos, just
                // below the status line.
                e.Graphics.DrawString(lbl_playtime.Text, lbl_miscinfo.Font, new SolidBrush(lbl_status.ForeColor), fixpos.Left - 170, lbl_playtime.Top - picBack.Top + 20);
                e.Graphics.DrawString(lbl_info.Text, lbl_miscinfo.Font, new SolidBrush(lbl_status.ForeColor), fixpos.Left - 65, lbl_playtime.Top - picBack.Top + 20);
                e.Graphics.DrawString(lbl_miscinfo.Text, lbl_miscinfo.Font, new SolidBrush(lbl_status.ForeColor), fixpos.Left + 230, lbl_playtime.Top - picBack.Top + 20);

                // The alpha is capped because intOpacy can step past 255, for example 250 plus 8
                // gives 258, which is drawn as 255.
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(Math.Min(intOpacy, 255), fade_panel.BackColor.R,
                fade_panel.BackColor.G, fade_panel.BackColor.B)), drawRect1);

                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            }
            catch
            {
            }

        }

        /// <summary>
        /// Draws the 36-point status line. Long text scrolls one character per paint; while paused,
        /// the line reads PAUSED. The raster bars, when enabled, and the info labels are drawn
        /// underneath. Exceptions are swallowed.
        /// </summary>
        private void PlayScroller(PaintEventArgs e)
        {
            FontFamily fontFamily = pfc.Families[0];
            Font font = new Font(fontFamily, 36, FontStyle.Regular);
            lbl_status.Font = font;
            string Status = lbl_status.Text;

            try
            {
                // Only status text longer than 20 characters scrolls; shorter text is drawn as it
                // stands.
                if (lbl_status.Text != "" && lbl_status.Text.Length > 20 && !bolPlayerPaused)
                {

                    string strStatus = lbl_status.Text;
                    string strSubtune = "";

                    if (intSidPlayProcessID != 0)
                    {

                        // The subtune, release year, driver signature and STIL text are each
                        // appended only when present, using a length above 2 as the test.
                        if (trackBar2.Visible) strSubtune = " (Subtune #" + trackBar2.Value.ToString() + ") ";

                        if (CurrentSidTune.releaseyear.Length > 2)
                        {
                            strStatus = strStatus + strSubtune + " - RELEASED IN " + CurrentSidTune.releaseyear;
                        }

                        if (CurrentSidTune.sidid.Trim().Length > 2)
                        {
                            strStatus = strStatus + " - Driver signature : " + CurrentSidTune.sidid;
                        }

                        if (CurrentSidTune.stil.Length > 2)
                        {
                            strStatus = strStatus + "   " + CurrentSidTune.stil;
                        }
                    }
                    else strStatus = Status;

                    // The leading and trailing spaces let the text scroll in from the right and
                    // out to the left.
                    string strTMP = "                       " + strStatus + "                   ";
                    iScroll++;
                    int rest = strTMP.Length - iScroll;

                    // Resets once fewer than 20 characters remain, which keeps Substring(iScroll,
                    // 19) in range. For a length of 100, iScroll 80 leaves 20 and shows characters
                    // 80 to 98, while 81 leaves 19 and restarts at 0.
                    if (rest < 20)
                    {
                        iScroll = 0;
                    }

                    // Underscores in the text are shown as spaces.
                    Status = strTMP.Substring(iScroll, 19).Replace("_", " ");
                }
                else
                    if (bolPlayerPaused) Status = "PAUSED";

                intColCount++;

                if (intColCount == arrCols.Count) intColCount = 0;

                // Both raster bars share one image and x position and differ only in y.
                if (SHOWRASTERBARS)
                {
                    e.Graphics.DrawImage(pictureBox2.BackgroundImage, floatRasterbarX, floatRasterbar1Y, 601, 15);
                    e.Graphics.DrawImage(pictureBox2.BackgroundImage, floatRasterbarX, floatRasterbar2Y, 601, 15);
                }

                e.Graphics.DrawString(Status, lbl_status.Font, new SolidBrush((Color)arrCols[intColCount]), 
                    fixpos.Left - 195, lbl_status.Top - picBack.Top - 55);

                // MISC INFO



                e.Graphics.DrawString(lbl_playtime.Text, lbl_miscinfo.Font, new SolidBrush(lbl_status.ForeColor), 
                fixpos.Left - 170, lbl_playtime.Top - picBack.Top + 20);

                e.Graphics.DrawString(lbl_info.Text, lbl_miscinfo.Font, new SolidBrush(lbl_status.ForeColor), 
                    fixpos.Left - 65, lbl_playtime.Top - picBack.Top + 20);

                e.Graphics.DrawString(lbl_miscinfo.Text, lbl_miscinfo.Font, new SolidBrush(lbl_status.ForeColor), 
                    fixpos.Left + 230, lbl_playtime.Top - picBack.Top + 20);

                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            }
            catch (Exception)
            {
            }

        }


        #endregion

        #region "OPTIONS TAB"

        /// <summary>
        /// Unchecking saves a repeat count of "0" and also unchecks and disables hard restart,
        /// which depends on repeat. Checking re-enables both and puts focus in the count box.
        /// </summary>
        private void chkbox_repeat_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbox_repeat.Checked == false)
            {
                SettingsHandler.REPEATTIMES = "0";
                SettingsHandler.Save();
                txt_repeattimes.Enabled = false;
                chkbox_hardrestart.Checked = false;
                chkbox_hardrestart.Enabled = false;
            }
            else
            {
                txt_repeattimes.Enabled = true;
                chkbox_hardrestart.Enabled = true;
                txt_repeattimes.Focus();
            }
        }

        /// <summary>
        /// Validates the repeat count when focus leaves the box. If text other than "0" was typed
        /// while repeat was off, repeat is switched on, and the second block then parses and saves
        /// the count again. For example, typing 3 leaves repeat checked and _REPEATTIMES at 3.
        /// Empty text with repeat on is refused, and "0" switches repeat off.
        /// </summary>
        private void txt_repeattimes_Leave(object sender, EventArgs e)
        {
            if (txt_repeattimes.Text != "0" && chkbox_repeat.Checked == false)
            {
                chkbox_repeat.Checked = true;
                try
                {
                    _REPEATTIMES = Convert.ToInt32(txt_repeattimes.Text);
                    SettingsHandler.REPEATTIMES = txt_repeattimes.Text;
                    SettingsHandler.Save();
                }
                catch
                {
                    MessageBox.Show("Invalid entry");
                    txt_repeattimes.Focus();
                }
            }

            if (txt_repeattimes.Text != "" && chkbox_repeat.Checked == true)
            {
                try
                {
                    _REPEATTIMES = Convert.ToInt32(txt_repeattimes.Text);
                    SettingsHandler.REPEATTIMES = txt_repeattimes.Text;
                    SettingsHandler.Save();
                }
                catch
                {
                    MessageBox.Show("Invalid entry");
                    txt_repeattimes.Focus();
                }
            }

            if (txt_repeattimes.Text == "" && chkbox_repeat.Checked == true)
            {
                MessageBox.Show("You must specify a valid number");
                chkbox_repeat.Checked = false;
            }
            else if (txt_repeattimes.Text == "0")
            {
                chkbox_repeat.Checked = false;
                _REPEATTIMES = 0;
            }
        }

        /// <summary>
        /// Accepts either plain seconds or a minutes:seconds form. For 1:30, a colon at index 1
        /// gives 01:30, then 00:01:30, which parses to 90 seconds. The second block then stores 90
        /// as _DEFTIME and saves it with play-default-length on. Text without a colon goes straight
        /// to the second block.
        /// </summary>
        private void txt_deftime_Leave(object sender, EventArgs e)
        {
            double intTimeinSeconds = 0;

            if (txt_deftime.Text != "")
            {
                if (txt_deftime.Text.Contains(':'))
                {
                    if (txt_deftime.Text.IndexOf(':') == 1)
                        txt_deftime.Text = txt_deftime.Text = "0" + txt_deftime.Text;

                    txt_deftime.Text = "00:" + txt_deftime.Text;
                    try
                    {
                        intTimeinSeconds = TimeSpan.Parse(txt_deftime.Text).TotalSeconds;
                        intTimeinSeconds = Convert.ToInt32(intTimeinSeconds);
                        txt_deftime.Text = intTimeinSeconds.ToString();
                    }
                    catch (Exception)
                    {
                        // A time that fails to parse ends the handler here, so nothing is saved.
                        MessageBox.Show("Invalid timelength");
                        return;
                    }
                }

                {
                    try
                    {
                        intTimeinSeconds = Convert.ToInt32(txt_deftime.Text);
                        _DEFTIME = Convert.ToInt32(intTimeinSeconds);
                        txt_deftime.Text = _DEFTIME.ToString();
                        SettingsHandler.PLAYDEFLENGTH = "true";
                        SettingsHandler.DEFTIME = _DEFTIME.ToString();
                        SettingsHandler.Save();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Invalid timelength");
                        txt_deftime.Focus();
                    }
                }

            }
        }

        /// <summary>
        /// The choice is saved through SettingsHandler and mirrored in the RANDOMPLAY field that
        /// the playback buttons read.
        /// </summary>
        private void chkbox_randomplay_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbox_randomplay.Checked == true)
            {
                SettingsHandler.RANDOMPLAY = "true";
                SettingsHandler.Save();
                RANDOMPLAY = true;
            }
            else
            {
                SettingsHandler.RANDOMPLAY = "false";
                SettingsHandler.Save();
                RANDOMPLAY = false;
            }
        }

        /// <summary>
        /// Saved and mirrored in the same way as random play.
        /// </summary>
        private void chkbox_fadeout_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbox_fadeout.Checked == true)
            {
                SettingsHandler.FADEOUT = "true";
                SettingsHandler.Save();
                FADEOUT = true;
            }
            else
            {
                SettingsHandler.FADEOUT = "false";
                SettingsHandler.Save();
                FADEOUT = false;
            }
        }

        /// <summary>
        /// Manual play time and play song length exclude each other. Checking this box enables the
        /// time field, turns jukebox mode on and unchecks song length. Unchecking it only disables
        /// the field and clears PLAYDEFTIME.
        /// </summary>
        private void chkbox_manualplaytime_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbox_manualplaytime.Checked == true)
            {
                txt_deftime.Enabled = true;
                txt_deftime.Focus();
                chkbox_jukeboxmode.Checked = true;
                chkbox_playsonglength.Checked = false;
            }
            else
            {
                txt_deftime.Enabled = false;
                PLAYDEFTIME = false;
            }
        }

        /// <summary>
        /// Checking song length clears and disables the time field, unchecks manual time and turns
        /// jukebox mode on. Unchecking it changes nothing.
        /// </summary>
        private void chkbox_playsonglength_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbox_playsonglength.Checked == true)
            {
                txt_deftime.Enabled = false;
                txt_deftime.Text = "";
                PLAYDEFTIME = false;
                chkbox_manualplaytime.Checked = false;
                chkbox_jukeboxmode.Checked = true;
            }

        }

        /// <summary>
        /// Jukebox mode gates the timing options. Turning it on enables them and selects
        /// song-length timing. Turning it off disables them and sets bolManualPlay.
        /// </summary>
        private void chkbox_jukeboxmode_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbox_jukeboxmode.Checked == true)
            {
                chkbox_manualplaytime.Enabled = true;
                chkbox_playsonglength.Enabled = true;
                chkbox_repeat.Enabled = true;

                // Entering jukebox mode resets the timing flags to song length regardless of the
                // checkboxes.
                _JUKEBOXMODE = true;
                _PLAYSONGLENGTH = true;
                _PLAYDEFTIME = false;
                bolManualPlay = false;

            }
            else
            {
                // With jukebox off, the dependent options are disabled, and then a checked repeat
                // box re-enables its count field and a checked play time box its time field.
                chkbox_manualplaytime.Enabled = false;
                chkbox_playsonglength.Enabled = false;
                chkbox_playsonglength.Enabled = false;
                txt_deftime.Enabled = false;
                txt_repeattimes.Enabled = false;
                chkbox_repeat.Enabled = false;

                _JUKEBOXMODE = false;

                if (chkbox_repeat.Checked) txt_repeattimes.Enabled = true;
                if (chkbox_manualplaytime.Checked) txt_deftime.Enabled = true;

                bolManualPlay = true;
            }

            // This setting goes to the registry key directly, not through SettingsHandler like the
            // other options.
            if (chkbox_jukeboxmode.Checked) SettingsRegKey.SetValue("JUKEBOXMODE", "true"); else SettingsRegKey.SetValue("JUKEBOXMODE", "false");


        }

        /// <summary>
        /// Either state is written to SettingsHandler and saved right away.
        /// </summary>
        private void chkbox_hardrestart_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbox_hardrestart.Checked == true)
            {
                SettingsHandler.HARDRESTART = "true";
            }
            else
            {
                SettingsHandler.HARDRESTART = "false";
            }
            SettingsHandler.Save();
        }

        private void _animTimer_Tick_1(object sender, EventArgs e)
        {

        }




        #endregion

        #region "Scanning tab"

        /// <summary>
        /// Builds a fresh objDBTable and fills it on a BackgroundWorker. The worker walks the
        /// immediate subfolders of strFolder and the folders one level below them, reads each .sid
        /// file with GetInfoFromSid and passes the result to DisplayInfo. It then binds the result,
        /// imports STIL.txt from strFolder itself, and saves the tables through a block invoked on
        /// the window's thread.
        /// </summary>
        public void Threaded_SCANHVSC(string strFolder)
        {
            progressBar1.Value = 0;

            DataTable table = objDBTable = new DataTable();

            theScanStatus.fileCounter = 0;
            theScanStatus.maxFileCount = 1000000000;


            BackgroundWorker backgroundWorker_HVSCSCAN = new BackgroundWorker()
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };

            table.Columns.Add("Filename", typeof(string));
            table.Columns.Add("STIL", typeof(string));
            table.Columns.Add("Author", typeof(string));
            table.Columns.Add("Songname", typeof(string));
            table.Columns.Add("ReleaseYear", typeof(string));
            table.Columns.Add("Copyright", typeof(string));
            table.Columns.Add("SIDData", typeof(string));
            table.Columns.Add("SIDID", typeof(string));
            table.Columns.Add("Path", typeof(string));
            table.Columns.Add("RelPath", typeof(string));
            table.Columns.Add("Runtime", typeof(string));
            // RelPath is the primary key, so each relative path can appear only once; adding a
            // duplicate key makes DataTable throw.
            table.PrimaryKey = new DataColumn[] { table.Columns["RelPath"] };


            // These handlers only copy shared counters and paths into the labels; the scan code
            // elsewhere keeps those values up to date.
            backgroundWorker_HVSCSCAN.ProgressChanged += (obj, ev) =>
            {
                progressBar1.Value = ev.ProgressPercentage;
                lbl_playtime.Text = ConvertToFileSize(theScanStatus.fileCounter, 1024) + " / " + strConvertedSize;
                lbl_Scanstatus.Text = intTotalScannedFiles.ToString () + " tunes scanned for information...";
                lbl_info.Text = strCurrentPathScanningForInformation;
            };


            backgroundWorker_HVSCSCAN.DoWork += (obj, ev) =>
            {
                #region "hvsc"

                string strGroupfolder;
                string strGroupFolderInfo;


                string[] filesExt = { "*.sid" };
                string[] subfolders1 = Directory.GetDirectories(strFolder);
                string[] subfolders2;
                string strMD5Hash;
                string filename;
                string strCurrentFolder;
#pragma warning disable 168
                string strPath;
#pragma warning restore 168
               
                ArrayList arrFolderinfosFromDB = new ArrayList();

                foreach (string dir1 in subfolders1)
                {
                    // The stop flag is checked once per top-level folder, so the folder already
                    // being scanned runs to its end.
                    if (bolStopAction) break;
                    // The group texts are reset for each top-level folder and passed to
                    // DisplayInfo unchanged.
                    strGroupfolder = "This group folder contains INVALID sids";
                    strGroupFolderInfo = "NO INFO AVAILABLE";
                    strCurrentFolder = dir1;

                    foreach (string tunes in filesExt)
                    {
                        //files loopen
                        try
                        {
                            foreach (string currsid in Directory.GetFiles(dir1, tunes))
                            {
                                try
                                {
                                    filename = currsid;
                                    // The play length is reset to 1:00 before each file is read.
                                    PLAYLENGTH = "1:00";
                                    
                                    // At the first level, only paths containing c64music (in any
                                    // case) are read; any other path shows a message for each
                                    // file.
                                    if (filename.ToLower().Contains("c64music"))
                                    {

                                        ArrayList list = GetInfoFromSid(filename);

                                        // An empty list means the file could not be opened or was
                                        // too short for the first field, so it is skipped.
                                        if (list.Count > 0)
                                        {
                                            DisplayInfo(strFolder, filename, 0, 0, list, strGroupFolderInfo);
                                            Application.DoEvents();
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show("Wrong initial path");
                                    }

                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show(e.Message, "Error");
                                }
                            }
                        }
                        catch (Exception)
                        { }

                    }

                    try
                    {
                        // The second level has no c64music check; an error listing a folder skips
                        // that folder's whole subtree.
                        subfolders2 = Directory.GetDirectories(dir1, "*");


                        foreach (string dir2 in subfolders2)
                        {
                            foreach (string tunes in filesExt)
                            {
                                //files loopen
                                foreach (string currsid in Directory.GetFiles(dir2, tunes))
                                {
                                    try
                                    {
#pragma warning disable 168
                                        strMD5Hash = this.GetMd5Hash(MD5.Create(), File.ReadAllBytes(currsid));
#pragma warning restore 168
                                        filename = currsid;
                                        PLAYLENGTH = "1:00";

                                        ArrayList list = GetInfoFromSid(filename);

                                        if (list.Count > 0)
                                        {
                                            DisplayInfo(strFolder, filename, 0, 0, list, strGroupFolderInfo);
                                            Application.DoEvents();
                                        }

                                    }
                                    catch (Exception e)
                                    {
                                        MessageBox.Show(e.Message, "Error scanning HVSC");
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    { }


                }

                Thread.Sleep(500);
                // The rest binds the result, so it runs on the window's thread.
                Invoke((MethodInvoker)delegate {
                // objBACKUP is the unfiltered copy that the composer filter and the later
                // rebinding use.
                objBACKUP = objDBTable.Copy();
                panel_scanstatus.Visible = false;

                _s.Name = "Are you sure you want to delete all tunes from the DB?";
                _s.Reason = "Name";



                dataGridView1.DataSource = objDBTable;
                LoadDataGridSettings();

                ddl_composers.DataSource = objDBComposerTable;
                ddl_composers.DisplayMember = "Author";
                ddl_composers.ValueMember = "Author";



                // The row count is taken from the grid after binding.
                intNumberCurrentFilenames = dataGridView1.Rows.Count;
                lbl_Scanstatus.Text = intNumberCurrentFilenames.ToString() + " Filenames";

                FileSizeInfo FSizeInfo = new FileSizeInfo(LastFileScanned);

                strConvertedSize = FSizeInfo.Format;
                lbl_playtime.Text = strConvertedSize;

                #endregion

                #region "stil"

                // Only a STIL.txt directly in strFolder is imported; if none exists, GetFiles
                // returns nothing and the loop body never runs.
                string[] filesExtStil = { "STIL.txt" };

                foreach (string filestil in filesExtStil)
                {
                    //files loopen
                    foreach (string currentstilfile in Directory.GetFiles(strFolder, filestil))
                    {
                        try
                        {
                            filename = currentstilfile;
                            ImportStil(strFolder, filename);
                            Application.DoEvents();
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(e.Message, "Probably no STIL-file found in folder");
                        }
                    }

                    // The StilIP text is added to the database only when GetStilIP returns
                    // something.
                    string strStilIP = GetStilIP(strFolder, "StilIP.txt");
                    if (strStilIP.Length > 0)
                        thisDatabaseHandling.AddStilIP(strStilIP);
                }

                

                #endregion

                // The grid is bound again to objBACKUP, the copy taken before the STIL import.
                dataGridView1.DataSource = objBACKUP;
                LoadDataGridSettings();

                // The tables are saved to strCurrentHVSCAPP before the controls are enabled again.
                SaveTablesInFile(strCurrentHVSCAPP);

                lbl_status.Text = "DONE";
                lbl_menu_filter.Enabled = true;
                lbl_status.Text = "";
                // The controls disabled while no data was loaded are enabled again once a scan has
                // finished.
                btn_play.Enabled = true;
                tabControl1.Enabled = true;
                optionspanel.Enabled = true;
                panel_siddump.Enabled = true;
                panel_nodata.Visible = false;
                });
            };

            // A scan that failed, such as on a missing folder, says why and closes its panel.
            backgroundWorker_HVSCSCAN.RunWorkerCompleted += (obj, ev) => { if (ev.Error != null) { panel_scanstatus.Visible = false; MessageBox.Show(ev.Error.Message, "Error scanning HVSC"); } };
            backgroundWorker_HVSCSCAN.RunWorkerAsync();

        }

        /// <summary>
        /// Stops playback and shows the status panel. On a worker it runs the SIDID tool over each
        /// folder from EnumerateHVSCFolders, then updates the stored SIDID for each signature row
        /// through querymachine. Finally it closes the query buffer and the connection.
        /// </summary>
        private void Threaded_ScanSIDID()
        {
            panel_scanstatus.Visible = true;
            StopAllPlaying();

            // objTMP refers to objBACKUP itself, not to a copy.
            DataTable objTMP = objBACKUP;
            ArrayList arrSIDIDFolders = EnumerateHVSCFolders();
            theScanStatus.fileCounter = 0;
            theScanStatus.maxFileCount = 1000000000;

            BackgroundWorker backgroundWorker_SIDIDSCAN = new BackgroundWorker()
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };

            backgroundWorker_SIDIDSCAN.ProgressChanged += (obj, ev) =>
            {
                progressBar1.Value = ev.ProgressPercentage;
                lbl_Scanstatus.Text = intSIDIDsongcount.ToString () + " SIDID signatures scanned...";
            };

            backgroundWorker_SIDIDSCAN.DoWork += (obj, ev) =>
            {
                // The label and the grid belong to the window's thread.
                Invoke((MethodInvoker)delegate { lbl_Scanstatus.Text = "Scanning all available SIDIDs..."; });

                string strPath;
                string strName;
                string strRelPath;

                string strCurrentFile = string.Empty;

                Invoke((MethodInvoker)delegate { dataGridView1.Columns[7].Visible = true; });

                // The SIDID tool identifies the players folder by folder; ParseSIDID fills objSIDID.
                objSIDID.Clear();
                foreach (string strSIDIDFolder in arrSIDIDFolders)
                    ParseSIDID(strSIDIDFolder, GetSIDIDOutput(strSIDIDFolder));

                // Every table row is compared with every signature row, so the work grows with the
                // product of the two row counts.
                for (int i = 0; i < objSIDID.Rows.Count ; i++)
                {
                    // strName is what SplitPath returns for the signature's path, and it is
                    // matched as a substring of each row's column 0.
                    strName = thisDatabaseHandling.SplitPath(objSIDID.Rows[i].ItemArray[1].ToString());
                    strCurrentFile = strName;
                    
                    foreach (DataRow row in objTMP.Rows)
                    {
                        if (row.ItemArray[0].ToString().Contains(strName))
                        {
                            
                            // The signature's path is column 1 of the SIDID row, which ParseSIDID
                            // stores as "folder\file" relative to C64Music, like RelPath.
                            strPath = thisDatabaseHandling.RemoveFilename(row.ItemArray[9].ToString());
                            strCurrentFile = row.ItemArray[9].ToString();
                            strRelPath = objSIDID.Rows[i].ItemArray[1].ToString();
                            
                            // Each matching row runs the same update, keyed by the signature row's
                            // path rather than by the matched row's.
                            objQuery = querymachine.UpateSIDID(objSIDID.Rows[i].ItemArray[0].ToString (), strRelPath);
                            querymachine.ExecQuery();

                        }
                    }

                    intSIDIDsongcount++;
                    // Progress is integer percent before the row is counted: row 50 of 200 reports
                    // 25. With no signature rows the loop never runs, so there is no division by
                    // zero.
                    backgroundWorker_SIDIDSCAN.ReportProgress(i * 100 / objSIDID.Rows.Count);

                }

                // The query buffer and the connection are closed once, after all the updates.
                objSIDIDQueryBuffer.Close();
                objConn.Close();

            };

            backgroundWorker_SIDIDSCAN.RunWorkerCompleted += (obj, ev) => 
            {
                dataGridView1.Columns[6].Visible = false;
                sidid_label.Visible = false;
                panel_scanstatus.Visible = false; 
            };
            backgroundWorker_SIDIDSCAN.RunWorkerAsync();
        }

        /// <summary>
        /// Turns the SIDID tool's output into rows of objSIDID. Lines are split on the environment
        /// newline, the first two are skipped, and parsing stops at the "detected players:" line.
        /// Each remaining line that contains .sid has its whitespace removed and is split at the
        /// first semicolon into a file name and a signature.
        /// </summary>
        private void ParseSIDID(string strCurrentFolder, string strSIDIDOutput)
        {
            ArrayList arr = new ArrayList();
            arr.AddRange(Regex.Split(strSIDIDOutput, Environment.NewLine));
            
            for (int i = 2 ; i < arr.Count ; i++)
            {
                if (arr[i].ToString().ToLower().Contains("detected players:"))
                {
                    return;
                }

                string strSIDID = RemoveWhitespaces(arr[i].ToString());

                if (strSIDID.Contains(".sid"))
                {
                    // Keeps the part of the folder after the last c64music; the 8 skips those
                    // letters. For example, ...\C64Music\A\B gives \A\B. Without c64music,
                    // LastIndexOf returns -1, so the substring starts at index 7.
                    string strFileName = strCurrentFolder.Substring(strCurrentFolder.ToLower().LastIndexOf("c64music") + 8);
                    string strTuneFileName = strSIDID.Substring(0, strSIDID.IndexOf(";"));
                    string strSIDIDSignature = strSIDID.Substring(strSIDID.IndexOf(";") + 1);

                    try
                    {
                        // The folder part must start with a backslash and have more than that one
                        // character. For \A\B, the stored path is A\B\ followed by the tune's file
                        // name. The C64Music folder itself gives an empty string, which makes
                        // Substring throw, and the catch skips it.
                        if (strFileName.Substring(0, 1).Contains("\\") && strFileName.Length > 1)
                            objSIDID.Rows.Add(strSIDIDSignature, strFileName.Substring(1) + "\\" + strTuneFileName);
                    }
                    catch (Exception)
                    {
                    }
                }

            }
        }

        #endregion

        /// <summary>
        /// Returns null when there is no current row, when the row is not bound (such as the
        /// new-row line), or when the bound item is not a DataRowView.
        /// </summary>
        public DataRow GetCurrentRow(DataGridView dgv)
        {
            // Get the underlying DataRowView.
            DataRowView view = null;
            try
            {
                if (dgv.CurrentRow == null)
                {
                    return null;
                }
                if (dgv.CurrentRow.DataBoundItem == null)
                {
                    return null;
                }
                view = (DataRowView)dgv.CurrentRow.DataBoundItem;
            }
            catch
            {
                return null;
            }

            // Return a reference to the underlying DataRow.
            return view.Row;
        }

        /// <summary>
        /// Returns up to seven entries in a fixed order. Entries 0 to 3 are fixed-offset header
        /// fields of 32 bytes each. Entry 2 is GetYear applied to the same
        /// bytes as entry 3. Entry 4 is 100 bytes at 124, entry 5 is two bytes at 118 as text, and
        /// entry 6 is two bytes at 16 as Base64, which is always 4 characters. A file too short for
        /// an offset makes GetString throw; the outer catch then returns the entries read so far,
        /// so Count &gt; 0 only means the first field was read.
        /// </summary>
        public ArrayList GetInfoFromSid(string strFile)
        {
            ArrayList objReturn = new ArrayList();
            FileStream objFileStream;
            byte[] FileDump;

            try
            {
                // The whole file is read in one call into a buffer of its full length and closed
                // before any field is taken out.
                objFileStream = new FileStream(strFile, FileMode.Open, FileAccess.Read);
                FileDump = new byte[objFileStream.Length];
                // A file longer than Int32.MaxValue makes Convert.ToInt32 throw; the outer catch
                // then returns an empty list.
                objFileStream.Read(FileDump, 0, Convert.ToInt32(objFileStream.Length));
                objFileStream.Close();
                objFileStream.Dispose();

                objReturn.Add(CleanString(System.Text.Encoding.UTF8.GetString(FileDump, 54, 32)).Trim());
                objReturn.Add(CleanString(System.Text.Encoding.UTF8.GetString(FileDump, 22, 32)).Trim());
                objReturn.Add(GetYear(CleanString(System.Text.Encoding.UTF8.GetString(FileDump, 86, 32)).Trim()));
                objReturn.Add(CleanString(System.Text.Encoding.UTF8.GetString(FileDump, 86, 32)).Trim());

                // Unlike the other fields, a short read here is caught locally. A file of 120 to
                // 223 bytes therefore still yields all seven entries, with the exception message
                // as entry 4.
                try
                { 
                    objReturn.Add(CleanString(System.Text.Encoding.UTF8.GetString(FileDump, 124, 100)).Trim());
                }
                catch (Exception e)
                {
                    objReturn.Add(e.Message);
                }

                objReturn.Add(System.Text.Encoding.UTF8.GetString(FileDump, 118, 2));

                objReturn.Add(System.Convert.ToBase64String(FileDump, 16, 2));

            }
            catch (Exception)
            {
            }

            return objReturn;
        }

        #region "siddump-tab"

        /// <summary>
        /// Writes each character's code in lowercase hex followed by a space, so "AZ" gives "41 5a
        /// ".
        /// </summary>
        private string StringToHex(string Hexstring)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < Hexstring.Length; i++)
                sb.Append(System.Convert.ToInt32(Hexstring[i]).ToString("x") + " ");

            return sb.ToString();
        }

        /// <summary>
        /// Bit 0 is the lowest bit, so GetBit(0x05, 2) is true and GetBit(0x05, 1) is false.
        /// </summary>
        private bool GetBit(byte b, int pos)
        {
            return ((b & (1 << pos)) == 0) ? false : true;
        }

        /// <summary>
        /// ToTable(true, "Author") keeps only the distinct Author values, which are then copied
        /// into a new table. If this fails, the input table is returned unchanged.
        /// </summary>
        private DataTable ComposersInCurrentDataView(DataTable objDBTable)
        {
            try
            {
                DataView view = new DataView(objDBTable);
                view = new DataView(view.ToTable(true, "Author"));

                return DVtoDatatable (view); 
            }

            catch (Exception)
            {
                return objDBTable;
            }
        }

        /// <summary>
        /// Keeps only the rows whose Filename is not the empty string, copied into a new table; if
        /// the filter fails, the input table is returned unchanged.
        /// </summary>
        private DataTable RemoveDataGridViewJunk(DataTable objDBTable)
        {
            try
            {
                DataView view = new DataView(objDBTable);
                view.RowFilter = "Filename NOT like ''";

                return DVtoDatatable(view);
            }

            catch (Exception)
            {
                return objDBTable;
            }
        }

        /// <summary>
        /// Clone copies the schema without rows. Each row the view exposes, in view order, is then
        /// copied column by column into a new row. If a column copy throws, the rest of that row
        /// keeps its defaults, but the row is still added.
        /// </summary>
        private DataTable DVtoDatatable(DataView obDataView)
        {
            if (null == obDataView)
            {
                throw new ArgumentNullException( "DataView", "Invalid DataView object specified");
            }
            else
            {
                DataTable NewDt = obDataView.Table.Clone();
                int idx = 0;
                string[] strColNames = new string[NewDt.Columns.Count];
                
                foreach (DataColumn col in NewDt.Columns)
                {
                    strColNames[idx++] = col.ColumnName;
                }

                IEnumerator viewEnumerator = obDataView.GetEnumerator();
                DataRowView drv;
                DataRow newDr;
                
                while (viewEnumerator.MoveNext())
                {
                    drv = (DataRowView)viewEnumerator.Current;
                    newDr = NewDt.NewRow();

                    try
                    {
                        foreach (string strName in strColNames)
                        {
                            newDr[strName] = drv[strName];
                        }

                    }
                    catch (Exception)
                    {
                    }
                    NewDt.Rows.Add(newDr);
                }

                return NewDt;
            }
        }
        #endregion
    }
}
