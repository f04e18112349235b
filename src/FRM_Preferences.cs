/*
 * Keeps the preferences in step across three places: static fields on Common, this form's controls
 * and an XML file. The constructor registers the form and its panel with Common, fills the
 * mark-type list and copies Common into the controls. ReadPreferences goes file to Common, then
 * through the controls and back so range limits apply, then calls Common.applyPreferences. Apply
 * goes controls to Common, then to the file, then applies.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ThemaG
{
    /// <summary>
    /// The preferences panel. The main window shows PNL_LayoutContainer (Common.prefLayoutPanel);
    /// Apply copies the controls into Common, saves them to Common.preferencesXMLFile and applies them.
    /// </summary>
    public partial class FRM_Preferences : Form
    {
        public FRM_Preferences()
        {
            InitializeComponent();
            Common.prefForm = this;
            Common.prefLayoutPanel = PNL_LayoutContainer;
            // The names must be in the list before FillControls selects the current mark type by
            // its name.
            CB_MarkType.Items.AddRange(Enum.GetNames(typeof(MarkType)));
            FillControls();
        }

        /// <summary>
        /// Reads the preferences file, when there is one, into Common and the controls and applies
        /// it. A missing element keeps the field's current value.
        /// </summary>
        public void ReadPreferences()
        {
            // With no file, Common keeps its current values and applyPreferences is not called
            // here.
            if (!File.Exists(Common.preferencesXMLFile)) return;
            XmlDocument doc = new XmlDocument();
            doc.Load(Common.preferencesXMLFile);
            XmlElement root = doc.DocumentElement;
            string s;
            // The file holds one number for the box size; width and height both take it.
            // XmlConvert parses culture-invariantly, matching WritePreferences, and a non-numeric
            // value throws, leaving earlier fields already changed.
            if ((s = Pref(root, "WorkingBoxSize")) != null) Common.thumbWindowSize = new Size(XmlConvert.ToInt32(s), XmlConvert.ToInt32(s));
            if ((s = Pref(root, "SearchWindowSize")) != null) Common.searchWindowSize = new Size(XmlConvert.ToInt32(s), XmlConvert.ToInt32(s));
            // FromArgb rebuilds the colour, alpha included, from the int that ToArgb wrote.
            if ((s = Pref(root, "CrosshairColor")) != null) Common.crosshairColor = Color.FromArgb(XmlConvert.ToInt32(s));
            if ((s = Pref(root, "Threshold1")) != null) Common.threshold1 = XmlConvert.ToDouble(s);
            if ((s = Pref(root, "Threshold2")) != null) Common.threshold2 = XmlConvert.ToDouble(s);
            if ((s = Pref(root, "Threshold3")) != null) Common.threshold3 = XmlConvert.ToDouble(s);
            if ((s = Pref(root, "Threshold1Color")) != null) Common.threshold1Color = Color.FromArgb(XmlConvert.ToInt32(s));
            if ((s = Pref(root, "Threshold2Color")) != null) Common.threshold2Color = Color.FromArgb(XmlConvert.ToInt32(s));
            if ((s = Pref(root, "Threshold3Color")) != null) Common.threshold3Color = Color.FromArgb(XmlConvert.ToInt32(s));
            if ((s = Pref(root, "Threshold4Color")) != null) Common.threshold4Color = Color.FromArgb(XmlConvert.ToInt32(s));
            if ((s = Pref(root, "WantDMS")) != null) Common.wantDMS = XmlConvert.ToBoolean(s);
            if ((s = Pref(root, "WantCVErrors")) != null) Common.wantCVErrors = XmlConvert.ToBoolean(s);
            // Enum.Parse is case-sensitive here and throws on a name that is not a MarkType
            // member.
            if ((s = Pref(root, "DefaultMarkType")) != null) Common.DefaultMarkType = (MarkType)Enum.Parse(typeof(MarkType), s);
            // For example, a stored WorkingBoxSize of 2000 becomes 1000 in NUD_BoxSize, and
            // ReadControls then puts 1000 into Common.
            FillControls();
            // Values the controls had to clamp go back into Common.
            ReadControls();
            Common.applyPreferences();
        }

        private static string Pref(XmlElement root, string name)
        {
            // The XmlElement indexer returns the first direct child with that name, or null, so
            // nested or repeated elements are ignored.
            XmlElement e = root[name];
            return e == null ? null : e.InnerText;
        }

        // Common -> controls. The box size is set first: it is the search size's maximum.
        private void FillControls()
        {
            SetValue(NUD_BoxSize, Common.thumbWindowSize.Width);
            // Here the search control's Maximum already equals the box size, so a stored search
            // size of 300 with a box of 240 becomes 240.
            SetValue(NUD_SearchSize, Common.searchWindowSize.Width);
            SetValue(NUD_Threshold1, Common.threshold1);
            SetValue(NUD_Threshold2, Common.threshold2);
            SetValue(NUD_Threshold3, Common.threshold3);
            BTN_Crosshair.BackColor = Common.crosshairColor;
            BTN_Threshold1Color.BackColor = Common.threshold1Color;
            BTN_Threshold2Color.BackColor = Common.threshold2Color;
            BTN_Threshold3Color.BackColor = Common.threshold3Color;
            BTN_Threshold4Color.BackColor = Common.threshold4Color;
            CKB_DMS.Checked = Common.wantDMS;
            CKB_CVErrors.Checked = Common.wantCVErrors;
            CB_MarkType.SelectedItem = Common.DefaultMarkType.ToString();
        }

        private static void SetValue(NumericUpDown nud, double v)
        {
            // Assigning a Value outside Minimum..Maximum throws, so it is clamped first: a
            // threshold of 1234.5 becomes 1000, and a box size of 50 becomes 100.
            nud.Value = Math.Max(nud.Minimum, Math.Min(nud.Maximum, (decimal)v));
        }

        // Controls -> Common. Both boxes are square.
        private void ReadControls()
        {
            int box = (int)NUD_BoxSize.Value;
            int search = (int)NUD_SearchSize.Value;
            Common.thumbWindowSize = new Size(box, box);
            Common.searchWindowSize = new Size(search, search);
            Common.threshold1 = (double)NUD_Threshold1.Value;
            Common.threshold2 = (double)NUD_Threshold2.Value;
            Common.threshold3 = (double)NUD_Threshold3.Value;
            Common.crosshairColor = BTN_Crosshair.BackColor;
            Common.threshold1Color = BTN_Threshold1Color.BackColor;
            Common.threshold2Color = BTN_Threshold2Color.BackColor;
            Common.threshold3Color = BTN_Threshold3Color.BackColor;
            Common.threshold4Color = BTN_Threshold4Color.BackColor;
            Common.wantDMS = CKB_DMS.Checked;
            Common.wantCVErrors = CKB_CVErrors.Checked;
            // The combo holds exactly the enum names, so the selected string parses back to the
            // same member.
            Common.DefaultMarkType = (MarkType)Enum.Parse(typeof(MarkType), (string)CB_MarkType.SelectedItem);
        }

        // One element per preference; sizes as one number (square boxes), colours as ARGB ints.
        private void WritePreferences()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // The using block closes the file before Apply calls applyPreferences, so the file is
            // complete by then.
            using (XmlWriter w = XmlWriter.Create(Common.preferencesXMLFile, settings))
            {
                // ReadPreferences never checks this name; it only reads children of whatever the
                // document element is.
                w.WriteStartElement("Preferences");
                w.WriteElementString("WorkingBoxSize", XmlConvert.ToString(Common.thumbWindowSize.Width));
                w.WriteElementString("SearchWindowSize", XmlConvert.ToString(Common.searchWindowSize.Width));
                w.WriteElementString("CrosshairColor", XmlConvert.ToString(Common.crosshairColor.ToArgb()));
                w.WriteElementString("Threshold1", XmlConvert.ToString(Common.threshold1));
                w.WriteElementString("Threshold2", XmlConvert.ToString(Common.threshold2));
                w.WriteElementString("Threshold3", XmlConvert.ToString(Common.threshold3));
                w.WriteElementString("Threshold1Color", XmlConvert.ToString(Common.threshold1Color.ToArgb()));
                w.WriteElementString("Threshold2Color", XmlConvert.ToString(Common.threshold2Color.ToArgb()));
                w.WriteElementString("Threshold3Color", XmlConvert.ToString(Common.threshold3Color.ToArgb()));
                w.WriteElementString("Threshold4Color", XmlConvert.ToString(Common.threshold4Color.ToArgb()));
                w.WriteElementString("WantDMS", XmlConvert.ToString(Common.wantDMS));
                w.WriteElementString("WantCVErrors", XmlConvert.ToString(Common.wantCVErrors));
                // Written by name rather than number, so ReadPreferences can parse it with
                // Enum.Parse.
                w.WriteElementString("DefaultMarkType", Common.DefaultMarkType.ToString());
                w.WriteEndElement();
            }
        }

        private void BTN_Apply_Click(object sender, EventArgs e)
        {
            // Order matters: WritePreferences and applyPreferences both read Common, so it must
            // hold the control values first.
            ReadControls();
            WritePreferences();
            Common.applyPreferences();
        }

        // Shared by the five colour buttons: each shows its colour as its BackColor.
        private void BTN_Color_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            // The dialog opens at the button's current colour; Cancel leaves it unchanged, and
            // nothing reaches Common until Apply.
            CD_Color.Color = btn.BackColor;
            if (CD_Color.ShowDialog() == DialogResult.OK) btn.BackColor = CD_Color.Color;
        }

        // The search window can't exceed the working box; lowering Maximum clamps the value.
        private void NUD_BoxSize_ValueChanged(object sender, EventArgs e)
        {
            // For example, a box lowered from 240 to 150 makes a search value of 200 become 150;
            // raising the box later doesn't restore 200.
            NUD_SearchSize.Maximum = NUD_BoxSize.Value;
        }
    }
}
