using System;
using System.Windows.Forms;

namespace Binder.ZALRONORProgramEditorTime.GUI
{
    /// <summary>
    /// Functions on/off: one row per segment, the 16 switch tracks each.
    /// The caller's tracks are changed only by the caller on OK (GetTracks is a copy).
    /// </summary>
    public partial class FunctionOnOff : Form
    {
        private const int i32TracksCount = 16;
        private readonly bool[][] blTracks;

        public bool GetOK { get; private set; }

        public bool[][] GetTracks
        {
            get { return blTracks; }
        }

        /// <param name="pathConfigIni">config ini of the chamber the tracks belong to</param>
        public FunctionOnOff(bool[][] tracks, string pathConfigIni)
            : base()
        {
            InitializeComponent();
            blTracks = new bool[tracks == null ? 0 : tracks.Length][];

            for (int i = 1; i <= i32TracksCount; i++)
            {
                this.dataGridView1.Columns.Add(new DataGridViewCheckBoxColumn() { HeaderText = i.ToString(), Width = 28 });
            }
            for (int i = 0; i < blTracks.Length; i++)
            {
                blTracks[i] = new bool[i32TracksCount];
                if (tracks[i] != null)
                {
                    Array.Copy(tracks[i], blTracks[i], Math.Min(tracks[i].Length, i32TracksCount));
                }
                int row = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[row].HeaderCell.Value = (i + 1).ToString();
                for (int k = 0; k < i32TracksCount; k++)
                {
                    this.dataGridView1.Rows[row].Cells[k].Value = blTracks[i][k];
                }
            }
            this.buttonAccept.Click += AcceptButtonClicked;
        }

        private void AcceptButtonClicked(object sender, EventArgs e)
        {
            this.dataGridView1.EndEdit();
            for (int i = 0; i < blTracks.Length; i++)
            {
                for (int k = 0; k < i32TracksCount; k++)
                {
                    blTracks[i][k] = Convert.ToBoolean(this.dataGridView1.Rows[i].Cells[k].Value);
                }
            }
            GetOK = true;
            DialogResult = DialogResult.OK;
        }
    }
}
