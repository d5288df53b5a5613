/*
 * Terms-of-use dialog whose two buttons close it with DialogResult.OK or Cancel, so a caller using
 * ShowDialog reads the user's choice from the return value.
 */
using System;
using System.Windows.Forms;

namespace App.Consent
{
    public class ConsentForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxTerms;
        private System.Windows.Forms.Button buttonAgree;
        private System.Windows.Forms.Button buttonDisagree;

        public ConsentForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton and CancelButton set below map Enter to agree and Escape to disagree.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxTerms = new System.Windows.Forms.TextBox();
            this.buttonAgree = new System.Windows.Forms.Button();
            this.buttonDisagree = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(233, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ご利用の前に、次の利用条件をお読みください。";
            // 
            // textBoxTerms
            // 
            this.textBoxTerms.Location = new System.Drawing.Point(14, 34);
            this.textBoxTerms.Multiline = true;
            this.textBoxTerms.Name = "textBoxTerms";
            this.textBoxTerms.ReadOnly = true;
            this.textBoxTerms.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxTerms.Size = new System.Drawing.Size(390, 180);
            this.textBoxTerms.TabIndex = 1;
            this.textBoxTerms.TabStop = false;
            this.textBoxTerms.Text = "本ソフトは、ご自身のブログの記事・コメント・画像を取得し、Movable Type 形式のファイル(blog.txt)に保存するためのツールです。\r\n\r\n" +
                "１．バックアップは、ご自身のブログ、または許可を得たブログに限って行ってください。\r\n" +
                "２．取得したデータの著作権は、各記事・コメント・画像の作者にあります。\r\n" +
                "３．ブログサービスのページ構成が変わると、正しく取得できないことがあります。\r\n" +
                "４．本ソフトの使用により生じたいかなる損害についても、作者は責任を負いません。\r\n\r\n" +
                "以上に同意される場合は［同意する］を押してください。";
            // 
            // buttonAgree
            // 
            this.buttonAgree.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonAgree.Location = new System.Drawing.Point(218, 226);
            this.buttonAgree.Name = "buttonAgree";
            this.buttonAgree.Size = new System.Drawing.Size(90, 30);
            this.buttonAgree.TabIndex = 2;
            this.buttonAgree.Text = "同意する";
            this.buttonAgree.UseVisualStyleBackColor = true;
            // 
            // buttonDisagree
            // 
            this.buttonDisagree.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonDisagree.Location = new System.Drawing.Point(314, 226);
            this.buttonDisagree.Name = "buttonDisagree";
            this.buttonDisagree.Size = new System.Drawing.Size(90, 30);
            this.buttonDisagree.TabIndex = 3;
            this.buttonDisagree.Text = "同意しない";
            this.buttonDisagree.UseVisualStyleBackColor = true;
            // 
            // ConsentForm
            // 
            this.AcceptButton = this.buttonAgree;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonDisagree;
            this.ClientSize = new System.Drawing.Size(418, 268);
            this.Controls.Add(this.buttonDisagree);
            this.Controls.Add(this.buttonAgree);
            this.Controls.Add(this.textBoxTerms);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConsentForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "利用条件の確認";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
