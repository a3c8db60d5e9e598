using System;
using System.Windows.Forms;

namespace IxtaZa
{
    public partial class Form1
    {
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            // Form1_Load sets the box from the registry, so re-applying the same state is harmless.
            try
            {
                if (checkBox2.Checked) CL_Registry.DangKyKhoiDongChoMoiPhienBanCad();
                else CL_Registry.HuyDangKyChoMoiPhienBanCad();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Lỗi khi cài đặt khởi động cùng Autocad: " + ex.Message, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
