namespace HVSCScanner {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Drawing;
    using System.Windows.Forms;
    using CoreAudioApi;

    public partial class Form1 : Form
    {
        private void DetailInfo(object sender, EventArgs e)
        {
            lbl_httpload.Visible = true;
            webBrowser1.Navigate("about:blank");
            Application.DoEvents();
            panel3.Show();
            Application.DoEvents();
            HtmlDocument document = webBrowser1.Document;
            Application.DoEvents();
            document.Write(string.Empty);
            Application.DoEvents();
            webBrowser1.DocumentText = this.WebRequest_CSDBSearch_Scener(this.CurrentSidTune.author);
            lbl_httpload.Visible = false;
            webBrowser1.Document.Focus();
        }

        private void DetailInfo_1(object sender, EventArgs e)
        {
            lbl_httpload.Visible = true;
            webBrowser1.Navigate("about:blank");
            Application.DoEvents();
            panel3.Show();
            Application.DoEvents();
            HtmlDocument document = webBrowser1.Document;
            Application.DoEvents();
            document.Write(string.Empty);
            Application.DoEvents();
            webBrowser1.DocumentText = this.WebRequest_CSDBSearch_Release(this.CurrentSidTune.relpath);
            lbl_httpload.Visible = false;
            webBrowser1.Document.Focus();
        }
       
