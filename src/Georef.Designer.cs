namespace ThemaG
{
    partial class Georef
    {
        private System.ComponentModel.IContainer components = null;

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
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.lbl_row = new System.Windows.Forms.Label();
            this.lbl_fileName = new System.Windows.Forms.Label();
            this.pbar_row = new System.Windows.Forms.ProgressBar();
            this.gb_interp = new System.Windows.Forms.GroupBox();
            this.rb_nearest = new System.Windows.Forms.RadioButton();
            this.rb_bilinear = new System.Windows.Forms.RadioButton();
            this.btn_OK = new System.Windows.Forms.Button();
            this.gb_interp.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(177, 250);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 1;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // lbl_row
            // 
            this.lbl_row.AutoSize = true;
            this.lbl_row.Location = new System.Drawing.Point(85, 207);
            this.lbl_row.Name = "lbl_row";
            this.lbl_row.Size = new System.Drawing.Size(144, 13);
            this.lbl_row.TabIndex = 2;
            this.lbl_row.Text = "Finished row 00001 of 12345";
            // 
            // lbl_fileName
            // 
            this.lbl_fileName.AutoSize = true;
            this.lbl_fileName.Location = new System.Drawing.Point(28, 21);
            this.lbl_fileName.Name = "lbl_fileName";
            this.lbl_fileName.Size = new System.Drawing.Size(75, 13);
            this.lbl_fileName.TabIndex = 3;
            this.lbl_fileName.Text = "Writing to fff.tif";
            // 
            // pbar_row
            // 
            this.pbar_row.Location = new System.Drawing.Point(31, 181);
            this.pbar_row.Name = "pbar_row";
            this.pbar_row.Size = new System.Drawing.Size(262, 23);
            this.pbar_row.TabIndex = 4;
            // 
            // gb_interp
            // 
            this.gb_interp.Controls.Add(this.rb_nearest);
            this.gb_interp.Controls.Add(this.rb_bilinear);
            this.gb_interp.Location = new System.Drawing.Point(31, 62);
            this.gb_interp.Name = "gb_interp";
            this.gb_interp.Size = new System.Drawing.Size(262, 92);
            this.gb_interp.TabIndex = 5;
            this.gb_interp.TabStop = false;
            this.gb_interp.Text = "Pixel Color Interpolation";
            // 
            // rb_nearest
            // 
            this.rb_nearest.AutoSize = true;
            this.rb_nearest.Checked = true;
            this.rb_nearest.Location = new System.Drawing.Point(17, 56);
            this.rb_nearest.Name = "rb_nearest";
            this.rb_nearest.Size = new System.Drawing.Size(177, 17);
            this.rb_nearest.TabIndex = 7;
            this.rb_nearest.TabStop = true;
            this.rb_nearest.Text = "None (use color of nearest pixel)";
            this.rb_nearest.UseVisualStyleBackColor = true;
            // 
            // rb_bilinear
            // 
            this.rb_bilinear.AutoSize = true;
            this.rb_bilinear.Location = new System.Drawing.Point(17, 19);
            this.rb_bilinear.Name = "rb_bilinear";
            this.rb_bilinear.Size = new System.Drawing.Size(59, 17);
            this.rb_bilinear.TabIndex = 6;
            this.rb_bilinear.Text = "Bilinear";
            this.rb_bilinear.UseVisualStyleBackColor = true;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(41, 250);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 6;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // Georef
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(498, 299);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.gb_interp);
            this.Controls.Add(this.pbar_row);
            this.Controls.Add(this.lbl_fileName);
            this.Controls.Add(this.lbl_row);
            this.Controls.Add(this.btn_cancel);
            this.Name = "Georef";
            this.Text = "Create GeoTiff File";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Georef_FormClosed);
            this.gb_interp.ResumeLayout(false);
            this.gb_interp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Label lbl_row;
        private System.Windows.Forms.Label lbl_fileName;
        private System.Windows.Forms.ProgressBar pbar_row;
        private System.Windows.Forms.GroupBox gb_interp;
        private System.Windows.Forms.RadioButton rb_nearest;
        private System.Windows.Forms.RadioButton rb_bilinear;
        private System.Windows.Forms.Button btn_OK;
    }
}
