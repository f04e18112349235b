namespace ThemaG
{
    partial class MainForm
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
            this.MNU_Main = new System.Windows.Forms.MenuStrip();
            this.MNU_File = new System.Windows.Forms.ToolStripMenuItem();
            this.MNU_OpenScan = new System.Windows.Forms.ToolStripMenuItem();
            this.MNU_LoadControlMarks = new System.Windows.Forms.ToolStripMenuItem();
            this.MNU_SaveControlMarks = new System.Windows.Forms.ToolStripMenuItem();
            this.MNU_CreateGeoTIFF = new System.Windows.Forms.ToolStripMenuItem();
            this.MNU_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.PNL_NavHolder = new System.Windows.Forms.Panel();
            this.PNL_Middle = new System.Windows.Forms.Panel();
            this.PNL_BottomRight = new System.Windows.Forms.Panel();
            this.TB_FitResults = new System.Windows.Forms.TextBox();
            this.BTN_MakeGrid = new System.Windows.Forms.Button();
            this.BTN_Fit = new System.Windows.Forms.Button();
            this.BTN_Search = new System.Windows.Forms.Button();
            this.DGV_Marks = new System.Windows.Forms.DataGridView();
            this.COL_MarkType = new System.Windows.Forms.DataGridViewImageColumn();
            this.COL_Latitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.COL_Longitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.COL_U = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.COL_V = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.COL_Error = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PNL_WorkingBoxHolder = new System.Windows.Forms.Panel();
            this.PNL_WorkingBox = new System.Windows.Forms.Panel();
            this.PNL_Right = new System.Windows.Forms.Panel();
            this.MNU_Main.SuspendLayout();
            this.PNL_Middle.SuspendLayout();
            this.PNL_BottomRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_Marks)).BeginInit();
            this.PNL_WorkingBoxHolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // MNU_Main
            // 
            this.MNU_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MNU_File});
            this.MNU_Main.Location = new System.Drawing.Point(0, 0);
            this.MNU_Main.Name = "MNU_Main";
            this.MNU_Main.Size = new System.Drawing.Size(1600, 24);
            this.MNU_Main.TabIndex = 0;
            // 
            // MNU_File
            // 
            this.MNU_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MNU_OpenScan,
            this.MNU_LoadControlMarks,
            this.MNU_SaveControlMarks,
            this.MNU_CreateGeoTIFF,
            this.MNU_Exit});
            this.MNU_File.Name = "MNU_File";
            this.MNU_File.Text = "File";
            // 
            // MNU_OpenScan
            // 
            this.MNU_OpenScan.Name = "MNU_OpenScan";
            this.MNU_OpenScan.Text = "Open Scan...";
            this.MNU_OpenScan.Click += new System.EventHandler(this.MNU_OpenScan_Click);
            // 
            // MNU_LoadControlMarks
            // 
            this.MNU_LoadControlMarks.Enabled = false;
            this.MNU_LoadControlMarks.Name = "MNU_LoadControlMarks";
            this.MNU_LoadControlMarks.Text = "Load Control Marks...";
            this.MNU_LoadControlMarks.Click += new System.EventHandler(this.MNU_LoadControlMarks_Click);
            // 
            // MNU_SaveControlMarks
            // 
            this.MNU_SaveControlMarks.Enabled = false;
            this.MNU_SaveControlMarks.Name = "MNU_SaveControlMarks";
            this.MNU_SaveControlMarks.Text = "Save Control Marks...";
            this.MNU_SaveControlMarks.Click += new System.EventHandler(this.MNU_SaveControlMarks_Click);
            // 
            // MNU_CreateGeoTIFF
            // 
            this.MNU_CreateGeoTIFF.Enabled = false;
            this.MNU_CreateGeoTIFF.Name = "MNU_CreateGeoTIFF";
            this.MNU_CreateGeoTIFF.Text = "Create GeoTIFF...";
            this.MNU_CreateGeoTIFF.Click += new System.EventHandler(this.MNU_CreateGeoTIFF_Click);
            // 
            // MNU_Exit
            // 
            this.MNU_Exit.Name = "MNU_Exit";
            this.MNU_Exit.Text = "Exit";
            this.MNU_Exit.Click += new System.EventHandler(this.MNU_Exit_Click);
            // 
            // PNL_NavHolder
            // 
            this.PNL_NavHolder.BackColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.PNL_NavHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PNL_NavHolder.Name = "PNL_NavHolder";
            this.PNL_NavHolder.TabIndex = 1;
            // 
            // PNL_Middle
            // 
            this.PNL_Middle.Controls.Add(this.PNL_BottomRight);
            this.PNL_Middle.Controls.Add(this.PNL_WorkingBoxHolder);
            this.PNL_Middle.Dock = System.Windows.Forms.DockStyle.Right;
            this.PNL_Middle.Name = "PNL_Middle";
            this.PNL_Middle.Size = new System.Drawing.Size(340, 876);
            this.PNL_Middle.TabIndex = 2;
            // 
            // PNL_BottomRight
            // 
            this.PNL_BottomRight.Controls.Add(this.TB_FitResults);
            this.PNL_BottomRight.Controls.Add(this.BTN_MakeGrid);
            this.PNL_BottomRight.Controls.Add(this.BTN_Fit);
            this.PNL_BottomRight.Controls.Add(this.BTN_Search);
            this.PNL_BottomRight.Controls.Add(this.DGV_Marks);
            this.PNL_BottomRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PNL_BottomRight.Name = "PNL_BottomRight";
            this.PNL_BottomRight.TabIndex = 1;
            // 
            // DGV_Marks
            // 
            this.DGV_Marks.AllowUserToAddRows = false;
            this.DGV_Marks.AllowUserToDeleteRows = false;
            this.DGV_Marks.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.COL_MarkType,
            this.COL_Latitude,
            this.COL_Longitude,
            this.COL_U,
            this.COL_V,
            this.COL_Error});
            this.DGV_Marks.Location = new System.Drawing.Point(6, 6);
            this.DGV_Marks.MultiSelect = false;
            this.DGV_Marks.Name = "DGV_Marks";
            this.DGV_Marks.RowHeadersVisible = false;
            this.DGV_Marks.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGV_Marks.Size = new System.Drawing.Size(328, 360);
            this.DGV_Marks.TabIndex = 0;
            this.DGV_Marks.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DGV_Marks_CellClick);
            this.DGV_Marks.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DGV_Marks_CellEndEdit);
            this.DGV_Marks.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.DGV_Marks_DataError);
            // 
            // COL_MarkType
            // 
            this.COL_MarkType.HeaderText = "Type";
            this.COL_MarkType.Name = "Mark Type";
            this.COL_MarkType.Width = 40;
            // 
            // COL_Latitude
            // 
            this.COL_Latitude.HeaderText = "Latitude";
            this.COL_Latitude.Name = "Latitude";
            this.COL_Latitude.Width = 80;
            // 
            // COL_Longitude
            // 
            this.COL_Longitude.HeaderText = "Longitude";
            this.COL_Longitude.Name = "Longitude";
            this.COL_Longitude.Width = 80;
            // 
            // COL_U
            // 
            this.COL_U.HeaderText = "U";
            this.COL_U.Name = "U";
            this.COL_U.ValueType = typeof(int);
            this.COL_U.Width = 42;
            // 
            // COL_V
            // 
            this.COL_V.HeaderText = "V";
            this.COL_V.Name = "V";
            this.COL_V.ValueType = typeof(int);
            this.COL_V.Width = 42;
            // 
            // COL_Error
            // 
            this.COL_Error.HeaderText = "Error";
            this.COL_Error.Name = "Error";
            this.COL_Error.ReadOnly = true;
            this.COL_Error.Width = 40;
            // 
            // BTN_Search
            // 
            this.BTN_Search.Enabled = false;
            this.BTN_Search.Location = new System.Drawing.Point(6, 372);
            this.BTN_Search.Name = "BTN_Search";
            this.BTN_Search.Size = new System.Drawing.Size(75, 23);
            this.BTN_Search.TabIndex = 1;
            this.BTN_Search.Text = "Search";
            this.BTN_Search.UseVisualStyleBackColor = true;
            this.BTN_Search.Click += new System.EventHandler(this.BTN_Search_Click);
            // 
            // BTN_Fit
            // 
            this.BTN_Fit.Enabled = false;
            this.BTN_Fit.Location = new System.Drawing.Point(87, 372);
            this.BTN_Fit.Name = "BTN_Fit";
            this.BTN_Fit.Size = new System.Drawing.Size(75, 23);
            this.BTN_Fit.TabIndex = 2;
            this.BTN_Fit.Text = "Fit";
            this.BTN_Fit.UseVisualStyleBackColor = true;
            this.BTN_Fit.EnabledChanged += new System.EventHandler(this.BTN_Fit_EnabledChanged);
            this.BTN_Fit.Click += new System.EventHandler(this.BTN_Fit_Click);
            // 
            // BTN_MakeGrid
            // 
            this.BTN_MakeGrid.Enabled = false;
            this.BTN_MakeGrid.Location = new System.Drawing.Point(168, 372);
            this.BTN_MakeGrid.Name = "BTN_MakeGrid";
            this.BTN_MakeGrid.Size = new System.Drawing.Size(75, 23);
            this.BTN_MakeGrid.TabIndex = 3;
            this.BTN_MakeGrid.Text = "Make Grid";
            this.BTN_MakeGrid.UseVisualStyleBackColor = true;
            this.BTN_MakeGrid.Click += new System.EventHandler(this.BTN_MakeGrid_Click);
            // 
            // TB_FitResults
            // 
            this.TB_FitResults.Location = new System.Drawing.Point(6, 401);
            this.TB_FitResults.Multiline = true;
            this.TB_FitResults.Name = "TB_FitResults";
            this.TB_FitResults.ReadOnly = true;
            this.TB_FitResults.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TB_FitResults.Size = new System.Drawing.Size(328, 120);
            this.TB_FitResults.TabIndex = 4;
            // 
            // PNL_WorkingBoxHolder
            // 
            this.PNL_WorkingBoxHolder.Controls.Add(this.PNL_WorkingBox);
            this.PNL_WorkingBoxHolder.Dock = System.Windows.Forms.DockStyle.Top;
            this.PNL_WorkingBoxHolder.Name = "PNL_WorkingBoxHolder";
            this.PNL_WorkingBoxHolder.Size = new System.Drawing.Size(340, 340);
            this.PNL_WorkingBoxHolder.TabIndex = 0;
            // 
            // PNL_WorkingBox
            // 
            this.PNL_WorkingBox.BackColor = System.Drawing.Color.White;
            this.PNL_WorkingBox.Name = "PNL_WorkingBox";
            this.PNL_WorkingBox.Size = new System.Drawing.Size(240, 240);
            this.PNL_WorkingBox.TabIndex = 0;
            this.PNL_WorkingBox.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.PNL_WorkingBox_ControlAdded);
            // 
            // PNL_Right
            // 
            this.PNL_Right.AutoScroll = true;
            this.PNL_Right.Dock = System.Windows.Forms.DockStyle.Right;
            this.PNL_Right.Name = "PNL_Right";
            this.PNL_Right.Size = new System.Drawing.Size(680, 876);
            this.PNL_Right.TabIndex = 3;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1600, 1000);
            this.Controls.Add(this.PNL_NavHolder);
            this.Controls.Add(this.PNL_Middle);
            this.Controls.Add(this.PNL_Right);
            this.Controls.Add(this.MNU_Main);
            this.MainMenuStrip = this.MNU_Main;
            this.Name = "MainForm";
            this.Text = "ThemaG";
            this.MNU_Main.ResumeLayout(false);
            this.MNU_Main.PerformLayout();
            this.PNL_Middle.ResumeLayout(false);
            this.PNL_BottomRight.ResumeLayout(false);
            this.PNL_BottomRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_Marks)).EndInit();
            this.PNL_WorkingBoxHolder.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip MNU_Main;
        private System.Windows.Forms.ToolStripMenuItem MNU_File;
        private System.Windows.Forms.ToolStripMenuItem MNU_OpenScan;
        private System.Windows.Forms.ToolStripMenuItem MNU_LoadControlMarks;
        private System.Windows.Forms.ToolStripMenuItem MNU_SaveControlMarks;
        private System.Windows.Forms.ToolStripMenuItem MNU_CreateGeoTIFF;
        private System.Windows.Forms.ToolStripMenuItem MNU_Exit;
        private System.Windows.Forms.Panel PNL_NavHolder;
        private System.Windows.Forms.Panel PNL_Middle;
        private System.Windows.Forms.Panel PNL_WorkingBoxHolder;
        private System.Windows.Forms.Panel PNL_WorkingBox;
        private System.Windows.Forms.Panel PNL_BottomRight;
        private System.Windows.Forms.DataGridView DGV_Marks;
        private System.Windows.Forms.DataGridViewImageColumn COL_MarkType;
        private System.Windows.Forms.DataGridViewTextBoxColumn COL_Latitude;
        private System.Windows.Forms.DataGridViewTextBoxColumn COL_Longitude;
        private System.Windows.Forms.DataGridViewTextBoxColumn COL_U;
        private System.Windows.Forms.DataGridViewTextBoxColumn COL_V;
        private System.Windows.Forms.DataGridViewTextBoxColumn COL_Error;
        private System.Windows.Forms.Button BTN_Search;
        private System.Windows.Forms.Button BTN_Fit;
        private System.Windows.Forms.Button BTN_MakeGrid;
        private System.Windows.Forms.TextBox TB_FitResults;
        private System.Windows.Forms.Panel PNL_Right;
    }
}