        private void SidDump_Click(object sender, EventArgs e)
        {
            string oUTput = GetSIDDUMPOutput(strBasePath + @"\" + CurrentSidTune.relpath);
            this.listBox1.Items.Clear();
            this.panel_siddump.Show();

        ArrayList oOut = new ArrayList();
                                                                    
        oOut.AddRange(System.Text.RegularExpressions.Regex.Split(oUTput, System.Environment.NewLine));
        listBox1.Items.Add(strBasePath + @"\" + CurrentSidTune.relpath);
        for (int i = 0; i < oOut.Count-1; i++)
        {
            listBox1.Items.Add(oOut[i].ToString());
        }
        this.listBox1.Focus();
        this.panel_siddump.Show();

        }

        private void primaryToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (this.dataGridView1.Rows.Count < 1)
            {
                MessageBox.Show("No data loaded");
            }
            else
            {
                StopAllPlaying();
                DumpMainView();
                this.bolSearchViewActive = false;
            }
        }

        private void Settings_Click(object sender, EventArgs e)
        {
            SettingsFrm.ShowDialog();
            LoadSettingsFromRegistry();

            if(_HVSCBasePath !=null && _HVSCBasePath != "")
            strBasePath = _HVSCBasePath.Substring(0, _HVSCBasePath.LastIndexOf("C64Music") + 8);
            if (SHOWRASTERBARS)
            {
                floatRasterbar1Y = (lbl_status.Top - picBack.Top) + 5; floatRasterbar1Y_start = (lbl_status.Top - picBack.Top) + 5;
                floatRasterbar2Y = (lbl_status.Top - picBack.Top) + 20; floatRasterbar2Y_start = (lbl_status.Top - picBack.Top) + 10;
            }
        }

        private void LoadMainPlayList_Click(object sender, EventArgs e)
        {
        }

        private void SaveMainPlayList_Click(object sender, EventArgs e)
        {
        }

        private void scanSIDID_Click(object sender, EventArgs e)
        {
            if (this.dataGridView1.Rows.Count < 1)
            {
                MessageBox.Show("No data loaded");
            }
            else
            {
                this.StopAllPlaying();
                if (!this.bolSearchViewActive)
                {
                    this.Threaded_ScanSIDID();
                }
                else
                {
                    this.dataGridView1.DataSource = this.objBACKUP;
                    this.Threaded_ScanSIDID();
                }
            }
        }
        
        private void scanSTIL_Click(object sender, EventArgs e)
        {
            if (this.dataGridView1.Rows.Count < 1)
            {
                MessageBox.Show("No data loaded");
            }
            else
            {
                this.StopAllPlaying();
                this.SCANSTILMETHOD();
            }
        }

        private void scanSongLengths_Click(object sender, EventArgs e)
        {
            this.StopAllPlaying();
            if (this.dataGridView1.Rows.Count < 1)
            {
                MessageBox.Show("No data loaded");
            }
            else
                this.SCANSONGLENGTHS();
        }

        private void scanHVSC_Click(object sender, EventArgs e)
        {
            panel_scanstatus.Visible = true;
            panel_scanstatus.BringToFront();
            
            this.StopAllPlaying();
            if (this._HVSCBasePath != null && this._HVSCBasePath.Equals(""))
            {
                MessageBox.Show("HVSC Basepath not defined");
            }
            else
            {
                try
                {
                    btn_abort.Visible = true;

                    this.objRUNTIMES.Clear();
                    this.objSIDID.Clear();
                    this.objBACKUP.Clear();
                    this.objSTIL.Clear();
                    this.objHVSC.Clear();

                    this.dataGridView1.DataSource = null;
                    if (this._SCANSTIL)
                        this.objSTIL = this.LoadSTILtoDatatable();

                    if (this._SCANSNGLength)
                        this.objRUNTIMES = this.LoadSNGLengthToDatatable();

                    if (this._HVSCBasePath.Equals(""))
                        throw new Exception("No Basepath");
                    
                    this.Threaded_SCANHVSC(this._HVSCBasePath);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                    bolStopAction = false;
                }
            }
        }

        private void NormalView_Click(object sender, EventArgs e)
        {
            if (this.bolMinview)
            {
                this.bolMinview = false;
                base.Size = new Size(950, 0x1db);
                this.dataGridView1.Visible = true;
                base.MaximizeBox = true;
                this.ddl_composers.Visible = true;
                this.tabControl1.Visible = true;
                this.LBL_PlayerOptions.Visible = true;
                this.optionspanel.Visible = true;
            }
        }

        private void MinimalView_Click(object sender, EventArgs e)
        {
            if (!this.bolMinview)
            {
                this.dataGridView1.Visible = false;
                base.WindowState = FormWindowState.Normal;
                this.bolMinview = true;
                this.ddl_composers.Visible = false;
                base.MaximizeBox = false;
                base.Size = new Size(0x285, 0xd4);
                this.ddl_composers.Visible = false;
                this.tabControl1.Visible = false;
                this.LBL_PlayerOptions.Visible = false;
                this.optionspanel.Visible = false;
            }
        }

        private void ShowMainPlayList_Click(object sender, EventArgs e)
        {
            this.dataGridView1.Visible = true;
            this.dataGridView2.Visible = false;
            this.dataGridView1.Focus();
            this.bolSecondViewActive = false;
            this.ddl_composers.Visible = true;
        }

        private void ShowSecondaryPlayList_Click(object sender, EventArgs e)
        {
            this.dataGridView1.Visible = false;
            this.dataGridView2.Visible = true;
            this.bolSecondViewActive = true;
            this.dataGridView2.Focus();
            this.ddl_composers.Visible = false;
        }

        private void saveSecondaryPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.dataGridView2.Rows.Count < 1)
            {
                MessageBox.Show("No data loaded");
            }
            else
            {
                this.StopAllPlaying();
                this.DumpSecondaryView();
                this.bolSearchViewActive = false;
            }
        }

        private void Info_Click(object sender, EventArgs e)
        {
            this.panel2.Show();
        }

