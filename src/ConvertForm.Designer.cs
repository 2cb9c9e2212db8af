namespace MBoxToNsfConverter
{
    partial class ConvertForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvertForm));
        	this.label1 = new System.Windows.Forms.Label();
        	this.txtOutput = new System.Windows.Forms.TextBox();
        	this.btnBrowse = new System.Windows.Forms.Button();
        	this.btnConvertNow = new System.Windows.Forms.Button();
        	this.progressBar1 = new System.Windows.Forms.ProgressBar();
        	this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
        	this.progressBar2 = new System.Windows.Forms.ProgressBar();
        	this.lblMess1 = new System.Windows.Forms.Label();
        	this.groupBox1 = new System.Windows.Forms.GroupBox();
        	this.rdMultiple = new System.Windows.Forms.RadioButton();
        	this.rdSingle = new System.Windows.Forms.RadioButton();
        	this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
        	this.lblMBOX = new System.Windows.Forms.TextBox();
        	this.lblTotalMails = new System.Windows.Forms.TextBox();
        	this.groupBox1.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// label1
        	// 
        	this.label1.AutoSize = true;
        	this.label1.Location = new System.Drawing.Point(9, 68);
        	this.label1.Name = "label1";
        	this.label1.Size = new System.Drawing.Size(116, 13);
        	this.label1.TabIndex = 11;
        	this.label1.Text = "Select Output Location";
        	// 
        	// txtOutput
        	// 
        	this.txtOutput.BackColor = System.Drawing.Color.White;
        	this.txtOutput.Location = new System.Drawing.Point(12, 88);
        	this.txtOutput.Name = "txtOutput";
        	this.txtOutput.ReadOnly = true;
        	this.txtOutput.Size = new System.Drawing.Size(430, 20);
        	this.txtOutput.TabIndex = 12;
        	// 
        	// btnBrowse
        	// 
        	this.btnBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowse.Image")));
        	this.btnBrowse.Location = new System.Drawing.Point(342, 115);
        	this.btnBrowse.Name = "btnBrowse";
        	this.btnBrowse.Size = new System.Drawing.Size(101, 30);
        	this.btnBrowse.TabIndex = 13;
        	this.btnBrowse.Text = "Browse";
        	this.btnBrowse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	this.btnBrowse.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        	this.btnBrowse.UseVisualStyleBackColor = true;
        	this.btnBrowse.Click += new System.EventHandler(this.browseButton_Click);
        	// 
        	// btnConvertNow
        	// 
        	this.btnConvertNow.Image = ((System.Drawing.Image)(resources.GetObject("btnConvertNow.Image")));
        	this.btnConvertNow.Location = new System.Drawing.Point(188, 231);
        	this.btnConvertNow.Name = "btnConvertNow";
        	this.btnConvertNow.Size = new System.Drawing.Size(101, 30);
        	this.btnConvertNow.TabIndex = 15;
        	this.btnConvertNow.Text = "Convert Now";
        	this.btnConvertNow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	this.btnConvertNow.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        	this.btnConvertNow.UseVisualStyleBackColor = true;
        	this.btnConvertNow.Click += new System.EventHandler(this.convertButton_Click);
        	// 
        	// progressBar1
        	// 
        	this.progressBar1.Location = new System.Drawing.Point(57, 204);
        	this.progressBar1.Name = "progressBar1";
        	this.progressBar1.Size = new System.Drawing.Size(360, 13);
        	this.progressBar1.TabIndex = 16;
        	// 
        	// saveFileDialog1
        	// 
        	this.saveFileDialog1.Filter = "NSF File Format (*.nsf)|*.nsf";
        	// 
        	// progressBar2
        	// 
        	this.progressBar2.Location = new System.Drawing.Point(57, 203);
        	this.progressBar2.MarqueeAnimationSpeed = 1;
        	this.progressBar2.Maximum = 1;
        	this.progressBar2.Name = "progressBar2";
        	this.progressBar2.Size = new System.Drawing.Size(360, 13);
        	this.progressBar2.Step = 1;
        	this.progressBar2.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
        	this.progressBar2.TabIndex = 48;
        	this.progressBar2.Visible = false;
        	// 
        	// lblMess1
        	// 
        	this.lblMess1.AutoSize = true;
        	this.lblMess1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.lblMess1.ForeColor = System.Drawing.Color.Red;
        	this.lblMess1.Location = new System.Drawing.Point(14, 100);
        	this.lblMess1.Name = "lblMess1";
        	this.lblMess1.Size = new System.Drawing.Size(0, 16);
        	this.lblMess1.TabIndex = 51;
        	// 
        	// groupBox1
        	// 
        	this.groupBox1.Controls.Add(this.rdMultiple);
        	this.groupBox1.Controls.Add(this.rdSingle);
        	this.groupBox1.Location = new System.Drawing.Point(71, -1);
        	this.groupBox1.Name = "groupBox1";
        	this.groupBox1.Size = new System.Drawing.Size(290, 57);
        	this.groupBox1.TabIndex = 54;
        	this.groupBox1.TabStop = false;
        	// 
        	// rdMultiple
        	// 
        	this.rdMultiple.AutoSize = true;
        	this.rdMultiple.Checked = true;
        	this.rdMultiple.Location = new System.Drawing.Point(21, 19);
        	this.rdMultiple.Name = "rdMultiple";
        	this.rdMultiple.Size = new System.Drawing.Size(109, 17);
        	this.rdMultiple.TabIndex = 55;
        	this.rdMultiple.Text = "Multiple NSF Files";
        	this.rdMultiple.UseVisualStyleBackColor = true;
        	// 
        	// rdSingle
        	// 
        	this.rdSingle.AutoSize = true;
        	this.rdSingle.Location = new System.Drawing.Point(161, 22);
        	this.rdSingle.Name = "rdSingle";
        	this.rdSingle.Size = new System.Drawing.Size(97, 17);
        	this.rdSingle.TabIndex = 54;
        	this.rdSingle.Text = "Single NSF File";
        	this.rdSingle.UseVisualStyleBackColor = true;
        	// 
        	// lblMBOX
        	// 
        	this.lblMBOX.BackColor = System.Drawing.SystemColors.InactiveBorder;
        	this.lblMBOX.BorderStyle = System.Windows.Forms.BorderStyle.None;
        	this.lblMBOX.Enabled = false;
        	this.lblMBOX.Location = new System.Drawing.Point(94, 140);
        	this.lblMBOX.Multiline = true;
        	this.lblMBOX.Name = "lblMBOX";
        	this.lblMBOX.Size = new System.Drawing.Size(235, 26);
        	this.lblMBOX.TabIndex = 55;
        	this.lblMBOX.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        	// 
        	// lblTotalMails
        	// 
        	this.lblTotalMails.BackColor = System.Drawing.SystemColors.InactiveBorder;
        	this.lblTotalMails.BorderStyle = System.Windows.Forms.BorderStyle.None;
        	this.lblTotalMails.Enabled = false;
        	this.lblTotalMails.Location = new System.Drawing.Point(94, 169);
        	this.lblTotalMails.Multiline = true;
        	this.lblTotalMails.Name = "lblTotalMails";
        	this.lblTotalMails.Size = new System.Drawing.Size(235, 28);
        	this.lblTotalMails.TabIndex = 56;
        	this.lblTotalMails.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        	// 
        	// ConvertForm
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.BackColor = System.Drawing.SystemColors.InactiveBorder;
        	this.ClientSize = new System.Drawing.Size(455, 273);
        	this.Controls.Add(this.lblTotalMails);
        	this.Controls.Add(this.lblMBOX);
        	this.Controls.Add(this.groupBox1);
        	this.Controls.Add(this.lblMess1);
        	this.Controls.Add(this.progressBar2);
        	this.Controls.Add(this.progressBar1);
        	this.Controls.Add(this.btnConvertNow);
        	this.Controls.Add(this.btnBrowse);
        	this.Controls.Add(this.txtOutput);
        	this.Controls.Add(this.label1);
        	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
        	this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        	this.MaximizeBox = false;
        	this.MinimizeBox = false;
        	this.Name = "ConvertForm";
        	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        	this.Text = "Export Screen";
        	this.groupBox1.ResumeLayout(false);
        	this.groupBox1.PerformLayout();
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }

        #endregion
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtOutput;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button btnConvertNow;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ProgressBar progressBar2;
		private System.Windows.Forms.Label lblMess1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rdMultiple;
		private System.Windows.Forms.RadioButton rdSingle;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.TextBox lblMBOX;
		private System.Windows.Forms.TextBox lblTotalMails;
    }
}
