/*
 * Read-only browser for a backup file: on load it splits blog.txt into entries and lists them, and
 * selecting one shows its text plus the first local image it references. OutputFolder, PathPrefix
 * and EncodingIndex must be set before the form is shown, because Load and the selection handler
 * read them; the entries list and the list box items stay index-aligned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Drawing;
using System.Text.RegularExpressions;

namespace App.Consent
{
    public class ViewerForm : Form
    {
        /// <summary>
        /// OutputFolder is joined to file names by plain concatenation, so it needs a trailing
        /// separator; PathPrefix is the src prefix removed to map an image to a file in that
        /// folder.
        /// </summary>
        public string OutputFolder, PathPrefix;
        public int EncodingIndex;
        List<string> entries = new List<string>();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox listBoxEntry;
        private System.Windows.Forms.TextBox textBoxEntry;
        private System.Windows.Forms.PictureBox pictureBoxImg;

        public ViewerForm()
        {
            InitializeComponent();
        }

        private void ViewerForm_Load(object sender, EventArgs e)
        {
            string FileName = OutputFolder + "blog.txt";
            if (System.IO.File.Exists(FileName) == false)
            {
                MessageBox.Show("バックアップデータ(blog.txt)がありません。先にバックアップしてください。", "注意", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
                return;
            }
            // Index 1 and 2 pick code pages 51932 and 932; any other value, including 0, reads as
            // UTF-8.
            Encoding enc = Encoding.UTF8;
            if (EncodingIndex == 1)
            {
                enc = Encoding.GetEncoding(51932);
            }
            if (EncodingIndex == 2)
            {
                enc = Encoding.GetEncoding(932);
            }
            StringBuilder entry = new StringBuilder();
            string sDate = "", sTitle = "";
            foreach (string line in System.IO.File.ReadAllLines(FileName, enc))
            {
                // A separator line closes the current entry, so lines after the last separator are
                // never listed; the label pairs the entry's first DATE with the latest TITLE seen.
                if (line == "--------")
                {
                    entries.Add(entry.ToString());
                    listBoxEntry.Items.Add(sDate + " " + sTitle);
                    entry.Clear();
                    sDate = "";
                    continue;
                }
                if (sDate.Length == 0 && line.StartsWith("DATE: "))
                {
                    sDate = line.Substring(6);
                }
                if (line.StartsWith("TITLE: "))
                {
                    sTitle = line.Substring(7);
                }
                entry.Append(line + "\r\n");
            }
        }

        private void listBoxEntry_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxEntry.SelectedIndex < 0)
            {
                return;
            }
            string sEntry = entries[listBoxEntry.SelectedIndex];
            textBoxEntry.Text = sEntry;
            pictureBoxImg.Image = null;
            // Only the first src whose value starts with PathPrefix counts, matched
            // case-insensitively; e.g. PathPrefix "img/" and src="img/a.jpg" loads OutputFolder +
            // "a.jpg".
            Match m = Regex.Match(sEntry, "src=[\"']?" + Regex.Escape(PathPrefix) + "([^\"' >]+)", RegexOptions.IgnoreCase);
            if (m.Success && System.IO.File.Exists(OutputFolder + m.Groups[1].Value))
            {
                pictureBoxImg.Image = Image.FromFile(OutputFolder + m.Groups[1].Value);
            }
        }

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
            this.listBoxEntry = new System.Windows.Forms.ListBox();
            this.textBoxEntry = new System.Windows.Forms.TextBox();
            this.pictureBoxImg = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImg)).BeginInit();
            this.SuspendLayout();
            // 
            // listBoxEntry
            // 
            this.listBoxEntry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.listBoxEntry.FormattingEnabled = true;
            this.listBoxEntry.Location = new System.Drawing.Point(12, 12);
            this.listBoxEntry.Name = "listBoxEntry";
            this.listBoxEntry.Size = new System.Drawing.Size(220, 400);
            this.listBoxEntry.TabIndex = 0;
            this.listBoxEntry.SelectedIndexChanged += new System.EventHandler(this.listBoxEntry_SelectedIndexChanged);
            // 
            // textBoxEntry
            // 
            this.textBoxEntry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxEntry.Location = new System.Drawing.Point(238, 12);
            this.textBoxEntry.Multiline = true;
            this.textBoxEntry.Name = "textBoxEntry";
            this.textBoxEntry.ReadOnly = true;
            this.textBoxEntry.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxEntry.Size = new System.Drawing.Size(370, 220);
            this.textBoxEntry.TabIndex = 1;
            // 
            // pictureBoxImg
            // 
            this.pictureBoxImg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxImg.Location = new System.Drawing.Point(238, 238);
            this.pictureBoxImg.Name = "pictureBoxImg";
            this.pictureBoxImg.Size = new System.Drawing.Size(370, 174);
            this.pictureBoxImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxImg.TabIndex = 2;
            this.pictureBoxImg.TabStop = false;
            // 
            // ViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 424);
            this.Controls.Add(this.pictureBoxImg);
            this.Controls.Add(this.textBoxEntry);
            this.Controls.Add(this.listBoxEntry);
            this.Name = "ViewerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "データ確認";
            this.Load += new System.EventHandler(this.ViewerForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
