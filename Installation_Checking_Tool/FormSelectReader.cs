/*
 * Dialog for choosing one reader model from the designer's fixed list. OK stays disabled until an
 * item is chosen, and the caller reads SelectedReader after ShowDialog returns.
 */
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace Installation_Checking_Tool
{
    /// <summary>
    /// Asks which reader model to check.
    /// </summary>
    public partial class FormSelectReader : Form
    {
        public FormSelectReader(CultureInfo culInfo)
        {
            InitializeComponent();

            ResourceManager resManager = new ResourceManager("Installation_Checking_Tool.Resource.Res",
                typeof(FormSelectReader).Assembly);
            // The resource texts for the given culture replace the designer's English captions.
            this.Text = resManager.GetString("Select_reader", culInfo);
            LabelReader.Text = resManager.GetString("Reader_name", culInfo);
            ButtonOK.Text = resManager.GetString("OK", culInfo);
            ButtonCancel.Text = resManager.GetString("Cancel", culInfo);
        }

        /// <summary>
        /// The chosen model's name, or null when none was chosen with OK.
        /// </summary>
        public string SelectedReader
        {
            // Cancel, the Escape key or closing the window gives null even when an item is
            // selected.
            get { return DialogResult == DialogResult.OK ? ComboBoxReader.SelectedItem as string : null; }
        }

        private void ComboBoxReader_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The list is a DropDownList, so only the three listed names can be chosen.
            ButtonOK.Enabled = ComboBoxReader.SelectedItem != null;
        }
    }
}
