using System.Drawing;
using System.Windows.Forms;

namespace DMX512control
{
    /// <summary>
    /// Modal dialog with the program's name and version.
    /// </summary>
    public class FormAbout : Form
    {
        private Label labelProduct;
        private Button buttonOK;

        public FormAbout()
        {
            labelProduct = new Label();
            labelProduct.Text = Application.ProductName + " " + Application.ProductVersion + "\r\n\r\nPC control of a USB DMX512 master";
            labelProduct.Location = new Point(12, 12);
            labelProduct.Size = new Size(300, 60);

            buttonOK = new Button();
            buttonOK.Text = "OK";
            // Clicking OK sets DialogResult, which closes the dialog when it is shown modally.
            // AcceptButton below makes Enter do the same.
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(118, 80);

            Text = "About " + Application.ProductName;
            ClientSize = new Size(324, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            // CenterParent centres the dialog on its owner only when it is shown with ShowDialog.
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = buttonOK;
            Controls.Add(labelProduct);
            Controls.Add(buttonOK);
        }
    }
}
