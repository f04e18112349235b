namespace ThemaG
{
    partial class ProjectionLayout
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
            this.GB_Projection = new System.Windows.Forms.GroupBox();
            this.TB_BestFitText = new System.Windows.Forms.TextBox();
            this.RB_Fit = new System.Windows.Forms.RadioButton();
            this.RB_Pick = new System.Windows.Forms.RadioButton();
            this.RB_Proj4 = new System.Windows.Forms.RadioButton();
            this.RB_Epsg = new System.Windows.Forms.RadioButton();
            this.CB_ProjNames = new System.Windows.Forms.ComboBox();
            this.TB_Proj4 = new System.Windows.Forms.TextBox();
            this.TB_Epsg = new System.Windows.Forms.TextBox();
            this.BTN_ApplyProj4 = new System.Windows.Forms.Button();
            this.BTN_ApplyEpsg = new System.Windows.Forms.Button();
            this.GB_Map = new System.Windows.Forms.GroupBox();
            this.BTN_ApplyMapParameters = new System.Windows.Forms.Button();
            this.CB_GeogCS = new System.Windows.Forms.ComboBox();
            this.LBL_GeogCS = new System.Windows.Forms.Label();
            this.TB_utmZone = new System.Windows.Forms.TextBox();
            this.TB_lat2 = new System.Windows.Forms.TextBox();
            this.TB_lat1 = new System.Windows.Forms.TextBox();
            this.TB_lat0 = new System.Windows.Forms.TextBox();
            this.TB_lon0 = new System.Windows.Forms.TextBox();
            this.LBL_utmZone = new System.Windows.Forms.Label();
            this.LBL_lat2 = new System.Windows.Forms.Label();
            this.LBL_lat1 = new System.Windows.Forms.Label();
            this.LBL_lat0 = new System.Windows.Forms.Label();
            this.LBL_lon0 = new System.Windows.Forms.Label();
            this.BTN_Ok = new System.Windows.Forms.Button();
            this.GB_ControlMark = new System.Windows.Forms.GroupBox();
            this.LBL_DeltaLat = new System.Windows.Forms.Label();
            this.LBL_DeltaLon = new System.Windows.Forms.Label();
            this.LBL_Round = new System.Windows.Forms.Label();
            this.CB_Round = new System.Windows.Forms.ComboBox();
            this.LBL_Cols = new System.Windows.Forms.Label();
            this.RB_Grid = new System.Windows.Forms.RadioButton();
            this.RB_NoGrid = new System.Windows.Forms.RadioButton();
            this.TB_Cols = new System.Windows.Forms.MaskedTextBox();
            this.CB_DeltaLon = new System.Windows.Forms.ComboBox();
            this.TB_Rows = new System.Windows.Forms.MaskedTextBox();
            this.CB_DeltaLat = new System.Windows.Forms.ComboBox();
            this.LBL_Rows = new System.Windows.Forms.Label();
            this.PNL_LayoutContainer = new System.Windows.Forms.Panel();
            this.GB_Projection.SuspendLayout();
            this.GB_Map.SuspendLayout();
            this.GB_ControlMark.SuspendLayout();
            this.PNL_LayoutContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // GB_Projection
            // 
            this.GB_Projection.Controls.Add(this.TB_BestFitText);
            this.GB_Projection.Controls.Add(this.RB_Fit);
            this.GB_Projection.Controls.Add(this.RB_Pick);
            this.GB_Projection.Controls.Add(this.RB_Proj4);
            this.GB_Projection.Controls.Add(this.RB_Epsg);
            this.GB_Projection.Controls.Add(this.CB_ProjNames);
            this.GB_Projection.Controls.Add(this.TB_Proj4);
            this.GB_Projection.Controls.Add(this.TB_Epsg);
            this.GB_Projection.Controls.Add(this.BTN_ApplyProj4);
            this.GB_Projection.Controls.Add(this.BTN_ApplyEpsg);
            this.GB_Projection.Location = new System.Drawing.Point(3, 3);
            this.GB_Projection.Name = "GB_Projection";
            this.GB_Projection.Size = new System.Drawing.Size(302, 309);
            this.GB_Projection.TabIndex = 0;
            this.GB_Projection.TabStop = false;
            this.GB_Projection.Text = "Projection";
            // 
            // TB_BestFitText
            // 
            this.TB_BestFitText.BackColor = System.Drawing.SystemColors.Control;
            this.TB_BestFitText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TB_BestFitText.Location = new System.Drawing.Point(18, 247);
            this.TB_BestFitText.Multiline = true;
            this.TB_BestFitText.Name = "TB_BestFitText";
            this.TB_BestFitText.Size = new System.Drawing.Size(254, 48);
            this.TB_BestFitText.TabIndex = 11;
            this.TB_BestFitText.Text = "Requires geographic coordinate system. Other map parameters will be used as provi" +
                "ded. Parameters left blank will be calculated from map extent.\r\n";
            // 
            // RB_Fit
            // 
            this.RB_Fit.AutoSize = true;
            this.RB_Fit.Location = new System.Drawing.Point(18, 224);
            this.RB_Fit.Name = "RB_Fit";
            this.RB_Fit.Size = new System.Drawing.Size(160, 17);
            this.RB_Fit.TabIndex = 10;
            this.RB_Fit.TabStop = true;
            this.RB_Fit.Text = "Leave Undefined for Best Fit";
            this.RB_Fit.UseVisualStyleBackColor = true;
            this.RB_Fit.CheckedChanged += new System.EventHandler(this.RB_Changed);
            // 
            // RB_Pick
            // 
            this.RB_Pick.AutoSize = true;
            this.RB_Pick.Location = new System.Drawing.Point(18, 174);
            this.RB_Pick.Name = "RB_Pick";
            this.RB_Pick.Size = new System.Drawing.Size(91, 17);
            this.RB_Pick.TabIndex = 9;
            this.RB_Pick.TabStop = true;
            this.RB_Pick.Text = "Pick From List";
            this.RB_Pick.UseVisualStyleBackColor = true;
            this.RB_Pick.CheckedChanged += new System.EventHandler(this.RB_Changed);
            // 
            // RB_Proj4
            // 
            this.RB_Proj4.AutoSize = true;
            this.RB_Proj4.Location = new System.Drawing.Point(18, 72);
            this.RB_Proj4.Name = "RB_Proj4";
            this.RB_Proj4.Size = new System.Drawing.Size(73, 17);
            this.RB_Proj4.TabIndex = 8;
            this.RB_Proj4.TabStop = true;
            this.RB_Proj4.Text = "Proj4 Text";
            this.RB_Proj4.UseVisualStyleBackColor = true;
            this.RB_Proj4.CheckedChanged += new System.EventHandler(this.RB_Changed);
            // 
            // RB_Epsg
            // 
            this.RB_Epsg.AutoSize = true;
            this.RB_Epsg.Location = new System.Drawing.Point(18, 22);
            this.RB_Epsg.Name = "RB_Epsg";
            this.RB_Epsg.Size = new System.Drawing.Size(74, 17);
            this.RB_Epsg.TabIndex = 7;
            this.RB_Epsg.TabStop = true;
            this.RB_Epsg.Text = "EPSG No.";
            this.RB_Epsg.UseVisualStyleBackColor = true;
            this.RB_Epsg.CheckedChanged += new System.EventHandler(this.RB_Changed);
            // 
            // CB_ProjNames
            // 
            this.CB_ProjNames.FormattingEnabled = true;
            this.CB_ProjNames.Location = new System.Drawing.Point(18, 197);
            this.CB_ProjNames.Name = "CB_ProjNames";
            this.CB_ProjNames.Size = new System.Drawing.Size(192, 21);
            this.CB_ProjNames.TabIndex = 6;
            this.CB_ProjNames.SelectedIndexChanged += new System.EventHandler(this.CB_ProjNames_SelectedIndexChanged);
            // 
            // TB_Proj4
            // 
            this.TB_Proj4.Location = new System.Drawing.Point(18, 95);
            this.TB_Proj4.Multiline = true;
            this.TB_Proj4.Name = "TB_Proj4";
            this.TB_Proj4.Size = new System.Drawing.Size(192, 73);
            this.TB_Proj4.TabIndex = 3;
            this.TB_Proj4.TextChanged += new System.EventHandler(this.TB_EpsgOrProj4Change);
            // 
            // TB_Epsg
            // 
            this.TB_Epsg.Location = new System.Drawing.Point(18, 43);
            this.TB_Epsg.Name = "TB_Epsg";
            this.TB_Epsg.Size = new System.Drawing.Size(74, 20);
            this.TB_Epsg.TabIndex = 2;
            this.TB_Epsg.TextChanged += new System.EventHandler(this.TB_EpsgOrProj4Change);
            this.TB_Epsg.Leave += new System.EventHandler(this.TB_Leave);
            // 
            // BTN_ApplyProj4
            // 
            this.BTN_ApplyProj4.Location = new System.Drawing.Point(215, 95);
            this.BTN_ApplyProj4.Name = "BTN_ApplyProj4";
            this.BTN_ApplyProj4.Size = new System.Drawing.Size(75, 23);
            this.BTN_ApplyProj4.TabIndex = 1;
            this.BTN_ApplyProj4.Text = "Apply";
            this.BTN_ApplyProj4.UseVisualStyleBackColor = true;
            this.BTN_ApplyProj4.Click += new System.EventHandler(this.BTN_ApplyProj4_Click);
            // 
            // BTN_ApplyEpsg
            // 
            this.BTN_ApplyEpsg.Location = new System.Drawing.Point(98, 41);
            this.BTN_ApplyEpsg.Name = "BTN_ApplyEpsg";
            this.BTN_ApplyEpsg.Size = new System.Drawing.Size(75, 23);
            this.BTN_ApplyEpsg.TabIndex = 0;
            this.BTN_ApplyEpsg.Text = "Apply";
            this.BTN_ApplyEpsg.UseVisualStyleBackColor = true;
            this.BTN_ApplyEpsg.Click += new System.EventHandler(this.BTN_ApplyEpsg_Click);
            // 
            // GB_Map
            // 
            this.GB_Map.Controls.Add(this.BTN_ApplyMapParameters);
            this.GB_Map.Controls.Add(this.CB_GeogCS);
            this.GB_Map.Controls.Add(this.LBL_GeogCS);
            this.GB_Map.Controls.Add(this.TB_utmZone);
            this.GB_Map.Controls.Add(this.TB_lat2);
            this.GB_Map.Controls.Add(this.TB_lat1);
            this.GB_Map.Controls.Add(this.TB_lat0);
            this.GB_Map.Controls.Add(this.TB_lon0);
            this.GB_Map.Controls.Add(this.LBL_utmZone);
            this.GB_Map.Controls.Add(this.LBL_lat2);
            this.GB_Map.Controls.Add(this.LBL_lat1);
            this.GB_Map.Controls.Add(this.LBL_lat0);
            this.GB_Map.Controls.Add(this.LBL_lon0);
            this.GB_Map.Location = new System.Drawing.Point(311, 3);
            this.GB_Map.Name = "GB_Map";
            this.GB_Map.Size = new System.Drawing.Size(242, 309);
            this.GB_Map.TabIndex = 1;
            this.GB_Map.TabStop = false;
            this.GB_Map.Text = "Map Parameters";
            // 
            // BTN_ApplyMapParameters
            // 
            this.BTN_ApplyMapParameters.Location = new System.Drawing.Point(9, 276);
            this.BTN_ApplyMapParameters.Name = "BTN_ApplyMapParameters";
            this.BTN_ApplyMapParameters.Size = new System.Drawing.Size(107, 23);
            this.BTN_ApplyMapParameters.TabIndex = 12;
            this.BTN_ApplyMapParameters.Text = "Apply Parameters";
            this.BTN_ApplyMapParameters.UseVisualStyleBackColor = true;
            this.BTN_ApplyMapParameters.Click += new System.EventHandler(this.BTN_ApplyMapParameters_Click);
            // 
            // CB_GeogCS
            // 
            this.CB_GeogCS.FormattingEnabled = true;
            this.CB_GeogCS.Location = new System.Drawing.Point(9, 238);
            this.CB_GeogCS.Name = "CB_GeogCS";
            this.CB_GeogCS.Size = new System.Drawing.Size(121, 21);
            this.CB_GeogCS.TabIndex = 11;
            this.CB_GeogCS.SelectedIndexChanged += new System.EventHandler(this.CB_GeogCS_SelectedIndexChanged);
            // 
            // LBL_GeogCS
            // 
            this.LBL_GeogCS.AutoSize = true;
            this.LBL_GeogCS.Location = new System.Drawing.Point(6, 222);
            this.LBL_GeogCS.Name = "LBL_GeogCS";
            this.LBL_GeogCS.Size = new System.Drawing.Size(138, 13);
            this.LBL_GeogCS.TabIndex = 10;
            this.LBL_GeogCS.Text = "Geographic (lat/lon) System";
            // 
            // TB_utmZone
            // 
            this.TB_utmZone.Location = new System.Drawing.Point(9, 199);
            this.TB_utmZone.Name = "TB_utmZone";
            this.TB_utmZone.Size = new System.Drawing.Size(100, 20);
            this.TB_utmZone.TabIndex = 9;
            this.TB_utmZone.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TB_MapParameters_KeyUp);
            this.TB_utmZone.Leave += new System.EventHandler(this.TB_Leave);
            // 
            // TB_lat2
            // 
            this.TB_lat2.Location = new System.Drawing.Point(9, 160);
            this.TB_lat2.Name = "TB_lat2";
            this.TB_lat2.Size = new System.Drawing.Size(100, 20);
            this.TB_lat2.TabIndex = 8;
            this.TB_lat2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TB_MapParameters_KeyUp);
            this.TB_lat2.Leave += new System.EventHandler(this.TB_Leave);
            // 
            // TB_lat1
            // 
            this.TB_lat1.Location = new System.Drawing.Point(9, 121);
            this.TB_lat1.Name = "TB_lat1";
            this.TB_lat1.Size = new System.Drawing.Size(100, 20);
            this.TB_lat1.TabIndex = 7;
            this.TB_lat1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TB_MapParameters_KeyUp);
            this.TB_lat1.Leave += new System.EventHandler(this.TB_Leave);
            // 
            // TB_lat0
            // 
            this.TB_lat0.Location = new System.Drawing.Point(9, 78);
            this.TB_lat0.Name = "TB_lat0";
            this.TB_lat0.Size = new System.Drawing.Size(100, 20);
            this.TB_lat0.TabIndex = 6;
            this.TB_lat0.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TB_MapParameters_KeyUp);
            this.TB_lat0.Leave += new System.EventHandler(this.TB_Leave);
            // 
            // TB_lon0
            // 
            this.TB_lon0.Location = new System.Drawing.Point(9, 38);
            this.TB_lon0.Name = "TB_lon0";
            this.TB_lon0.Size = new System.Drawing.Size(100, 20);
            this.TB_lon0.TabIndex = 5;
            this.TB_lon0.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TB_MapParameters_KeyUp);
            this.TB_lon0.Leave += new System.EventHandler(this.TB_Leave);
            // 
            // LBL_utmZone
            // 
            this.LBL_utmZone.AutoSize = true;
            this.LBL_utmZone.Location = new System.Drawing.Point(6, 183);
            this.LBL_utmZone.Name = "LBL_utmZone";
            this.LBL_utmZone.Size = new System.Drawing.Size(57, 13);
            this.LBL_utmZone.TabIndex = 4;
            this.LBL_utmZone.Text = "UTM zone";
            // 
            // LBL_lat2
            // 
            this.LBL_lat2.AllowDrop = true;
            this.LBL_lat2.AutoSize = true;
            this.LBL_lat2.Location = new System.Drawing.Point(6, 144);
            this.LBL_lat2.Name = "LBL_lat2";
            this.LBL_lat2.Size = new System.Drawing.Size(30, 13);
            this.LBL_lat2.TabIndex = 3;
            this.LBL_lat2.Text = "lat_2";
            // 
            // LBL_lat1
            // 
            this.LBL_lat1.AutoSize = true;
            this.LBL_lat1.Location = new System.Drawing.Point(6, 105);
            this.LBL_lat1.Name = "LBL_lat1";
            this.LBL_lat1.Size = new System.Drawing.Size(30, 13);
            this.LBL_lat1.TabIndex = 2;
            this.LBL_lat1.Text = "lat_1";
            // 
            // LBL_lat0
            // 
            this.LBL_lat0.AutoSize = true;
            this.LBL_lat0.Location = new System.Drawing.Point(6, 62);
            this.LBL_lat0.Name = "LBL_lat0";
            this.LBL_lat0.Size = new System.Drawing.Size(30, 13);
            this.LBL_lat0.TabIndex = 1;
            this.LBL_lat0.Text = "lat_0";
            // 
            // LBL_lon0
            // 
            this.LBL_lon0.AutoSize = true;
            this.LBL_lon0.Location = new System.Drawing.Point(6, 22);
            this.LBL_lon0.Name = "LBL_lon0";
            this.LBL_lon0.Size = new System.Drawing.Size(33, 13);
            this.LBL_lon0.TabIndex = 0;
            this.LBL_lon0.Text = "lon_0";
            // 
            // BTN_Ok
            // 
            this.BTN_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BTN_Ok.Location = new System.Drawing.Point(476, 415);
            this.BTN_Ok.Name = "BTN_Ok";
            this.BTN_Ok.Size = new System.Drawing.Size(77, 30);
            this.BTN_Ok.TabIndex = 2;
            this.BTN_Ok.Text = "OK";
            this.BTN_Ok.UseVisualStyleBackColor = true;
            this.BTN_Ok.Click += new System.EventHandler(this.BTN_OK_Click);
            // 
            // GB_ControlMark
            // 
            this.GB_ControlMark.Controls.Add(this.LBL_DeltaLat);
            this.GB_ControlMark.Controls.Add(this.LBL_DeltaLon);
            this.GB_ControlMark.Controls.Add(this.LBL_Round);
            this.GB_ControlMark.Controls.Add(this.CB_Round);
            this.GB_ControlMark.Controls.Add(this.LBL_Cols);
            this.GB_ControlMark.Controls.Add(this.RB_Grid);
            this.GB_ControlMark.Controls.Add(this.RB_NoGrid);
            this.GB_ControlMark.Location = new System.Drawing.Point(3, 328);
            this.GB_ControlMark.Name = "GB_ControlMark";
            this.GB_ControlMark.Size = new System.Drawing.Size(302, 123);
            this.GB_ControlMark.TabIndex = 3;
            this.GB_ControlMark.TabStop = false;
            this.GB_ControlMark.Text = "Control Mark Layout";
            // 
            // LBL_DeltaLat
            // 
            this.LBL_DeltaLat.AutoSize = true;
            this.LBL_DeltaLat.Location = new System.Drawing.Point(193, 86);
            this.LBL_DeltaLat.Name = "LBL_DeltaLat";
            this.LBL_DeltaLat.Size = new System.Drawing.Size(64, 13);
            this.LBL_DeltaLat.TabIndex = 7;
            this.LBL_DeltaLat.Text = "Lat Spacing";
            // 
            // LBL_DeltaLon
            // 
            this.LBL_DeltaLon.AutoSize = true;
            this.LBL_DeltaLon.Location = new System.Drawing.Point(205, 35);
            this.LBL_DeltaLon.Name = "LBL_DeltaLon";
            this.LBL_DeltaLon.Size = new System.Drawing.Size(67, 13);
            this.LBL_DeltaLon.TabIndex = 6;
            this.LBL_DeltaLon.Text = "Lon Spacing";
            // 
            // LBL_Round
            // 
            this.LBL_Round.AutoSize = true;
            this.LBL_Round.Location = new System.Drawing.Point(4, 67);
            this.LBL_Round.Name = "LBL_Round";
            this.LBL_Round.Size = new System.Drawing.Size(183, 13);
            this.LBL_Round.TabIndex = 7;
            this.LBL_Round.Text = "Round control mark lon/lat to nearest";
            // 
            // CB_Round
            // 
            this.CB_Round.FormattingEnabled = true;
            this.CB_Round.Items.AddRange(new object[] {
            "No rounding",
            "   1 Minute",
            "   2 Minutes",
            "2.5 Minutes",
            "   5 Minutes",
            " 10 Minutes",
            " 15 Minutes",
            " 30 Minutes",
            "   1 Degree",
            "   2 Degrees",
            "   5 Degrees",
            " 10 Degrees",
            " 15 Degrees",
            " 20 Degrees",
            " 30 Degrees"});
            this.CB_Round.Location = new System.Drawing.Point(7, 85);
            this.CB_Round.Name = "CB_Round";
            this.CB_Round.Size = new System.Drawing.Size(94, 21);
            this.CB_Round.TabIndex = 6;
            this.CB_Round.SelectedIndexChanged += new System.EventHandler(this.CB_Round_SelectedIndexChanged);
            // 
            // LBL_Cols
            // 
            this.LBL_Cols.AutoSize = true;
            this.LBL_Cols.Location = new System.Drawing.Point(190, 36);
            this.LBL_Cols.Name = "LBL_Cols";
            this.LBL_Cols.Size = new System.Drawing.Size(47, 13);
            this.LBL_Cols.TabIndex = 5;
            this.LBL_Cols.Text = "Columns";
            // 
            // RB_Grid
            // 
            this.RB_Grid.AutoSize = true;
            this.RB_Grid.Checked = true;
            this.RB_Grid.Location = new System.Drawing.Point(7, 22);
            this.RB_Grid.Name = "RB_Grid";
            this.RB_Grid.Size = new System.Drawing.Size(62, 17);
            this.RB_Grid.TabIndex = 1;
            this.RB_Grid.TabStop = true;
            this.RB_Grid.Tag = "";
            this.RB_Grid.Text = "Gridded";
            this.RB_Grid.UseVisualStyleBackColor = true;
            this.RB_Grid.CheckedChanged += new System.EventHandler(this.RB_GridChange);
            // 
            // RB_NoGrid
            // 
            this.RB_NoGrid.AutoSize = true;
            this.RB_NoGrid.Location = new System.Drawing.Point(7, 39);
            this.RB_NoGrid.Name = "RB_NoGrid";
            this.RB_NoGrid.Size = new System.Drawing.Size(61, 17);
            this.RB_NoGrid.TabIndex = 0;
            this.RB_NoGrid.Text = "No Grid";
            this.RB_NoGrid.UseVisualStyleBackColor = true;
            this.RB_NoGrid.CheckedChanged += new System.EventHandler(this.RB_GridChange);
            // 
            // TB_Cols
            // 
            this.TB_Cols.Location = new System.Drawing.Point(395, 344);
            this.TB_Cols.Mask = "99";
            this.TB_Cols.Name = "TB_Cols";
            this.TB_Cols.PromptChar = ' ';
            this.TB_Cols.Size = new System.Drawing.Size(25, 20);
            this.TB_Cols.TabIndex = 9;
            this.TB_Cols.Text = "9";
            this.TB_Cols.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CB_DeltaLon
            // 
            this.CB_DeltaLon.FormattingEnabled = true;
            this.CB_DeltaLon.Items.AddRange(new object[] {
            "2.5 Minutes",
            " 10 Minutes",
            " 15 Minutes",
            " 30 Minutes",
            "   1 Degree",
            "   2 Degrees",
            "   5 Degrees",
            " 10 Degrees",
            " 15 Degrees",
            " 20 Degrees",
            " 30 Degrees"});
            this.CB_DeltaLon.Location = new System.Drawing.Point(344, 410);
            this.CB_DeltaLon.Name = "CB_DeltaLon";
            this.CB_DeltaLon.Size = new System.Drawing.Size(76, 21);
            this.CB_DeltaLon.TabIndex = 5;
            this.CB_DeltaLon.SelectedIndexChanged += new System.EventHandler(this.CB_DeltaLon_SelectedIndexChanged);
            // 
            // TB_Rows
            // 
            this.TB_Rows.Location = new System.Drawing.Point(344, 344);
            this.TB_Rows.Mask = "99";
            this.TB_Rows.Name = "TB_Rows";
            this.TB_Rows.PromptChar = ' ';
            this.TB_Rows.Size = new System.Drawing.Size(25, 20);
            this.TB_Rows.TabIndex = 8;
            this.TB_Rows.Text = "5";
            this.TB_Rows.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CB_DeltaLat
            // 
            this.CB_DeltaLat.FormattingEnabled = true;
            this.CB_DeltaLat.Items.AddRange(new object[] {
            "2.5 Minutes",
            " 10 Minutes",
            " 15 Minutes",
            " 30 Minutes",
            "   1 Degree",
            "   2 Degrees",
            "   5 Degrees",
            " 10 Degrees",
            " 15 Degrees",
            " 20 Degrees",
            " 30 Degrees"});
            this.CB_DeltaLat.Location = new System.Drawing.Point(344, 373);
            this.CB_DeltaLat.Name = "CB_DeltaLat";
            this.CB_DeltaLat.Size = new System.Drawing.Size(76, 21);
            this.CB_DeltaLat.TabIndex = 4;
            this.CB_DeltaLat.Text = "30 degrees";
            this.CB_DeltaLat.SelectedIndexChanged += new System.EventHandler(this.CB_DeltaLat_SelectedIndexChanged);
            // 
            // LBL_Rows
            // 
            this.LBL_Rows.AutoSize = true;
            this.LBL_Rows.Location = new System.Drawing.Point(426, 344);
            this.LBL_Rows.Name = "LBL_Rows";
            this.LBL_Rows.Size = new System.Drawing.Size(49, 13);
            this.LBL_Rows.TabIndex = 4;
            this.LBL_Rows.Text = "Rows By";
            // 
            // PNL_LayoutContainer
            // 
            this.PNL_LayoutContainer.Controls.Add(this.GB_Projection);
            this.PNL_LayoutContainer.Controls.Add(this.CB_DeltaLon);
            this.PNL_LayoutContainer.Controls.Add(this.TB_Cols);
            this.PNL_LayoutContainer.Controls.Add(this.GB_ControlMark);
            this.PNL_LayoutContainer.Controls.Add(this.GB_Map);
            this.PNL_LayoutContainer.Controls.Add(this.CB_DeltaLat);
            this.PNL_LayoutContainer.Controls.Add(this.BTN_Ok);
            this.PNL_LayoutContainer.Controls.Add(this.TB_Rows);
            this.PNL_LayoutContainer.Controls.Add(this.LBL_Rows);
            this.PNL_LayoutContainer.Location = new System.Drawing.Point(12, 12);
            this.PNL_LayoutContainer.Name = "PNL_LayoutContainer";
            this.PNL_LayoutContainer.Size = new System.Drawing.Size(640, 482);
            this.PNL_LayoutContainer.TabIndex = 4;
            // 
            // ProjectionLayout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(672, 719);
            this.Controls.Add(this.PNL_LayoutContainer);
            this.Name = "ProjectionLayout";
            this.Text = "Map Information";
            this.VisibleChanged += new System.EventHandler(this.BTN_OK_Click);
            this.GB_Projection.ResumeLayout(false);
            this.GB_Projection.PerformLayout();
            this.GB_Map.ResumeLayout(false);
            this.GB_Map.PerformLayout();
            this.GB_ControlMark.ResumeLayout(false);
            this.GB_ControlMark.PerformLayout();
            this.PNL_LayoutContainer.ResumeLayout(false);
            this.PNL_LayoutContainer.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox GB_Projection;
        private System.Windows.Forms.RadioButton RB_Fit;
        private System.Windows.Forms.RadioButton RB_Pick;
        private System.Windows.Forms.RadioButton RB_Proj4;
        private System.Windows.Forms.RadioButton RB_Epsg;
        private System.Windows.Forms.ComboBox CB_ProjNames;
        private System.Windows.Forms.TextBox TB_Proj4;
        private System.Windows.Forms.TextBox TB_Epsg;
        private System.Windows.Forms.Button BTN_ApplyProj4;
        private System.Windows.Forms.Button BTN_ApplyEpsg;
        private System.Windows.Forms.GroupBox GB_Map;
        private System.Windows.Forms.ComboBox CB_GeogCS;
        private System.Windows.Forms.Label LBL_GeogCS;
        private System.Windows.Forms.TextBox TB_utmZone;
        private System.Windows.Forms.TextBox TB_lat2;
        private System.Windows.Forms.TextBox TB_lat1;
        private System.Windows.Forms.TextBox TB_lat0;
        private System.Windows.Forms.TextBox TB_lon0;
        private System.Windows.Forms.Label LBL_utmZone;
        private System.Windows.Forms.Label LBL_lat2;
        private System.Windows.Forms.Label LBL_lat1;
        private System.Windows.Forms.Label LBL_lat0;
        private System.Windows.Forms.Label LBL_lon0;
        private System.Windows.Forms.Button BTN_ApplyMapParameters;
        private System.Windows.Forms.Button BTN_Ok;
        private System.Windows.Forms.TextBox TB_BestFitText;
        private System.Windows.Forms.GroupBox GB_ControlMark;
        private System.Windows.Forms.Label LBL_Round;
        private System.Windows.Forms.ComboBox CB_Round;
        private System.Windows.Forms.Label LBL_Cols;
        private System.Windows.Forms.Label LBL_Rows;
        private System.Windows.Forms.RadioButton RB_Grid;
        private System.Windows.Forms.RadioButton RB_NoGrid;
        private System.Windows.Forms.MaskedTextBox TB_Rows;
        private System.Windows.Forms.MaskedTextBox TB_Cols;
        private System.Windows.Forms.Panel PNL_LayoutContainer;
        private System.Windows.Forms.ComboBox CB_DeltaLon;
        private System.Windows.Forms.ComboBox CB_DeltaLat;
        private System.Windows.Forms.Label LBL_DeltaLat;
        private System.Windows.Forms.Label LBL_DeltaLon;
    }
}
