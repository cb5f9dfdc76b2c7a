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
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanHVSCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanSIDIDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanSTILToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanSonglengthsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.primaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.secondaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanHVSCToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.primaryToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.secondaryToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sidToolPlaylistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sIDPLAYPlaylistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.normalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.minimalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.wellToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_minimize = new System.Windows.Forms.Button();
            this.btn_close = new System.Windows.Forms.Button();
            this.picBack = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.fade_panel = new System.Windows.Forms.Panel();
            this.lbl_status = new System.Windows.Forms.Label();
            this.lbl_playtime = new System.Windows.Forms.Label();
            this.lbl_info = new System.Windows.Forms.Label();
            this.lbl_miscinfo = new System.Windows.Forms.Label();
            this.fixpos = new System.Windows.Forms.Label();
            this.peakMeterCtrl1 = new Ernzo.WinForms.Controls.PeakMeterCtrl();
            this.LBL_PlayerOptions = new randz.CustomControls.VerticalLabel();
            this.optionspanel = new System.Windows.Forms.Panel();
            this.chkbox_jukeboxmode = new System.Windows.Forms.CheckBox();
            this.chkbox_playsonglength = new System.Windows.Forms.CheckBox();
            this.chkbox_manualplaytime = new System.Windows.Forms.CheckBox();
            this.txt_deftime = new System.Windows.Forms.TextBox();
            this.chkbox_repeat = new System.Windows.Forms.CheckBox();
            this.txt_repeattimes = new System.Windows.Forms.TextBox();
            this.chkbox_hardrestart = new System.Windows.Forms.CheckBox();
            this.chkbox_randomplay = new System.Windows.Forms.CheckBox();
            this.chkbox_fadeout = new System.Windows.Forms.CheckBox();
            this.btn_prevtune = new System.Windows.Forms.Button();
            this.btn_play = new System.Windows.Forms.Button();
            this.btn_pause = new System.Windows.Forms.Button();
            this.btn_stop = new System.Windows.Forms.Button();
            this.btn_nexttune = new System.Windows.Forms.Button();
            this.btn_abort = new System.Windows.Forms.Button();
            this.lbl_subtune = new System.Windows.Forms.Label();
            this.trackBar2 = new System.Windows.Forms.TrackBar();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lbl_menu_filter = new System.Windows.Forms.Label();
            this.ddl_composers = new System.Windows.Forms.ComboBox();
            this.lbl_rowcount = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.panel_nodata = new System.Windows.Forms.Panel();
            this.panel_scanstatus = new System.Windows.Forms.Panel();
            this.lbl_Scanstatus = new System.Windows.Forms.Label();
            this.sidid_label = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button4 = new System.Windows.Forms.Button();
            this.panel_siddump = new System.Windows.Forms.Panel();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button3 = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.lbl_httpload = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.timer3 = new System.Windows.Forms.Timer(this.components);
            this.timer4 = new System.Windows.Forms.Timer(this.components);
            this.colorWithAlpha1 = new BlueActivity.Controls.ColorWithAlpha(this.components);
            this.colorWithAlpha2 = new BlueActivity.Controls.ColorWithAlpha(this.components);
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.optionspanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.tabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.panel_scanstatus.SuspendLayout();
            this.panel_siddump.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(934, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menuToolStripMenuItem
            // 
            this.menuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scanToolStripMenuItem,
            this.scanToolStripMenuItem1,
            this.scanHVSCToolStripMenuItem1,
            this.importToolStripMenuItem,
            this.settingsToolStripMenuItem});
            this.menuToolStripMenuItem.Name = "menuToolStripMenuItem";
            this.menuToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.menuToolStripMenuItem.Text = "Menu";
            // 
            // scanToolStripMenuItem
            // 
            this.scanToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scanHVSCToolStripMenuItem,
            this.scanSIDIDToolStripMenuItem,
            this.scanSTILToolStripMenuItem,
            this.scanSonglengthsToolStripMenuItem});
            this.scanToolStripMenuItem.Name = "scanToolStripMenuItem";
            this.scanToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.scanToolStripMenuItem.Text = "Scan";
            // 
            // scanHVSCToolStripMenuItem
            // 
            this.scanHVSCToolStripMenuItem.Name = "scanHVSCToolStripMenuItem";
            this.scanHVSCToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.scanHVSCToolStripMenuItem.Text = "Scan HVSC";
            this.scanHVSCToolStripMenuItem.Click += new System.EventHandler(this.scanHVSC_Click);
            // 
            // scanSIDIDToolStripMenuItem
            // 
            this.scanSIDIDToolStripMenuItem.Name = "scanSIDIDToolStripMenuItem";
            this.scanSIDIDToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.scanSIDIDToolStripMenuItem.Text = "Scan SIDID";
            this.scanSIDIDToolStripMenuItem.Click += new System.EventHandler(this.scanSIDID_Click);
            // 
            // scanSTILToolStripMenuItem
            // 
            this.scanSTILToolStripMenuItem.Name = "scanSTILToolStripMenuItem";
            this.scanSTILToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.scanSTILToolStripMenuItem.Text = "Scan STIL";
            this.scanSTILToolStripMenuItem.Click += new System.EventHandler(this.scanSTIL_Click);
            // 
            // scanSonglengthsToolStripMenuItem
            // 
            this.scanSonglengthsToolStripMenuItem.Name = "scanSonglengthsToolStripMenuItem";
            this.scanSonglengthsToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.scanSonglengthsToolStripMenuItem.Text = "Scan Songlengths";
            this.scanSonglengthsToolStripMenuItem.Click += new System.EventHandler(this.scanSongLengths_Click);
            // 
            // scanToolStripMenuItem1
            // 
            this.scanToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.primaryToolStripMenuItem,
            this.secondaryToolStripMenuItem});
            this.scanToolStripMenuItem1.Name = "scanToolStripMenuItem1";
            this.scanToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.scanToolStripMenuItem1.Text = "Load";
            // 
            // primaryToolStripMenuItem
            // 
            this.primaryToolStripMenuItem.Name = "primaryToolStripMenuItem";
            this.primaryToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.primaryToolStripMenuItem.Text = "Main playlist from MDB";
            this.primaryToolStripMenuItem.Click += new System.EventHandler(this.primaryToolStripMenuItem_Click);
            // 
            // secondaryToolStripMenuItem
            // 
            this.secondaryToolStripMenuItem.Name = "secondaryToolStripMenuItem";
            this.secondaryToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.secondaryToolStripMenuItem.Text = "Secondary playlist from MDB";
            this.secondaryToolStripMenuItem.Click += new System.EventHandler(this.secondaryToolStripMenuItem_Click);
            // 
            // scanHVSCToolStripMenuItem1
            // 
            this.scanHVSCToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.primaryToolStripMenuItem1,
            this.secondaryToolStripMenuItem1});
            this.scanHVSCToolStripMenuItem1.Name = "scanHVSCToolStripMenuItem1";
            this.scanHVSCToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.scanHVSCToolStripMenuItem1.Text = "Save";
            // 
            // primaryToolStripMenuItem1
            // 
            this.primaryToolStripMenuItem1.Name = "primaryToolStripMenuItem1";
            this.primaryToolStripMenuItem1.Size = new System.Drawing.Size(220, 22);
            this.primaryToolStripMenuItem1.Text = "Main playlist to MDB";
            this.primaryToolStripMenuItem1.Click += new System.EventHandler(this.primaryToolStripMenuItem1_Click);
            // 
            // secondaryToolStripMenuItem1
            // 
            this.secondaryToolStripMenuItem1.Name = "secondaryToolStripMenuItem1";
            this.secondaryToolStripMenuItem1.Size = new System.Drawing.Size(220, 22);
            this.secondaryToolStripMenuItem1.Text = "Secondary playlist to MDB";
            this.secondaryToolStripMenuItem1.Click += new System.EventHandler(this.secondaryToolStripMenuItem1_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sidToolPlaylistToolStripMenuItem,
            this.sIDPLAYPlaylistToolStripMenuItem});
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.importToolStripMenuItem.Text = "Import";
            // 
            // sidToolPlaylistToolStripMenuItem
            // 
            this.sidToolPlaylistToolStripMenuItem.Name = "sidToolPlaylistToolStripMenuItem";
            this.sidToolPlaylistToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.sidToolPlaylistToolStripMenuItem.Text = "SidTool playlist (.stl)";
            this.sidToolPlaylistToolStripMenuItem.Click += new System.EventHandler(this.sidToolPlaylistToolStripMenuItem_Click);
            // 
            // sIDPLAYPlaylistToolStripMenuItem
            // 
            this.sIDPLAYPlaylistToolStripMenuItem.Name = "sIDPLAYPlaylistToolStripMenuItem";
            this.sIDPLAYPlaylistToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.sIDPLAYPlaylistToolStripMenuItem.Text = "SIDPLAY playlist (.spl)";
            this.sIDPLAYPlaylistToolStripMenuItem.Click += new System.EventHandler(this.sIDPLAYPlaylistToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.settingsToolStripMenuItem.Text = "Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.Settings_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.normalToolStripMenuItem,
            this.minimalToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // normalToolStripMenuItem
            // 
            this.normalToolStripMenuItem.Name = "normalToolStripMenuItem";
            this.normalToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.normalToolStripMenuItem.Text = "Normal";
            this.normalToolStripMenuItem.Click += new System.EventHandler(this.NormalView_Click);
            // 
            // minimalToolStripMenuItem
            // 
            this.minimalToolStripMenuItem.Name = "minimalToolStripMenuItem";
            this.minimalToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.minimalToolStripMenuItem.Text = "Minimal";
            this.minimalToolStripMenuItem.Click += new System.EventHandler(this.MinimalView_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wellToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(24, 20);
            this.toolStripMenuItem1.Text = "?";
            // 
            // wellToolStripMenuItem
            // 
            this.wellToolStripMenuItem.Name = "wellToolStripMenuItem";
            this.wellToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.wellToolStripMenuItem.Text = "Info";
            this.wellToolStripMenuItem.Click += new System.EventHandler(this.Info_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.panel1.Controls.Add(this.btn_minimize);
            this.panel1.Controls.Add(this.btn_close);
            this.panel1.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.panel1.Location = new System.Drawing.Point(200, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(734, 24);
            this.panel1.TabIndex = 1;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // btn_minimize
            // 
            this.btn_minimize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_minimize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btn_minimize.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_minimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_minimize.ForeColor = System.Drawing.Color.White;
            this.btn_minimize.Location = new System.Drawing.Point(664, 0);
            this.btn_minimize.Name = "btn_minimize";
            this.btn_minimize.Size = new System.Drawing.Size(32, 23);
            this.btn_minimize.TabIndex = 0;
            this.btn_minimize.TabStop = false;
            this.btn_minimize.Text = "_";
            this.btn_minimize.UseVisualStyleBackColor = false;
            this.btn_minimize.Click += new System.EventHandler(this.btn_minimize_Click);
            // 
            // btn_close
            // 
            this.btn_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btn_close.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_close.ForeColor = System.Drawing.Color.White;
            this.btn_close.Location = new System.Drawing.Point(699, 0);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(32, 23);
            this.btn_close.TabIndex = 1;
            this.btn_close.TabStop = false;
            this.btn_close.Text = "X";
            this.btn_close.UseVisualStyleBackColor = false;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // picBack
            // 
            this.picBack.BackColor = System.Drawing.Color.Black;
            this.picBack.Location = new System.Drawing.Point(0, 24);
            this.picBack.Name = "picBack";
            this.picBack.Size = new System.Drawing.Size(600, 130);
            this.picBack.TabIndex = 2;
            this.picBack.TabStop = false;
            this.picBack.Paint += new System.Windows.Forms.PaintEventHandler(this.picBack_Paint);
            this.picBack.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picBack_MouseClick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.Location = new System.Drawing.Point(600, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(334, 130);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.BackgroundImage = new System.Drawing.Bitmap(601, 15);
            this.pictureBox2.Location = new System.Drawing.Point(0, 109);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(601, 15);
            this.pictureBox2.TabIndex = 4;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            // 
            // fade_panel
            // 
            this.fade_panel.BackColor = System.Drawing.Color.Black;
            this.fade_panel.Location = new System.Drawing.Point(0, 39);
            this.fade_panel.Name = "fade_panel";
            this.fade_panel.Size = new System.Drawing.Size(600, 50);
            this.fade_panel.TabIndex = 5;
            this.fade_panel.Visible = false;
            // 
            // lbl_status
            // 
            this.lbl_status.BackColor = System.Drawing.Color.Black;
            this.lbl_status.Font = new System.Drawing.Font("Microsoft Sans Serif", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_status.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(122)))), ((int)(((byte)(222)))));
            this.lbl_status.Location = new System.Drawing.Point(10, 109);
            this.lbl_status.Name = "lbl_status";
            this.lbl_status.Size = new System.Drawing.Size(180, 13);
            this.lbl_status.TabIndex = 6;
            // 
            // lbl_playtime
            // 
            this.lbl_playtime.BackColor = System.Drawing.Color.Black;
            this.lbl_playtime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(122)))), ((int)(((byte)(222)))));
            this.lbl_playtime.Location = new System.Drawing.Point(35, 116);
            this.lbl_playtime.Name = "lbl_playtime";
            this.lbl_playtime.Size = new System.Drawing.Size(100, 13);
            this.lbl_playtime.TabIndex = 7;
            // 
            // lbl_info
            // 
            this.lbl_info.BackColor = System.Drawing.Color.Black;
            this.lbl_info.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(122)))), ((int)(((byte)(222)))));
            this.lbl_info.Location = new System.Drawing.Point(140, 116);
            this.lbl_info.Name = "lbl_info";
            this.lbl_info.Size = new System.Drawing.Size(290, 13);
            this.lbl_info.TabIndex = 8;
            // 
            // lbl_miscinfo
            // 
            this.lbl_miscinfo.BackColor = System.Drawing.Color.Black;
            this.lbl_miscinfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_miscinfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(122)))), ((int)(((byte)(222)))));
            this.lbl_miscinfo.Location = new System.Drawing.Point(435, 116);
            this.lbl_miscinfo.Name = "lbl_miscinfo";
            this.lbl_miscinfo.Size = new System.Drawing.Size(160, 13);
            this.lbl_miscinfo.TabIndex = 9;
            // 
            // fixpos
            // 
            this.fixpos.Location = new System.Drawing.Point(205, 116);
            this.fixpos.Name = "fixpos";
            this.fixpos.Size = new System.Drawing.Size(0, 0);
            this.fixpos.TabIndex = 10;
            this.fixpos.Visible = false;
            // 
            // peakMeterCtrl1
            // 
            this.peakMeterCtrl1.BackColor = System.Drawing.Color.Black;
            this.peakMeterCtrl1.BandsCount = 15;
            this.peakMeterCtrl1.LEDCount = 15;
            this.peakMeterCtrl1.Location = new System.Drawing.Point(606, 30);
            this.peakMeterCtrl1.Name = "peakMeterCtrl1";
            this.peakMeterCtrl1.Size = new System.Drawing.Size(80, 118);
            this.peakMeterCtrl1.TabIndex = 11;
            this.peakMeterCtrl1.Visible = false;
            // 
            // LBL_PlayerOptions
            // 
            this.LBL_PlayerOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_PlayerOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.LBL_PlayerOptions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LBL_PlayerOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_PlayerOptions.ForeColor = System.Drawing.Color.White;
            this.LBL_PlayerOptions.Location = new System.Drawing.Point(912, 24);
            this.LBL_PlayerOptions.Name = "LBL_PlayerOptions";
            this.LBL_PlayerOptions.Size = new System.Drawing.Size(22, 154);
            this.LBL_PlayerOptions.TabIndex = 12;
            this.LBL_PlayerOptions.Text = "PLAYER OPTIONS";
            this.LBL_PlayerOptions.MouseClick += new System.Windows.Forms.MouseEventHandler(this.LBL_PlayerOptions_MouseClick);
            // 
            // optionspanel
            // 
            this.optionspanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.optionspanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.optionspanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.optionspanel.Controls.Add(this.chkbox_jukeboxmode);
            this.optionspanel.Controls.Add(this.chkbox_playsonglength);
            this.optionspanel.Controls.Add(this.chkbox_manualplaytime);
            this.optionspanel.Controls.Add(this.txt_deftime);
            this.optionspanel.Controls.Add(this.chkbox_repeat);
            this.optionspanel.Controls.Add(this.txt_repeattimes);
            this.optionspanel.Controls.Add(this.chkbox_hardrestart);
            this.optionspanel.Controls.Add(this.chkbox_randomplay);
            this.optionspanel.Controls.Add(this.chkbox_fadeout);
            this.optionspanel.Location = new System.Drawing.Point(690, 24);
            this.optionspanel.Name = "optionspanel";
            this.optionspanel.Size = new System.Drawing.Size(222, 154);
            this.optionspanel.TabIndex = 13;
            this.optionspanel.Visible = false;
            // 
            // chkbox_jukeboxmode
            // 
            this.chkbox_jukeboxmode.ForeColor = System.Drawing.Color.Gainsboro;
            this.chkbox_jukeboxmode.Location = new System.Drawing.Point(6, 3);
            this.chkbox_jukeboxmode.Name = "chkbox_jukeboxmode";
            this.chkbox_jukeboxmode.Size = new System.Drawing.Size(200, 20);
            this.chkbox_jukeboxmode.TabIndex = 0;
            this.chkbox_jukeboxmode.Text = "Jukebox mode (autoplay)";
            this.chkbox_jukeboxmode.CheckedChanged += new System.EventHandler(this.chkbox_jukeboxmode_CheckedChanged);
            // 
            // chkbox_playsonglength
            // 
            this.chkbox_playsonglength.ForeColor = System.Drawing.Color.Gainsboro;
            this.chkbox_playsonglength.Location = new System.Drawing.Point(6, 24);
            this.chkbox_playsonglength.Name = "chkbox_playsonglength";
            this.chkbox_playsonglength.Size = new System.Drawing.Size(200, 20);
            this.chkbox_playsonglength.TabIndex = 1;
            this.chkbox_playsonglength.Text = "Play song length";
            this.chkbox_playsonglength.CheckedChanged += new System.EventHandler(this.chkbox_playsonglength_CheckedChanged);
            // 
            // chkbox_manualplaytime
            // 
            this.chkbox_manualplaytime.ForeColor = System.Drawing.Color.Gainsboro;
            this.chkbox_manualplaytime.Location = new System.Drawing.Point(6, 45);
            this.chkbox_manualplaytime.Name = "chkbox_manualplaytime";
            this.chkbox_manualplaytime.Size = new System.Drawing.Size(140, 20);
            this.chkbox_manualplaytime.TabIndex = 2;
            this.chkbox_manualplaytime.Text = "Play time (sec/m:ss)";
            this.chkbox_manualplaytime.CheckedChanged += new System.EventHandler(this.chkbox_manualplaytime_CheckedChanged);
            // 
            // txt_deftime
            // 
            this.txt_deftime.Enabled = false;
            this.txt_deftime.Location = new System.Drawing.Point(150, 45);
            this.txt_deftime.Name = "txt_deftime";
            this.txt_deftime.Size = new System.Drawing.Size(62, 20);
            this.txt_deftime.TabIndex = 3;
            this.txt_deftime.Leave += new System.EventHandler(this.txt_deftime_Leave);
            // 
            // chkbox_repeat
            // 
            this.chkbox_repeat.ForeColor = System.Drawing.Color.Gainsboro;
            this.chkbox_repeat.Location = new System.Drawing.Point(6, 67);
            this.chkbox_repeat.Name = "chkbox_repeat";
            this.chkbox_repeat.Size = new System.Drawing.Size(140, 20);
            this.chkbox_repeat.TabIndex = 4;
            this.chkbox_repeat.Text = "Repeat (times)";
            this.chkbox_repeat.CheckedChanged += new System.EventHandler(this.chkbox_repeat_CheckedChanged);
            // 
            // txt_repeattimes
            // 
            this.txt_repeattimes.Enabled = false;
            this.txt_repeattimes.Location = new System.Drawing.Point(150, 67);
            this.txt_repeattimes.Name = "txt_repeattimes";
            this.txt_repeattimes.Size = new System.Drawing.Size(62, 20);
            this.txt_repeattimes.TabIndex = 5;
            this.txt_repeattimes.Leave += new System.EventHandler(this.txt_repeattimes_Leave);
            // 
            // chkbox_hardrestart
            // 
            this.chkbox_hardrestart.Enabled = false;
            this.chkbox_hardrestart.ForeColor = System.Drawing.Color.Gainsboro;
            this.chkbox_hardrestart.Location = new System.Drawing.Point(22, 88);
            this.chkbox_hardrestart.Name = "chkbox_hardrestart";
            this.chkbox_hardrestart.Size = new System.Drawing.Size(190, 20);
            this.chkbox_hardrestart.TabIndex = 6;
            this.chkbox_hardrestart.Text = "Hard restart on repeat";
            this.chkbox_hardrestart.CheckedChanged += new System.EventHandler(this.chkbox_hardrestart_CheckedChanged);
            // 
            // chkbox_randomplay
            // 
            this.chkbox_randomplay.ForeColor = System.Drawing.Color.Gainsboro;
            this.chkbox_randomplay.Location = new System.Drawing.Point(6, 109);
            this.chkbox_randomplay.Name = "chkbox_randomplay";
            this.chkbox_randomplay.Size = new System.Drawing.Size(200, 20);
            this.chkbox_randomplay.TabIndex = 7;
            this.chkbox_randomplay.Text = "Random play";
            this.chkbox_randomplay.CheckedChanged += new System.EventHandler(this.chkbox_randomplay_CheckedChanged);
            // 
            // chkbox_fadeout
            // 
            this.chkbox_fadeout.ForeColor = System.Drawing.Color.Gainsboro;
            this.chkbox_fadeout.Location = new System.Drawing.Point(6, 130);
            this.chkbox_fadeout.Name = "chkbox_fadeout";
            this.chkbox_fadeout.Size = new System.Drawing.Size(200, 20);
            this.chkbox_fadeout.TabIndex = 8;
            this.chkbox_fadeout.Text = "Fade out at end of tune";
            this.chkbox_fadeout.CheckedChanged += new System.EventHandler(this.chkbox_fadeout_CheckedChanged);
            // 
            // btn_prevtune
            // 
            this.btn_prevtune.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btn_prevtune.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_prevtune.ForeColor = System.Drawing.Color.White;
            this.btn_prevtune.Location = new System.Drawing.Point(4, 155);
            this.btn_prevtune.Name = "btn_prevtune";
            this.btn_prevtune.Size = new System.Drawing.Size(46, 23);
            this.btn_prevtune.TabIndex = 14;
            this.btn_prevtune.Text = "Prev";
            this.btn_prevtune.UseVisualStyleBackColor = false;
            this.btn_prevtune.Click += new System.EventHandler(this.btn_prevtune_Click);
            // 
            // btn_play
            // 
            this.btn_play.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btn_play.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_play.ForeColor = System.Drawing.Color.White;
            this.btn_play.Location = new System.Drawing.Point(52, 155);
            this.btn_play.Name = "btn_play";
            this.btn_play.Size = new System.Drawing.Size(46, 23);
            this.btn_play.TabIndex = 15;
            this.btn_play.Text = "Play";
            this.btn_play.UseVisualStyleBackColor = false;
            this.btn_play.Click += new System.EventHandler(this.btn_play_Click);
            // 
            // btn_pause
            // 
            this.btn_pause.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btn_pause.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_pause.ForeColor = System.Drawing.Color.White;
            this.btn_pause.Location = new System.Drawing.Point(52, 155);
            this.btn_pause.Name = "btn_pause";
            this.btn_pause.Size = new System.Drawing.Size(46, 23);
            this.btn_pause.TabIndex = 16;
            this.btn_pause.Text = "Pause";
            this.btn_pause.UseVisualStyleBackColor = false;
            this.btn_pause.Visible = false;
            this.btn_pause.Click += new System.EventHandler(this.btn_unpause_Click);
            // 
            // btn_stop
            // 
            this.btn_stop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btn_stop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_stop.ForeColor = System.Drawing.Color.White;
            this.btn_stop.Location = new System.Drawing.Point(100, 155);
            this.btn_stop.Name = "btn_stop";
            this.btn_stop.Size = new System.Drawing.Size(46, 23);
            this.btn_stop.TabIndex = 17;
            this.btn_stop.Text = "Stop";
            this.btn_stop.UseVisualStyleBackColor = false;
            this.btn_stop.Click += new System.EventHandler(this.btn_stop_Click);
            // 
            // btn_nexttune
            // 
            this.btn_nexttune.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btn_nexttune.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_nexttune.ForeColor = System.Drawing.Color.White;
            this.btn_nexttune.Location = new System.Drawing.Point(148, 155);
            this.btn_nexttune.Name = "btn_nexttune";
            this.btn_nexttune.Size = new System.Drawing.Size(46, 23);
            this.btn_nexttune.TabIndex = 18;
            this.btn_nexttune.Text = "Next";
            this.btn_nexttune.UseVisualStyleBackColor = false;
            this.btn_nexttune.Click += new System.EventHandler(this.btn_nexttune_Click);
            // 
            // btn_abort
            // 
            this.btn_abort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btn_abort.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_abort.ForeColor = System.Drawing.Color.Orange;
            this.btn_abort.Location = new System.Drawing.Point(198, 155);
            this.btn_abort.Name = "btn_abort";
            this.btn_abort.Size = new System.Drawing.Size(50, 23);
            this.btn_abort.TabIndex = 19;
            this.btn_abort.Text = "Abort";
            this.btn_abort.UseVisualStyleBackColor = false;
            this.btn_abort.Visible = false;
            this.btn_abort.Click += new System.EventHandler(this.btn_abort_Click);
            // 
            // lbl_subtune
            // 
            this.lbl_subtune.ForeColor = System.Drawing.Color.Gainsboro;
            this.lbl_subtune.Location = new System.Drawing.Point(252, 159);
            this.lbl_subtune.Name = "lbl_subtune";
            this.lbl_subtune.Size = new System.Drawing.Size(26, 15);
            this.lbl_subtune.TabIndex = 20;
            this.lbl_subtune.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_subtune.Visible = false;
            // 
            // trackBar2
            // 
            this.trackBar2.AutoSize = false;
            this.trackBar2.LargeChange = 1;
            this.trackBar2.Location = new System.Drawing.Point(280, 155);
            this.trackBar2.Name = "trackBar2";
            this.trackBar2.Size = new System.Drawing.Size(150, 23);
            this.trackBar2.TabIndex = 21;
            this.trackBar2.TabStop = false;
            this.trackBar2.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar2.Visible = false;
            this.trackBar2.Scroll += new System.EventHandler(this.trackBar2_Scroll);
            // 
            // trackBar1
            // 
            this.trackBar1.AutoSize = false;
            this.trackBar1.LargeChange = 5000;
            this.trackBar1.Location = new System.Drawing.Point(446, 155);
            this.trackBar1.Maximum = 65535;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(150, 23);
            this.trackBar1.SmallChange = 1000;
            this.trackBar1.TabIndex = 22;
            this.trackBar1.TabStop = false;
            this.trackBar1.TickFrequency = 5000;
            this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            this.trackBar1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.trackBar1_MouseWheel);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tabControl1.Location = new System.Drawing.Point(0, 180);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(260, 24);
            this.tabControl1.TabIndex = 23;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(252, 0);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Main playlist";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(252, 0);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Secondary playlist";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // lbl_menu_filter
            // 
            this.lbl_menu_filter.AutoSize = true;
            this.lbl_menu_filter.ForeColor = System.Drawing.Color.Gainsboro;
            this.lbl_menu_filter.Location = new System.Drawing.Point(270, 185);
            this.lbl_menu_filter.Name = "lbl_menu_filter";
            this.lbl_menu_filter.Size = new System.Drawing.Size(29, 13);
            this.lbl_menu_filter.TabIndex = 24;
            this.lbl_menu_filter.Text = "Filter";
            // 
            // ddl_composers
            // 
            this.ddl_composers.FormattingEnabled = true;
            this.ddl_composers.Location = new System.Drawing.Point(310, 181);
            this.ddl_composers.Name = "ddl_composers";
            this.ddl_composers.Size = new System.Drawing.Size(240, 21);
            this.ddl_composers.TabIndex = 25;
            this.ddl_composers.SelectedIndexChanged += new System.EventHandler(this.ddl_composers_SelectedIndexChanged);
            this.ddl_composers.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ddl_composers_KeyUp);
            // 
            // lbl_rowcount
            // 
            this.lbl_rowcount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_rowcount.ForeColor = System.Drawing.Color.Gainsboro;
            this.lbl_rowcount.Location = new System.Drawing.Point(764, 185);
            this.lbl_rowcount.Name = "lbl_rowcount";
            this.lbl_rowcount.Size = new System.Drawing.Size(166, 15);
            this.lbl_rowcount.TabIndex = 26;
            this.lbl_rowcount.Text = "Entries : 0";
            this.lbl_rowcount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(0, 204);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(934, 232);
            this.dataGridView1.TabIndex = 27;
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridView1_Scroll);
            this.dataGridView1.Sorted += new System.EventHandler(this.dataGridView1_Sorted);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyUp);
            this.dataGridView1.MouseHover += new System.EventHandler(this.dataGridView1_MouseHover);
            this.dataGridView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseMove);
            this.dataGridView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseUp);
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToDeleteRows = false;
            this.dataGridView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView2.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Location = new System.Drawing.Point(0, 204);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.ReadOnly = true;
            this.dataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView2.Size = new System.Drawing.Size(934, 232);
            this.dataGridView2.TabIndex = 28;
            this.dataGridView2.Visible = false;
            this.dataGridView2.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView2_RowsAdded);
            this.dataGridView2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView2_MouseUp);
            // 
            // panel_nodata
            // 
            this.panel_nodata.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_nodata.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.panel_nodata.Location = new System.Drawing.Point(0, 204);
            this.panel_nodata.Name = "panel_nodata";
            this.panel_nodata.Size = new System.Drawing.Size(934, 232);
            this.panel_nodata.TabIndex = 29;
            this.panel_nodata.Visible = false;
            // 
            // panel_scanstatus
            // 
            this.panel_scanstatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.panel_scanstatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_scanstatus.Controls.Add(this.lbl_Scanstatus);
            this.panel_scanstatus.Controls.Add(this.sidid_label);
            this.panel_scanstatus.Controls.Add(this.progressBar1);
            this.panel_scanstatus.Controls.Add(this.button4);
            this.panel_scanstatus.Location = new System.Drawing.Point(242, 240);
            this.panel_scanstatus.Name = "panel_scanstatus";
            this.panel_scanstatus.Size = new System.Drawing.Size(450, 110);
            this.panel_scanstatus.TabIndex = 30;
            this.panel_scanstatus.Visible = false;
            // 
            // lbl_Scanstatus
            // 
            this.lbl_Scanstatus.ForeColor = System.Drawing.Color.Gainsboro;
            this.lbl_Scanstatus.Location = new System.Drawing.Point(10, 10);
            this.lbl_Scanstatus.Name = "lbl_Scanstatus";
            this.lbl_Scanstatus.Size = new System.Drawing.Size(428, 16);
            this.lbl_Scanstatus.TabIndex = 0;
            this.lbl_Scanstatus.Text = "Scanning...";
            // 
            // sidid_label
            // 
            this.sidid_label.ForeColor = System.Drawing.Color.Gainsboro;
            this.sidid_label.Location = new System.Drawing.Point(10, 30);
            this.sidid_label.Name = "sidid_label";
            this.sidid_label.Size = new System.Drawing.Size(428, 16);
            this.sidid_label.TabIndex = 1;
            this.sidid_label.Text = "Scanning SIDID signatures...";
            this.sidid_label.Visible = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(10, 52);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(428, 20);
            this.progressBar1.TabIndex = 2;
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(363, 78);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 23);
            this.button4.TabIndex = 3;
            this.button4.Text = "Abort";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // panel_siddump
            // 
            this.panel_siddump.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_siddump.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.panel_siddump.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_siddump.Controls.Add(this.listBox1);
            this.panel_siddump.Controls.Add(this.button3);
            this.panel_siddump.Location = new System.Drawing.Point(20, 182);
            this.panel_siddump.Name = "panel_siddump";
            this.panel_siddump.Size = new System.Drawing.Size(894, 246);
            this.panel_siddump.TabIndex = 31;
            this.panel_siddump.Visible = false;
            // 
            // listBox1
            // 
            this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox1.BackColor = System.Drawing.Color.Black;
            this.listBox1.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox1.ForeColor = System.Drawing.Color.Gainsboro;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.IntegralHeight = false;
            this.listBox1.Location = new System.Drawing.Point(5, 5);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(882, 204);
            this.listBox1.TabIndex = 0;
            // 
            // button3
            // 
            this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(812, 215);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 1;
            this.button3.Text = "Close";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.webBrowser1);
            this.panel3.Controls.Add(this.lbl_httpload);
            this.panel3.Controls.Add(this.button2);
            this.panel3.Location = new System.Drawing.Point(10, 30);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(914, 400);
            this.panel3.TabIndex = 32;
            this.panel3.Visible = false;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowser1.Location = new System.Drawing.Point(5, 5);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(902, 356);
            this.webBrowser1.TabIndex = 0;
            // 
            // lbl_httpload
            // 
            this.lbl_httpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_httpload.ForeColor = System.Drawing.Color.Gainsboro;
            this.lbl_httpload.Location = new System.Drawing.Point(5, 372);
            this.lbl_httpload.Name = "lbl_httpload";
            this.lbl_httpload.Size = new System.Drawing.Size(300, 16);
            this.lbl_httpload.TabIndex = 1;
            this.lbl_httpload.Text = "Loading from CSDb...";
            this.lbl_httpload.Visible = false;
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(832, 368);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Close";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Location = new System.Drawing.Point(267, 118);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(400, 200);
            this.panel2.TabIndex = 33;
            this.panel2.Visible = false;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Gainsboro;
            this.label1.Location = new System.Drawing.Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(378, 150);
            this.label1.TabIndex = 0;
            this.label1.Text = "HVSC Scanner\r\n\r\nScans a local copy of the High Voltage SID Collection (HVSC) " +
    "into a playlist database, adds STIL comments, song lengths and SIDID player sign" +
    "atures, and plays the tunes through an external SID player.\r\n\r\nDouble-click a t" +
    "une to play it; right-click the list for more options.";
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(313, 166);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Enabled = true;
            this.timer2.Interval = 20;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // timer3
            // 
            this.timer3.Interval = 100;
            this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
            // 
            // timer4
            // 
            this.timer4.Interval = 50;
            this.timer4.Tick += new System.EventHandler(this.timer4_Tick);
            // 
            // colorWithAlpha1
            // 
            this.colorWithAlpha1.Alpha = 255;
            this.colorWithAlpha1.Color = System.Drawing.Color.Black;
            // 
            // colorWithAlpha2
            // 
            this.colorWithAlpha2.Alpha = 128;
            this.colorWithAlpha2.Color = System.Drawing.Color.White;
            // 
            // Form1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.ClientSize = new System.Drawing.Size(934, 436);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel_siddump);
            this.Controls.Add(this.panel_scanstatus);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.optionspanel);
            this.Controls.Add(this.LBL_PlayerOptions);
            this.Controls.Add(this.peakMeterCtrl1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btn_prevtune);
            this.Controls.Add(this.btn_play);
            this.Controls.Add(this.btn_pause);
            this.Controls.Add(this.btn_stop);
            this.Controls.Add(this.btn_nexttune);
            this.Controls.Add(this.btn_abort);
            this.Controls.Add(this.lbl_subtune);
            this.Controls.Add(this.trackBar2);
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.lbl_menu_filter);
            this.Controls.Add(this.ddl_composers);
            this.Controls.Add(this.lbl_rowcount);
            this.Controls.Add(this.panel_nodata);
            this.Controls.Add(this.dataGridView2);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.picBack);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.fade_panel);
            this.Controls.Add(this.fixpos);
            this.Controls.Add(this.lbl_status);
            this.Controls.Add(this.lbl_playtime);
            this.Controls.Add(this.lbl_info);
            this.Controls.Add(this.lbl_miscinfo);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(400, 150);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HVSC Scanner";
            this.Activated += new System.EventHandler(this.Form1_Activated);
            this.Deactivate += new System.EventHandler(this.Form1_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResizeBegin += new System.EventHandler(this.Form1_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.Form1_ResizeEnd);
            this.MouseHover += new System.EventHandler(this.Form1_MouseHover);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.optionspanel.ResumeLayout(false);
            this.optionspanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.panel_scanstatus.ResumeLayout(false);
            this.panel_siddump.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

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
            string output = GetSIDDUMPOutput(strBasePath + @"\" + CurrentSidTune.relpath);
            this.listBox1.Items.Clear();
            this.panel_siddump.Show();

        ArrayList oOut = new ArrayList();
                                                                    
        oOut.AddRange(System.Text.RegularExpressions.Regex.Split(output, System.Environment.NewLine));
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
            if (string.IsNullOrEmpty(this._HVSCBasePath))
            {
                MessageBox.Show("HVSC Basepath not defined");
            }
            else
            {
                try
                {
                    btn_abort.Visible = true;
                    bolStopAction = false;

                    this.objRUNTIMES.Clear();
                    this.objSIDID.Clear();
                    this.objBACKUP.Clear();
                    this.objSTIL.Clear();
                    this.objHVSC.Clear();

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

                
                if (this.PLAYDEFTIME)
                {
                        this.intPlayDuration = this.DEFTIME;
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
                                    int intPlayedBefore = this.intTimesPlayed;
                                    this.KillProcess(this.intSidPlayProcessID);
                                    this.intSidPlayProcessID = this.PlaySid(strBasePath + @"\" + this.dataGridView1.Rows[this.intCurrentTuneInDataGridView].Cells[9].Value.ToString(), 0);
                                    // PlaySid starts each tune's count at 1; a restart keeps it.
                                    this.intTimesPlayed = intPlayedBefore;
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

          if (this.peakcount > NumLEDS)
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
              catch (Exception)
              { }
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
                this.trackBar1.Value = this.uintCurrVol;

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
