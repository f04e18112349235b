/*
 * A dialog form that lets the user define the map projection in one of four ways: an EPSG code,
 * Proj4 text, a projection name picked from a list with typed parameters, or a set of best-fit
 * candidates chosen in a second dialog. It also takes control-mark options (grid on or off, row
 * and column counts, rounding and spacing). Each apply handler builds a MapProjection, replaces
 * the contents of ProjList, and then UpdateMapParameterBoxes exports index 0 to Proj4 text, parses
 * it into the shared parameter fields, fills the text boxes and re-selects the matching combo box
 * entries. The private parameter fields use -999 as an "absent" marker, and every parse resets
 * them before filling them again. ValidateAllFields is the final step: it re-applies the map
 * parameters and converts the combo box choices into the public minute and count fields that other
 * code reads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OSGeo.OSR; //v1-10-0

namespace ThemaG
{
    public partial class ProjectionLayout : Form
    {
        /// <summary>
        /// EPSG code of the applied projection, or eValue when the projection came from Proj4 text,
        /// the pick list or best fit. ValidateAllFields reloads ProjList[0] from this code whenever
        /// it is positive.
        /// </summary>
        private int ProjEPSG;
        /// <summary>
        /// EPSG code of the geographic system matched by LookupGeogCS, or eValue when no combo
        /// entry matches. LookupProjection searches only when this is non-negative.
        /// </summary>
        private int GeogEPSG;
        /// <summary>
        /// Set only in ValidateAllFields: "Best Fit", "Unknown" for EPSG or Proj4 input, or the
        /// picked list name.
        /// </summary>
        private string ProjName;
        /// <summary>
        /// Last Proj4 text that was applied or parsed. BTN_ApplyProj4_Click puts it back into the
        /// text box when new input is rejected.
        /// </summary>
        private string Proj4String;
        /// <summary>
        /// Signed zone number: the parser negates it when a "south" token follows the zone. It
        /// holds eValue when absent.
        /// </summary>
        private int UTMzone;
        /// <summary>
        /// Lon_0 through Lat_2 are decimal degrees, or eValue when absent. Both
        /// LoadMapvalsFromProj4 and LoadMapvalsFromTextBoxes reset all four, plus UTMzone, to
        /// eValue before filling them.
        /// </summary>
        private double Lon_0;
        private double Lat_0;
        private double Lat_1;
        private double Lat_2;
        /// <summary>
        /// Set to 1 in the constructor and passed to SetXYSRS only by LookupProjection. The apply
        /// handlers pass a literal 1 instead.
        /// </summary>
        private double ScaleFactor;
        /// <summary>
        /// Fe and Fn are filled from the +x_0= and +y_0= tokens. The parser does not reset them, so
        /// they keep the last values it found.
        /// </summary>
        private double Fe;
        private double Fn;
        /// <summary>
        /// Read from the masked boxes in the constructor and again in ValidateAllFields, which
        /// replaces any value outside 2 to 25 with 2.
        /// </summary>
        public int MarkRows;
        public int MarkCols;
        /// <summary>
        /// Rounding step in minutes, where 0 means no rounding. Both CB_Round_SelectedIndexChanged
        /// and ValidateAllFields set it.
        /// </summary>
        public double RoundLonLatMinutes;
        /// <summary>
        /// Control-mark spacings in minutes; a degree entry is multiplied by 60, so " 30 Degrees"
        /// gives 1800.
        /// </summary>
        public double DeltaLonMinutes;
        public double DeltaLatMinutes;
        /// <summary>
        /// Mirrors RB_Grid.Checked; RB_GridChange keeps it in step.
        /// </summary>
        public bool GridExists;
        /// <summary>
        /// Projection objects to use. Index 0 is the one displayed and validated. A best-fit apply
        /// can hold one entry per accepted candidate, or none.
        /// </summary>
        public List<MapProjection> ProjList;
        private MainForm parent;
        /// <summary>
        /// Candidate dialog. Its CKB_Candidates check boxes are read after it closes, by RB_Changed
        /// and BTN_ApplyMapParameters_Click.
        /// </summary>
        public ProjectionCandidates ProjCanForm;

        /// <summary>
        /// Marker for "value absent", compared with == against the double and int parameter fields.
        /// It is never a valid angle or zone after the range checks.
        /// </summary>
        private int eValue = -999;
        /// <summary>
        /// Text shown in a parameter box when its field holds eValue.
        /// </summary>
        private string eString = "";

        /// <summary>
        /// Builds the form, publishes it, loads the combo boxes and applies a default EPSG
        /// projection. The order of the steps matters because assigning control properties fires
        /// the handlers wired in InitializeComponent.
        /// </summary>
        public ProjectionLayout(MainForm parent)
        {
            InitializeComponent();
            this.parent = parent;
            // Exposes this panel and this form through static members of Common, so other code can
            // reach them.
            Common.projLayoutPanel = PNL_LayoutContainer;
            Common.projectionLayout = this;

            ProjList = new List<MapProjection>();
            // The candidate dialog is created once and reused by every best-fit selection.
            ProjCanForm = new ProjectionCandidates();

            //Populate combo box with projection names:
            CB_ProjNames.Items.Clear();
            CB_ProjNames.Items.Add("n/a");
            foreach (string p in MapProjection.ProjNames) { CB_ProjNames.Items.Add(p); }
            // Must come before RB_Epsg.Checked is set below: that fires RB_Changed, whose
            // EnableMapParameterBoxes call reads CB_ProjNames.SelectedItem.
            CB_ProjNames.SelectedIndex = 0;
            // Selecting index 0 inside LoadLonLatSystems fires CB_GeogCS_SelectedIndexChanged.
            // ProjList is still empty at that point, so only the buttons and the redraw are
            // affected.
            LoadLonLatSystems(); //list of geographic coordinate systems (sea-level surfaces)
            RB_Epsg.Checked = true; //associated textboxes enabled, others disabled.
            // Apply stays disabled until the user edits the EPSG box.
            BTN_ApplyEpsg.Enabled = false;
            // ProjList was created empty just above, so this default is always loaded. Setting
            // TB_Epsg.Text fires TB_EpsgOrProj4Change, and the direct call then passes null
            // arguments that BTN_ApplyEpsg_Click never reads.
            if (ProjList.Count == 0)
            {
                ProjList.Add(new MapProjection());
                TB_Epsg.Text = "102003"; //Albers
                ProjEPSG = 102003;
                BTN_ApplyEpsg_Click(this, null);
            }
            // Runs after the default projection is applied. It reads the designer spacing between
            // RB_Epsg and TB_Epsg to space every other control.
            PlaceControls(); //moves controls so as to minimise gaps
            UpdateMapParameterBoxes();
            EnableProjectionInputs();
            // The designer text is "9" for columns and "5" for rows.
            MarkCols = Convert.ToInt32(TB_Cols.Text);
            MarkRows = Convert.ToInt32(TB_Rows.Text);
            BTN_ApplyMapParameters.Enabled = false;
            CB_GeogCS.Enabled = false;
            ScaleFactor = 1; //No scaling of map projection coordinate values
            // Index 4 of both spacing lists is "   1 Degree", so the SelectedIndexChanged handlers
            // set 60 minutes, replacing the designer text "30 degrees".
            CB_DeltaLat.SelectedIndex = 4;
            CB_DeltaLon.SelectedIndex = 4;
            // Index 5 is " 10 Minutes", giving RoundLonLatMinutes = 10.
            CB_Round.SelectedIndex = 5; //grid line values
            // IsProjected returns 0 for a geographic-only or empty definition, so OK stays
            // disabled until a real projection exists.
            if ((ProjList.Count == 0) || (ProjList[0].SRS == null) || (ProjList[0].SRS.IsProjected() == 0)) { BTN_Ok.Enabled = false; }
            else { BTN_Ok.Enabled = true; }
            // Any code that enables or disables BTN_Ok later changes only Enabled, never Visible.
            BTN_Ok.Visible = false; //Leave it enabled but invisible.
            GridExists = RB_Grid.Checked;
        }

        /// <summary>
        /// Refreshes the parameter boxes and the combo box selections from ProjList[0]. When there
        /// is no usable definition, it blanks the boxes and selects "n/a".
        /// </summary>
        private void UpdateMapParameterBoxes()
        {
            string Parms;
            // ExportToProj4 returns 0 (no error) on success. Short-circuiting skips the export
            // when the list is empty or the SRS is null.
            if ((ProjList.Count > 0) && (ProjList[0].SRS != null) && (ProjList[0].SRS.ExportToProj4(out Parms) == 0))
            {
                // Setting TB_Proj4.Text fires TB_EpsgOrProj4Change, which disables OK and Apply
                // Parameters. Callers that want OK enabled set it after this method returns.
                TB_Proj4.Text = Parms; //original or "Parms", depends on combobox changes
                LoadMapvalsFromProj4(Parms);

                // Parameters missing from the Proj4 text stay at eValue and are shown as an empty
                // box.
                if (Lon_0 != eValue) { TB_lon0.Text = Convert.ToString(Lon_0); }//eValue displayed as empty string.
                else { TB_lon0.Text = eString; }
                if (Lat_0 != eValue) { TB_lat0.Text = Convert.ToString(Lat_0); }
                else { TB_lat0.Text = eString; }
                if (Lat_1 != eValue) { TB_lat1.Text = Convert.ToString(Lat_1); }
                else { TB_lat1.Text = eString; }
                if (Lat_2 != eValue) { TB_lat2.Text = Convert.ToString(Lat_2); }
                else { TB_lat2.Text = eString; }
                if (UTMzone != eValue) { TB_utmZone.Text = Convert.ToString(UTMzone); }
                else { TB_utmZone.Text = eString; }

                int Index;
                // LookupGeogCS must run first, because LookupProjection relies on the GeogEPSG
                // value it sets.
                LookupGeogCS(ProjList[0].SRS, out Index, out GeogEPSG);
                if (Index >= 0)
                { 
                    // Changing the index fires CB_GeogCS_SelectedIndexChanged, which resets the
                    // geographic part of ProjList[0] and disables OK.
                    CB_GeogCS.SelectedIndex = Index;
                    Index = LookupProjection(ProjList[0].SRS);
                    // Fires CB_ProjNames_SelectedIndexChanged. For a matched name this can
                    // re-enable or clear boxes and can write the lat_1/lat_2 presets.
                    CB_ProjNames.SelectedIndex = Index;
                }
            }
            else
            {
                // The "n/a" selection below also fires CB_ProjNames_SelectedIndexChanged, which
                // leaves box enabling unchanged for index 0.
                TB_lon0.Text = eString;
                TB_lat0.Text = eString;
                TB_lat1.Text = eString;
                TB_lat2.Text = eString;
                TB_utmZone.Text = eString;
                CB_ProjNames.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns the index of the first projection name whose regenerated Proj4 text exactly
        /// equals RefSRS's, or 0 ("n/a") when nothing matches or the inputs are unusable.
        /// </summary>
        private int LookupProjection(SpatialReference RefSRS)
        {
            //Find the correct entry in the projection list so that the combobox doesn't change
            //if we load a set of parameters using one of the predefined projections.
            //We've already set the GeogCS index and properly set the GCS, so
            // we'll use that, plus the Proj4 text,and search the projection list for the
            // (first) matching instance.

            int EPSGnum = 0;
            string RefParms, TempParms;
            // GeogEPSG is eValue after a failed geographic lookup, so the search is skipped and 0
            // is returned.
            if ((GeogEPSG >= 0) && (RefSRS != null) && (RefSRS.ExportToProj4(out RefParms) == 0))
            {
                MapProjection MP = new MapProjection();
                if (MP.SetLLSRS("EPSG:" + GeogEPSG))
                {
                    // Refills Lon_0 through UTMzone from the boxes that UpdateMapParameterBoxes
                    // has just filled; any blank box becomes eValue. MustHave is false, so missing
                    // values produce no error.
                    LoadMapvalsFromTextBoxes(false); //These values were loaded from projection we might not use.

                    for (int i = 1; i < CB_ProjNames.Items.Count; i++) //Skip [0], "n/a".
                    {
                        // Every candidate is built with false easting and northing of 0. A
                        // definition carrying other x_0 or y_0 values therefore differs in its
                        // exported text and matches no name.
                        if (MP.SetXYSRS(CB_ProjNames.Items[i].ToString(), Lon_0, Lat_0, Lat_1, Lat_2, UTMzone, ScaleFactor, 0, 0))
                        {
                            MP.SRS.ExportToProj4(out TempParms);
                            // Exact string comparison: any difference in term order or number
                            // formatting counts as no match.
                            if (TempParms == RefParms) { EPSGnum = i; break; }
                        }
                    }
                }
            }

            // An index into CB_ProjNames, not an EPSG code, despite the variable's name.
            return EPSGnum;
        }

        /// <summary>
        /// Finds the first CB_GeogCS entry whose geographic Proj4 text equals that of RefSRS. It
        /// returns the entry's index and EPSG code, or -1 and eValue when none matches.
        /// </summary>
        private void LookupGeogCS(SpatialReference RefSRS, out int Index, out int EPSGnum)
        {
            //Compares the geographic (lat/lon) part of RefSRS with each entry of the combo box

            SpatialReference Geog;
            string T1, RefParms = "";
            int i, Num;

            // Only the geographic part is compared, so any projected parameters in RefSRS do not
            // affect the match.
            RefSRS.CloneGeogCS().ExportToProj4(out RefParms);

            for (i = 0; i < CB_GeogCS.Items.Count; i++)
            {
                string p = CB_GeogCS.Items[i].ToString();
                // For "4267 : NAD27" the ':' is at index 5, so Substring(0, 4) gives "4267". This
                // assumes a four-digit code followed by " :".
                T1 = p.Substring(0, p.IndexOf(':') - 1);
                Num = Convert.ToInt32(T1);

                Geog = new SpatialReference("");
                // ImportFromEPSG returns 0 on success. Codes the library cannot import are skipped
                // rather than treated as errors.
                if (Geog.ImportFromEPSG(Num) == 0)
                {
                    Geog.CloneGeogCS().ExportToProj4(out T1);
                    // The four preferred systems appear both at the top of the list and later on,
                    // so the top copy's index is the one returned.
                    if (RefParms == T1) { Index = i; EPSGnum = Num; return; }
                }
            }
            Index = -1; //Bad flag
            EPSGnum = eValue;
        }

        /// <summary>
        /// Fills CB_GeogCS from a fixed table of "code : name" strings. Four preferred systems are
        /// placed first, and index 0 is selected.
        /// </summary>
        private void LoadLonLatSystems()
        {
            //Load a combo box
            string[] LonLat = //EPSG code and name, we'll break apart.
            {"4001 : Airy1830", "4002 : AiryModified1849", "4003 : AustralianNationalSpheroid",
             "4004 : Bessel1841", "4005 : BesselModified", "4006 : BesselNamibia", "4007 : Clarke1858",
             "4008 : Clarke1866", "4009 : Clarke1866Michigan", "4010 : Clarke1880_Benoit", "4011 : Clarke1880_IGN",
             "4012 : Clarke1880_RGS", "4013 : Clarke1880_Arc", "4014 : Clarke1880_SGA1922", "4015 : Everest1830_1937Adjustment",
             "4016 : Everest1830_1967Definition", "4018 : Everest1830Modified", "4019 : GRS1980", "4020 : Helmert1906",
             "4021 : IndonesianNationalSpheroid", "4022 : International1924", "4024 : Krassowsky1940",
             "4025 : NWL9D", "4027 : Plessis1817", "4028 : Struve1860", "4029 : WarOffice", "4030 : WGS84",
             "4031 : GEM10C", "4032 : OSU86F", "4033 : OSU91A", "4034 : Clarke1880", "4035 : Sphere",
             "4120 : Greek", "4121 : GGRS87", "4123 : KKJ", "4124 : RT90", "4133 : EST92",
             "4317 : Dealul_Piscului_1970", "4815 : Greek_Athens",
             "4201 : Adindan", "4202 : AGD66", "4203 : AGD84", "4204 : Ain_el_Abd", "4205 : Afgooye",
             "4206 : Agadez", "4207 : Lisbon", "4208 : Aratu", "4209 : Arc_1950", "4210 : Arc_1960",
             "4211 : Batavia", "4212 : Barbados", "4213 : Beduaram", "4214 : Beijing_1954", "4215 : Belge_1950",
             "4216 : Bermuda_1957", "4218 : Bogota", "4219 : Bukit_Rimpah", "4220 : Camacupa", "4221 : Campo_Inchauspe",
             "4222 : Cape", "4223 : Carthage", "4224 : Chua", "4225 : Corrego_Alegre", "4226 : Cote_d_Ivoire",
             "4227 : Deir_ez_Zor", "4228 : Douala", "4229 : Egypt_1907", "4230 : ED50", "4231 : ED87",
             "4232 : Fahud", "4233 : Gandajika_1970", "4234 : Garoua", "4235 : Guyane_Francaise",
             "4236 : Hu_Tzu_Shan", "4237 : HD72", "4238 : ID74", "4239 : Indian_1954", "4240 : Indian_1975",
             "4241 : Jamaica_1875", "4242 : JAD69", "4243 : Kalianpur", "4244 : Kandawala", "4245 : Kertau",
             "4246 : KOC", "4247 : La_Canoa", "4248 : PSAD56", "4249 : Lake", "4250 : Leigon",
             "4251 : Liberia_1964", "4252 : Lome", "4253 : Luzon_1911", "4254 : Hito_XVIII_1963",
             "4255 : Herat_North", "4256 : Mahe_1971", "4257 : Makassar", "4258 : EUREF89",
             "4259 : Malongo_1987", "4260 : Manoca", "4261 : Merchich", "4262 : Massawa", "4263 : Minna",
             "4264 : Mhast", "4265 : Monte_Mario", "4266 : M_poraloko", "4267 : NAD27", "4268 : NAD_Michigan",
             "4269 : NAD83", "4270 : Nahrwan_1967", "4271 : Naparima_1972",
             "4272 : GD49", "4273 : NGO_1948", "4274 : Datum_73", "4275 : NTF", "4276 : NSWC_9Z_2",
             "4277 : OSGB_1936", "4278 : OSGB70", "4279 : OS_SN80", "4280 : Padang", "4281 : Palestine_1923",
             "4282 : Pointe_Noire", "4283 : GDA94", "4284 : Pulkovo_1942", "4285 : Qatar", "4286 : Qatar_1948",
             "4287 : Qornoq", "4288 : Loma_Quintana", "4289 : Amersfoort", "4291 : SAD69", "4292 : Sapper_Hill_1943",
             "4293 : Schwarzeck", "4294 : Segora", "4295 : Serindung", "4296 : Sudan", "4297 : Tananarive",
             "4298 : Timbalai_1948", "4299 : TM65", "4300 : TM75", "4301 : Tokyo", "4302 : Trinidad_1903",
             "4303 : TC_1948", "4304 : Voirol_1875",  "4306 : Bern_1938", "4307 : Nord_Sahara_1959",
             "4308 : Stockholm_1938", "4309 : Yacare", "4310 : Yoff", "4311 : Zanderij", "4312 : MGI",
             "4313 : Belge_1972", "4314 : DHDN", "4315 : Conakry_1905",
             "4322 : WGS_72", "4324 : WGS_72BE", "4326 : WGS_84",
             "4801 : Bern_1898_Bern", "4802 : Bogota_Bogota", "4803 : Lisbon_Lisbon", "4804 : Makassar_Jakarta",
             "4805 : MGI_Ferro", "4806 : Monte_Mario_Rome", "4807 : NTF_Paris", "4808 : Padang_Jakarta",
             "4809 : Belge_1950_Brussels", "4810 : Tananarive_Paris", "4811 : Voirol_1875_Paris",
             "4813 : Batavia_Jakarta", "4901 : ATF_Paris", "4902 : NDG_Paris"};

            CB_GeogCS.Items.Clear();
            // FindIndex returns -1 when no entry contains the code. The "> 3" test skips missing
            // codes and any found among the first four table entries.
            int i = Array.FindIndex(LonLat, cs => cs.Contains("4267"));
            int j = Array.FindIndex(LonLat, cs => cs.Contains("4269"));
            int k = Array.FindIndex(LonLat, cs => cs.Contains("4322"));
            int m = Array.FindIndex(LonLat, cs => cs.Contains("4326"));
            if (i > 3) { CB_GeogCS.Items.Add(LonLat[i]); }
            if (j > 3) { CB_GeogCS.Items.Add(LonLat[j]); }
            if (k > 3) { CB_GeogCS.Items.Add(LonLat[k]); }
            if (m > 3) { CB_GeogCS.Items.Add(LonLat[m]); }
            // Adds the whole table, except the entry containing "4901", after the preferred four,
            // so those four are listed twice.
            foreach(string cs in LonLat)
                {
                if (!cs.Contains("4901")) { CB_GeogCS.Items.Add(cs); }
                }
            // Index 0 is the first preferred entry found. Selecting it fires
            // CB_GeogCS_SelectedIndexChanged.
            CB_GeogCS.SelectedIndex = 0; //4267
        }

        /// <summary>
        /// Runs on every text change in the EPSG or Proj4 box, including changes made by code. Any
        /// edit invalidates the applied projection until Apply is pressed again.
        /// </summary>
        private void TB_EpsgOrProj4Change(object sender, EventArgs e)
        {
            EnableMapParameterBoxes(false);
            // The Apply button is enabled only when the edited box belongs to the selected input
            // mode, so code-driven clearing in other modes leaves it off.
            if ((sender == TB_Epsg) && RB_Epsg.Checked) { BTN_ApplyEpsg.Enabled = true; }
            if ((sender == TB_Proj4) && RB_Proj4.Checked) { BTN_ApplyProj4.Enabled = true; }
            BTN_ApplyMapParameters.Enabled = false;
            // Handlers that set these boxes and then want OK available must enable it after the
            // text assignment.
            BTN_Ok.Enabled = false;
            Common.redrawWorkingBox();
        }

        /// <summary>
        /// Final check before the projection is used. It re-applies the map parameters, re-derives
        /// the name, Proj4 text and geographic code, and converts the control-mark choices into
        /// numbers. It returns false only when no projection is defined or best-fit parameters fail
        /// parsing.
        /// </summary>
        public bool ValidateAllFields()
        {
            //Assume OSR library routines were used to load parameter boxes, so no checking happens.
            //BUT, called first from OK button, so we have to make sure Apply button has been used.
            //There are dependencies such as scaling factor, etc.

            //Make sure data are loaded, and ProjList[0] populated.
            BTN_ApplyMapParameters_Click(this, null);
            // After a best-fit apply where no candidate succeeded, ProjList is empty and this path
            // is taken.
            if (ProjList.Count == 0 || (ProjList[0].SRS == null))
            {
                MessageBox.Show("Need to define a projection or GCS first");
                return false;
            }

            //Data should be in Map Parameter boxes and ProjList[0] should be loaded.
            //Need to check: Do map parameters match the fit/pick/epsg/proj4.
            string ErrParms;
            // Best fit: the projection is left to the candidates, so only the typed parameters are
            // checked, and Proj4String ends up empty.
            if (RB_Fit.Checked)
            {
                ProjEPSG = eValue;
                ProjList[0].SRS.CloneGeogCS().ExportToProj4(out Proj4String);
                ProjName = "Best Fit";
                Proj4String = "";

                // Blank boxes are allowed here; only unparsable or out-of-range values produce
                // text.
                ErrParms = LoadMapvalsFromTextBoxes(false); //MustHave false
                if (ErrParms.Length > 1) { MessageBox.Show(ErrParms); return false; }
            }
            else
            {
                // A positive ProjEPSG means the EPSG mode supplied the projection. The object is
                // rebuilt from that code so that later edits elsewhere do not alter it.
                if (ProjEPSG > 0) { ProjList[0].SetLLandXY("EPSG:" + ProjEPSG); }
                ProjList[0].SRS.ExportToProj4(out Proj4String);
                LoadMapvalsFromProj4(Proj4String);
                // ProjName is left unchanged when none of these cases applies, for example Pick
                // mode with "n/a" selected.
                if ((ProjEPSG > 0) || RB_Proj4.Checked) { ProjName = "Unknown"; }
                else if (CB_ProjNames.SelectedIndex > 0) { ProjName = CB_ProjNames.SelectedItem.ToString(); }
            }
            
            //Below supersedes any settings elsewhere
            int Index;
            // Overwrites GeogEPSG from the projection actually held, whatever the combo box shows.
            LookupGeogCS(ProjList[0].SRS, out Index, out GeogEPSG);

            //Fetch control mark info from boxes.
            bool GoodValue = true;
            // The mask "99" allows at most two digits. Blank or space-only text makes Convert
            // throw, and the catch turns that into the fallback value 2.
            try { MarkCols = Convert.ToInt32(TB_Cols.Text); }
            catch { GoodValue = false; }
            if ((GoodValue == false) || (MarkCols < 2) || (MarkCols > 25)) { MessageBox.Show("Grid column count invalid, setting to 2"); MarkCols = 2; TB_Cols.Text = "2"; }
            GoodValue = true;
            try { MarkRows = Convert.ToInt32(TB_Rows.Text); }
            catch { GoodValue = false; }
            if ((GoodValue == false) || (MarkRows < 2) || (MarkRows > 25)) { MessageBox.Show("Grid row count invalid, setting to 2"); MarkRows = 2; TB_Rows.Text = "2"; }

            // " 10 Minutes" becomes ["10", "MINUTES"] and gives 10, while "No rounding" becomes
            // ["NO", "ROUNDING"] and gives 0.
            string[] StrParms = CB_Round.SelectedItem.ToString().Trim().ToUpper().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (StrParms[0].Contains("NO")) { RoundLonLatMinutes = 0; }
            else
            {
                RoundLonLatMinutes = Convert.ToDouble(StrParms[0]);
                // Degree entries are converted to minutes, so "   2 Degrees" gives 120.
                if (StrParms[1].Contains("DEG")) { RoundLonLatMinutes *= 60; } //In minutes
            }
            // The spacing lists have no "No" entry, so a number is always expected in the first
            // token.
            StrParms = CB_DeltaLon.SelectedItem.ToString().Trim().ToUpper().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            DeltaLonMinutes = Convert.ToDouble(StrParms[0]);
            if (StrParms[1].Contains("DEG")) { DeltaLonMinutes *= 60; } //In minutes
            StrParms = CB_DeltaLat.SelectedItem.ToString().Trim().ToUpper().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            DeltaLatMinutes = Convert.ToDouble(StrParms[0]);
            if (StrParms[1].Contains("DEG")) { DeltaLatMinutes *= 60; } //In minutes

            return true;
        }
        /// <summary>
        /// Also wired to the form's VisibleChanged event in the designer, so validation and a
        /// redraw happen each time the form is shown or hidden. The return value is not used.
        /// </summary>
        private void BTN_OK_Click(object sender, EventArgs e)
        {
            ValidateAllFields();//Passes these OK
            Common.redrawWorkingBox(); //includes map itself
        }

        /// <summary>
        /// Returns the EPSG code of the selected geographic system. "4326 : WGS_84" gives 4326,
        /// using the same substring rule as LookupGeogCS.
        /// </summary>
        private int GeogCStoEPSG()
        {
            //CB_GeogCS.SelectedIndex indexes "EPSGnum : Description", we want EPSGnum

            string T1 = CB_GeogCS.Items[CB_GeogCS.SelectedIndex].ToString();
            return Convert.ToInt32(T1.Substring(0, T1.IndexOf(':') - 1));
        }

        /// <summary>
        /// Applies the chosen geographic system to the current projection immediately, and requires
        /// Apply Parameters before OK is enabled again.
        /// </summary>
        private void CB_GeogCS_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ProjList.Count > 0)//If we're here, this should've happened during initialization
            { ProjList[0].SetLLSRS("EPSG:" + GeogCStoEPSG()); }
            BTN_ApplyMapParameters.Enabled = true;
            BTN_Ok.Enabled = false;
            Common.redrawWorkingBox();
        }

        /// <summary>
        /// Shared by all four mode radio buttons. It runs for both the button being unchecked and
        /// the one being checked, and only the newly checked sender's branch does extra work.
        /// </summary>
        private void RB_Changed(object sender, EventArgs e)
        {
            EnableMapParameterBoxes(false);
            EnableProjectionInputs();

            // Switching to a typed mode clears the other mode's text box. That fires
            // TB_EpsgOrProj4Change, which disables OK.
            if ((sender == RB_Epsg) && RB_Epsg.Checked)
            {
                EnableMapParameterBoxes(false);
                TB_Proj4.Text = "";
                CB_GeogCS.Enabled = false;
                TB_Epsg.Focus(); //Should set up for KeyPress event.
            }
            else if ((sender == RB_Proj4) && RB_Proj4.Checked)
            {
                EnableMapParameterBoxes(false);
                TB_Epsg.Text = "";
                CB_GeogCS.Enabled = false;
                TB_Proj4.Focus(); //Should set up for KeyPress event.
            }
            else if ((sender == RB_Pick) && RB_Pick.Checked)
            {
                EnableMapParameterBoxes(true);
                TB_Proj4.Text = "";
                TB_Epsg.Text = "";
                // Moves off "n/a" to the first real projection name. The resulting selection
                // change enables the boxes that projection needs.
                if (CB_ProjNames.SelectedIndex == 0) { CB_ProjNames.SelectedIndex = 1; }
                CB_ProjNames.Focus(); //Should set up for TextChanged event.
            }
            else if ((sender == RB_Fit) && RB_Fit.Checked)
            {
                EnableMapParameterBoxes(false); //defer to projection candidates
                TB_lon0.Text = ""; //Blank out stuff, will get defined later.
                TB_lat0.Text = "";
                TB_lat1.Text = "";
                TB_lat2.Text = "";
                TB_utmZone.Text = "";
                TB_Proj4.Text = "";
                TB_Epsg.Text = "";
                CB_ProjNames.SelectedIndex = 0;
                // Modal dialog; the check boxes below are read only after it closes.
                ProjCanForm.ShowDialog(); //Reset at Ok button.
                bool lon, lat0, lat1, lat2, utm, other;
                MapProjection MP;
                // Enables the union of parameters needed by every checked candidate. A box needed
                // by any one candidate becomes editable.
                foreach (CheckBox cb in ProjCanForm.CKB_Candidates)
                {
                    if (cb.Checked)
                    {
                        MP = new MapProjection();
                        MP.ParmsNeeded(cb.Text, out lon, out lat0, out lat1, out lat2, out utm, out other);
                        if (lon) { TB_lon0.Enabled = true; }
                        if (lat0) { TB_lat0.Enabled = true; }
                        if (lat1) { TB_lat1.Enabled = true; }
                        if (lat2) { TB_lat2.Enabled = true; }
                        if (utm) { TB_utmZone.Enabled = true; }
                    }
                }
                CB_GeogCS.Enabled = true;
                CB_GeogCS.Focus(); //Should set up for attention to appropriate section
            }
        }

        /// <summary>
        /// Enables the parameter boxes the selected projection needs and clears the ones it does
        /// not. It then applies name-based latitude presets and moves focus to the first editable
        /// box.
        /// </summary>
        private void CB_ProjNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Enable/disable boxes till we get to "Apply".
            CB_ProjNames.SelectedItem = CB_ProjNames.Items[CB_ProjNames.SelectedIndex];
            string s = CB_ProjNames.SelectedItem.ToString();
            // Index 0 ("n/a") leaves enabling and box text as they were.
            if (CB_ProjNames.SelectedIndex != 0) //n/a
            {
                bool lon0, lat0, lat1, lat2, utm, other;
                new MapProjection().ParmsNeeded(CB_ProjNames.SelectedItem.ToString(), out lon0, out lat0, out lat1, out lat2, out utm, out other);
                if (lon0) { TB_lon0.Enabled = true; }
                else { TB_lon0.Enabled = false; TB_lon0.Text = ""; }
                if (lat0) { TB_lat0.Enabled = true; }
                else { TB_lat0.Enabled = false; TB_lat0.Text = ""; }
                if (lat1) { TB_lat1.Enabled = true; }
                else { TB_lat1.Enabled = false; TB_lat1.Text = ""; }
                if (lat2) { TB_lat2.Enabled = true; }
                else { TB_lat2.Enabled = false; TB_lat2.Text = ""; }
                if (utm) { TB_utmZone.Enabled = true; }
                else { TB_utmZone.Enabled = false; TB_utmZone.Text = ""; }
            }
            // Matched case-insensitively on the displayed name. These presets overwrite whatever
            // lat_1 and lat_2 text was present.
            if (s.ToUpper().Contains("ALASKA")) { TB_lat1.Text = "55"; TB_lat2.Text = "65"; }
            else if (s.ToUpper().Contains("HAWAII")) { TB_lat1.Text = "8"; TB_lat2.Text = "18"; }
            else if (s.ToUpper().Contains("LOWER 48")) { TB_lat1.Text = "29.5"; TB_lat2.Text = "45.5"; }
            // Focus goes to the first enabled box in the order lon_0, lat_0, lat_1, lat_2, UTM
            // zone.
            if (TB_lon0.Enabled) { TB_lon0.Focus(); } //Should set up for KeyPress event.
            else if (TB_lat0.Enabled) { TB_lat0.Focus(); }
            else if (TB_lat1.Enabled) { TB_lat1.Focus(); }
            else if (TB_lat2.Enabled) { TB_lat2.Focus(); }
            else if (TB_utmZone.Enabled) { TB_utmZone.Focus(); }
        }

        /// <summary>
        /// Sets which input controls are usable for the checked mode. Only one radio button in the
        /// group is checked, so one block applies. In EPSG and Proj4 modes the Apply buttons start
        /// disabled until TB_EpsgOrProj4Change sees an edit.
        /// </summary>
        private void EnableProjectionInputs()
        {
            if (RB_Epsg.Checked)
            {
                BTN_ApplyEpsg.Enabled = false;
                BTN_ApplyProj4.Enabled = false;
                BTN_ApplyMapParameters.Enabled = false;
                CB_ProjNames.Enabled = false;
                CB_GeogCS.Enabled = false;
                TB_Epsg.Enabled = true;
                TB_Proj4.Enabled = false;
            }
            if (RB_Proj4.Checked)
            {
                BTN_ApplyEpsg.Enabled = false;
                BTN_ApplyProj4.Enabled = false;
                BTN_ApplyMapParameters.Enabled = false;
                CB_ProjNames.Enabled = false;
                CB_GeogCS.Enabled = false;
                TB_Proj4.Enabled = true;
                TB_Epsg.Enabled = false;
            }
            // Pick and Fit both need Apply Parameters before OK, so OK is switched off here.
            if (RB_Pick.Checked)
            {
                BTN_ApplyEpsg.Enabled = false;
                BTN_ApplyProj4.Enabled = false;
                BTN_ApplyMapParameters.Enabled = true;
                BTN_Ok.Enabled = false;
                CB_ProjNames.Enabled = true;
                CB_GeogCS.Enabled = true;
                TB_Proj4.Enabled = false;
                TB_Epsg.Enabled = false;
            }
            if (RB_Fit.Checked)
            {
                BTN_ApplyEpsg.Enabled = false;
                BTN_ApplyProj4.Enabled = false;
                BTN_ApplyMapParameters.Enabled = true;
                BTN_Ok.Enabled = false;
                CB_ProjNames.Enabled = false;
                CB_GeogCS.Enabled = true;
                TB_Proj4.Enabled = false;
                TB_Epsg.Enabled = false;
            }
        }

        /// <summary>
        /// Enables or disables the five parameter boxes without changing their text. Editing is
        /// allowed only in Pick mode with OkToEdit and a real projection selected; best fit keeps
        /// them disabled until RB_Changed enables them after the candidate dialog.
        /// </summary>
        private void EnableMapParameterBoxes(bool OkToEdit)
        {
            //Called from RB_Changed & CB_"NamesChanged"
            Boolean lon0 = false, lat0 = false, lat1 = false, lat2 = false, utm = false, other = false;
            string p = CB_ProjNames.SelectedItem.ToString();

            if (RB_Fit.Checked) //Deferred to candidates form, which enables on completion.
            {
                TB_lon0.Enabled = false; TB_lat0.Enabled = false; TB_lat1.Enabled = false; TB_lat2.Enabled = false; TB_utmZone.Enabled = false;
                CB_GeogCS.Enabled = true;
            }
            else if (RB_Pick.Checked && OkToEdit && (CB_ProjNames.SelectedIndex > 0))
            {
                new MapProjection().ParmsNeeded(CB_ProjNames.SelectedItem.ToString(), out lon0, out lat0, out lat1, out lat2, out utm, out other);
                if (lon0) { TB_lon0.Enabled = true; } else { TB_lon0.Enabled = false; }
                if (lat0) { TB_lat0.Enabled = true; } else { TB_lat0.Enabled = false; }
                if (lat1) { TB_lat1.Enabled = true; } else { TB_lat1.Enabled = false; }
                if (lat2) { TB_lat2.Enabled = true; } else { TB_lat2.Enabled = false; }
                if (utm) { TB_utmZone.Enabled = true; } else { TB_utmZone.Enabled = false; }
                CB_GeogCS.Enabled = true;
            }
            else { TB_lon0.Enabled = false; TB_lat0.Enabled = false; TB_lat1.Enabled = false; TB_lat2.Enabled = false; TB_utmZone.Enabled = false; }
        }

        /// <summary>
        /// Builds ProjList from the typed parameters in Fit or Pick mode; in EPSG or Proj4 mode it
        /// only redraws. ValidateAllFields calls this with null arguments, which are never read.
        /// </summary>
        private void BTN_ApplyMapParameters_Click(object sender, EventArgs e)
        {
            string ErrMsg;

            // Best fit: blanks are allowed, and each candidate receives the same parsed values,
            // including eValue for blanks.
            if (RB_Fit.Checked) //All map parameters are 'blank' or being specified here
            {
                ErrMsg = LoadMapvalsFromTextBoxes(false); //These can be blank for now, other screens will defer.
                if (ErrMsg.Length > 1) { MessageBox.Show(ErrMsg, "Parameter error(s)"); return; }

                // The list is rebuilt from scratch. Candidates whose SRS setup fails are dropped
                // silently, so the list may end empty.
                ProjList.Clear();
                foreach (CheckBox c in ProjCanForm.CKB_Candidates) //Blank params are assumed here, but we still have Lon_0, etc.
                {
                    if (c.Checked)
                    {
                        MapProjection MP = new MapProjection(); //Use EPSG code to set up LL, but scale factor setting here:
                        // Scale factor 1 and zero false easting and northing are fixed for every
                        // candidate.
                        if (MP.SetLLSRS("EPSG:" + GeogCStoEPSG()) && MP.SetXYSRS(c.Text, Lon_0, Lat_0, Lat_1, Lat_2, UTMzone, 1, 0.0, 0.0))
                        {
                            ProjList.Add(MP);
                        }
                    }
                }
                this.BTN_Ok.Enabled = true;
                BTN_ApplyMapParameters.Enabled = false;
            }
            else if (RB_Pick.Checked)
            {
                // Fills the parameter fields. The messages returned here are replaced below, where
                // only the parameters this projection needs are reported as missing.
                ErrMsg = LoadMapvalsFromTextBoxes(true); //MustHave, but still trashes Lon, Lat,...
                if (CB_ProjNames.SelectedIndex < 1) { MessageBox.Show("Need to pick a projection"); return; }

                ProjEPSG = eValue;
                TB_Epsg.Text = "n/a";
                TB_Proj4.Text = "n/a";

                string MP_Name;
                MP_Name = CB_ProjNames.SelectedItem.ToString();
                bool lon, lat0, lat1, lat2, utm, other; //What does selected projection require?
                MapProjection MP = new MapProjection();
                MP.ParmsNeeded(MP_Name, out lon, out lat0, out lat1, out lat2, out utm, out other);

                // A required parameter still at eValue was blank or failed to parse; parameters
                // the projection does not need may stay blank.
                ErrMsg = "";
                if (lon && (Lon_0 == eValue)) { ErrMsg += "Error parsing lon_0\n"; }
                if (lat0 && (Lat_0 == eValue)) { ErrMsg += "Error parsing lat_0\n"; }
                if (lat1 && (Lat_1 == eValue)) { ErrMsg += "Error parsing lat_1\n"; }
                if (lat2 && (Lat_2 == eValue)) { ErrMsg += "Error parsing lat_2\n"; }
                if (utm && (UTMzone == eValue)) { ErrMsg += "Error parsing UTM zone.\nEnter as positive integer for NH, negative for SH"; }
                if (ErrMsg.Length > 1) { MessageBox.Show(ErrMsg, "Parameter error(s)"); }
                else
                {
                    // Projection-specific checks done by MapProjection; any returned text blocks
                    // the update and disables OK.
                    ErrMsg = MP.CheckParms(MP_Name, Lon_0, Lat_0, Lat_1, Lat_2, UTMzone, 1);
                    if (ErrMsg.Length > 1)
                    {
                        MessageBox.Show(ErrMsg, "Problem w/ Projection Parameters");
                        this.BTN_Ok.Enabled = false;
                    }
                    else
                    {
                        // The geographic system comes from the combo box and the projected part
                        // from the typed values, with scale 1 and zero offsets.
                        if (MP.SetLLSRS("EPSG:" + GeogCStoEPSG()) && MP.SetXYSRS(MP_Name, Lon_0, Lat_0, Lat_1, Lat_2, UTMzone, 1, 0.0, 0.0)) //Scale factor belongs with XY projection
                        {
                            // ProjList is replaced only after both SRS steps succeed, so a failed
                            // build leaves the previous projection in place.
                            ProjList.Clear(); //Scaling can scale TM to PS, etc.
                            ProjList.Add(MP);
                            // Re-reads the new projection into the boxes and combo boxes. The
                            // selection changes this triggers may disable OK, which is why OK is
                            // enabled after this call.
                            UpdateMapParameterBoxes();
                            Common.redrawWorkingBox();
                            this.BTN_Ok.Enabled = true; //call up projection panel, etc.
                        }
                        else { this.BTN_Ok.Enabled = false; }
                    }
                }
                // Keeps the required boxes editable after the update, whichever branch ran above.
                if (lon) { TB_lon0.Enabled = true; }
                if (lat0) { TB_lat0.Enabled = true; }
                if (lat1) { TB_lat1.Enabled = true; }
                if (lat2) { TB_lat2.Enabled = true; }
                if (utm) { TB_utmZone.Enabled = true; }
                BTN_ApplyMapParameters.Enabled = false;
            }
            Common.redrawWorkingBox();
        }

        /// <summary>
        /// Any key released in a parameter box marks the parameters as changed and needing Apply.
        /// </summary>
        private void TB_MapParameters_KeyUp(object sender, KeyEventArgs e)
        {
            BTN_ApplyMapParameters.Enabled = true;
        }

        /// <summary>
        /// Parses the space-separated Proj4 tokens into the parameter fields. For example,
        /// "+proj=utm +zone=33 +south" gives UTMzone = -33, and the other angles stay eValue.
        /// </summary>
        private void LoadMapvalsFromProj4(string Proj4Text)
        {
            string[] StrParms = Proj4Text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Lon_0 = Lat_0 = Lat_1 = Lat_2 = UTMzone = eValue;
            foreach (string s1 in StrParms)
            {
                // Checked in this order: "+lat_ts=" also goes into Lat_0. "south" negates the zone
                // only when a positive zone came earlier in the text. Numbers are parsed with
                // Convert, which throws on text it cannot read.
                if (s1.Contains("lat_0")) { Lat_0 = Convert.ToDouble(s1.Substring(s1.IndexOf('=') + 1)); }
                else if (s1.Contains("lat_ts")) { Lat_0 = Convert.ToDouble(s1.Substring(s1.IndexOf('=') + 1)); }
                else if (s1.Contains("lat_1")) { Lat_1 = Convert.ToDouble(s1.Substring(s1.IndexOf('=') + 1)); }
                else if (s1.Contains("lat_2")) { Lat_2 = Convert.ToDouble(s1.Substring(s1.IndexOf('=') + 1)); }
                else if (s1.Contains("lon_0")) { Lon_0 = Convert.ToDouble(s1.Substring(s1.IndexOf('=') + 1)); }
                else if (s1.Contains("zone")) { UTMzone = Convert.ToInt32(s1.Substring(s1.IndexOf('=') + 1)); }
                else if (s1.Contains("south") && UTMzone > 0) { UTMzone *= -1; }
                else if (s1.Contains("+x_0=")) { Fe = Convert.ToDouble(s1.Substring(s1.IndexOf('=') + 1)); }
                else if (s1.Contains("+y_0=")) { Fn = Convert.ToDouble(s1.Substring(s1.IndexOf('=') + 1)); }
            }
            // The full input is kept as the current Proj4 text, even when it holds no recognised
            // parameters.
            Proj4String = Proj4Text;
        }

        /// <summary>
        /// Parses the five parameter boxes into the fields and returns accumulated error lines, or
        /// "" when everything is acceptable. Callers treat a result longer than one character as
        /// failure.
        /// </summary>
        private string LoadMapvalsFromTextBoxes(bool MustHave)
        {
            //Basic check: first four are floating point, utm is integer, skip crude test for existence, etc
            //We're using OSR objects and can depend on that remaining valid.
            string ErrMsg = "";
            int i;
            TextBox t;
            double d;
            string s;
            // Every field starts as eValue, so a blank box leaves it absent whatever value it held
            // before.
            Lon_0 = Lat_0 = Lat_1 = Lat_2 = UTMzone = eValue;
            for (i = 0; i < 5; i++)
            {
                if (i == 0) { t = TB_lon0; s = "lon_0\n"; }
                else if (i == 1) { t = TB_lat0; s = "lat_0\n"; }
                else if (i == 2) { t = TB_lat1; s = "lat_1\n"; }
                else if (i == 3) { t = TB_lat2; s = "lat_2\n"; }
                else { t = TB_utmZone; s = "UTM zone. Enter positive integer for NH, negative for SH.\n"; }
                // Blank gives eValue, which is an error only when MustHave is set. Angles go
                // through DMSDD.ToDD, and a result below -360 counts as a parse failure. The zone
                // must parse as a number.
                if (t.Text.Length < 1) { d = eValue; if (MustHave) { ErrMsg += "Missing value for " + s; } }//Not blank, but equal to eValue
                else if (i < 4) { d = DMSDD.ToDD(t.Text); if (d < -360) { d = eValue; ErrMsg += "Error parsing " + s; } }
                else if (!Double.TryParse(t.Text, out d)) { d = eValue; ErrMsg += "Error parsing " + s; }
                if (i == 0) { Lon_0 = d; }
                if (i == 1) { Lat_0 = d; }
                if (i == 2) { Lat_1 = d; }
                if (i == 3) { Lat_2 = d; }
                // The zone is truncated toward zero, so "33.7" gives 33; an eValue double casts
                // back to exactly eValue.
                if (i == 4) { UTMzone = (int)d; }
            }
            // Absent values skip the range checks, so blanks never produce range errors here.
            if (((Lon_0 != eValue) && ((Lon_0 < -180) || (Lon_0 > 180)))) { ErrMsg += "lon_0 not in range [-180, 180]\n"; }
            if (((Lat_0 != eValue) && ((Lat_0 < -90 || (Lat_0 > 90))))) { ErrMsg += "lat_0 not in range [-90, 90]\n"; }
            if (((Lat_1 != eValue) && ((Lat_1 < -90) || (Lat_1 > 90)))) { ErrMsg += "lat_1 not in range [-90, 90]\n"; }
            if (((Lat_2 != eValue) && ((Lat_2 < -90) || (Lat_2 > 90)))) { ErrMsg += "lat_2 not in range [-90, 90]\n"; }
            // lat_1 = 45 with lat_2 = 30 is reported, as is any equal pair; the check applies only
            // when both are given.
            if (((Lat_1 != eValue) && (Lat_2 != eValue)) && (Lat_1 >= Lat_2)) { ErrMsg += "lat_2 not greater than lat_1\n"; }
            // Zone 0 and zones beyond ±60 are rejected; a negative zone in -60 to -1 is accepted.
            if ((UTMzone != eValue) && ((UTMzone < -60) || (UTMzone == 0) || (UTMzone > 60))) { ErrMsg += "UTM zone not in range [1, 60]\n"; }
            return ErrMsg;
        }

        /// <summary>
        /// Repositions controls at run time from one measured gap. Each label sits a small gap
        /// under the previous box and each box a small gap under its label, with a larger gap
        /// between pairs.
        /// </summary>
        private void PlaceControls()
        {
            int YLVS, YVS;
            // This must be measured before TB_Epsg is moved below. With the designer values, 43 -
            // (22 + 17) = 4, so YVS = 16.
            YLVS = TB_Epsg.Top - RB_Epsg.Bottom;
            YVS = 4 * YLVS;

            GB_Map.Top = GB_Projection.Top;

            // Replaces the designer text for the best-fit note.
            TB_BestFitText.Text = "Requires geographic coordinate system. ";
            TB_BestFitText.Text += "Other required map parameters vary with ";
            TB_BestFitText.Text += "candidate projections.";
            LBL_lon0.Top = RB_Epsg.Top;
            // The map column starts level with the first radio button, and each further row is
            // placed relative to the Bottom of the one above it.
            TB_lon0.Top = LBL_lon0.Bottom + YLVS;

            LBL_lat0.Top = TB_lon0.Bottom + YVS;
            TB_lat0.Top = LBL_lat0.Bottom + YLVS;

            LBL_lat1.Top = TB_lat0.Bottom + YVS;
            TB_lat1.Top = LBL_lat1.Bottom + YLVS;

            LBL_lat2.Top = TB_lat1.Bottom + YVS;
            TB_lat2.Top = LBL_lat2.Bottom + YLVS;

            LBL_utmZone.Top = TB_lat2.Bottom + YVS;
            TB_utmZone.Top = LBL_utmZone.Bottom + YLVS;

            LBL_GeogCS.Top = TB_utmZone.Bottom + YVS;
            CB_GeogCS.Top = LBL_GeogCS.Bottom + YLVS;
            // The group heights are derived from their last control, so they follow any change in
            // spacing.
            BTN_ApplyMapParameters.Top = (int)(CB_GeogCS.Bottom + 1.0 * YVS);
            GB_Map.Height = (int)(BTN_ApplyMapParameters.Bottom + 0.5 * YVS);

            // The EPSG row moves only now, after YLVS has been read from its old position.
            TB_Epsg.Top = BTN_ApplyEpsg.Top = RB_Epsg.Bottom + YLVS;

            RB_Proj4.Top = TB_Epsg.Bottom + YVS;
            TB_Proj4.Top = BTN_ApplyProj4.Top = RB_Proj4.Bottom + YLVS;
            BTN_ApplyProj4.Top = TB_Proj4.Top;

            RB_Pick.Top = TB_Proj4.Bottom + YVS;
            CB_ProjNames.Top = RB_Pick.Bottom + YLVS;

            RB_Fit.Top = CB_ProjNames.Bottom + YVS;
            TB_BestFitText.Top = RB_Fit.Bottom + YLVS;

            GB_Projection.Height = (int)(TB_BestFitText.Bottom + 0.5 * YVS);//For some reason this seems to be required

            GB_ControlMark.Top = GB_Projection.Bottom + YVS;

            // The row, column and spacing controls are positioned here even though they are hidden
            // just below.
            TB_Cols.Top = TB_Rows.Top = RB_Grid.Top;
            LBL_Cols.Top = LBL_Rows.Top = RB_Grid.Top + 3;

            CB_DeltaLon.Top = TB_Cols.Top;
            LBL_DeltaLon.Top = CB_DeltaLon.Top - LBL_DeltaLon.Height - 3;
            CB_DeltaLat.Top = CB_DeltaLon.Top;
            LBL_DeltaLat.Top = LBL_DeltaLon.Top;
            CB_DeltaLon.Left = RB_Grid.Right + 3;
            LBL_DeltaLon.Left = CB_DeltaLon.Left;
            CB_DeltaLat.Left = CB_DeltaLon.Right + 3;
            LBL_DeltaLat.Left = CB_DeltaLat.Left;

            // These stay hidden, but ValidateAllFields still reads their text and selections.
            TB_Cols.Visible = TB_Rows.Visible = false;
            LBL_Cols.Visible = LBL_Rows.Visible = false;
            CB_DeltaLat.Visible = CB_DeltaLon.Visible = LBL_DeltaLat.Visible = LBL_DeltaLon.Visible = false;

            RB_NoGrid.Top = (int)(RB_Grid.Bottom + 0.75 * YVS);
            LBL_Round.Top = RB_NoGrid.Bottom + YVS;
            CB_Round.Top = LBL_Round.Bottom + YLVS;

            GB_ControlMark.Height = CB_Round.Bottom + YVS;

            // OK is centred on the control-mark group's vertical midpoint and aligned with the map
            // column.
            BTN_Ok.Top = (GB_ControlMark.Top + GB_ControlMark.Bottom) / 2;
            BTN_Ok.Left = GB_Map.Left;
        }

        /// <summary>
        /// Attached to the EPSG box and the five parameter boxes; it removes surrounding spaces
        /// when focus leaves.
        /// </summary>
        private void TB_Leave(object sender, EventArgs e)
        {
            ((TextBox)sender).Text = ((TextBox)sender).Text.Trim();
        }

        /// <summary>
        /// Shared by both grid radio buttons, so it runs for the one unchecked and the one checked,
        /// and both calls yield the same state.
        /// </summary>
        private void RB_GridChange(object sender, EventArgs e)
        {
            if (RB_Grid.Checked) { TB_Cols.Enabled = true; TB_Rows.Enabled = true; GridExists = true; } //Actual values used only when Grid.Checked, so no value setting needed here.
            else { TB_Cols.Enabled = false; TB_Rows.Enabled = false; GridExists = false; }
        }

        /// <summary>
        /// Applies the typed Proj4 definition as the whole projection. On failure it restores the
        /// previous text and disables OK.
        /// </summary>
        private void BTN_ApplyProj4_Click(object sender, EventArgs e)
        {
            string TrimParms = TB_Proj4.Text.Trim();
            MapProjection MP = new MapProjection();

            // Surrounding spaces are trimmed before parsing; ProjList is replaced only when
            // parsing succeeds.
            if (MP.SetLLandXY(TrimParms))
            {
                ProjList.Clear();
                ProjList.Add(MP);
                ProjList[0].SRS.ExportToProj4(out TrimParms);
                // The box and the field receive the library's re-exported form of the definition
                // rather than the text as typed.
                Proj4String = TB_Proj4.Text = TrimParms;
                ProjEPSG = eValue;
                TB_Epsg.Text = "n/a";
                CB_ProjNames.SelectedIndex = 0;
                UpdateMapParameterBoxes();
                // Enabled after every text assignment above, since each of those fired
                // TB_EpsgOrProj4Change, which disables OK.
                BTN_Ok.Enabled = true;
            }
            else
            {
                MessageBox.Show("Sorry, can't interpret input as Proj4 definition.");
                // Restoring the text fires TB_EpsgOrProj4Change as well, which re-enables Apply
                // because Proj4 mode is checked.
                TB_Proj4.Text = Proj4String;
                BTN_Ok.Enabled = false;
            }
            // Resets the buttons for the mode, so Apply stays disabled until the next edit.
            EnableProjectionInputs();
            EnableMapParameterBoxes(false);
            Common.redrawWorkingBox();
        }

        /// <summary>
        /// Applies the typed EPSG code as the whole projection; the constructor also calls it
        /// directly to load the default.
        /// </summary>
        private void BTN_ApplyEpsg_Click(object sender, EventArgs e)
        {
            //Want this to remain entry point, in case user re-enters/changes something
            string TrimParms = TB_Epsg.Text.Trim();
            MapProjection MP = new MapProjection();
            // ProjList and ProjEPSG change only when the code is accepted.
            if (MP.SetLLandXY("EPSG:" + TrimParms))
            {
                ProjList.Clear();
                ProjList.Add(MP);
                ProjEPSG = Convert.ToInt32(TB_Epsg.Text);
            }
            // When the new code is rejected but an earlier EPSG projection is still held, this
            // branch shows that earlier code again. For example, a prior 102003 stays applied and
            // reappears in the box.
            if ((ProjEPSG > 0) && (ProjList.Count > 0))
            {
                TB_Epsg.Text = Convert.ToString(ProjEPSG);
                ProjList[0].SRS.ExportToProj4(out TrimParms);
                TB_Proj4.Text = Proj4String = TrimParms;
                CB_ProjNames.SelectedIndex = 0;
                UpdateMapParameterBoxes();
                BTN_Ok.Enabled = true;
            }
            else
            {
                // Reached when no EPSG projection is held, for instance after a Proj4 or Pick
                // apply set ProjEPSG to eValue.
                TB_Epsg.Text = "Not Defined";
                BTN_Ok.Enabled = false;
            }
            EnableProjectionInputs();
            EnableMapParameterBoxes(false);
            Common.redrawWorkingBox();
        }

        private void CB_Round_SelectedIndexChanged(object sender, EventArgs e)
        {
            //"No rounding", "1 Minute", "2 Minutes", "2.5 Minutes", "5 Minutes", "10 Minutes",
            //"15 Minutes", "30 Minutes", "1 Degree", "2 Degrees", "5 Degrees", "10 Degrees",
            //"15 Degrees", "20 Degrees", "30 Degrees"; the value is kept in minutes.
            string[] ParbyChar = (CB_Round.SelectedItem.ToString().Trim().ToUpper().Split(new char[] { ' ' }));
            // The split keeps empty entries, but the text is trimmed and has single spaces between
            // words, so "   1 Degree" gives ["1", "DEGREE"].
            if (ParbyChar[0].Contains("NO"))
            {
                RoundLonLatMinutes = 0;
                if (Common.wantDMS) { return; }
            }
            else
            {
                // "2.5 Minutes" gives 2.5, while "   5 Degrees" gives 5 × 60 = 300.
                RoundLonLatMinutes = Convert.ToDouble(ParbyChar[0]);
                if (ParbyChar[1].Contains("DEG")) { RoundLonLatMinutes *= 60; }
            }
        }

        /// <summary>
        /// " 15 Minutes" gives 15, while "   2 Degrees" gives 120. The value is recomputed in
        /// ValidateAllFields anyway.
        /// </summary>
        private void CB_DeltaLat_SelectedIndexChanged(object sender, EventArgs e)
        {
            string[] ParbyChar = CB_DeltaLat.SelectedItem.ToString().Trim().ToUpper().Split(new char[] { ' ' });
            DeltaLatMinutes = Convert.ToDouble(ParbyChar[0]);
            if (ParbyChar[1].Contains("DEG")) { DeltaLatMinutes *= 60; }
        }

        /// <summary>
        /// Same conversion as the latitude spacing. For example, " 30 Degrees" gives 1800 minutes.
        /// </summary>
        private void CB_DeltaLon_SelectedIndexChanged(object sender, EventArgs e)
        {
            string[] ParbyChar = CB_DeltaLon.SelectedItem.ToString().Trim().ToUpper().Split(new char[] { ' ' });
            DeltaLonMinutes = Convert.ToDouble(ParbyChar[0]);
            if (ParbyChar[1].Contains("DEG")) { DeltaLonMinutes *= 60; }
        }
    }

}
