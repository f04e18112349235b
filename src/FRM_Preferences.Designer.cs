namespace ThemaG
{
    partial class FRM_Preferences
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
            this.PNL_LayoutContainer = new System.Windows.Forms.Panel();
            this.GB_WorkingBox = new System.Windows.Forms.GroupBox();
            this.LBL_BoxSize = new System.Windows.Forms.Label();
            this.NUD_BoxSize = new System.Windows.Forms.NumericUpDown();
            this.LBL_SearchSize = new System.Windows.Forms.Label();
            this.NUD_SearchSize = new System.Windows.Forms.NumericUpDown();
            this.LBL_Crosshair = new System.Windows.Forms.Label();
            this.BTN_Crosshair = new System.Windows.Forms.Button();
            this.GB_Thresholds = new System.Windows.Forms.GroupBox();
            this.LBL_Threshold1 = new System.Windows.Forms.Label();
            this.NUD_Threshold1 = new System.Windows.Forms.NumericUpDown();
            this.BTN_Threshold1Color = new System.Windows.Forms.Button();
            this.LBL_Threshold2 = new System.Windows.Forms.Label();
            this.NUD_Threshold2 = new System.Windows.Forms.NumericUpDown();
            this.BTN_Threshold2Color = new System.Windows.Forms.Button();
            this.LBL_Threshold3 = new System.Windows.Forms.Label();
            this.NUD_Threshold3 = new System.Windows.Forms.NumericUpDown();
            this.BTN_Threshold3Color = new System.Windows.Forms.Button();
            this.LBL_Threshold4 = new System.Windows.Forms.Label();
            this.BTN_Threshold4Color = new System.Windows.Forms.Button();
            this.GB_Display = new System.Windows.Forms.GroupBox();
            this.CKB_DMS = new System.Windows.Forms.CheckBox();
            this.CKB_CVErrors = new System.Windows.Forms.CheckBox();
            this.LBL_MarkType = new System.Windows.Forms.Label();
            this.CB_MarkType = new System.Windows.Forms.ComboBox();
            this.BTN_Apply = new System.Windows.Forms.Button();
            this.CD_Color = new System.Windows.Forms.ColorDialog();
            this.PNL_LayoutContainer.SuspendLayout();
            this.GB_WorkingBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_BoxSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_SearchSize)).BeginInit();
            this.GB_Thresholds.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_Threshold1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_Threshold2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_Threshold3)).BeginInit();
            this.GB_Display.SuspendLayout();
            this.SuspendLayout();
            // 
            // PNL_LayoutContainer
            // 
            this.PNL_LayoutContainer.Controls.Add(this.GB_WorkingBox);
            this.PNL_LayoutContainer.Controls.Add(this.GB_Thresholds);
            this.PNL_LayoutContainer.Controls.Add(this.GB_Display);
            this.PNL_LayoutContainer.Controls.Add(this.BTN_Apply);
            this.PNL_LayoutContainer.Location = new System.Drawing.Point(12, 12);
            this.PNL_LayoutContainer.Name = "PNL_LayoutContainer";
            this.PNL_LayoutContainer.Size = new System.Drawing.Size(300, 415);
            this.PNL_LayoutContainer.TabIndex = 0;
            // 
            // GB_WorkingBox
            // 
            this.GB_WorkingBox.Controls.Add(this.LBL_BoxSize);
            this.GB_WorkingBox.Controls.Add(this.NUD_BoxSize);
            this.GB_WorkingBox.Controls.Add(this.LBL_SearchSize);
            this.GB_WorkingBox.Controls.Add(this.NUD_SearchSize);
            this.GB_WorkingBox.Controls.Add(this.LBL_Crosshair);
            this.GB_WorkingBox.Controls.Add(this.BTN_Crosshair);
            this.GB_WorkingBox.Location = new System.Drawing.Point(3, 3);
            this.GB_WorkingBox.Name = "GB_WorkingBox";
            this.GB_WorkingBox.Size = new System.Drawing.Size(294, 108);
            this.GB_WorkingBox.TabIndex = 0;
            this.GB_WorkingBox.TabStop = false;
            this.GB_WorkingBox.Text = "Working Box";
            // 
            // LBL_BoxSize
            // 
            this.LBL_BoxSize.AutoSize = true;
            this.LBL_BoxSize.Location = new System.Drawing.Point(6, 24);
            this.LBL_BoxSize.Name = "LBL_BoxSize";
            this.LBL_BoxSize.Size = new System.Drawing.Size(93, 13);
            this.LBL_BoxSize.TabIndex = 0;
            this.LBL_BoxSize.Text = "Box size (pixels)";
            // 
            // NUD_BoxSize
            // 
            this.NUD_BoxSize.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NUD_BoxSize.Location = new System.Drawing.Point(200, 22);
            this.NUD_BoxSize.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NUD_BoxSize.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NUD_BoxSize.Name = "NUD_BoxSize";
            this.NUD_BoxSize.Size = new System.Drawing.Size(80, 20);
            this.NUD_BoxSize.TabIndex = 1;
            this.NUD_BoxSize.Value = new decimal(new int[] {
            240,
            0,
            0,
            0});
            this.NUD_BoxSize.ValueChanged += new System.EventHandler(this.NUD_BoxSize_ValueChanged);
            // 
            // LBL_SearchSize
            // 
            this.LBL_SearchSize.AutoSize = true;
            this.LBL_SearchSize.Location = new System.Drawing.Point(6, 50);
            this.LBL_SearchSize.Name = "LBL_SearchSize";
            this.LBL_SearchSize.Size = new System.Drawing.Size(124, 13);
            this.LBL_SearchSize.TabIndex = 2;
            this.LBL_SearchSize.Text = "Search window (pixels)";
            // 
            // NUD_SearchSize
            // 
            this.NUD_SearchSize.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NUD_SearchSize.Location = new System.Drawing.Point(200, 48);
            this.NUD_SearchSize.Maximum = new decimal(new int[] {
            240,
            0,
            0,
            0});
            this.NUD_SearchSize.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.NUD_SearchSize.Name = "NUD_SearchSize";
            this.NUD_SearchSize.Size = new System.Drawing.Size(80, 20);
            this.NUD_SearchSize.TabIndex = 3;
            this.NUD_SearchSize.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            // 
            // LBL_Crosshair
            // 
            this.LBL_Crosshair.AutoSize = true;
            this.LBL_Crosshair.Location = new System.Drawing.Point(6, 79);
            this.LBL_Crosshair.Name = "LBL_Crosshair";
            this.LBL_Crosshair.Size = new System.Drawing.Size(89, 13);
            this.LBL_Crosshair.TabIndex = 4;
            this.LBL_Crosshair.Text = "Crosshair colour";
            // 
            // BTN_Crosshair
            // 
            this.BTN_Crosshair.Location = new System.Drawing.Point(200, 74);
            this.BTN_Crosshair.Name = "BTN_Crosshair";
            this.BTN_Crosshair.Size = new System.Drawing.Size(80, 23);
            this.BTN_Crosshair.TabIndex = 5;
            this.BTN_Crosshair.UseVisualStyleBackColor = false;
            this.BTN_Crosshair.Click += new System.EventHandler(this.BTN_Color_Click);
            // 
            // GB_Thresholds
            // 
            this.GB_Thresholds.Controls.Add(this.LBL_Threshold1);
            this.GB_Thresholds.Controls.Add(this.NUD_Threshold1);
            this.GB_Thresholds.Controls.Add(this.BTN_Threshold1Color);
            this.GB_Thresholds.Controls.Add(this.LBL_Threshold2);
            this.GB_Thresholds.Controls.Add(this.NUD_Threshold2);
            this.GB_Thresholds.Controls.Add(this.BTN_Threshold2Color);
            this.GB_Thresholds.Controls.Add(this.LBL_Threshold3);
            this.GB_Thresholds.Controls.Add(this.NUD_Threshold3);
            this.GB_Thresholds.Controls.Add(this.BTN_Threshold3Color);
            this.GB_Thresholds.Controls.Add(this.LBL_Threshold4);
            this.GB_Thresholds.Controls.Add(this.BTN_Threshold4Color);
            this.GB_Thresholds.Location = new System.Drawing.Point(3, 117);
            this.GB_Thresholds.Name = "GB_Thresholds";
            this.GB_Thresholds.Size = new System.Drawing.Size(294, 140);
            this.GB_Thresholds.TabIndex = 1;
            this.GB_Thresholds.TabStop = false;
            this.GB_Thresholds.Text = "Error Thresholds (pixels) and Colours";
            // 
            // LBL_Threshold1
            // 
            this.LBL_Threshold1.AutoSize = true;
            this.LBL_Threshold1.Location = new System.Drawing.Point(6, 24);
            this.LBL_Threshold1.Name = "LBL_Threshold1";
            this.LBL_Threshold1.Size = new System.Drawing.Size(63, 13);
            this.LBL_Threshold1.TabIndex = 0;
            this.LBL_Threshold1.Text = "Threshold 1";
            // 
            // NUD_Threshold1
            // 
            this.NUD_Threshold1.DecimalPlaces = 1;
            this.NUD_Threshold1.Location = new System.Drawing.Point(114, 22);
            this.NUD_Threshold1.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NUD_Threshold1.Name = "NUD_Threshold1";
            this.NUD_Threshold1.Size = new System.Drawing.Size(80, 20);
            this.NUD_Threshold1.TabIndex = 1;
            // 
            // BTN_Threshold1Color
            // 
            this.BTN_Threshold1Color.Location = new System.Drawing.Point(200, 19);
            this.BTN_Threshold1Color.Name = "BTN_Threshold1Color";
            this.BTN_Threshold1Color.Size = new System.Drawing.Size(80, 23);
            this.BTN_Threshold1Color.TabIndex = 2;
            this.BTN_Threshold1Color.UseVisualStyleBackColor = false;
            this.BTN_Threshold1Color.Click += new System.EventHandler(this.BTN_Color_Click);
            // 
            // LBL_Threshold2
            // 
            this.LBL_Threshold2.AutoSize = true;
            this.LBL_Threshold2.Location = new System.Drawing.Point(6, 53);
            this.LBL_Threshold2.Name = "LBL_Threshold2";
            this.LBL_Threshold2.Size = new System.Drawing.Size(63, 13);
            this.LBL_Threshold2.TabIndex = 3;
            this.LBL_Threshold2.Text = "Threshold 2";
            // 
            // NUD_Threshold2
            // 
            this.NUD_Threshold2.DecimalPlaces = 1;
            this.NUD_Threshold2.Location = new System.Drawing.Point(114, 51);
            this.NUD_Threshold2.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NUD_Threshold2.Name = "NUD_Threshold2";
            this.NUD_Threshold2.Size = new System.Drawing.Size(80, 20);
            this.NUD_Threshold2.TabIndex = 4;
            // 
            // BTN_Threshold2Color
            // 
            this.BTN_Threshold2Color.Location = new System.Drawing.Point(200, 48);
            this.BTN_Threshold2Color.Name = "BTN_Threshold2Color";
            this.BTN_Threshold2Color.Size = new System.Drawing.Size(80, 23);
            this.BTN_Threshold2Color.TabIndex = 5;
            this.BTN_Threshold2Color.UseVisualStyleBackColor = false;
            this.BTN_Threshold2Color.Click += new System.EventHandler(this.BTN_Color_Click);
            // 
            // LBL_Threshold3
            // 
            this.LBL_Threshold3.AutoSize = true;
            this.LBL_Threshold3.Location = new System.Drawing.Point(6, 82);
            this.LBL_Threshold3.Name = "LBL_Threshold3";
            this.LBL_Threshold3.Size = new System.Drawing.Size(63, 13);
            this.LBL_Threshold3.TabIndex = 6;
            this.LBL_Threshold3.Text = "Threshold 3";
            // 
            // NUD_Threshold3
            // 
            this.NUD_Threshold3.DecimalPlaces = 1;
            this.NUD_Threshold3.Location = new System.Drawing.Point(114, 80);
            this.NUD_Threshold3.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NUD_Threshold3.Name = "NUD_Threshold3";
            this.NUD_Threshold3.Size = new System.Drawing.Size(80, 20);
            this.NUD_Threshold3.TabIndex = 7;
            // 
            // BTN_Threshold3Color
            // 
            this.BTN_Threshold3Color.Location = new System.Drawing.Point(200, 77);
            this.BTN_Threshold3Color.Name = "BTN_Threshold3Color";
            this.BTN_Threshold3Color.Size = new System.Drawing.Size(80, 23);
            this.BTN_Threshold3Color.TabIndex = 8;
            this.BTN_Threshold3Color.UseVisualStyleBackColor = false;
            this.BTN_Threshold3Color.Click += new System.EventHandler(this.BTN_Color_Click);
            // 
            // LBL_Threshold4
            // 
            this.LBL_Threshold4.AutoSize = true;
            this.LBL_Threshold4.Location = new System.Drawing.Point(6, 111);
            this.LBL_Threshold4.Name = "LBL_Threshold4";
            this.LBL_Threshold4.Size = new System.Drawing.Size(96, 13);
            this.LBL_Threshold4.TabIndex = 9;
            this.LBL_Threshold4.Text = "Above threshold 3";
            // 
            // BTN_Threshold4Color
            // 
            this.BTN_Threshold4Color.Location = new System.Drawing.Point(200, 106);
            this.BTN_Threshold4Color.Name = "BTN_Threshold4Color";
            this.BTN_Threshold4Color.Size = new System.Drawing.Size(80, 23);
            this.BTN_Threshold4Color.TabIndex = 10;
            this.BTN_Threshold4Color.UseVisualStyleBackColor = false;
            this.BTN_Threshold4Color.Click += new System.EventHandler(this.BTN_Color_Click);
            // 
            // GB_Display
            // 
            this.GB_Display.Controls.Add(this.CKB_DMS);
            this.GB_Display.Controls.Add(this.CKB_CVErrors);
            this.GB_Display.Controls.Add(this.LBL_MarkType);
            this.GB_Display.Controls.Add(this.CB_MarkType);
            this.GB_Display.Location = new System.Drawing.Point(3, 263);
            this.GB_Display.Name = "GB_Display";
            this.GB_Display.Size = new System.Drawing.Size(294, 108);
            this.GB_Display.TabIndex = 2;
            this.GB_Display.TabStop = false;
            this.GB_Display.Text = "Display";
            // 
            // CKB_DMS
            // 
            this.CKB_DMS.AutoSize = true;
            this.CKB_DMS.Location = new System.Drawing.Point(9, 20);
            this.CKB_DMS.Name = "CKB_DMS";
            this.CKB_DMS.Size = new System.Drawing.Size(232, 17);
            this.CKB_DMS.TabIndex = 0;
            this.CKB_DMS.Text = "Latitude/longitude as degrees, minutes, seconds";
            this.CKB_DMS.UseVisualStyleBackColor = true;
            // 
            // CKB_CVErrors
            // 
            this.CKB_CVErrors.AutoSize = true;
            this.CKB_CVErrors.Location = new System.Drawing.Point(9, 43);
            this.CKB_CVErrors.Name = "CKB_CVErrors";
            this.CKB_CVErrors.Size = new System.Drawing.Size(141, 17);
            this.CKB_CVErrors.TabIndex = 1;
            this.CKB_CVErrors.Text = "Cross-validation errors";
            this.CKB_CVErrors.UseVisualStyleBackColor = true;
            // 
            // LBL_MarkType
            // 
            this.LBL_MarkType.AutoSize = true;
            this.LBL_MarkType.Location = new System.Drawing.Point(6, 75);
            this.LBL_MarkType.Name = "LBL_MarkType";
            this.LBL_MarkType.Size = new System.Drawing.Size(92, 13);
            this.LBL_MarkType.TabIndex = 2;
            this.LBL_MarkType.Text = "Default mark type";
            // 
            // CB_MarkType
            // 
            this.CB_MarkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_MarkType.Location = new System.Drawing.Point(160, 72);
            this.CB_MarkType.Name = "CB_MarkType";
            this.CB_MarkType.Size = new System.Drawing.Size(120, 21);
            this.CB_MarkType.TabIndex = 3;
            // 
            // BTN_Apply
            // 
            this.BTN_Apply.Location = new System.Drawing.Point(222, 382);
            this.BTN_Apply.Name = "BTN_Apply";
            this.BTN_Apply.Size = new System.Drawing.Size(75, 23);
            this.BTN_Apply.TabIndex = 3;
            this.BTN_Apply.Text = "Apply";
            this.BTN_Apply.UseVisualStyleBackColor = true;
            this.BTN_Apply.Click += new System.EventHandler(this.BTN_Apply_Click);
            // 
            // FRM_Preferences
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 439);
            this.Controls.Add(this.PNL_LayoutContainer);
            this.Name = "FRM_Preferences";
            this.Text = "Preferences";
            this.PNL_LayoutContainer.ResumeLayout(false);
            this.GB_WorkingBox.ResumeLayout(false);
            this.GB_WorkingBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_BoxSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_SearchSize)).EndInit();
            this.GB_Thresholds.ResumeLayout(false);
            this.GB_Thresholds.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_Threshold1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_Threshold2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_Threshold3)).EndInit();
            this.GB_Display.ResumeLayout(false);
            this.GB_Display.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel PNL_LayoutContainer;
        private System.Windows.Forms.GroupBox GB_WorkingBox;
        private System.Windows.Forms.Label LBL_BoxSize;
        private System.Windows.Forms.NumericUpDown NUD_BoxSize;
        private System.Windows.Forms.Label LBL_SearchSize;
        private System.Windows.Forms.NumericUpDown NUD_SearchSize;
        private System.Windows.Forms.Label LBL_Crosshair;
        private System.Windows.Forms.Button BTN_Crosshair;
        private System.Windows.Forms.GroupBox GB_Thresholds;
        private System.Windows.Forms.Label LBL_Threshold1;
        private System.Windows.Forms.NumericUpDown NUD_Threshold1;
        private System.Windows.Forms.Button BTN_Threshold1Color;
        private System.Windows.Forms.Label LBL_Threshold2;
        private System.Windows.Forms.NumericUpDown NUD_Threshold2;
        private System.Windows.Forms.Button BTN_Threshold2Color;
        private System.Windows.Forms.Label LBL_Threshold3;
        private System.Windows.Forms.NumericUpDown NUD_Threshold3;
        private System.Windows.Forms.Button BTN_Threshold3Color;
        private System.Windows.Forms.Label LBL_Threshold4;
        private System.Windows.Forms.Button BTN_Threshold4Color;
        private System.Windows.Forms.GroupBox GB_Display;
        private System.Windows.Forms.CheckBox CKB_DMS;
        private System.Windows.Forms.CheckBox CKB_CVErrors;
        private System.Windows.Forms.Label LBL_MarkType;
        private System.Windows.Forms.ComboBox CB_MarkType;
        private System.Windows.Forms.Button BTN_Apply;
        private System.Windows.Forms.ColorDialog CD_Color;
    }
}
