/*
 * A snapshot of every text box and check box is taken each time the form becomes visible, and it
 * is the only way back to the shown values. The Cancel handler and the closing step both restore
 * from it, and each restore empties it, so whichever runs second finds nothing to do. OK saves and
 * then empties it, so closing keeps the new values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace HVSCScanner
{
    /// <summary>
    /// Settings dialog. Form1 keeps one instance, sets the properties and calls ShowDialog.
    /// The properties read and write the controls directly. OK writes the values to
    /// HVSC_Manager.Properties.Settings.Default and saves them; Cancel (or closing the window)
    /// puts back the values the properties had when the dialog was shown.
    /// </summary>
    public class SettingsForm : Form
    {
        #region Props
        /// <summary>
        /// Null becomes an empty string, so callers can pass an unset setting and the getter
        /// returns "" rather than null.
        /// </summary>
        public string HVSCBasePath
        {
            get { return txt_hvscpath.Text; }
            set { txt_hvscpath.Text = value ?? ""; }
        }

        public string SIDPLAYPath
        {
            get { return txt_sidplaypath.Text; }
            set { txt_sidplaypath.Text = value ?? ""; }
        }

        public string SIDPLAYDOSPath
        {
            get { return txt_sidplaydospath.Text; }
            set { txt_sidplaydospath.Text = value ?? ""; }
        }

        public string SIDDUMPPath
        {
            get { return txt_siddumppath.Text; }
            set { txt_siddumppath.Text = value ?? ""; }
        }

        public string SIDIDPath
        {
            get { return txt_sididpath.Text; }
            set { txt_sididpath.Text = value ?? ""; }
        }

        public string AUTOLOADPLAYLISTPATH
        {
            get { return txt_autoloadpath.Text; }
            set { txt_autoloadpath.Text = value ?? ""; }
        }

        public bool SCANSTIL
        {
            get { return chk_scanstil.Checked; }
            set { chk_scanstil.Checked = value; }
        }

        public bool SCANSNGLength
        {
            get { return chk_scansnglength.Checked; }
            set { chk_scansnglength.Checked = value; }
        }

        public bool SCANSIDID
        {
            get { return chk_scansidid.Checked; }
            set { chk_scansidid.Checked = value; }
        }

        public bool SHOWRASTERBARS
        {
            get { return chk_rasterbars.Checked; }
            set { chk_rasterbars.Checked = value; }
        }

        public bool AUTOLOADPLAYLIST
        {
            get { return chk_autoload.Checked; }
            set { chk_autoload.Checked = value; }
        }
        #endregion

        #region Snapshot
        // What the text boxes and check boxes held when the dialog was shown; put back on Cancel.
        private readonly Dictionary<Control, object> shownValues = new Dictionary<Control, object>();

        /// <summary>
        /// Clears first, so a form shown several times keeps only the latest values; labels and
        /// buttons are skipped because only TextBox text and CheckBox state are stored.
        /// </summary>
        private void TakeSnapshot()
        {
            shownValues.Clear();
            // Walks only the form's direct children; this reaches every input because
            // InitializeComponent adds each text box and check box straight to the form.
            foreach (Control c in Controls)
            {
                if (c is TextBox) shownValues[c] = c.Text;
                else if (c is CheckBox) shownValues[c] = ((CheckBox)c).Checked;
            }
        }

        /// <summary>
        /// Writes each value back by the control's type, then empties the dictionary, so a second
        /// call before the next snapshot changes nothing.
        /// </summary>
        private void RestoreSnapshot()
        {
            foreach (KeyValuePair<Control, object> shown in shownValues)
            {
                if (shown.Key is CheckBox) ((CheckBox)shown.Key).Checked = (bool)shown.Value;
                else shown.Key.Text = (string)shown.Value;
            }
            shownValues.Clear();
        }
        #endregion

        public SettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fires both when the form is shown and when it is hidden at close; only the shown side
        /// may snapshot, or closing would replace the values to restore.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The controls already hold the property values; remember them for Cancel.
            if (Visible) TakeSnapshot();
        }

        /// <summary>
        /// The base call raises FormClosing first, so a handler that sets e.Cancel keeps the dialog
        /// open with its edits intact.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Only a close that really happens and is not OK restores; closing a modal dialog with
            // the title bar's X gives it the Cancel result, so that restores too.
            if (!e.Cancel && DialogResult != DialogResult.OK) RestoreSnapshot();
        }

        /// <summary>
        /// Runs before the dialog closes; the button's DialogResult of OK then ends ShowDialog.
        /// </summary>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            SaveSettings();
            // Emptying the snapshot leaves nothing for the closing step to undo, even if Save
            // failed.
            shownValues.Clear();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Escape lands here too, because the form's CancelButton clicks this button; this
            // restore empties the snapshot, so the closing step after it puts nothing back.
            RestoreSnapshot();
        }

        private void SaveSettings()
        {
            // Settings.Default is one shared instance, so the rest of the program sees the new
            // values at once, whether or not Save succeeds.
            HVSC_Manager.Properties.Settings s = HVSC_Manager.Properties.Settings.Default;
            s.HVSCPath = HVSCBasePath;
            s.SidPlayPath = SIDPLAYPath;
            s.SidPlayDOSPath = SIDPLAYDOSPath;
            s.SIDDUMPPath = SIDDUMPPath;
            s.SIDIDPath = SIDIDPath;
            s.SCANSTIL = BoolText(SCANSTIL);
            s.SCANSNGlength = BoolText(SCANSNGLength);
            s.SCANSIDID = BoolText(SCANSIDID);
            s.SHOWRASTERBARS = BoolText(SHOWRASTERBARS);
            s.AUTOLOADPLAYLIST = BoolText(AUTOLOADPLAYLIST);
            s.AUTOLOADPLAYLISTPATH = AUTOLOADPLAYLISTPATH;
            // A failed save only shows a message; the dialog still closes with OK and the unsaved
            // values stay in memory for this run.
            try
            {
                s.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not save settings: " + ex.Message);
            }
        }

        /// <summary>
        /// Gives lower-case text, where bool.ToString would give "True" or "False".
        /// </summary>
        private static string BoolText(bool value)
        {
            return value ? "true" : "false";
        }

        #region Browse
        private const string ProgramFilter = "Programs (*.exe)|*.exe|All files (*.*)|*.*";
        private const string AllFilter = "All files (*.*)|*.*";

        /// <summary>
        /// Opens a file picker at the file already named in target and writes the picked path back
        /// only when the user confirms.
        /// </summary>
        private void BrowseFile(TextBox target, string title, string filter)
        {
            using (OpenFileDialog fd = new OpenFileDialog())
            {
                fd.Title = title;
                fd.Filter = filter;
                fd.CheckFileExists = true;
                // Path methods throw on characters not allowed in a path, so text typed by hand
                // must not stop the picker from opening.
                try
                {
                    if (target.Text != "" && File.Exists(target.Text))
                    {
                        fd.InitialDirectory = Path.GetDirectoryName(target.Text);
                        fd.FileName = Path.GetFileName(target.Text);
                    }
                }
                catch (Exception)
                {
                    // An invalid path in the box just means no initial directory.
                }
                if (fd.ShowDialog(this) == DialogResult.OK) target.Text = fd.FileName;
            }
        }

        private void btn_browsehvsc_Click(object sender, EventArgs e)
        {
            // Same pattern as BrowseFile, but for a folder: it opens at the current folder when
            // that exists and offers no way to create new folders.
            using (FolderBrowserDialog fb = new FolderBrowserDialog())
            {
                fb.Description = "Select the HVSC C64Music folder";
                fb.ShowNewFolderButton = false;
                if (txt_hvscpath.Text != "" && Directory.Exists(txt_hvscpath.Text))
                    fb.SelectedPath = txt_hvscpath.Text;
                if (fb.ShowDialog(this) == DialogResult.OK) txt_hvscpath.Text = fb.SelectedPath;
            }
        }

        private void btn_browsesidplay_Click(object sender, EventArgs e)
        {
            BrowseFile(txt_sidplaypath, "Select SIDPLAY player", ProgramFilter);
        }

        private void btn_browsesidplaydos_Click(object sender, EventArgs e)
        {
            BrowseFile(txt_sidplaydospath, "Select SIDPLAY command line (WAV converter)", ProgramFilter);
        }

        private void btn_browsesiddump_Click(object sender, EventArgs e)
        {
            BrowseFile(txt_siddumppath, "Select SIDDUMP", ProgramFilter);
        }

        private void btn_browsesidid_Click(object sender, EventArgs e)
        {
            BrowseFile(txt_sididpath, "Select SIDID", ProgramFilter);
        }

        private void btn_browseautoload_Click(object sender, EventArgs e)
        {
            BrowseFile(txt_autoloadpath, "Select playlist to load at startup", AllFilter);
        }
        #endregion

        #region Windows Form Designer generated code
        private IContainer components = null;

        private Label lbl_hvscpath;
        private TextBox txt_hvscpath;
        private Button btn_browsehvsc;
        private Label lbl_sidplaypath;
        private TextBox txt_sidplaypath;
        private Button btn_browsesidplay;
        private Label lbl_sidplaydospath;
        private TextBox txt_sidplaydospath;
        private Button btn_browsesidplaydos;
        private Label lbl_siddumppath;
        private TextBox txt_siddumppath;
        private Button btn_browsesiddump;
        private Label lbl_sididpath;
        private TextBox txt_sididpath;
        private Button btn_browsesidid;
        private CheckBox chk_scanstil;
        private CheckBox chk_scansnglength;
        private CheckBox chk_scansidid;
        private CheckBox chk_rasterbars;
        private CheckBox chk_autoload;
        private Label lbl_autoloadpath;
        private TextBox txt_autoloadpath;
        private Button btn_browseautoload;
        private Button btn_ok;
        private Button btn_cancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each control is added straight to the form's Controls, which TakeSnapshot depends on;
        /// only the browse, OK and Cancel buttons get Click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_hvscpath = new Label();
            this.txt_hvscpath = new TextBox();
            this.btn_browsehvsc = new Button();
            this.lbl_sidplaypath = new Label();
            this.txt_sidplaypath = new TextBox();
            this.btn_browsesidplay = new Button();
            this.lbl_sidplaydospath = new Label();
            this.txt_sidplaydospath = new TextBox();
            this.btn_browsesidplaydos = new Button();
            this.lbl_siddumppath = new Label();
            this.txt_siddumppath = new TextBox();
            this.btn_browsesiddump = new Button();
            this.lbl_sididpath = new Label();
            this.txt_sididpath = new TextBox();
            this.btn_browsesidid = new Button();
            this.chk_scanstil = new CheckBox();
            this.chk_scansnglength = new CheckBox();
            this.chk_scansidid = new CheckBox();
            this.chk_rasterbars = new CheckBox();
            this.chk_autoload = new CheckBox();
            this.lbl_autoloadpath = new Label();
            this.txt_autoloadpath = new TextBox();
            this.btn_browseautoload = new Button();
            this.btn_ok = new Button();
            this.btn_cancel = new Button();
            this.SuspendLayout();
            //
            // lbl_hvscpath
            //
            this.lbl_hvscpath.AutoSize = true;
            this.lbl_hvscpath.Location = new Point(12, 15);
            this.lbl_hvscpath.Name = "lbl_hvscpath";
            this.lbl_hvscpath.Text = "HVSC C64Music folder";
            //
            // txt_hvscpath
            //
            this.txt_hvscpath.Location = new Point(220, 12);
            this.txt_hvscpath.Name = "txt_hvscpath";
            this.txt_hvscpath.Size = new Size(300, 20);
            this.txt_hvscpath.TabIndex = 0;
            //
            // btn_browsehvsc
            //
            this.btn_browsehvsc.Location = new Point(526, 11);
            this.btn_browsehvsc.Name = "btn_browsehvsc";
            this.btn_browsehvsc.Size = new Size(30, 22);
            this.btn_browsehvsc.TabIndex = 1;
            this.btn_browsehvsc.Text = "...";
            this.btn_browsehvsc.UseVisualStyleBackColor = true;
            this.btn_browsehvsc.Click += new EventHandler(this.btn_browsehvsc_Click);
            //
            // lbl_sidplaypath
            //
            this.lbl_sidplaypath.AutoSize = true;
            this.lbl_sidplaypath.Location = new Point(12, 43);
            this.lbl_sidplaypath.Name = "lbl_sidplaypath";
            this.lbl_sidplaypath.Text = "SIDPLAY player";
            //
            // txt_sidplaypath
            //
            this.txt_sidplaypath.Location = new Point(220, 40);
            this.txt_sidplaypath.Name = "txt_sidplaypath";
            this.txt_sidplaypath.Size = new Size(300, 20);
            this.txt_sidplaypath.TabIndex = 2;
            //
            // btn_browsesidplay
            //
            this.btn_browsesidplay.Location = new Point(526, 39);
            this.btn_browsesidplay.Name = "btn_browsesidplay";
            this.btn_browsesidplay.Size = new Size(30, 22);
            this.btn_browsesidplay.TabIndex = 3;
            this.btn_browsesidplay.Text = "...";
            this.btn_browsesidplay.UseVisualStyleBackColor = true;
            this.btn_browsesidplay.Click += new EventHandler(this.btn_browsesidplay_Click);
            //
            // lbl_sidplaydospath
            //
            this.lbl_sidplaydospath.AutoSize = true;
            this.lbl_sidplaydospath.Location = new Point(12, 71);
            this.lbl_sidplaydospath.Name = "lbl_sidplaydospath";
            this.lbl_sidplaydospath.Text = "SIDPLAY command line (WAV converter)";
            //
            // txt_sidplaydospath
            //
            this.txt_sidplaydospath.Location = new Point(220, 68);
            this.txt_sidplaydospath.Name = "txt_sidplaydospath";
            this.txt_sidplaydospath.Size = new Size(300, 20);
            this.txt_sidplaydospath.TabIndex = 4;
            //
            // btn_browsesidplaydos
            //
            this.btn_browsesidplaydos.Location = new Point(526, 67);
            this.btn_browsesidplaydos.Name = "btn_browsesidplaydos";
            this.btn_browsesidplaydos.Size = new Size(30, 22);
            this.btn_browsesidplaydos.TabIndex = 5;
            this.btn_browsesidplaydos.Text = "...";
            this.btn_browsesidplaydos.UseVisualStyleBackColor = true;
            this.btn_browsesidplaydos.Click += new EventHandler(this.btn_browsesidplaydos_Click);
            //
            // lbl_siddumppath
            //
            this.lbl_siddumppath.AutoSize = true;
            this.lbl_siddumppath.Location = new Point(12, 99);
            this.lbl_siddumppath.Name = "lbl_siddumppath";
            this.lbl_siddumppath.Text = "SIDDUMP";
            //
            // txt_siddumppath
            //
            this.txt_siddumppath.Location = new Point(220, 96);
            this.txt_siddumppath.Name = "txt_siddumppath";
            this.txt_siddumppath.Size = new Size(300, 20);
            this.txt_siddumppath.TabIndex = 6;
            //
            // btn_browsesiddump
            //
            this.btn_browsesiddump.Location = new Point(526, 95);
            this.btn_browsesiddump.Name = "btn_browsesiddump";
            this.btn_browsesiddump.Size = new Size(30, 22);
            this.btn_browsesiddump.TabIndex = 7;
            this.btn_browsesiddump.Text = "...";
            this.btn_browsesiddump.UseVisualStyleBackColor = true;
            this.btn_browsesiddump.Click += new EventHandler(this.btn_browsesiddump_Click);
            //
            // lbl_sididpath
            //
            this.lbl_sididpath.AutoSize = true;
            this.lbl_sididpath.Location = new Point(12, 127);
            this.lbl_sididpath.Name = "lbl_sididpath";
            this.lbl_sididpath.Text = "SIDID";
            //
            // txt_sididpath
            //
            this.txt_sididpath.Location = new Point(220, 124);
            this.txt_sididpath.Name = "txt_sididpath";
            this.txt_sididpath.Size = new Size(300, 20);
            this.txt_sididpath.TabIndex = 8;
            //
            // btn_browsesidid
            //
            this.btn_browsesidid.Location = new Point(526, 123);
            this.btn_browsesidid.Name = "btn_browsesidid";
            this.btn_browsesidid.Size = new Size(30, 22);
            this.btn_browsesidid.TabIndex = 9;
            this.btn_browsesidid.Text = "...";
            this.btn_browsesidid.UseVisualStyleBackColor = true;
            this.btn_browsesidid.Click += new EventHandler(this.btn_browsesidid_Click);
            //
            // chk_scanstil
            //
            this.chk_scanstil.AutoSize = true;
            this.chk_scanstil.Location = new Point(15, 160);
            this.chk_scanstil.Name = "chk_scanstil";
            this.chk_scanstil.TabIndex = 10;
            this.chk_scanstil.Text = "Scan STIL";
            this.chk_scanstil.UseVisualStyleBackColor = true;
            //
            // chk_scansnglength
            //
            this.chk_scansnglength.AutoSize = true;
            this.chk_scansnglength.Location = new Point(15, 184);
            this.chk_scansnglength.Name = "chk_scansnglength";
            this.chk_scansnglength.TabIndex = 11;
            this.chk_scansnglength.Text = "Scan song lengths";
            this.chk_scansnglength.UseVisualStyleBackColor = true;
            //
            // chk_scansidid
            //
            this.chk_scansidid.AutoSize = true;
            this.chk_scansidid.Location = new Point(15, 208);
            this.chk_scansidid.Name = "chk_scansidid";
            this.chk_scansidid.TabIndex = 12;
            this.chk_scansidid.Text = "Scan SIDID";
            this.chk_scansidid.UseVisualStyleBackColor = true;
            //
            // chk_rasterbars
            //
            this.chk_rasterbars.AutoSize = true;
            this.chk_rasterbars.Location = new Point(220, 160);
            this.chk_rasterbars.Name = "chk_rasterbars";
            this.chk_rasterbars.TabIndex = 13;
            this.chk_rasterbars.Text = "Show raster bars";
            this.chk_rasterbars.UseVisualStyleBackColor = true;
            //
            // chk_autoload
            //
            this.chk_autoload.AutoSize = true;
            this.chk_autoload.Location = new Point(220, 184);
            this.chk_autoload.Name = "chk_autoload";
            this.chk_autoload.TabIndex = 14;
            this.chk_autoload.Text = "Autoload playlist";
            this.chk_autoload.UseVisualStyleBackColor = true;
            //
            // lbl_autoloadpath
            //
            this.lbl_autoloadpath.AutoSize = true;
            this.lbl_autoloadpath.Location = new Point(12, 243);
            this.lbl_autoloadpath.Name = "lbl_autoloadpath";
            this.lbl_autoloadpath.Text = "Autoload playlist path";
            //
            // txt_autoloadpath
            //
            this.txt_autoloadpath.Location = new Point(220, 240);
            this.txt_autoloadpath.Name = "txt_autoloadpath";
            this.txt_autoloadpath.Size = new Size(300, 20);
            this.txt_autoloadpath.TabIndex = 15;
            //
            // btn_browseautoload
            //
            this.btn_browseautoload.Location = new Point(526, 239);
            this.btn_browseautoload.Name = "btn_browseautoload";
            this.btn_browseautoload.Size = new Size(30, 22);
            this.btn_browseautoload.TabIndex = 16;
            this.btn_browseautoload.Text = "...";
            this.btn_browseautoload.UseVisualStyleBackColor = true;
            this.btn_browseautoload.Click += new EventHandler(this.btn_browseautoload_Click);
            //
            // btn_ok
            //
            this.btn_ok.DialogResult = DialogResult.OK;
            this.btn_ok.Location = new Point(400, 280);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new Size(75, 23);
            this.btn_ok.TabIndex = 17;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new EventHandler(this.btn_ok_Click);
            //
            // btn_cancel
            //
            this.btn_cancel.DialogResult = DialogResult.Cancel;
            this.btn_cancel.Location = new Point(481, 280);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new Size(75, 23);
            this.btn_cancel.TabIndex = 18;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new EventHandler(this.btn_cancel_Click);
            //
            // SettingsForm
            //
            this.AcceptButton = this.btn_ok;
            this.CancelButton = this.btn_cancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(568, 315);
            this.Controls.Add(this.lbl_hvscpath);
            this.Controls.Add(this.txt_hvscpath);
            this.Controls.Add(this.btn_browsehvsc);
            this.Controls.Add(this.lbl_sidplaypath);
            this.Controls.Add(this.txt_sidplaypath);
            this.Controls.Add(this.btn_browsesidplay);
            this.Controls.Add(this.lbl_sidplaydospath);
            this.Controls.Add(this.txt_sidplaydospath);
            this.Controls.Add(this.btn_browsesidplaydos);
            this.Controls.Add(this.lbl_siddumppath);
            this.Controls.Add(this.txt_siddumppath);
            this.Controls.Add(this.btn_browsesiddump);
            this.Controls.Add(this.lbl_sididpath);
            this.Controls.Add(this.txt_sididpath);
            this.Controls.Add(this.btn_browsesidid);
            this.Controls.Add(this.chk_scanstil);
            this.Controls.Add(this.chk_scansnglength);
            this.Controls.Add(this.chk_scansidid);
            this.Controls.Add(this.chk_rasterbars);
            this.Controls.Add(this.chk_autoload);
            this.Controls.Add(this.lbl_autoloadpath);
            this.Controls.Add(this.txt_autoloadpath);
            this.Controls.Add(this.btn_browseautoload);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