        private void sidToolPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strFileName;
            OpenFileDialog dialog = new OpenFileDialog
            {
                Title = "Select SidTool playlist",
                Filter = "SidTool Playlists |*.stl"
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                strFileName = dialog.FileName;
            }
            else
            {
                strFileName = null;
            }
            this.ImportSidToolPlaylist(strFileName);
            this.ScanAfterImport();  
        }

        private void sIDPLAYPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strFileName;
            OpenFileDialog dialog = new OpenFileDialog
            {
                Title = "Select SIDPLAY playlist",
                Filter = "SIDPLAY Playlists |*.spl"
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                strFileName = dialog.FileName;
            }
            else
            {
                strFileName = null;
            }
            this.ImportSIDPLAYPlaylist(strFileName);
            this.ScanAfterImport();        
        }

        private void secondaryToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (this.dataGridView2.Rows.Count < 1)
            {
                MessageBox.Show("No data loaded");
            }
            else
            {
                this.StopAllPlaying();
                this.DumpSecondaryView();
                this.bolSearchViewActive = false;
            }
        }

        private void primaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataGridView1.DataSource = null;
            this.StopAllPlaying();
            this.ConnectMDB();
            this.FillComposersDDL();
        }

        private void secondaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LoadSecondaryPlaylist();
        }

        private void dataGridView1_MouseHover(object sender, EventArgs e)
        {
            this.dataGridView1.Focus();
            this.bolNoVolumeWheel = true;
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != -1)
            {
                this.ResetVolume();
                this.bolManualPlay = true;
                this.intCurrentTuneInDataGridView = e.RowIndex;
                this.UpdateDatagridCurrentTune();
                 lbl_info.Text = this.CurrentSidTune.path;
                if (this.intSidPlayProcessID == 0)
                {
                    this.timerPlaySong.Start();
                    Application.DoEvents();
                    this.btn_pause.Visible = true;
                    this.btn_play.Visible = false;
                    this.intCurrentTuneInDataGridView = this.dataGridView1.CurrentRow.Index;
                    if (!this.bolTimerActive)
                    {
                        this.bolTimerActive = true;
                    }
                    Application.DoEvents();
                    this.intSidPlayProcessID = this.PlaySid(strBasePath + @"\" + this.dataGridView1.Rows[this.dataGridView1.CurrentRow.Index].Cells[9].Value.ToString(), 0);

                }
                else
                {
                    this.KillProcess(this.intSidPlayProcessID);
                    this.intPlayingsince = 0;
                    this.intCurrentTuneInDataGridView = this.dataGridView1.CurrentRow.Index;
                    this.intSidPlayProcessID = this.PlaySid(strBasePath + @"\" + this.dataGridView1.Rows[this.dataGridView1.CurrentRow.Index].Cells[9].Value.ToString(), 0);
                }
                this.SetSubtuneSlider();
            }
        }

        private void dataGridView1_MouseMove(object sender, MouseEventArgs e)
        {
            this.lbl_rowcount.Text = "Entries : " + this.dataGridView1.Rows.Count;
        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == "ControlKey")
                bolControlKeyPressed = true;
        }

        private void dataGridView1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == "ControlKey" && bolControlKeyPressed)
                bolControlKeyPressed = false;
            
            if (e.KeyCode == Keys.Return)
            {
                if (this.dataGridView1.CurrentRow.Index - 1 != -1)
                    this.intCurrentTuneInDataGridView = this.dataGridView1.CurrentRow.Index - 1;
                this.intSidPlayProcessID = this.PlaySid(strBasePath + @"\" + this.dataGridView1.Rows[this.intCurrentTuneInDataGridView].Cells[9].Value.ToString(), 0);   
                this.UpdateDatagridCurrentTune();
            }
        }

        private void dataGridView1_MouseUp(object sender, MouseEventArgs e)
        {
            
            if (dataGridView1.DataSource == null)
                return;
            if (e.Button == MouseButtons.Right)
            {
                try
                {
                    DataGridView srcGrid = sender as DataGridView;
                    dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells[0];
                    ContextMenuStrip menu = new ContextMenuStrip();

                    
                    ToolStripMenuItem item = new ToolStripMenuItem("Add to secondary playlist");
                    item.DropDownItems.Add("Add \"" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["Songname"].Value.ToString() + "\" to secondary playlist", null, new System.EventHandler(this.AddToSecondaryView));
                    item.DropDownItems.Add("Add selected items to secondary playlist", null, new System.EventHandler(this.AddSelectionToSecondaryView));
                    item.DropDownItems.Add("Add all items to secondary playlist", null, new System.EventHandler(this.AddAllToSecondaryView));
                    menu.Items.Add(item);


                    menu.Items.Add("Remove item(s) from playlist", null, new System.EventHandler(this.RemoveItemFromPrimaryPlaylist));
                    menu.Items.Add("Search", null, new System.EventHandler(this.SearchDataGrid));
                    
                    ToolStripMenuItem subitem = new ToolStripMenuItem("DataGrid Options");
                    menu.Items.Add(subitem);
                    subitem.DropDownItems.Add("Filter for " + dataGridView1.Columns[dataGridView1.CurrentCell.ColumnIndex].HeaderText + " like " + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells[dataGridView1.CurrentCell.ColumnIndex].Value.ToString(), null, new System.EventHandler(this.FilterDataGrid));
                    subitem.DropDownItems.Add("Count " + dataGridView1.Columns[dataGridView1.CurrentCell.ColumnIndex].HeaderText + " like " + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells[dataGridView1.CurrentCell.ColumnIndex].Value.ToString(), null, new System.EventHandler(this.CountDataItems));
                    subitem.DropDownItems.Add("Reset DataView", null, new System.EventHandler(this.ResetDataGrid));
                    ToolStripMenuItem dump = new ToolStripMenuItem("Dump");

                    menu.Items.Add(dump);
                    dump.DropDownItems.Add("Dump " + this.CurrentSidTune.songname + " to MP3", null, new System.EventHandler(this.Sid2MP3_Click));
                    dump.DropDownItems.Add("Dump " + this.CurrentSidTune.songname + " to WAV", null, new System.EventHandler(this.Sid2Wav_Click));
                    dump.DropDownItems.Add("SIDDUMP " + this.CurrentSidTune.songname, null, new System.EventHandler(this.SidDump_Click));

                 
                    
                    ToolStripMenuItem extras = new ToolStripMenuItem("Extras");
                    menu.Items.Add(extras);
                    extras.DropDownItems.Add("View CSDb profile for " + this.CurrentSidTune.author + " (EXPERIMENTAL)", null, new System.EventHandler(this.DetailInfo));
                    extras.DropDownItems.Add("View CSDb entry for " + this.CurrentSidTune.songname + " (EXPERIMENTAL)", null, new System.EventHandler(this.DetailInfo_1));
                    
                    
                    
                    Point loc = srcGrid.PointToClient(Control.MousePosition);
                    
                    menu.Show(dataGridView1, loc.X, loc.Y);
                }
                catch (Exception exec) { MessageBox.Show(exec.Message); }
            }
        }

        private void ddl_composers_KeyUp(object sender, KeyEventArgs e)
        {
            AutoCompleteCombo(ddl_composers, e);
        }

        private void dataGridView2_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                try
                {
                    DataGridView srcGrid = sender as DataGridView;
                    ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
                    contextMenuStrip.Items.Add("Clear playlist", null, new System.EventHandler(this.ClearSecondaryPlaylist));
                    contextMenuStrip.Items.Add("Remove item(s) from playlist", null, new System.EventHandler(this.RemoveItemFromSecondaryPlaylist));
                    Point loc = srcGrid.PointToClient(Control.MousePosition);
                    contextMenuStrip.Show(dataGridView1, loc.X, loc.Y);
                }
                catch (Exception) { }
            }
        }

        private void dataGridView1_Sorted(object sender, EventArgs e)
        {
            this.intCurrentTuneInDataGridView = this.GetCurrentRowAfterSorting(this.strCurrentRelPathPlaying);
            this.UpdateDatagridCurrentTune();
        }

        private void dataGridView1_Scroll(object sender, ScrollEventArgs e)
        {
        }
        
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.picBack.Refresh();
            
            if (this.intSidPlayProcessID != 0)
            {
                try
                {
                    
                    this.Text = this.lbl_info.Text.Substring(this.lbl_info.Text.LastIndexOf(@"\") + 1);
                    this.lbl_info.Text = this.CurrentSidTune.relpath;
                    
                }
                catch (Exception) { }
            }
            else
            {
                this.Text = strVersionString;
            }

            if (this.timer3.Enabled == false && this.intSidPlayProcessID != 0)
            {

                if (this.bolManualPlay)
                    this.strMiscinfo = "                                            MANUAL";

                if (!this.bolManualPlay && this.RANDOMPLAY)
                    this.strMiscinfo = "                        AUTOPLAY : RANDOM";

                if (!this.bolManualPlay && this.RANDOMPLAY && this.REPEATTIMES > 0)
                    this.strMiscinfo = "    AUTOPLAY : RANDOM / REPEAT (" + this.intTimesPlayed + "/" + this.REPEATTIMES.ToString() + ")";

                if (!this.bolManualPlay && this.RANDOMPLAY && this.PLAYDEFTIME)
                    this.strMiscinfo = "AUTOPLAY : RANDOM / PLAYTIME (" + this.DEFTIME.ToString() + ")";

                if (!this.bolManualPlay && !this.RANDOMPLAY)
                    this.strMiscinfo = "                       AUTOPLAY : NORMAL";

                if (!this.bolManualPlay && !this.RANDOMPLAY && this.REPEATTIMES > 0)
                    this.strMiscinfo = "               AUTOPLAY : REPEAT (" + this.intTimesPlayed + "/" + this.REPEATTIMES.ToString() + ")";

                if (!this.bolManualPlay && !this.RANDOMPLAY && this.PLAYDEFTIME)
                    this.strMiscinfo = "                AUTOPLAY : PLAYTIME (" + this.DEFTIME.ToString() + ")";

                this.lbl_miscinfo.Text = this.strMiscinfo;
            }
        }

        private void timerPlaySong_tick(object sender, System.EventArgs e)
        {
            if (this.bolSecondViewActive)
                this.lbl_rowcount.Text = "Entries : " + this.dataGridView2.Rows.Count; else
                this.lbl_rowcount.Text = "Entries : " + this.dataGridView1.Rows.Count; 

            try
            {

                if (this.timer3.Enabled == true)
                {
                    if (this.lbl_miscinfo.Text == "")
                        this.lbl_miscinfo.Text = "                                        fadeout";
                    else
                        this.lbl_miscinfo.Text = "";
                }

                
                if (this._PLAYDEFTIME)
                {
                        this.intPlayDuration = this._DEFTIME;
                }
                else
                    this.intPlayDuration = this.GetCurrentTuneSonglength(this.intCurrentTuneInDataGridView);
                    
                this.strCurrentRelPathPlaying = this.CurrentSidTune.relpath;

                if (!this.bolManualPlay)
                {
                    if (this.intSidPlayProcessID == 0 && this.intCurrentTuneInDataGridView != this.dataGridView1.Rows.Count)
                    {
                         
                        if (this.intCurrentTuneInDataGridView == -1)
                            this.intCurrentTuneInDataGridView = 0;

                        this.SetSubtuneSlider();
                        this.intSidPlayProcessID = this.PlaySid(strBasePath + @"\" + this.dataGridView1.Rows[this.intCurrentTuneInDataGridView].Cells[9].Value.ToString(), 0);
                         
                    }
                    else if (this.intCurrentTuneInDataGridView > this.dataGridView1.Rows.Count)
                    {
                        this.KillProcess(this.intSidPlayProcessID);
                        this.intCurrentTuneInDataGridView = 0;
                        return;
                    }

                    if (!this.JUKEBOXMODE)
                    {
                        this.lbl_status.Text = "Now playing : " + this.dataGridView1.Rows[this.intCurrentTuneInDataGridView].Cells["Songname"].Value.ToString() + " by " + this.dataGridView1.Rows[this.intCurrentTuneInDataGridView].Cells["Author"].Value.ToString();

                        this.lbl_playtime.Text = this.FormatSecondsToString(this.intPlayingsince) + " (" + this.FormatSecondsToString(this.GetCurrentTuneSonglength(this.intCurrentTuneInDataGridView)) + ")";
                        this.intPlayingsince++;
                    }
                    else if (this.JUKEBOXMODE)
                    {
                        if (this.REPEATTIMES == 0)
                        {
                            if (this.intPlayingsince < (this.intPlayDuration+1))
                            {
                                this.lbl_status.Text = "Now playing : " + this.dataGridView1.Rows[this.intCurrentTuneInDataGridView].Cells["Songname"].Value.ToString() + " by " + this.dataGridView1.Rows[this.intCurrentTuneInDataGridView].Cells["Author"].Value.ToString();
                                this.lbl_playtime.Text = this.FormatSecondsToString(this.intPlayingsince) + " (" + this.FormatSecondsToString(this.intPlayDuration) + ")";
                                this.intPlayingsince++;
                            }
                            else
                            {
                                if (this.timer3.Enabled == false)
                                {
                                    this.KillProcess(this.intSidPlayProcessID);
                                    if (this.RANDOMPLAY)
                                    {
                                        Random _generator = new Random(); 
                                        this.intCurrentTuneInDataGridView = _generator.Next(0, this.dataGridView1.Rows.Count);
                                        this.dataGridView1.CurrentCell = this.dataGridView1.Rows[this.intCurrentTuneInDataGridView].Cells[0];
                                        this.UpdateDatagridCurrentTune();
                                    }
                                    else
                                    {
                                        this.intCurrentTuneInDataGridView++;
                                        if (this.intCurrentTuneInDataGridView > this.dataGridView1.Rows.Count - 1)
                                            this.intCurrentTuneInDataGridView = 0;
                                        this.dataGridView1.CurrentCell = this.dataGridView1.Rows[this.intCurrentTuneInDataGridView].Cells[0];
                                        this.UpdateDatagridCurrentTune();
                                    }
                                    this.intSidPlayProcessID = 0;
                                    this.intPlayingsince = 0;

                                    this.lbl_status.Text = "";
                                }
                            }
                        }
                        if (this.REPEATTIMES > 0)
                        {
                            if (this.intTimesPlayed < (this.REPEATTIMES+1) || this.timer3.Enabled == true)
                            {
                                this.lbl_status.Text = "Now playing : " + this.dataGridView1.Rows[this.intCurrentTuneInDataGridView].Cells["Songname"].Value.ToString() + " by " + this.dataGridView1.Rows[this.intCurrentTuneInDataGridView].Cells["Author"].Value.ToString();
                                this.lbl_playtime.Text = this.FormatSecondsToString(this.intPlayingsince) + " (" + this.FormatSecondsToString(this.intPlayDuration) + ")";
                                this.intPlayingsince++;
                            }

                            if (this.intPlayingsince == (this.intPlayDuration + 1))
                            {

                               if (this.HARDRESTART)
                                {
                                    this.KillProcess(this.intSidPlayProcessID);
                                    this.intSidPlayProcessID = this.PlaySid(strBasePath + @"\" + this.dataGridView1.Rows[this.intCurrentTuneInDataGridView].Cells[9].Value.ToString(), 0);
                                }
                                
                                this.intTimesPlayed++;
                                this.intPlayingsince = 0;
                            }

                            if ((this.intTimesPlayed > this.REPEATTIMES) && this.timer3.Enabled == false)
                            {
                                this.intPlayingsince = 0;
                                this.KillProcess(this.intSidPlayProcessID);
                                this.intTimesPlayed = 1;
                                this.intSidPlayProcessID = 0;
                                this.lbl_status.Text = "";
                                if (this.RANDOMPLAY)
                                {
                                    Random _generator = new Random(); 
                                    this.intCurrentTuneInDataGridView = _generator.Next(0, this.dataGridView1.Rows.Count);
                                }
                                else
                                {
                                    this.intCurrentTuneInDataGridView++;
                                }
                                if (this.intCurrentTuneInDataGridView > this.dataGridView1.Rows.Count - 1)
                                    this.intCurrentTuneInDataGridView = 0;
                                this.dataGridView1.CurrentCell = this.dataGridView1.Rows[this.intCurrentTuneInDataGridView].Cells[0];
                                this.UpdateDatagridCurrentTune();
                            }

                            if (this.intTimesPlayed == this.REPEATTIMES)
                            {
                                if (this.FADEOUT)
                                    this.FadeOutHandler(this.intPlayingsince, this.intPlayDuration);
                            }
                         }
                    }
                }

                    if (this.bolManualPlay)
                    {
                        try
                        {
                            this.lbl_status.Text = "Now playing : " + this.CurrentSidTune.songname + " by " + this.CurrentSidTune.author;
                            this.lbl_playtime.Text = this.FormatSecondsToString(this.intPlayingsince) + " (" + this.FormatSecondsToString(this.intPlayDuration) + ")";
                        }
                        catch (Exception) { }
                        this.intPlayingsince++;
                    }

                if (this.FADEOUT && !this.bolManualPlay)
                    if(this.REPEATTIMES == 0)
                       this.FadeOutHandler(this.intPlayingsince, this.intPlayDuration);
            }
           
            catch (Exception) { }
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            if (this.SHOWRASTERBARS)
          
            this.MoveRasterBar();
        }

        private void timer3_Tick(object sender, EventArgs e)
        {
            this.FadeOut();
        }

        private void timer4_Tick(object sender, EventArgs e)
        {

          if (this.peakcount > this.NumLEDS)
                this.peakcount = 0;
            else
                this.peakcount++;



          if (getOSInfo().ToLower().Contains("vista") || getOSInfo().ToLower().Contains("7"))
          {
              try
              {
                  int intPeak;
                  Random rnd = new Random();

                  for (int i = 0; i < NumLEDS; i++)
                  {
                      intPeak = (int)(device.AudioMeterInformation.MasterPeakValue * intPeakMultiplier);
                      meters1[0] = rnd.Next(0, intPeak);
                      meters1[1] = rnd.Next(0, intPeak);
                      meters1[2] = rnd.Next(0, intPeak);
                      meters1[3] = rnd.Next(0, intPeak);
                      meters1[4] = rnd.Next(0, intPeak);
                      meters1[5] = rnd.Next(0, intPeak);
                      meters1[6] = rnd.Next(0, intPeak);
                      meters1[7] = intPeak;
                      meters1[8] = rnd.Next(0, intPeak);
                      meters1[9] = rnd.Next(0, intPeak);
                      meters1[10] = rnd.Next(0, intPeak);
                      meters1[11] = rnd.Next(0, intPeak);
                      meters1[12] = rnd.Next(0, intPeak);
                      meters1[13] = rnd.Next(0, intPeak);
                      meters1[14] = rnd.Next(0, intPeak);

                      if (i == 14)
                      {
                          this.peakMeterCtrl1.SetData(meters1, 0, meters1.Length);
                      }
                  }


              }
              catch (Exception ex)
              {ex.ToString(); }
          }
      }

        private void timerAuxTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            if (getOSInfo().ToLower().Contains("vista") || getOSInfo().ToLower().Contains("7"))
            {
                this.peakMeterCtrl1.Visible = true;
                intPeakMultiplier = 200;
                this.timer4.Enabled = true;
                trackBar1.TickFrequency = 1;
                trackBar1.LargeChange = 1;
                trackBar1.SmallChange = 1;
                trackBar1.Minimum = 0;
                trackBar1.Maximum = 100;

                MMDeviceEnumerator enumerator = new MMDeviceEnumerator();
                device = enumerator.GetDefaultAudioEndpoint(EDataFlow.eRender, ERole.eMultimedia);
                this.trackBar1.Value = (int)(device.AudioEndpointVolume.MasterVolumeLevelScalar * 100f);

                device.AudioEndpointVolume.OnVolumeNotification += new AudioEndpointVolumeNotificationDelegate(this.AudioEndpointVolume_OnVolumeNotification);
                floatLastVol = device.AudioEndpointVolume.MasterVolumeLevelScalar;
            }
            this.strPanelFade = "HOLD";
            if (getOSInfo().ToLower().Contains("xp"))
                this.trackBar1.Value = (int)this.uintCurrVol;

            if (this._HVSCBasePath != null && this._HVSCBasePath != "")
            this.strBasePath = this._HVSCBasePath.Substring(0, this._HVSCBasePath.LastIndexOf("C64Music") + 8);
            
            this.intCurrentVolume = this.trackBar1.Value;
            this.objBackColor = this.LBL_PlayerOptions.BackColor;
            this.bolRasterBarUp1 = true;
            this.timerPlaySong.Interval = 1000.0;
            this.timerPlaySong.SynchronizingObject = this;
            this.timerPlaySong.Elapsed += new System.Timers.ElapsedEventHandler(this.timerPlaySong_tick);

            this.SettingsRegKey = this.SettingsRegKey.CreateSubKey(@"Software\SelnoZa\HVSCScanner");

            this.Text = this.strVersionString;
            this.objSIDID.Columns.Add("SIDID", typeof(string));
            this.objSIDID.Columns.Add("RelPath", typeof(string));
            this.objSIDID.PrimaryKey = new System.Data.DataColumn[] { this.objSIDID.Columns["RelPath"] };

            if (SHOWRASTERBARS)
            {
                floatRasterbar1Y = (lbl_status.Top - picBack.Top) + 5; floatRasterbar1Y_start = (lbl_status.Top - picBack.Top) + 5;
                floatRasterbar2Y = (lbl_status.Top - picBack.Top) + 20; floatRasterbar2Y_start = (lbl_status.Top - picBack.Top) + 10;
            }

            LoadSettingsFromRegistry();
        }

        private void Form1_Activated(object sender, EventArgs e)
        {
            HowTo.WebClickSound.Enabled = false;
        }

        private void Form1_Deactivate(object sender, EventArgs e)
        {
            HowTo.WebClickSound.Enabled = true;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.SaveDataGridSettings();
            HowTo.WebClickSound.Enabled = true;
            if (this.intSidPlayProcessID != 0)
                this.KillProcess(this.intSidPlayProcessID);

            
         }

        private void Form1_MouseHover(object sender, EventArgs e)
        {
            this.trackBar1.Focus();
            this.bolNoVolumeWheel = false;
        }

        private void Form1_ResizeBegin(object sender, EventArgs e)
        {
            base.SuspendLayout();
        }

        private void Form1_ResizeEnd(object sender, EventArgs e)
        {
            base.ResumeLayout();
        }

        private void btn_minimize_Click(object sender, EventArgs e)
        {
            base.WindowState = FormWindowState.Minimized;   
        }

        private void btn_maximize_Click(object sender, EventArgs e)
        {
            if (this.bolWinMaximized && !this.bolMinview)
            {
                base.WindowState = FormWindowState.Normal;
                this.bolWinMaximized = false;
            }
            else if (!this.bolWinMaximized && !this.bolMinview)
            {
                
                this.Visible = false;
                System.Windows.Forms.Application.DoEvents();
                base.WindowState = FormWindowState.Maximized;
                this.bolWinMaximized = true;
                this.Visible = true;
                

            }
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btn_abort_Click(object sender, EventArgs e)
        {
            this.bolStopAction = true;
        }
    }
}
