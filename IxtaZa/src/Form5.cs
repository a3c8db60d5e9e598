using System.Drawing;
using System.Windows.Forms;

namespace IxtaZa
{
    /// <summary>Window of command hkn: this machine's code, to quote when buying a licence.</summary>
    public class Form5 : Form
    {
        public Form5()
        {
            Text = "IxtaZa - Mã máy";
            ClientSize = new Size(460, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            // The box is read-only, so the code can be selected and copied but not changed before
            // it is quoted.
            var ma = new TextBox { Name = "textBoxMaMay", ReadOnly = true, Text = KiemTraPhanCung.GetHardwareInfo(), Location = new Point(12, 36), Width = 436 };
            var copy = new Button { Text = "Sao chép", Location = new Point(348, 70), Width = 100 };
            // Copy takes only the current selection, so the whole text is selected first;
            // otherwise a partial or empty selection would be copied.
            copy.Click += (s, e) => { ma.SelectAll(); ma.Copy(); };
            Controls.Add(new Label { Text = "Mã máy (dùng để đối chiếu khi mua bản quyền):", AutoSize = true, Location = new Point(12, 12) });
            Controls.Add(ma);
            Controls.Add(copy);
        }
    }
}
