using System.Collections.Generic;
using System.Windows.Forms;

namespace ThemaG
{
    /// <summary>
    /// Lets the user check the candidate projections for the best fit. Shown modal; the checks
    /// stay between showings.
    /// </summary>
    public partial class ProjectionCandidates : Form
    {
        /// <summary>
        /// One box per MapProjection.ProjNames entry, its Text the name.
        /// </summary>
        public List<CheckBox> CKB_Candidates = new List<CheckBox>();

        public ProjectionCandidates()
        {
            InitializeComponent();
            // The boxes in a column, all checked at first, the OK button below them.
            int y = 12;
            foreach (string name in MapProjection.ProjNames)
            {
                CheckBox cb = new CheckBox();
                cb.AutoSize = true;
                cb.Checked = true;
                cb.Location = new System.Drawing.Point(12, y);
                cb.Text = name;
                CKB_Candidates.Add(cb);
                Controls.Add(cb);
                y += 23;
            }
            BTN_Ok.Top = y + 8;
            ClientSize = new System.Drawing.Size(ClientSize.Width, BTN_Ok.Bottom + 12);
        }
    }
}
