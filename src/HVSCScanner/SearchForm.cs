/*
 * Collects a field choice and a search text without searching anything itself; the caller must
 * place it, since StartPosition is Manual, and Enter or Escape close it through the OK and Cancel
 * buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HVSCScanner
{
    /// <summary>
    /// Search dialog. Form1 fills ddl_fields with the grid's column headers, sets the location
    /// and reads ddl_fields.Text and searchthis after ShowDialog returns OK.
    /// </summary>
    public class SearchForm : Form
    {
        /// <summary>
        /// The text to search for.
        /// </summary>
        public string searchthis
        {
            get { return txt_search.Text; }
            // Null becomes an empty string, so the getter never returns null.
            set { txt_search.Text = value ?? ""; }
        }

        public SearchForm()
        {
            InitializeComponent();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Puts the caret in the search box once the dialog is on screen, so the user can type
            // at once.
            txt_search.Focus();
        }

        #region Windows Form Designer generated code
        private IContainer components = null;

        public ComboBox ddl_fields;
        private Label lbl_fields;
        private Label lbl_search;
        private TextBox txt_search;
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

        private void InitializeComponent()
        {
            this.lbl_fields = new Label();
            this.ddl_fields = new ComboBox();
            this.lbl_search = new Label();
            this.txt_search = new TextBox();
            this.btn_ok = new Button();
            this.btn_cancel = new Button();
            this.SuspendLayout();
            //
            // lbl_fields
            //
            this.lbl_fields.AutoSize = true;
            this.lbl_fields.Location = new Point(12, 15);
            this.lbl_fields.Name = "lbl_fields";
            this.lbl_fields.Text = "Search in";
            //
            // ddl_fields
            //
            this.ddl_fields.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ddl_fields.FormattingEnabled = true;
            this.ddl_fields.Location = new Point(80, 12);
            this.ddl_fields.Name = "ddl_fields";
            this.ddl_fields.Size = new Size(200, 21);
            this.ddl_fields.TabIndex = 0;
            //
            // lbl_search
            //
            this.lbl_search.AutoSize = true;
            this.lbl_search.Location = new Point(12, 43);
            this.lbl_search.Name = "lbl_search";
            this.lbl_search.Text = "Search for";
            //
            // txt_search
            //
            this.txt_search.Location = new Point(80, 40);
            this.txt_search.Name = "txt_search";
            this.txt_search.Size = new Size(200, 20);
            this.txt_search.TabIndex = 1;
            //
            // btn_ok
            //
            this.btn_ok.DialogResult = DialogResult.OK;
            this.btn_ok.Location = new Point(124, 72);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new Size(75, 23);
            this.btn_ok.TabIndex = 2;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            //
            // btn_cancel
            //
            this.btn_cancel.DialogResult = DialogResult.Cancel;
            this.btn_cancel.Location = new Point(205, 72);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new Size(75, 23);
            this.btn_cancel.TabIndex = 3;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            //
            // SearchForm
            //
            this.AcceptButton = this.btn_ok;
            this.CancelButton = this.btn_cancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 107);
            this.Controls.Add(this.lbl_fields);
            this.Controls.Add(this.ddl_fields);
            this.Controls.Add(this.lbl_search);
            this.Controls.Add(this.txt_search);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Search";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
