/*
 * Builds every control on the tabbed form, sets its layout and hooks up its event handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxtaZa
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Containers suspend layout before setup and resume it at the end, so positions settle
        /// once.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            textBox1 = new System.Windows.Forms.TextBox();
            tabControl1 = new System.Windows.Forms.TabControl();
            tabPage1 = new System.Windows.Forms.TabPage();
            groupBox12 = new System.Windows.Forms.GroupBox();
            button54 = new System.Windows.Forms.Button();
            button53 = new System.Windows.Forms.Button();
            radioButton7 = new System.Windows.Forms.RadioButton();
            linkLabel14 = new System.Windows.Forms.LinkLabel();
            groupBox19 = new System.Windows.Forms.GroupBox();
            listView1 = new System.Windows.Forms.ListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            columnHeader3 = new System.Windows.Forms.ColumnHeader();
            radioButton6 = new System.Windows.Forms.RadioButton();
            groupBox5 = new System.Windows.Forms.GroupBox();
            textBox3 = new System.Windows.Forms.TextBox();
            button3 = new System.Windows.Forms.Button();
            label3 = new System.Windows.Forms.Label();
            button4 = new System.Windows.Forms.Button();
            textBox2 = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            groupBox6 = new System.Windows.Forms.GroupBox();
            button10 = new System.Windows.Forms.Button();
            label91 = new System.Windows.Forms.Label();
            button1 = new System.Windows.Forms.Button();
            label4 = new System.Windows.Forms.Label();
            label13 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            button9 = new System.Windows.Forms.Button();
            button6 = new System.Windows.Forms.Button();
            label5 = new System.Windows.Forms.Label();
            label12 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            button7 = new System.Windows.Forms.Button();
            label30 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            button2 = new System.Windows.Forms.Button();
            tabPage8 = new System.Windows.Forms.TabPage();
            label117 = new System.Windows.Forms.Label();
            linkLabel27 = new System.Windows.Forms.LinkLabel();
            linkLabel26 = new System.Windows.Forms.LinkLabel();
            linkLabel22 = new System.Windows.Forms.LinkLabel();
            groupBox36 = new System.Windows.Forms.GroupBox();
            label119 = new System.Windows.Forms.Label();
            button93 = new System.Windows.Forms.Button();
            groupBox35 = new System.Windows.Forms.GroupBox();
            label120 = new System.Windows.Forms.Label();
            button92 = new System.Windows.Forms.Button();
            groupBox31 = new System.Windows.Forms.GroupBox();
            label101 = new System.Windows.Forms.Label();
            label102 = new System.Windows.Forms.Label();
            label103 = new System.Windows.Forms.Label();
            button78 = new System.Windows.Forms.Button();
            label104 = new System.Windows.Forms.Label();
            button79 = new System.Windows.Forms.Button();
            groupBox30 = new System.Windows.Forms.GroupBox();
            comboBox12 = new System.Windows.Forms.ComboBox();
            button74 = new System.Windows.Forms.Button();
            groupBox29 = new System.Windows.Forms.GroupBox();
            button73 = new System.Windows.Forms.Button();
            label100 = new System.Windows.Forms.Label();
            groupBox13 = new System.Windows.Forms.GroupBox();
            button63 = new System.Windows.Forms.Button();
            button65 = new System.Windows.Forms.Button();
            button62 = new System.Windows.Forms.Button();
            button80 = new System.Windows.Forms.Button();
            button66 = new System.Windows.Forms.Button();
            button61 = new System.Windows.Forms.Button();
            label98 = new System.Windows.Forms.Label();
            button64 = new System.Windows.Forms.Button();
            listBox4 = new System.Windows.Forms.ListBox();
            button75 = new System.Windows.Forms.Button();
            groupBox14 = new System.Windows.Forms.GroupBox();
            label105 = new System.Windows.Forms.Label();
            button8 = new System.Windows.Forms.Button();
            button50 = new System.Windows.Forms.Button();
            button81 = new System.Windows.Forms.Button();
            button31 = new System.Windows.Forms.Button();
            button32 = new System.Windows.Forms.Button();
            listBox3 = new System.Windows.Forms.ListBox();
            button52 = new System.Windows.Forms.Button();
            button33 = new System.Windows.Forms.Button();
            tabPage2 = new System.Windows.Forms.TabPage();
            radioButton4 = new System.Windows.Forms.RadioButton();
            linkLabel13 = new System.Windows.Forms.LinkLabel();
            radioButton3 = new System.Windows.Forms.RadioButton();
            groupBox22 = new System.Windows.Forms.GroupBox();
            label59 = new System.Windows.Forms.Label();
            linkLabel24 = new System.Windows.Forms.LinkLabel();
            label73 = new System.Windows.Forms.Label();
            label88 = new System.Windows.Forms.Label();
            label79 = new System.Windows.Forms.Label();
            comboBox13 = new System.Windows.Forms.ComboBox();
            button30 = new System.Windows.Forms.Button();
            button16 = new System.Windows.Forms.Button();
            label118 = new System.Windows.Forms.Label();
            groupBox3 = new System.Windows.Forms.GroupBox();
            label15 = new System.Windows.Forms.Label();
            comboBox1 = new System.Windows.Forms.ComboBox();
            button5 = new System.Windows.Forms.Button();
            tabPage3 = new System.Windows.Forms.TabPage();
            groupBox33 = new System.Windows.Forms.GroupBox();
            radioButton14 = new System.Windows.Forms.RadioButton();
            groupBox34 = new System.Windows.Forms.GroupBox();
            comboBox16 = new System.Windows.Forms.ComboBox();
            button86 = new System.Windows.Forms.Button();
            label111 = new System.Windows.Forms.Label();
            button85 = new System.Windows.Forms.Button();
            label113 = new System.Windows.Forms.Label();
            label114 = new System.Windows.Forms.Label();
            textBox21 = new System.Windows.Forms.TextBox();
            comboBox17 = new System.Windows.Forms.ComboBox();
            label112 = new System.Windows.Forms.Label();
            textBox20 = new System.Windows.Forms.TextBox();
            radioButton13 = new System.Windows.Forms.RadioButton();
            groupBox27 = new System.Windows.Forms.GroupBox();
            label116 = new System.Windows.Forms.Label();
            label115 = new System.Windows.Forms.Label();
            label49 = new System.Windows.Forms.Label();
            button87 = new System.Windows.Forms.Button();
            label52 = new System.Windows.Forms.Label();
            button11 = new System.Windows.Forms.Button();
            checkBox10 = new System.Windows.Forms.CheckBox();
            checkBox12 = new System.Windows.Forms.CheckBox();
            checkBox9 = new System.Windows.Forms.CheckBox();
            groupBox4 = new System.Windows.Forms.GroupBox();
            comboBox4 = new System.Windows.Forms.ComboBox();
            linkLabel12 = new System.Windows.Forms.LinkLabel();
            groupBox9 = new System.Windows.Forms.GroupBox();
            checkBox4 = new System.Windows.Forms.CheckBox();
            button46 = new System.Windows.Forms.Button();
            label84 = new System.Windows.Forms.Label();
            label78 = new System.Windows.Forms.Label();
            label77 = new System.Windows.Forms.Label();
            label76 = new System.Windows.Forms.Label();
            label87 = new System.Windows.Forms.Label();
            label53 = new System.Windows.Forms.Label();
            textBox14 = new System.Windows.Forms.TextBox();
            textBox15 = new System.Windows.Forms.TextBox();
            textBox16 = new System.Windows.Forms.TextBox();
            textBox11 = new System.Windows.Forms.TextBox();
            groupBox24 = new System.Windows.Forms.GroupBox();
            linkLabel25 = new System.Windows.Forms.LinkLabel();
            label121 = new System.Windows.Forms.Label();
            button44 = new System.Windows.Forms.Button();
            label75 = new System.Windows.Forms.Label();
            button29 = new System.Windows.Forms.Button();
            tabPage4 = new System.Windows.Forms.TabPage();
            checkBox6 = new System.Windows.Forms.CheckBox();
            linkLabel10 = new System.Windows.Forms.LinkLabel();
            comboBox21 = new System.Windows.Forms.ComboBox();
            comboBox20 = new System.Windows.Forms.ComboBox();
            comboBox19 = new System.Windows.Forms.ComboBox();
            comboBox18 = new System.Windows.Forms.ComboBox();
            label125 = new System.Windows.Forms.Label();
            comboBox9 = new System.Windows.Forms.ComboBox();
            label126 = new System.Windows.Forms.Label();
            label124 = new System.Windows.Forms.Label();
            label123 = new System.Windows.Forms.Label();
            label122 = new System.Windows.Forms.Label();
            label71 = new System.Windows.Forms.Label();
            listView2 = new System.Windows.Forms.ListView();
            columnHeader4 = new System.Windows.Forms.ColumnHeader();
            columnHeader9 = new System.Windows.Forms.ColumnHeader();
            columnHeader8 = new System.Windows.Forms.ColumnHeader();
            columnHeader5 = new System.Windows.Forms.ColumnHeader();
            columnHeader6 = new System.Windows.Forms.ColumnHeader();
            columnHeader7 = new System.Windows.Forms.ColumnHeader();
            label70 = new System.Windows.Forms.Label();
            comboBox8 = new System.Windows.Forms.ComboBox();
            button41 = new System.Windows.Forms.Button();
            button34 = new System.Windows.Forms.Button();
            tabPage7 = new System.Windows.Forms.TabPage();
            groupBox28 = new System.Windows.Forms.GroupBox();
            comboBox11 = new System.Windows.Forms.ComboBox();
            button60 = new System.Windows.Forms.Button();
            button59 = new System.Windows.Forms.Button();
            textBox19 = new System.Windows.Forms.TextBox();
            textBox18 = new System.Windows.Forms.TextBox();
            checkBox8 = new System.Windows.Forms.CheckBox();
            checkBox7 = new System.Windows.Forms.CheckBox();
            radioButton12 = new System.Windows.Forms.RadioButton();
            radioButton11 = new System.Windows.Forms.RadioButton();
            radioButton10 = new System.Windows.Forms.RadioButton();
            comboBox10 = new System.Windows.Forms.ComboBox();
            comboBox7 = new System.Windows.Forms.ComboBox();
            label94 = new System.Windows.Forms.Label();
            label96 = new System.Windows.Forms.Label();
            label97 = new System.Windows.Forms.Label();
            label95 = new System.Windows.Forms.Label();
            label93 = new System.Windows.Forms.Label();
            comboBox6 = new System.Windows.Forms.ComboBox();
            label92 = new System.Windows.Forms.Label();
            linkLabel18 = new System.Windows.Forms.LinkLabel();
            linkLabel17 = new System.Windows.Forms.LinkLabel();
            linkLabel11 = new System.Windows.Forms.LinkLabel();
            groupBox11 = new System.Windows.Forms.GroupBox();
            comboBox5 = new System.Windows.Forms.ComboBox();
            comboBox3 = new System.Windows.Forms.ComboBox();
            listBox1 = new System.Windows.Forms.ListBox();
            button47 = new System.Windows.Forms.Button();
            button43 = new System.Windows.Forms.Button();
            button42 = new System.Windows.Forms.Button();
            button14 = new System.Windows.Forms.Button();
            label57 = new System.Windows.Forms.Label();
            label56 = new System.Windows.Forms.Label();
            label82 = new System.Windows.Forms.Label();
            label81 = new System.Windows.Forms.Label();
            tabPage6 = new System.Windows.Forms.TabPage();
            groupBox32 = new System.Windows.Forms.GroupBox();
            button84 = new System.Windows.Forms.Button();
            button83 = new System.Windows.Forms.Button();
            button82 = new System.Windows.Forms.Button();
            linkLabel19 = new System.Windows.Forms.LinkLabel();
            label63 = new System.Windows.Forms.Label();
            label80 = new System.Windows.Forms.Label();
            label62 = new System.Windows.Forms.Label();
            label61 = new System.Windows.Forms.Label();
            groupBox21 = new System.Windows.Forms.GroupBox();
            linkLabel8 = new System.Windows.Forms.LinkLabel();
            linkLabel7 = new System.Windows.Forms.LinkLabel();
            label58 = new System.Windows.Forms.Label();
            linkLabel23 = new System.Windows.Forms.LinkLabel();
            linkLabel4 = new System.Windows.Forms.LinkLabel();
            label60 = new System.Windows.Forms.Label();
            label107 = new System.Windows.Forms.Label();
            label69 = new System.Windows.Forms.Label();
            label68 = new System.Windows.Forms.Label();
            groupBox20 = new System.Windows.Forms.GroupBox();
            label72 = new System.Windows.Forms.Label();
            linkLabel16 = new System.Windows.Forms.LinkLabel();
            linkLabel15 = new System.Windows.Forms.LinkLabel();
            label86 = new System.Windows.Forms.Label();
            label85 = new System.Windows.Forms.Label();
            tabPage9 = new System.Windows.Forms.TabPage();
            checkBox11 = new System.Windows.Forms.CheckBox();
            numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            comboBox14 = new System.Windows.Forms.ComboBox();
            label108 = new System.Windows.Forms.Label();
            label106 = new System.Windows.Forms.Label();
            checkBox2 = new System.Windows.Forms.CheckBox();
            tabPage5 = new System.Windows.Forms.TabPage();
            groupBox18 = new System.Windows.Forms.GroupBox();
            linkLabel20 = new System.Windows.Forms.LinkLabel();
            linkLabel9 = new System.Windows.Forms.LinkLabel();
            linkLabel6 = new System.Windows.Forms.LinkLabel();
            linkLabel5 = new System.Windows.Forms.LinkLabel();
            button57 = new System.Windows.Forms.Button();
            button39 = new System.Windows.Forms.Button();
            label128 = new System.Windows.Forms.Label();
            label55 = new System.Windows.Forms.Label();
            label127 = new System.Windows.Forms.Label();
            label83 = new System.Windows.Forms.Label();
            label54 = new System.Windows.Forms.Label();
            label48 = new System.Windows.Forms.Label();
            label47 = new System.Windows.Forms.Label();
            label46 = new System.Windows.Forms.Label();
            label45 = new System.Windows.Forms.Label();
            label44 = new System.Windows.Forms.Label();
            label43 = new System.Windows.Forms.Label();
            label42 = new System.Windows.Forms.Label();
            label41 = new System.Windows.Forms.Label();
            groupBox15 = new System.Windows.Forms.GroupBox();
            label65 = new System.Windows.Forms.Label();
            label64 = new System.Windows.Forms.Label();
            label36 = new System.Windows.Forms.Label();
            label35 = new System.Windows.Forms.Label();
            label34 = new System.Windows.Forms.Label();
            label33 = new System.Windows.Forms.Label();
            label31 = new System.Windows.Forms.Label();
            linkLabel1 = new System.Windows.Forms.LinkLabel();
            textBox12 = new System.Windows.Forms.TextBox();
            textBox8 = new System.Windows.Forms.TextBox();
            textBox7 = new System.Windows.Forms.TextBox();
            textBox6 = new System.Windows.Forms.TextBox();
            textBox4 = new System.Windows.Forms.TextBox();
            button35 = new System.Windows.Forms.Button();
            groupBox16 = new System.Windows.Forms.GroupBox();
            button40 = new System.Windows.Forms.Button();
            checkBox1 = new System.Windows.Forms.CheckBox();
            linkLabel3 = new System.Windows.Forms.LinkLabel();
            label38 = new System.Windows.Forms.Label();
            label37 = new System.Windows.Forms.Label();
            label110 = new System.Windows.Forms.Label();
            label32 = new System.Windows.Forms.Label();
            linkLabel21 = new System.Windows.Forms.LinkLabel();
            linkLabel2 = new System.Windows.Forms.LinkLabel();
            button36 = new System.Windows.Forms.Button();
            textBox9 = new System.Windows.Forms.TextBox();
            textBox5 = new System.Windows.Forms.TextBox();
            groupBox17 = new System.Windows.Forms.GroupBox();
            label40 = new System.Windows.Forms.Label();
            button38 = new System.Windows.Forms.Button();
            button37 = new System.Windows.Forms.Button();
            textBox10 = new System.Windows.Forms.TextBox();
            label39 = new System.Windows.Forms.Label();
            checkBox5 = new System.Windows.Forms.CheckBox();
            checkBox3 = new System.Windows.Forms.CheckBox();
            radioButton5 = new System.Windows.Forms.RadioButton();
            groupBox7 = new System.Windows.Forms.GroupBox();
            button55 = new System.Windows.Forms.Button();
            button15 = new System.Windows.Forms.Button();
            label14 = new System.Windows.Forms.Label();
            comboBox2 = new System.Windows.Forms.ComboBox();
            groupBox1 = new System.Windows.Forms.GroupBox();
            button48 = new System.Windows.Forms.Button();
            label74 = new System.Windows.Forms.Label();
            groupBox8 = new System.Windows.Forms.GroupBox();
            button91 = new System.Windows.Forms.Button();
            label99 = new System.Windows.Forms.Label();
            button72 = new System.Windows.Forms.Button();
            listBox5 = new System.Windows.Forms.ListBox();
            button71 = new System.Windows.Forms.Button();
            button67 = new System.Windows.Forms.Button();
            button68 = new System.Windows.Forms.Button();
            button70 = new System.Windows.Forms.Button();
            button69 = new System.Windows.Forms.Button();
            groupBox10 = new System.Windows.Forms.GroupBox();
            button90 = new System.Windows.Forms.Button();
            button21 = new System.Windows.Forms.Button();
            button20 = new System.Windows.Forms.Button();
            listBox2 = new System.Windows.Forms.ListBox();
            button45 = new System.Windows.Forms.Button();
            button51 = new System.Windows.Forms.Button();
            button56 = new System.Windows.Forms.Button();
            button19 = new System.Windows.Forms.Button();
            textBox13 = new System.Windows.Forms.TextBox();
            button13 = new System.Windows.Forms.Button();
            button77 = new System.Windows.Forms.Button();
            label89 = new System.Windows.Forms.Label();
            label90 = new System.Windows.Forms.Label();
            button49 = new System.Windows.Forms.Button();
            button58 = new System.Windows.Forms.Button();
            groupBox23 = new System.Windows.Forms.GroupBox();
            radioButton1 = new System.Windows.Forms.RadioButton();
            radioButton2 = new System.Windows.Forms.RadioButton();
            groupBox26 = new System.Windows.Forms.GroupBox();
            radioButton9 = new System.Windows.Forms.RadioButton();
            radioButton8 = new System.Windows.Forms.RadioButton();
            label23 = new System.Windows.Forms.Label();
            label19 = new System.Windows.Forms.Label();
            label22 = new System.Windows.Forms.Label();
            button24 = new System.Windows.Forms.Button();
            label18 = new System.Windows.Forms.Label();
            label21 = new System.Windows.Forms.Label();
            button23 = new System.Windows.Forms.Button();
            label17 = new System.Windows.Forms.Label();
            label20 = new System.Windows.Forms.Label();
            button22 = new System.Windows.Forms.Button();
            label16 = new System.Windows.Forms.Label();
            button17 = new System.Windows.Forms.Button();
            label6 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label24 = new System.Windows.Forms.Label();
            button25 = new System.Windows.Forms.Button();
            label25 = new System.Windows.Forms.Label();
            label26 = new System.Windows.Forms.Label();
            button26 = new System.Windows.Forms.Button();
            label27 = new System.Windows.Forms.Label();
            label28 = new System.Windows.Forms.Label();
            button27 = new System.Windows.Forms.Button();
            label29 = new System.Windows.Forms.Label();
            button28 = new System.Windows.Forms.Button();
            groupBox25 = new System.Windows.Forms.GroupBox();
            label51 = new System.Windows.Forms.Label();
            button18 = new System.Windows.Forms.Button();
            label67 = new System.Windows.Forms.Label();
            button12 = new System.Windows.Forms.Button();
            label66 = new System.Windows.Forms.Label();
            label50 = new System.Windows.Forms.Label();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            textBox17 = new System.Windows.Forms.TextBox();
            toolTip2 = new System.Windows.Forms.ToolTip(components);
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            chỉXóaPhânLớpĐắpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            xóaTấtCảToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            xóaĐăngKýToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            chọnTấtCảToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            button76 = new System.Windows.Forms.Button();
            comboBox15 = new System.Windows.Forms.ComboBox();
            label109 = new System.Windows.Forms.Label();
            button88 = new System.Windows.Forms.Button();
            button89 = new System.Windows.Forms.Button();
            label129 = new System.Windows.Forms.Label();
            linkLabel28 = new System.Windows.Forms.LinkLabel();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            groupBox12.SuspendLayout();
            groupBox19.SuspendLayout();
            groupBox5.SuspendLayout();
            groupBox6.SuspendLayout();
            groupBox2.SuspendLayout();
            tabPage8.SuspendLayout();
            groupBox36.SuspendLayout();
            groupBox35.SuspendLayout();
            groupBox31.SuspendLayout();
            groupBox30.SuspendLayout();
            groupBox29.SuspendLayout();
            groupBox13.SuspendLayout();
            groupBox14.SuspendLayout();
            tabPage2.SuspendLayout();
            groupBox22.SuspendLayout();
            groupBox3.SuspendLayout();
            tabPage3.SuspendLayout();
            groupBox33.SuspendLayout();
            groupBox34.SuspendLayout();
            groupBox27.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox9.SuspendLayout();
            groupBox24.SuspendLayout();
            tabPage4.SuspendLayout();
            tabPage7.SuspendLayout();
            groupBox28.SuspendLayout();
            groupBox11.SuspendLayout();
            tabPage6.SuspendLayout();
            groupBox32.SuspendLayout();
            groupBox21.SuspendLayout();
            groupBox20.SuspendLayout();
            tabPage9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDown1).BeginInit();
            tabPage5.SuspendLayout();
            groupBox18.SuspendLayout();
            groupBox15.SuspendLayout();
            groupBox16.SuspendLayout();
            groupBox17.SuspendLayout();
            groupBox7.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox8.SuspendLayout();
            groupBox10.SuspendLayout();
            groupBox23.SuspendLayout();
            groupBox26.SuspendLayout();
            groupBox25.SuspendLayout();
            contextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // textBox1
            // 
            textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox1.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Point, 163);
            textBox1.ForeColor = SystemColors.ControlText;
            textBox1.Location = new Point(54, 44);
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.Size = new Size(100, 29);
            textBox1.TabIndex = 1;
            textBox1.TextAlign = HorizontalAlignment.Center;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage8);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Controls.Add(tabPage3);
            tabControl1.Controls.Add(tabPage4);
            tabControl1.Controls.Add(tabPage7);
            tabControl1.Controls.Add(tabPage6);
            tabControl1.Controls.Add(tabPage9);
            tabControl1.Controls.Add(tabPage5);
            tabControl1.Location = new Point(12, 11);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(523, 427);
            tabControl1.TabIndex = 2;
            toolTip1.SetToolTip(tabControl1, "Quét chọn các mặt cắt cần phân lớp");
            // 
            // tabPage1
            // 
            tabPage1.BackColor = Color.White;
            tabPage1.Controls.Add(groupBox12);
            tabPage1.Controls.Add(radioButton7);
            tabPage1.Controls.Add(linkLabel14);
            tabPage1.Controls.Add(groupBox19);
            tabPage1.Controls.Add(radioButton6);
            tabPage1.Controls.Add(groupBox5);
            tabPage1.Controls.Add(groupBox6);
            tabPage1.Controls.Add(label30);
            tabPage1.Controls.Add(groupBox2);
            tabPage1.Location = new Point(4, 22);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(515, 401);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Mặt cắt";
            tabPage1.Click += tabPage1_Click;
            // 
            // groupBox12
            // 
            groupBox12.Controls.Add(button54);
            groupBox12.Controls.Add(button53);
            groupBox12.Location = new Point(31, 309);
            groupBox12.Name = "groupBox12";
            groupBox12.Size = new Size(230, 70);
            groupBox12.TabIndex = 11;
            groupBox12.TabStop = false;
            groupBox12.Text = "Hiển thị MC đã đăng ký:";
            // 
            // button54
            // 
            button54.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button54.Cursor = Cursors.Hand;
            button54.Location = new Point(123, 24);
            button54.Name = "button54";
            button54.Size = new Size(92, 31);
            button54.TabIndex = 0;
            button54.Text = "Tắt";
            toolTip1.SetToolTip(button54, "Xóa bỏ hình chữ  nhật bao quanh mặt cắt và hình tròn màu đỏ do phần mềm vẽ ra");
            button54.UseVisualStyleBackColor = true;
            button54.Click += button54_Click;
            // 
            // button53
            // 
            button53.Cursor = Cursors.Hand;
            button53.Location = new Point(19, 24);
            button53.Name = "button53";
            button53.Size = new Size(80, 31);
            button53.TabIndex = 0;
            button53.Text = "Hiển thị";
            toolTip1.SetToolTip(button53, resources.GetString("button53.ToolTip"));
            button53.UseVisualStyleBackColor = true;
            button53.Click += button53_Click;
            // 
            // radioButton7
            // 
            radioButton7.AutoSize = true;
            radioButton7.BackColor = Color.Transparent;
            radioButton7.Cursor = Cursors.Hand;
            radioButton7.Location = new Point(23, 86);
            radioButton7.Margin = new Padding(3, 2, 3, 2);
            radioButton7.Name = "radioButton7";
            radioButton7.Size = new Size(14, 13);
            radioButton7.TabIndex = 4;
            radioButton7.Tag = "7";
            radioButton7.UseVisualStyleBackColor = false;
            radioButton7.CheckedChanged += radioButton7_CheckedChanged;
            // 
            // linkLabel14
            // 
            linkLabel14.AutoSize = true;
            linkLabel14.Location = new Point(13, 382);
            linkLabel14.Name = "linkLabel14";
            linkLabel14.Size = new Size(119, 13);
            linkLabel14.TabIndex = 7;
            linkLabel14.TabStop = true;
            linkLabel14.Text = "Hướng dẫn đăng ký MC";
            linkLabel14.LinkClicked += linkLabel14_LinkClicked;
            // 
            // groupBox19
            // 
            groupBox19.BackColor = Color.White;
            groupBox19.Controls.Add(listView1);
            groupBox19.Location = new Point(289, 190);
            groupBox19.Margin = new Padding(3, 2, 3, 2);
            groupBox19.Name = "groupBox19";
            groupBox19.Padding = new Padding(3, 2, 3, 2);
            groupBox19.Size = new Size(201, 189);
            groupBox19.TabIndex = 6;
            groupBox19.TabStop = false;
            groupBox19.Text = "Danh sách mặt cắt";
            // 
            // listView1
            // 
            listView1.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3 });
            listView1.ForeColor = SystemColors.ControlText;
            listView1.FullRowSelect = true;
            listView1.GridLines = true;
            listView1.HideSelection = false;
            listView1.Location = new Point(0, 19);
            listView1.Margin = new Padding(3, 2, 3, 2);
            listView1.Name = "listView1";
            listView1.Size = new Size(201, 170);
            listView1.TabIndex = 0;
            toolTip1.SetToolTip(listView1, "- Chọn mặt cắt sẽ nhảy view tới mặt cắt được chọn.\r\n- Chuột phải vào mặt cắt đã chọn để xem thêm chức năng.\r\n");
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = View.Details;
            listView1.MouseUp += listView1_MouseUp;
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "STT";
            columnHeader1.Width = 66;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "Tên cọc";
            columnHeader2.Width = 96;
            // 
            // columnHeader3
            // 
            columnHeader3.Text = "Lý trình";
            columnHeader3.Width = 85;
            // 
            // radioButton6
            // 
            radioButton6.AutoSize = true;
            radioButton6.Cursor = Cursors.Hand;
            radioButton6.Location = new Point(23, 12);
            radioButton6.Margin = new Padding(3, 2, 3, 2);
            radioButton6.Name = "radioButton6";
            radioButton6.Size = new Size(14, 13);
            radioButton6.TabIndex = 4;
            radioButton6.Tag = "6";
            radioButton6.UseVisualStyleBackColor = true;
            radioButton6.CheckedChanged += radioButton6_CheckedChanged;
            // 
            // groupBox5
            // 
            groupBox5.BackColor = Color.White;
            groupBox5.Controls.Add(textBox1);
            groupBox5.Controls.Add(textBox3);
            groupBox5.Controls.Add(button3);
            groupBox5.Controls.Add(label3);
            groupBox5.Controls.Add(button4);
            groupBox5.Controls.Add(textBox2);
            groupBox5.Controls.Add(label1);
            groupBox5.Controls.Add(label2);
            groupBox5.Location = new Point(289, 11);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new Size(201, 164);
            groupBox5.TabIndex = 5;
            groupBox5.TabStop = false;
            groupBox5.Text = "Thông tin mặt cắt đang chọn";
            // 
            // textBox3
            // 
            textBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox3.ForeColor = SystemColors.ControlText;
            textBox3.Location = new Point(54, 132);
            textBox3.Name = "textBox3";
            textBox3.ReadOnly = true;
            textBox3.Size = new Size(100, 20);
            textBox3.TabIndex = 8;
            // 
            // button3
            // 
            button3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button3.Cursor = Cursors.Hand;
            button3.Location = new Point(161, 44);
            button3.Name = "button3";
            button3.Size = new Size(30, 30);
            button3.TabIndex = 2;
            button3.Text = ">";
            button3.UseVisualStyleBackColor = true;
            button3.Click += button3_Click;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(52, 115);
            label3.Name = "label3";
            label3.Size = new Size(83, 13);
            label3.TabIndex = 7;
            label3.Text = "Cao  độ thiết kế";
            // 
            // button4
            // 
            button4.Cursor = Cursors.Hand;
            button4.Location = new Point(18, 44);
            button4.Name = "button4";
            button4.Size = new Size(30, 30);
            button4.TabIndex = 3;
            button4.Text = "<";
            button4.UseVisualStyleBackColor = true;
            button4.Click += button4_Click;
            // 
            // textBox2
            // 
            textBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox2.ForeColor = SystemColors.ControlText;
            textBox2.Location = new Point(54, 91);
            textBox2.Name = "textBox2";
            textBox2.ReadOnly = true;
            textBox2.Size = new Size(100, 20);
            textBox2.TabIndex = 6;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(51, 23);
            label1.Name = "label1";
            label1.Size = new Size(44, 13);
            label1.TabIndex = 4;
            label1.Text = "Tên cọc";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(54, 76);
            label2.Name = "label2";
            label2.Size = new Size(43, 13);
            label2.TabIndex = 5;
            label2.Text = "Lý trình";
            // 
            // groupBox6
            // 
            groupBox6.BackColor = Color.White;
            groupBox6.Controls.Add(button10);
            groupBox6.Controls.Add(label91);
            groupBox6.Controls.Add(button1);
            groupBox6.Controls.Add(label4);
            groupBox6.Controls.Add(label13);
            groupBox6.Controls.Add(label8);
            groupBox6.Controls.Add(label7);
            groupBox6.Controls.Add(label11);
            groupBox6.Controls.Add(button9);
            groupBox6.Controls.Add(button6);
            groupBox6.Controls.Add(label5);
            groupBox6.Controls.Add(label12);
            groupBox6.Controls.Add(label10);
            groupBox6.Controls.Add(button7);
            groupBox6.Location = new Point(31, 85);
            groupBox6.Name = "groupBox6";
            groupBox6.Size = new Size(230, 209);
            groupBox6.TabIndex = 10;
            groupBox6.TabStop = false;
            groupBox6.Text = "Đăng ký mặt cắt hàng loạt";
            // 
            // button10
            // 
            button10.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button10.Cursor = Cursors.Hand;
            button10.Location = new Point(177, 101);
            button10.Margin = new Padding(3, 2, 3, 2);
            button10.Name = "button10";
            button10.Size = new Size(40, 20);
            button10.TabIndex = 14;
            button10.Text = "Chọn";
            toolTip1.SetToolTip(button10, "Chọn từ bản vẽ đường dóng tới mặt đường hoàn thiện theo thiết kế");
            button10.UseVisualStyleBackColor = true;
            button10.Click += button10_Click;
            // 
            // label91
            // 
            label91.AutoSize = true;
            label91.Location = new Point(3, 24);
            label91.Name = "label91";
            label91.Size = new Size(68, 13);
            label91.TabIndex = 10;
            label91.Text = "Chọn layers:";
            // 
            // button1
            // 
            button1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            button1.Cursor = Cursors.Hand;
            button1.Location = new Point(47, 162);
            button1.Name = "button1";
            button1.Size = new Size(129, 31);
            button1.TabIndex = 0;
            button1.Text = "Đăng ký hàng loạt";
            toolTip1.SetToolTip(button1, "Quét chọn các mặt cắt cần đăng ký");
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(3, 48);
            label4.Name = "label4";
            label4.Size = new Size(48, 13);
            label4.TabIndex = 3;
            label4.Text = "Tên cọc:";
            // 
            // label13
            // 
            label13.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label13.ForeColor = SystemColors.ControlText;
            label13.Location = new Point(55, 103);
            label13.Name = "label13";
            label13.Size = new Size(104, 21);
            label13.TabIndex = 13;
            label13.Text = "label13";
            toolTip1.SetToolTip(label13, "Click đúp để xóa layer");
            label13.MouseDoubleClick += label13_MouseDoubleClick;
            // 
            // label8
            // 
            label8.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label8.ForeColor = SystemColors.ControlText;
            label8.Location = new Point(55, 77);
            label8.Name = "label8";
            label8.Size = new Size(104, 26);
            label8.TabIndex = 7;
            label8.Text = "label8";
            toolTip1.SetToolTip(label8, "Click đúp để xóa layer");
            label8.MouseDoubleClick += label8_MouseDoubleClick;
            // 
            // label7
            // 
            label7.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label7.ForeColor = SystemColors.ControlText;
            label7.Location = new Point(56, 48);
            label7.Name = "label7";
            label7.Size = new Size(103, 29);
            label7.TabIndex = 6;
            label7.Text = "label7";
            toolTip1.SetToolTip(label7, "Click đúp để xóa layer");
            label7.MouseDoubleClick += label7_MouseDoubleClick;
            // 
            // label11
            // 
            label11.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label11.ForeColor = SystemColors.ControlText;
            label11.Location = new Point(55, 133);
            label11.Name = "label11";
            label11.Size = new Size(104, 26);
            label11.TabIndex = 11;
            label11.Text = "label11";
            toolTip1.SetToolTip(label11, "Click đúp để xóa layer");
            label11.MouseDoubleClick += label11_MouseDoubleClick;
            // 
            // button9
            // 
            button9.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button9.Cursor = Cursors.Hand;
            button9.Location = new Point(177, 130);
            button9.Margin = new Padding(3, 2, 3, 2);
            button9.Name = "button9";
            button9.Size = new Size(40, 20);
            button9.TabIndex = 10;
            button9.Text = "Chọn";
            toolTip1.SetToolTip(button9, "Chọn từ bản vẽ chữ ghi cao độ thiết kế hoàn thiện");
            button9.UseVisualStyleBackColor = true;
            button9.Click += button9_Click;
            // 
            // button6
            // 
            button6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button6.Cursor = Cursors.Hand;
            button6.Location = new Point(177, 43);
            button6.Name = "button6";
            button6.Size = new Size(40, 20);
            button6.TabIndex = 0;
            button6.Text = "Chọn";
            button6.UseVisualStyleBackColor = true;
            button6.Click += button6_Click;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(3, 77);
            label5.Name = "label5";
            label5.Size = new Size(47, 13);
            label5.TabIndex = 4;
            label5.Text = "Lý trình:";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(4, 103);
            label12.Name = "label12";
            label12.Size = new Size(51, 13);
            label12.TabIndex = 12;
            label12.Text = "Dóng TK:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(3, 132);
            label10.Name = "label10";
            label10.Size = new Size(48, 13);
            label10.TabIndex = 9;
            label10.Text = "Text TK:";
            // 
            // button7
            // 
            button7.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button7.Cursor = Cursors.Hand;
            button7.Location = new Point(177, 73);
            button7.Name = "button7";
            button7.Size = new Size(40, 20);
            button7.TabIndex = 1;
            button7.Text = "Chọn";
            button7.UseVisualStyleBackColor = true;
            button7.Click += button7_Click;
            // 
            // label30
            // 
            label30.ForeColor = SystemColors.ControlText;
            label30.Location = new Point(149, 382);
            label30.Name = "label30";
            label30.Size = new Size(126, 16);
            label30.TabIndex = 11;
            label30.Text = "Gõ lệnh \"hk\" để sử dụng";
            label30.MouseDoubleClick += label11_MouseDoubleClick;
            // 
            // groupBox2
            // 
            groupBox2.BackColor = Color.White;
            groupBox2.Controls.Add(button2);
            groupBox2.Location = new Point(31, 11);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(230, 61);
            groupBox2.TabIndex = 3;
            groupBox2.TabStop = false;
            groupBox2.Text = "Đăng ký từng mặt cắt";
            // 
            // button2
            // 
            button2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            button2.Cursor = Cursors.Hand;
            button2.Location = new Point(57, 23);
            button2.Name = "button2";
            button2.Size = new Size(107, 29);
            button2.TabIndex = 2;
            button2.Text = "Đăng ký";
            button2.UseVisualStyleBackColor = true;
            button2.Click += button2_Click;
            // 
            // tabPage8
            // 
            tabPage8.Controls.Add(label117);
            tabPage8.Controls.Add(linkLabel27);
            tabPage8.Controls.Add(linkLabel26);
            tabPage8.Controls.Add(linkLabel22);
            tabPage8.Controls.Add(groupBox36);
            tabPage8.Controls.Add(groupBox35);
            tabPage8.Controls.Add(groupBox31);
            tabPage8.Controls.Add(groupBox30);
            tabPage8.Controls.Add(groupBox29);
            tabPage8.Controls.Add(groupBox13);
            tabPage8.Controls.Add(button75);
            tabPage8.Controls.Add(groupBox14);
            tabPage8.Location = new Point(4, 22);
            tabPage8.Name = "tabPage8";
            tabPage8.Padding = new Padding(3);
            tabPage8.Size = new Size(515, 401);
            tabPage8.TabIndex = 9;
            tabPage8.Text = "Tạo đường";
            tabPage8.UseVisualStyleBackColor = true;
            // 
            // label117
            // 
            label117.AutoSize = true;
            label117.Location = new Point(35, 3);
            label117.Name = "label117";
            label117.Size = new Size(453, 13);
            label117.TabIndex = 1;
            label117.Text = "Tạo đường hiện trạng, đường hoàn thiện, đường đào hở, đường bao đào kín, đường bao đắp";
            // 
            // linkLabel27
            // 
            linkLabel27.Location = new Point(19, 383);
            linkLabel27.Name = "linkLabel27";
            linkLabel27.Size = new Size(173, 23);
            linkLabel27.TabIndex = 14;
            linkLabel27.TabStop = true;
            linkLabel27.Text = "Hướng dẫn tạo đường bao đắp\r\n";
            linkLabel27.LinkClicked += linkLabel27_LinkClicked;
            // 
            // linkLabel26
            // 
            linkLabel26.Location = new Point(19, 367);
            linkLabel26.Name = "linkLabel26";
            linkLabel26.Size = new Size(167, 23);
            linkLabel26.TabIndex = 14;
            linkLabel26.TabStop = true;
            linkLabel26.Text = "Hướng dẫn tạo đường đào đất\r\n";
            linkLabel26.LinkClicked += linkLabel26_LinkClicked;
            // 
            // linkLabel22
            // 
            linkLabel22.Location = new Point(18, 350);
            linkLabel22.Name = "linkLabel22";
            linkLabel22.Size = new Size(227, 23);
            linkLabel22.TabIndex = 14;
            linkLabel22.TabStop = true;
            linkLabel22.Text = "Hướng dẫn tạo đường hiện trạng, hoàn thiện\r\n";
            linkLabel22.LinkClicked += linkLabel22_LinkClicked;
            // 
            // groupBox36
            // 
            groupBox36.Controls.Add(label119);
            groupBox36.Controls.Add(button93);
            groupBox36.Location = new Point(21, 194);
            groupBox36.Name = "groupBox36";
            groupBox36.Size = new Size(224, 47);
            groupBox36.TabIndex = 3;
            groupBox36.TabStop = false;
            groupBox36.Text = "Đường hoàn thiện:";
            // 
            // label119
            // 
            label119.ForeColor = SystemColors.ControlText;
            label119.Location = new Point(60, 24);
            label119.Name = "label119";
            label119.Size = new Size(158, 13);
            label119.TabIndex = 1;
            label119.Text = "label119";
            toolTip1.SetToolTip(label119, "Click đúp để xóa layer này");
            label119.Click += label119_Click;
            label119.MouseDoubleClick += label119_MouseDoubleClick;
            // 
            // button93
            // 
            button93.Cursor = Cursors.Hand;
            button93.Location = new Point(14, 19);
            button93.Margin = new Padding(3, 2, 3, 2);
            button93.Name = "button93";
            button93.Size = new Size(40, 20);
            button93.TabIndex = 0;
            button93.Text = "Chọn";
            button93.UseVisualStyleBackColor = true;
            button93.Click += button93_Click;
            // 
            // groupBox35
            // 
            groupBox35.Controls.Add(label120);
            groupBox35.Controls.Add(button92);
            groupBox35.Location = new Point(272, 194);
            groupBox35.Name = "groupBox35";
            groupBox35.Size = new Size(224, 47);
            groupBox35.TabIndex = 3;
            groupBox35.TabStop = false;
            groupBox35.Text = "Đường hiện trạng:";
            // 
            // label120
            // 
            label120.ForeColor = SystemColors.ControlText;
            label120.Location = new Point(60, 24);
            label120.Name = "label120";
            label120.Size = new Size(158, 13);
            label120.TabIndex = 1;
            label120.Text = "label120";
            toolTip1.SetToolTip(label120, "Click đúp để xóa layer này");
            label120.MouseDoubleClick += label120_MouseDoubleClick;
            // 
            // button92
            // 
            button92.Cursor = Cursors.Hand;
            button92.Location = new Point(17, 20);
            button92.Margin = new Padding(3, 2, 3, 2);
            button92.Name = "button92";
            button92.Size = new Size(40, 20);
            button92.TabIndex = 0;
            button92.Text = "Chọn";
            button92.UseVisualStyleBackColor = true;
            button92.Click += button92_Click;
            // 
            // groupBox31
            // 
            groupBox31.Controls.Add(label101);
            groupBox31.Controls.Add(label102);
            groupBox31.Controls.Add(label103);
            groupBox31.Controls.Add(button78);
            groupBox31.Controls.Add(label104);
            groupBox31.Controls.Add(button79);
            groupBox31.Location = new Point(272, 245);
            groupBox31.Name = "groupBox31";
            groupBox31.Size = new Size(224, 107);
            groupBox31.TabIndex = 3;
            groupBox31.TabStop = false;
            groupBox31.Text = "Layer khuôn đường:";
            // 
            // label101
            // 
            label101.AutoSize = true;
            label101.Location = new Point(15, 15);
            label101.Name = "label101";
            label101.Size = new Size(61, 13);
            label101.TabIndex = 1;
            label101.Text = "Đỉnh khuôn";
            // 
            // label102
            // 
            label102.ForeColor = SystemColors.ControlText;
            label102.Location = new Point(60, 36);
            label102.Name = "label102";
            label102.Size = new Size(158, 13);
            label102.TabIndex = 1;
            label102.Text = "label102";
            toolTip1.SetToolTip(label102, "Click đúp để xóa layer");
            label102.MouseDoubleClick += label90_MouseDoubleClick;
            // 
            // label103
            // 
            label103.ForeColor = SystemColors.ControlText;
            label103.Location = new Point(59, 81);
            label103.Name = "label103";
            label103.Size = new Size(159, 13);
            label103.TabIndex = 1;
            label103.Text = "label103";
            toolTip1.SetToolTip(label103, "Click đúp để xóa layer");
            label103.MouseDoubleClick += label49_MouseDoubleClick;
            // 
            // button78
            // 
            button78.Cursor = Cursors.Hand;
            button78.Location = new Point(17, 32);
            button78.Margin = new Padding(3, 2, 3, 2);
            button78.Name = "button78";
            button78.Size = new Size(40, 20);
            button78.TabIndex = 0;
            button78.Text = "Chọn";
            toolTip1.SetToolTip(button78, "Là mặt đắp hoàn thiện của khuôn đường.");
            button78.UseVisualStyleBackColor = true;
            button78.Click += button49_Click;
            // 
            // label104
            // 
            label104.AutoSize = true;
            label104.Location = new Point(14, 60);
            label104.Name = "label104";
            label104.Size = new Size(59, 13);
            label104.TabIndex = 1;
            label104.Text = "Đáy khuôn";
            // 
            // button79
            // 
            button79.Cursor = Cursors.Hand;
            button79.Location = new Point(16, 77);
            button79.Margin = new Padding(3, 2, 3, 2);
            button79.Name = "button79";
            button79.Size = new Size(40, 20);
            button79.TabIndex = 0;
            button79.Text = "Chọn";
            toolTip1.SetToolTip(button79, "Là đường có chứa đáy khuôn.");
            button79.UseVisualStyleBackColor = true;
            button79.Click += button11_Click;
            // 
            // groupBox30
            // 
            groupBox30.Controls.Add(comboBox12);
            groupBox30.Controls.Add(button74);
            groupBox30.Location = new Point(21, 299);
            groupBox30.Name = "groupBox30";
            groupBox30.Size = new Size(224, 50);
            groupBox30.TabIndex = 3;
            groupBox30.TabStop = false;
            groupBox30.Text = "Chọn loại kết cấu:";
            // 
            // comboBox12
            // 
            comboBox12.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            comboBox12.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox12.ForeColor = SystemColors.ControlText;
            comboBox12.FormattingEnabled = true;
            comboBox12.Location = new Point(85, 18);
            comboBox12.Margin = new Padding(3, 2, 3, 2);
            comboBox12.Name = "comboBox12";
            comboBox12.Size = new Size(129, 21);
            comboBox12.TabIndex = 0;
            comboBox12.DropDown += comboBox4_DropDown;
            comboBox12.SelectedIndexChanged += comboBox12_SelectedIndexChanged;
            // 
            // button74
            // 
            button74.BackColor = Color.Transparent;
            button74.Cursor = Cursors.Hand;
            button74.ForeColor = SystemColors.ControlText;
            button74.Location = new Point(9, 18);
            button74.Margin = new Padding(3, 2, 3, 2);
            button74.Name = "button74";
            button74.Size = new Size(70, 22);
            button74.TabIndex = 8;
            button74.Text = "Hiển thị";
            toolTip1.SetToolTip(button74, "Sẽ in đậm đường bao tương ứng với kết cấu đã chọn");
            button74.UseVisualStyleBackColor = false;
            button74.Click += button58_Click;
            // 
            // groupBox29
            // 
            groupBox29.Controls.Add(button73);
            groupBox29.Controls.Add(label100);
            groupBox29.Location = new Point(21, 245);
            groupBox29.Name = "groupBox29";
            groupBox29.Size = new Size(224, 49);
            groupBox29.TabIndex = 13;
            groupBox29.TabStop = false;
            groupBox29.Text = "Layer| mã màu đường bao tổng (nếu có):";
            // 
            // button73
            // 
            button73.Cursor = Cursors.Hand;
            button73.Location = new Point(14, 19);
            button73.Margin = new Padding(3, 2, 3, 2);
            button73.Name = "button73";
            button73.Size = new Size(40, 20);
            button73.TabIndex = 0;
            button73.Text = "Chọn";
            toolTip1.SetToolTip(button73, "Nếu đường bao tổng được chọn thì đường hiện trạng và hoàn thiện ở trên sẽ bị khóa.\r\nMuốn hiển thị đường hiện trạng và hoàn thiện ở trên thì phải xóa layer này.");
            button73.UseVisualStyleBackColor = true;
            button73.Click += button73_Click;
            // 
            // label100
            // 
            label100.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, 163);
            label100.ForeColor = SystemColors.ControlText;
            label100.Location = new Point(60, 23);
            label100.Name = "label100";
            label100.Size = new Size(158, 13);
            label100.TabIndex = 1;
            label100.Text = "label100";
            toolTip1.SetToolTip(label100, "Click đúp để xóa layer");
            label100.Click += label75_Click;
            label100.MouseDoubleClick += label100_MouseDoubleClick;
            // 
            // groupBox13
            // 
            groupBox13.Controls.Add(button63);
            groupBox13.Controls.Add(button65);
            groupBox13.Controls.Add(button62);
            groupBox13.Controls.Add(button80);
            groupBox13.Controls.Add(button66);
            groupBox13.Controls.Add(button61);
            groupBox13.Controls.Add(label98);
            groupBox13.Controls.Add(button64);
            groupBox13.Controls.Add(listBox4);
            groupBox13.Location = new Point(272, 22);
            groupBox13.Margin = new Padding(3, 2, 3, 2);
            groupBox13.Name = "groupBox13";
            groupBox13.Padding = new Padding(3, 2, 3, 2);
            groupBox13.Size = new Size(224, 167);
            groupBox13.TabIndex = 6;
            groupBox13.TabStop = false;
            groupBox13.Text = "Layers | mã màu đường hiện trạng:";
            // 
            // button63
            // 
            button63.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button63.Cursor = Cursors.Hand;
            button63.Location = new Point(161, 108);
            button63.Margin = new Padding(3, 2, 3, 2);
            button63.Name = "button63";
            button63.Size = new Size(53, 24);
            button63.TabIndex = 5;
            button63.Text = "Ẩn";
            toolTip1.SetToolTip(button63, "Khôi phục lại trạng thái ban đầu các nét vẽ không in đậm nữa");
            button63.UseVisualStyleBackColor = true;
            button63.Click += button63_Click;
            // 
            // button65
            // 
            button65.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button65.Cursor = Cursors.Hand;
            button65.Location = new Point(161, 136);
            button65.Margin = new Padding(3, 2, 3, 2);
            button65.Name = "button65";
            button65.Size = new Size(53, 24);
            button65.TabIndex = 5;
            button65.Text = "Xóa hết";
            button65.UseVisualStyleBackColor = true;
            button65.Click += button65_Click;
            // 
            // button62
            // 
            button62.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button62.Cursor = Cursors.Hand;
            button62.Location = new Point(161, 74);
            button62.Margin = new Padding(3, 2, 3, 2);
            button62.Name = "button62";
            button62.Size = new Size(53, 28);
            button62.TabIndex = 5;
            button62.Text = "Hiện";
            toolTip1.SetToolTip(button62, "in đậm các đường thuộc danh sách layer đường hiện trạng");
            button62.UseVisualStyleBackColor = true;
            button62.Click += button62_Click;
            // 
            // button80
            // 
            button80.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button80.Cursor = Cursors.Hand;
            button80.Location = new Point(6, 135);
            button80.Margin = new Padding(3, 2, 3, 2);
            button80.Name = "button80";
            button80.Size = new Size(146, 24);
            button80.TabIndex = 4;
            button80.Text = "Tạo đường hiện trạng";
            toolTip1.SetToolTip(button80, "Để tạo riêng đường hiện trạng thường dùng khi đường hiện trạng và đường hoàn thiện không khép kín.\r\nĐây là tùy chọn không bắt buộc tạo đường hiện trạng.");
            button80.UseVisualStyleBackColor = true;
            button80.Click += button80_Click;
            // 
            // button66
            // 
            button66.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button66.Cursor = Cursors.Hand;
            button66.Location = new Point(6, 107);
            button66.Margin = new Padding(3, 2, 3, 2);
            button66.Name = "button66";
            button66.Size = new Size(86, 24);
            button66.TabIndex = 4;
            button66.Text = "Xóa từ BV";
            toolTip1.SetToolTip(button66, "Chọn đối tượng từ bản vẽ để lấy tên layer cần xóa");
            button66.UseVisualStyleBackColor = true;
            button66.Click += button66_Click;
            // 
            // button61
            // 
            button61.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button61.Cursor = Cursors.Hand;
            button61.Location = new Point(161, 20);
            button61.Margin = new Padding(3, 2, 3, 2);
            button61.Name = "button61";
            button61.Size = new Size(53, 50);
            button61.TabIndex = 3;
            button61.Text = "Thêm";
            toolTip1.SetToolTip(button61, "Chọn từ bản vẽ các đường tạo nên bề mặt ");
            button61.UseVisualStyleBackColor = true;
            button61.Click += button61_Click;
            // 
            // label98
            // 
            label98.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            label98.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 163);
            label98.ForeColor = SystemColors.GrayText;
            label98.Location = new Point(9, 23);
            label98.Name = "label98";
            label98.Size = new Size(140, 65);
            label98.TabIndex = 3;
            label98.Text = "List Layers các đường tạo nên đường đã đào nạo vét xong như: đường tự nhiên, đào hữu cơ, vét bùn, đào cấp...";
            // 
            // button64
            // 
            button64.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button64.Cursor = Cursors.Hand;
            button64.Location = new Point(100, 107);
            button64.Margin = new Padding(3, 2, 3, 2);
            button64.Name = "button64";
            button64.Size = new Size(52, 24);
            button64.TabIndex = 4;
            button64.Text = "Xóa";
            button64.UseVisualStyleBackColor = true;
            button64.Click += button64_Click;
            // 
            // listBox4
            // 
            listBox4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listBox4.ForeColor = SystemColors.ControlText;
            listBox4.FormattingEnabled = true;
            listBox4.Location = new Point(6, 20);
            listBox4.Margin = new Padding(3, 2, 3, 2);
            listBox4.Name = "listBox4";
            listBox4.Size = new Size(146, 82);
            listBox4.TabIndex = 2;
            // 
            // button75
            // 
            button75.BackColor = Color.Transparent;
            button75.Cursor = Cursors.Hand;
            button75.ForeColor = SystemColors.ControlText;
            button75.Location = new Point(272, 358);
            button75.Margin = new Padding(3, 2, 3, 2);
            button75.Name = "button75";
            button75.Size = new Size(224, 36);
            button75.TabIndex = 8;
            button75.Text = "Tạo đường bao đắp tự động";
            toolTip1.SetToolTip(button75, "Click sau đó quét chọn trên bản vẽ các mặt cắt cần tạo đường");
            button75.UseVisualStyleBackColor = false;
            button75.Click += button75_Click;
            // 
            // groupBox14
            // 
            groupBox14.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            groupBox14.Controls.Add(label105);
            groupBox14.Controls.Add(button8);
            groupBox14.Controls.Add(button50);
            groupBox14.Controls.Add(button81);
            groupBox14.Controls.Add(button31);
            groupBox14.Controls.Add(button32);
            groupBox14.Controls.Add(listBox3);
            groupBox14.Controls.Add(button52);
            groupBox14.Controls.Add(button33);
            groupBox14.ForeColor = SystemColors.ControlText;
            groupBox14.Location = new Point(21, 22);
            groupBox14.Margin = new Padding(3, 2, 3, 2);
            groupBox14.Name = "groupBox14";
            groupBox14.Padding = new Padding(3, 2, 3, 2);
            groupBox14.Size = new Size(224, 167);
            groupBox14.TabIndex = 6;
            groupBox14.TabStop = false;
            groupBox14.Text = "Layers | mã màu đường hoàn thiện";
            // 
            // label105
            // 
            label105.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            label105.ForeColor = SystemColors.GrayText;
            label105.Location = new Point(12, 23);
            label105.Name = "label105";
            label105.Size = new Size(125, 60);
            label105.TabIndex = 6;
            label105.Text = "List Layers các đường tạo nên mặt đắp hoàn thiện.";
            // 
            // button8
            // 
            button8.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button8.Cursor = Cursors.Hand;
            button8.Location = new Point(161, 107);
            button8.Margin = new Padding(3, 2, 3, 2);
            button8.Name = "button8";
            button8.Size = new Size(55, 24);
            button8.TabIndex = 5;
            button8.Text = "Ẩn";
            button8.UseVisualStyleBackColor = true;
            button8.Click += button8_Click_1;
            // 
            // button50
            // 
            button50.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button50.Cursor = Cursors.Hand;
            button50.Location = new Point(161, 74);
            button50.Margin = new Padding(3, 2, 3, 2);
            button50.Name = "button50";
            button50.Size = new Size(55, 28);
            button50.TabIndex = 5;
            button50.Text = "Hiện";
            button50.UseVisualStyleBackColor = true;
            button50.Click += button50_Click;
            // 
            // button81
            // 
            button81.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button81.Cursor = Cursors.Hand;
            button81.Location = new Point(9, 133);
            button81.Margin = new Padding(3, 2, 3, 2);
            button81.Name = "button81";
            button81.Size = new Size(140, 27);
            button81.TabIndex = 4;
            button81.Text = "Tạo đường hoàn thiện";
            toolTip1.SetToolTip(button81, "Tạo riêng đường hoàn thiện.\r\nLà tùy chọn không bắt buộc tạo.\r\nThường tạo khi mặt cắt lỗi không tạo đường bao đắp tự động được.");
            button81.UseVisualStyleBackColor = true;
            button81.Click += button81_Click;
            // 
            // button31
            // 
            button31.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button31.Cursor = Cursors.Hand;
            button31.Location = new Point(161, 135);
            button31.Margin = new Padding(3, 2, 3, 2);
            button31.Name = "button31";
            button31.Size = new Size(55, 24);
            button31.TabIndex = 5;
            button31.Text = "Xóa hết";
            button31.UseVisualStyleBackColor = true;
            button31.Click += button14_Click;
            // 
            // button32
            // 
            button32.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button32.Cursor = Cursors.Hand;
            button32.Location = new Point(161, 20);
            button32.Margin = new Padding(3, 2, 3, 2);
            button32.Name = "button32";
            button32.Size = new Size(55, 47);
            button32.TabIndex = 3;
            button32.Text = "Thêm";
            button32.UseVisualStyleBackColor = true;
            button32.Click += button20_Click;
            // 
            // listBox3
            // 
            listBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            listBox3.ForeColor = SystemColors.ControlText;
            listBox3.FormattingEnabled = true;
            listBox3.IntegralHeight = false;
            listBox3.Location = new Point(9, 20);
            listBox3.Margin = new Padding(3, 2, 3, 2);
            listBox3.Name = "listBox3";
            listBox3.Size = new Size(140, 78);
            listBox3.TabIndex = 2;
            // 
            // button52
            // 
            button52.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button52.Cursor = Cursors.Hand;
            button52.Location = new Point(9, 107);
            button52.Margin = new Padding(3, 2, 3, 2);
            button52.Name = "button52";
            button52.Size = new Size(82, 24);
            button52.TabIndex = 4;
            button52.Text = "Xóa từ BV";
            button52.UseVisualStyleBackColor = true;
            button52.Click += button52_Click;
            // 
            // button33
            // 
            button33.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button33.Cursor = Cursors.Hand;
            button33.Location = new Point(96, 107);
            button33.Margin = new Padding(3, 2, 3, 2);
            button33.Name = "button33";
            button33.Size = new Size(53, 24);
            button33.TabIndex = 4;
            button33.Text = "Xóa";
            button33.UseVisualStyleBackColor = true;
            button33.Click += button33_Click;
            // 
            // tabPage2
            // 
            tabPage2.BackColor = Color.White;
            tabPage2.Controls.Add(radioButton4);
            tabPage2.Controls.Add(linkLabel13);
            tabPage2.Controls.Add(radioButton3);
            tabPage2.Controls.Add(groupBox22);
            tabPage2.Controls.Add(label118);
            tabPage2.Controls.Add(groupBox3);
            tabPage2.ForeColor = SystemColors.ControlText;
            tabPage2.Location = new Point(4, 22);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(515, 401);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Tạo điểm";
            // 
            // radioButton4
            // 
            radioButton4.AutoSize = true;
            radioButton4.Checked = true;
            radioButton4.Cursor = Cursors.Hand;
            radioButton4.Location = new Point(257, 80);
            radioButton4.Margin = new Padding(3, 2, 3, 2);
            radioButton4.Name = "radioButton4";
            radioButton4.Size = new Size(14, 13);
            radioButton4.TabIndex = 3;
            radioButton4.TabStop = true;
            radioButton4.Tag = "4";
            radioButton4.UseVisualStyleBackColor = true;
            radioButton4.CheckedChanged += radioButton4_CheckedChanged;
            // 
            // linkLabel13
            // 
            linkLabel13.AutoSize = true;
            linkLabel13.Location = new Point(6, 380);
            linkLabel13.Name = "linkLabel13";
            linkLabel13.Size = new Size(255, 13);
            linkLabel13.TabIndex = 8;
            linkLabel13.TabStop = true;
            linkLabel13.Text = "Hướng dẫn tạo điểm cho đường đào đất, đào khuôn";
            linkLabel13.LinkClicked += linkLabel13_LinkClicked;
            // 
            // radioButton3
            // 
            radioButton3.AutoSize = true;
            radioButton3.Cursor = Cursors.Hand;
            radioButton3.Location = new Point(17, 82);
            radioButton3.Margin = new Padding(3, 2, 3, 2);
            radioButton3.Name = "radioButton3";
            radioButton3.Size = new Size(14, 13);
            radioButton3.TabIndex = 3;
            radioButton3.Tag = "3";
            radioButton3.UseVisualStyleBackColor = true;
            radioButton3.CheckedChanged += radioButton3_CheckedChanged;
            // 
            // groupBox22
            // 
            groupBox22.BackColor = Color.Transparent;
            groupBox22.Controls.Add(label59);
            groupBox22.Controls.Add(linkLabel24);
            groupBox22.Controls.Add(label73);
            groupBox22.Controls.Add(label88);
            groupBox22.Controls.Add(label79);
            groupBox22.Controls.Add(comboBox13);
            groupBox22.Controls.Add(button30);
            groupBox22.Controls.Add(button16);
            groupBox22.Location = new Point(265, 78);
            groupBox22.Name = "groupBox22";
            groupBox22.Size = new Size(224, 248);
            groupBox22.TabIndex = 10;
            groupBox22.TabStop = false;
            groupBox22.Text = "Tạo điểm theo PL đã có";
            // 
            // label59
            // 
            label59.AutoSize = true;
            label59.ForeColor = SystemColors.GrayText;
            label59.Location = new Point(8, 80);
            label59.Name = "label59";
            label59.Size = new Size(57, 13);
            label59.TabIndex = 2;
            label59.Text = "chưa chọn";
            toolTip1.SetToolTip(label59, "Click đúp để xóa layer");
            label59.MouseDoubleClick += label59_MouseDoubleClick;
            // 
            // linkLabel24
            // 
            linkLabel24.AutoSize = true;
            linkLabel24.Location = new Point(114, 227);
            linkLabel24.Name = "linkLabel24";
            linkLabel24.Size = new Size(52, 13);
            linkLabel24.TabIndex = 8;
            linkLabel24.TabStop = true;
            linkLabel24.Text = "Tạo ngay";
            toolTip1.SetToolTip(linkLabel24, "Nếu chưa có đường PL đào đất nhấn vào đây để di chuyển tới tab tạo đường đào đất");
            linkLabel24.LinkClicked += linkLabel24_LinkClicked;
            // 
            // label73
            // 
            label73.AutoSize = true;
            label73.Location = new Point(6, 33);
            label73.Name = "label73";
            label73.Size = new Size(116, 13);
            label73.TabIndex = 2;
            label73.Text = "Layer PL cần tạo điểm:";
            // 
            // label88
            // 
            label88.AutoSize = true;
            label88.Location = new Point(50, 227);
            label88.Name = "label88";
            label88.Size = new Size(66, 13);
            label88.TabIndex = 2;
            label88.Text = "Chưa có PL?";
            // 
            // label79
            // 
            label79.AutoSize = true;
            label79.Location = new Point(11, 121);
            label79.Name = "label79";
            label79.Size = new Size(89, 13);
            label79.TabIndex = 2;
            label79.Text = "Chọn loại kết cấu";
            // 
            // comboBox13
            // 
            comboBox13.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox13.ForeColor = SystemColors.ControlText;
            comboBox13.FormattingEnabled = true;
            comboBox13.Location = new Point(66, 147);
            comboBox13.Margin = new Padding(3, 2, 3, 2);
            comboBox13.Name = "comboBox13";
            comboBox13.Size = new Size(141, 21);
            comboBox13.TabIndex = 1;
            comboBox13.DropDown += comboBox13_DropDown;
            comboBox13.SelectedIndexChanged += comboBox13_SelectedIndexChanged;
            // 
            // button30
            // 
            button30.Cursor = Cursors.Hand;
            button30.Location = new Point(9, 54);
            button30.Name = "button30";
            button30.Size = new Size(56, 23);
            button30.TabIndex = 0;
            button30.Text = "Chọn";
            button30.UseVisualStyleBackColor = true;
            button30.Click += button30_Click_1;
            // 
            // button16
            // 
            button16.Cursor = Cursors.Hand;
            button16.Location = new Point(53, 189);
            button16.Name = "button16";
            button16.Size = new Size(108, 35);
            button16.TabIndex = 0;
            button16.Text = "Tạo điểm";
            toolTip1.SetToolTip(button16, "Click sau đó quét chọn các mặt cắt cần tạo điểm");
            button16.UseVisualStyleBackColor = true;
            button16.Click += button16_Click_1;
            // 
            // label118
            // 
            label118.AutoSize = true;
            label118.Location = new Point(75, 31);
            label118.Name = "label118";
            label118.Size = new Size(374, 13);
            label118.TabIndex = 2;
            label118.Text = "Tạo các điểm có CĐ, KC khi đã có PL: đường đen, đường đào đất, đào khuôn";
            // 
            // groupBox3
            // 
            groupBox3.BackColor = Color.Transparent;
            groupBox3.Controls.Add(label15);
            groupBox3.Controls.Add(comboBox1);
            groupBox3.Controls.Add(button5);
            groupBox3.Location = new Point(24, 80);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(206, 169);
            groupBox3.TabIndex = 10;
            groupBox3.TabStop = false;
            groupBox3.Text = "Tạo điểm đơn";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new Point(13, 39);
            label15.Name = "label15";
            label15.Size = new Size(89, 13);
            label15.TabIndex = 2;
            label15.Text = "Chọn loại kết cấu";
            // 
            // comboBox1
            // 
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.ForeColor = SystemColors.ControlText;
            comboBox1.FormattingEnabled = true;
            comboBox1.Location = new Point(54, 70);
            comboBox1.Margin = new Padding(3, 2, 3, 2);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(136, 21);
            comboBox1.TabIndex = 1;
            comboBox1.DropDown += comboBox1_DropDown;
            comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged_1;
            // 
            // button5
            // 
            button5.Cursor = Cursors.Hand;
            button5.Location = new Point(67, 119);
            button5.Name = "button5";
            button5.Size = new Size(82, 35);
            button5.TabIndex = 0;
            button5.Text = "Tạo điểm";
            button5.UseVisualStyleBackColor = true;
            button5.Click += button5_Click_1;
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(groupBox33);
            tabPage3.Controls.Add(checkBox10);
            tabPage3.Controls.Add(checkBox12);
            tabPage3.Controls.Add(checkBox9);
            tabPage3.Controls.Add(groupBox4);
            tabPage3.Controls.Add(linkLabel12);
            tabPage3.Controls.Add(groupBox9);
            tabPage3.Controls.Add(groupBox24);
            tabPage3.Controls.Add(button29);
            tabPage3.Location = new Point(4, 22);
            tabPage3.Margin = new Padding(3, 2, 3, 2);
            tabPage3.Name = "tabPage3";
            tabPage3.Padding = new Padding(3, 2, 3, 2);
            tabPage3.Size = new Size(515, 401);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "Phân lớp đắp";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox33
            // 
            groupBox33.Controls.Add(radioButton14);
            groupBox33.Controls.Add(groupBox34);
            groupBox33.Controls.Add(radioButton13);
            groupBox33.Controls.Add(groupBox27);
            groupBox33.Location = new Point(283, 110);
            groupBox33.Name = "groupBox33";
            groupBox33.Size = new Size(213, 274);
            groupBox33.TabIndex = 14;
            groupBox33.TabStop = false;
            groupBox33.Text = "Độ dốc đắp:";
            // 
            // radioButton14
            // 
            radioButton14.AutoSize = true;
            radioButton14.Location = new Point(6, 146);
            radioButton14.Name = "radioButton14";
            radioButton14.Size = new Size(75, 17);
            radioButton14.TabIndex = 0;
            radioButton14.TabStop = true;
            radioButton14.Text = "Tùy chỉnh:";
            toolTip1.SetToolTip(radioButton14, "Độ dốc sẽ cố định cho mọi mặt cắt");
            radioButton14.UseVisualStyleBackColor = true;
            radioButton14.CheckedChanged += radioButton14_CheckedChanged;
            // 
            // groupBox34
            // 
            groupBox34.Controls.Add(comboBox16);
            groupBox34.Controls.Add(button86);
            groupBox34.Controls.Add(label111);
            groupBox34.Controls.Add(button85);
            groupBox34.Controls.Add(label113);
            groupBox34.Controls.Add(label114);
            groupBox34.Controls.Add(textBox21);
            groupBox34.Controls.Add(comboBox17);
            groupBox34.Controls.Add(label112);
            groupBox34.Controls.Add(textBox20);
            groupBox34.Location = new Point(13, 150);
            groupBox34.Name = "groupBox34";
            groupBox34.Size = new Size(192, 112);
            groupBox34.TabIndex = 16;
            groupBox34.TabStop = false;
            // 
            // comboBox16
            // 
            comboBox16.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox16.ForeColor = SystemColors.ControlText;
            comboBox16.FormattingEnabled = true;
            comboBox16.Items.AddRange(new object[] { "Dốc xuống", "Dốc lên" });
            comboBox16.Location = new Point(8, 74);
            comboBox16.Margin = new Padding(3, 2, 3, 2);
            comboBox16.Name = "comboBox16";
            comboBox16.Size = new Size(83, 21);
            comboBox16.TabIndex = 14;
            comboBox16.TabStop = false;
            toolTip1.SetToolTip(comboBox16, "Dốc xuống: lề Trái thấp hơn Tim đường.\r\nDốc lên: lề trái cao hơn Tim đường");
            comboBox16.SelectedIndexChanged += comboBox16_SelectedIndexChanged;
            // 
            // button86
            // 
            button86.Cursor = Cursors.Hand;
            button86.Location = new Point(103, 44);
            button86.Name = "button86";
            button86.Size = new Size(83, 23);
            button86.TabIndex = 15;
            button86.TabStop = false;
            button86.Text = "Chọn trên BV";
            toolTip1.SetToolTip(button86, "Tích chọn 2 điểm bất kỳ trên bản vẽ để tạo độ dốc Phải");
            button86.UseVisualStyleBackColor = true;
            button86.Click += button86_Click;
            // 
            // label111
            // 
            label111.AutoSize = true;
            label111.ForeColor = SystemColors.ControlText;
            label111.Location = new Point(5, 21);
            label111.Name = "label111";
            label111.Size = new Size(29, 13);
            label111.TabIndex = 1;
            label111.Text = "Trái:";
            label111.MouseDoubleClick += label9_MouseDoubleClick;
            // 
            // button85
            // 
            button85.Cursor = Cursors.Hand;
            button85.Location = new Point(8, 44);
            button85.Name = "button85";
            button85.Size = new Size(83, 23);
            button85.TabIndex = 15;
            button85.TabStop = false;
            button85.Text = "Chọn trên BV";
            toolTip1.SetToolTip(button85, "Tích chọn 2 điểm bất kỳ trên bản vẽ để tạo độ dốc Trái");
            button85.UseVisualStyleBackColor = true;
            button85.Click += button85_Click;
            // 
            // label113
            // 
            label113.AutoSize = true;
            label113.ForeColor = SystemColors.ControlText;
            label113.Location = new Point(70, 21);
            label113.Name = "label113";
            label113.Size = new Size(18, 13);
            label113.TabIndex = 1;
            label113.Text = "%";
            label113.MouseDoubleClick += label9_MouseDoubleClick;
            // 
            // label114
            // 
            label114.AutoSize = true;
            label114.ForeColor = SystemColors.ControlText;
            label114.Location = new Point(165, 22);
            label114.Name = "label114";
            label114.Size = new Size(18, 13);
            label114.TabIndex = 1;
            label114.Text = "%";
            label114.MouseDoubleClick += label9_MouseDoubleClick;
            // 
            // textBox21
            // 
            textBox21.ForeColor = SystemColors.ControlText;
            textBox21.Location = new Point(128, 19);
            textBox21.Margin = new Padding(3, 2, 3, 2);
            textBox21.Name = "textBox21";
            textBox21.Size = new Size(37, 20);
            textBox21.TabIndex = 1;
            textBox21.Text = "2";
            toolTip1.SetToolTip(textBox21, "Nhập số hoặc tích chọn từ bản vẽ");
            textBox21.TextChanged += textBox21_TextChanged;
            // 
            // comboBox17
            // 
            comboBox17.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox17.ForeColor = SystemColors.ControlText;
            comboBox17.FormattingEnabled = true;
            comboBox17.Items.AddRange(new object[] { "Dốc xuống", "Dốc lên" });
            comboBox17.Location = new Point(103, 74);
            comboBox17.Margin = new Padding(3, 2, 3, 2);
            comboBox17.Name = "comboBox17";
            comboBox17.Size = new Size(83, 21);
            comboBox17.TabIndex = 14;
            comboBox17.TabStop = false;
            toolTip1.SetToolTip(comboBox17, "Dốc xuống: lề Phải thấp hơn Tim đường.\r\nDốc lên: lề Phải cao hơn Tim đường.");
            comboBox17.SelectedIndexChanged += comboBox17_SelectedIndexChanged;
            // 
            // label112
            // 
            label112.AutoSize = true;
            label112.ForeColor = SystemColors.ControlText;
            label112.Location = new Point(100, 22);
            label112.Name = "label112";
            label112.Size = new Size(31, 13);
            label112.TabIndex = 1;
            label112.Text = "Phải:";
            label112.MouseDoubleClick += label9_MouseDoubleClick;
            // 
            // textBox20
            // 
            textBox20.ForeColor = SystemColors.ControlText;
            textBox20.Location = new Point(33, 18);
            textBox20.Margin = new Padding(3, 2, 3, 2);
            textBox20.Name = "textBox20";
            textBox20.Size = new Size(37, 20);
            textBox20.TabIndex = 0;
            textBox20.Text = "2";
            toolTip1.SetToolTip(textBox20, "Nhập số hoặc tích chọn từ bản vẽ");
            textBox20.TextChanged += textBox20_TextChanged;
            // 
            // radioButton13
            // 
            radioButton13.AutoSize = true;
            radioButton13.Location = new Point(6, 24);
            radioButton13.Name = "radioButton13";
            radioButton13.Size = new Size(69, 17);
            radioButton13.TabIndex = 0;
            radioButton13.TabStop = true;
            radioButton13.Text = "Tự động:";
            toolTip1.SetToolTip(radioButton13, "- Tự động đắp theo độ dốc của đường đã chọn\r\n- Ưu tiên đường Line, thường là mặt đường.");
            radioButton13.UseVisualStyleBackColor = true;
            radioButton13.CheckedChanged += radioButton13_CheckedChanged;
            // 
            // groupBox27
            // 
            groupBox27.Controls.Add(label116);
            groupBox27.Controls.Add(label115);
            groupBox27.Controls.Add(label49);
            groupBox27.Controls.Add(button87);
            groupBox27.Controls.Add(label52);
            groupBox27.Controls.Add(button11);
            groupBox27.Location = new Point(13, 26);
            groupBox27.Name = "groupBox27";
            groupBox27.Size = new Size(192, 114);
            groupBox27.TabIndex = 3;
            groupBox27.TabStop = false;
            // 
            // label116
            // 
            label116.ForeColor = SystemColors.GrayText;
            label116.Location = new Point(5, 84);
            label116.Name = "label116";
            label116.Size = new Size(177, 13);
            label116.TabIndex = 1;
            label116.Text = "label116";
            toolTip1.SetToolTip(label116, "Click đúp để xóa layer");
            label116.MouseDoubleClick += label116_MouseDoubleClick;
            // 
            // label115
            // 
            label115.AutoSize = true;
            label115.Location = new Point(2, 66);
            label115.Name = "label115";
            label115.Size = new Size(136, 13);
            label115.TabIndex = 1;
            label115.Text = "Layer Đường tạo dốc Phải:";
            // 
            // label49
            // 
            label49.ForeColor = SystemColors.GrayText;
            label49.Location = new Point(6, 42);
            label49.Name = "label49";
            label49.Size = new Size(177, 13);
            label49.TabIndex = 1;
            label49.Text = "label49";
            toolTip1.SetToolTip(label49, "Click đúp để xóa layer");
            label49.MouseDoubleClick += label49_MouseDoubleClick_1;
            // 
            // button87
            // 
            button87.Cursor = Cursors.Hand;
            button87.Location = new Point(142, 62);
            button87.Margin = new Padding(3, 2, 3, 2);
            button87.Name = "button87";
            button87.Size = new Size(40, 20);
            button87.TabIndex = 0;
            button87.Text = "Chọn";
            toolTip1.SetToolTip(button87, resources.GetString("button87.ToolTip"));
            button87.UseVisualStyleBackColor = true;
            button87.Click += button87_Click;
            // 
            // label52
            // 
            label52.AutoSize = true;
            label52.Location = new Point(3, 24);
            label52.Name = "label52";
            label52.Size = new Size(134, 13);
            label52.TabIndex = 1;
            label52.Text = "Layer Đường tạo dốc Trái:";
            // 
            // button11
            // 
            button11.Cursor = Cursors.Hand;
            button11.Location = new Point(143, 20);
            button11.Margin = new Padding(3, 2, 3, 2);
            button11.Name = "button11";
            button11.Size = new Size(40, 20);
            button11.TabIndex = 0;
            button11.Text = "Chọn";
            toolTip1.SetToolTip(button11, resources.GetString("button11.ToolTip"));
            button11.UseVisualStyleBackColor = true;
            button11.Click += button11_Click_1;
            // 
            // checkBox10
            // 
            checkBox10.Cursor = Cursors.Hand;
            checkBox10.Location = new Point(17, 226);
            checkBox10.Margin = new Padding(3, 2, 3, 2);
            checkBox10.Name = "checkBox10";
            checkBox10.Size = new Size(247, 43);
            checkBox10.TabIndex = 13;
            checkBox10.Text = "Hiển thị STT lớp đắp và Bảng Cao độ, khoảng cách từng điểm lên bản vẽ";
            toolTip1.SetToolTip(checkBox10, resources.GetString("checkBox10.ToolTip"));
            checkBox10.UseVisualStyleBackColor = true;
            checkBox10.CheckedChanged += checkBox10_CheckedChanged;
            checkBox10.MouseClick += checkBox10_MouseClick;
            // 
            // checkBox12
            // 
            checkBox12.AutoSize = true;
            checkBox12.Cursor = Cursors.Hand;
            checkBox12.Location = new Point(17, 296);
            checkBox12.Margin = new Padding(3, 2, 3, 2);
            checkBox12.Name = "checkBox12";
            checkBox12.Size = new Size(233, 17);
            checkBox12.TabIndex = 13;
            checkBox12.Text = "Đắp song song với đường đen đáy trắc dọc";
            toolTip1.SetToolTip(checkBox12, resources.GetString("checkBox12.ToolTip"));
            checkBox12.UseVisualStyleBackColor = true;
            checkBox12.MouseClick += checkBox9_MouseClick;
            // 
            // checkBox9
            // 
            checkBox9.AutoSize = true;
            checkBox9.Cursor = Cursors.Hand;
            checkBox9.Location = new Point(17, 269);
            checkBox9.Margin = new Padding(3, 2, 3, 2);
            checkBox9.Name = "checkBox9";
            checkBox9.Size = new Size(143, 17);
            checkBox9.TabIndex = 13;
            checkBox9.Text = "Phân lớp đắp từ dưới lên";
            toolTip1.SetToolTip(checkBox9, resources.GetString("checkBox9.ToolTip"));
            checkBox9.UseVisualStyleBackColor = true;
            checkBox9.CheckedChanged += checkBox9_CheckedChanged;
            checkBox9.MouseClick += checkBox9_MouseClick;
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(comboBox4);
            groupBox4.Location = new Point(16, 175);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(242, 50);
            groupBox4.TabIndex = 3;
            groupBox4.TabStop = false;
            groupBox4.Text = "Chọn loại kết cấu:";
            // 
            // comboBox4
            // 
            comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox4.ForeColor = SystemColors.ControlText;
            comboBox4.FormattingEnabled = true;
            comboBox4.Location = new Point(98, 18);
            comboBox4.Margin = new Padding(3, 2, 3, 2);
            comboBox4.Name = "comboBox4";
            comboBox4.Size = new Size(134, 21);
            comboBox4.TabIndex = 0;
            comboBox4.DropDown += comboBox4_DropDown;
            comboBox4.SelectedIndexChanged += comboBox4_SelectedIndexChanged;
            // 
            // linkLabel12
            // 
            linkLabel12.AutoSize = true;
            linkLabel12.Location = new Point(7, 381);
            linkLabel12.Name = "linkLabel12";
            linkLabel12.Size = new Size(246, 13);
            linkLabel12.TabIndex = 3;
            linkLabel12.TabStop = true;
            linkLabel12.Text = "Hướng dẫn phân lớp đắp khi đã có đường bao đắp";
            linkLabel12.LinkClicked += linkLabel12_LinkClicked;
            // 
            // groupBox9
            // 
            groupBox9.Controls.Add(checkBox4);
            groupBox9.Controls.Add(button46);
            groupBox9.Controls.Add(label84);
            groupBox9.Controls.Add(label78);
            groupBox9.Controls.Add(label77);
            groupBox9.Controls.Add(label76);
            groupBox9.Controls.Add(label87);
            groupBox9.Controls.Add(label53);
            groupBox9.Controls.Add(textBox14);
            groupBox9.Controls.Add(textBox15);
            groupBox9.Controls.Add(textBox16);
            groupBox9.Controls.Add(textBox11);
            groupBox9.Location = new Point(16, 16);
            groupBox9.Margin = new Padding(3, 2, 3, 2);
            groupBox9.Name = "groupBox9";
            groupBox9.Padding = new Padding(3, 2, 3, 2);
            groupBox9.Size = new Size(242, 139);
            groupBox9.TabIndex = 9;
            groupBox9.TabStop = false;
            groupBox9.Text = "Cài đặt thông số phân lớp:";
            // 
            // checkBox4
            // 
            checkBox4.AutoSize = true;
            checkBox4.Cursor = Cursors.Hand;
            checkBox4.Location = new Point(219, 42);
            checkBox4.Margin = new Padding(3, 2, 3, 2);
            checkBox4.Name = "checkBox4";
            checkBox4.Size = new Size(15, 14);
            checkBox4.TabIndex = 6;
            toolTip1.SetToolTip(checkBox4, "Tích chọn để dùng chung chiều dày cả 2 bên giống nhau");
            checkBox4.UseVisualStyleBackColor = true;
            checkBox4.CheckedChanged += checkBox4_CheckedChanged;
            // 
            // button46
            // 
            button46.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            button46.Font = new Font("Tahoma", 7F, FontStyle.Regular, GraphicsUnit.Point, 163);
            button46.Location = new Point(98, 27);
            button46.Margin = new Padding(3, 2, 3, 2);
            button46.Name = "button46";
            button46.Size = new Size(15, 18);
            button46.TabIndex = 5;
            button46.Text = "?";
            button46.UseVisualStyleBackColor = true;
            button46.MouseLeave += button46_MouseLeave;
            button46.MouseHover += button46_Click;
            // 
            // label84
            // 
            label84.AutoSize = true;
            label84.Location = new Point(206, 22);
            label84.Name = "label84";
            label84.Size = new Size(38, 13);
            label84.TabIndex = 4;
            label84.Text = "Chung";
            // 
            // label78
            // 
            label78.AutoSize = true;
            label78.Location = new Point(165, 21);
            label78.Name = "label78";
            label78.Size = new Size(27, 13);
            label78.TabIndex = 4;
            label78.Text = "Phải";
            // 
            // label77
            // 
            label77.AutoSize = true;
            label77.Location = new Point(121, 21);
            label77.Name = "label77";
            label77.Size = new Size(25, 13);
            label77.TabIndex = 4;
            label77.Text = "Trái";
            // 
            // label76
            // 
            label76.AutoSize = true;
            label76.Location = new Point(9, 93);
            label76.Name = "label76";
            label76.Size = new Size(110, 13);
            label76.TabIndex = 3;
            label76.Text = "Số thứ tự lớp bắt đầu";
            // 
            // label87
            // 
            label87.AutoSize = true;
            label87.Location = new Point(9, 69);
            label87.Name = "label87";
            label87.Size = new Size(136, 13);
            label87.TabIndex = 1;
            label87.Text = "Chiều dày tối thiểu lớp cuối";
            // 
            // label53
            // 
            label53.AutoSize = true;
            label53.Location = new Point(9, 42);
            label53.Name = "label53";
            label53.Size = new Size(99, 13);
            label53.TabIndex = 1;
            label53.Text = "Chiều dày phân lớp";
            // 
            // textBox14
            // 
            textBox14.ForeColor = SystemColors.ControlText;
            textBox14.Location = new Point(168, 91);
            textBox14.Margin = new Padding(3, 2, 3, 2);
            textBox14.Name = "textBox14";
            textBox14.Size = new Size(46, 20);
            textBox14.TabIndex = 0;
            textBox14.Text = "1";
            textBox14.TextChanged += textBox14_TextChanged;
            // 
            // textBox15
            // 
            textBox15.ForeColor = SystemColors.ControlText;
            textBox15.Location = new Point(170, 40);
            textBox15.Margin = new Padding(3, 2, 3, 2);
            textBox15.Name = "textBox15";
            textBox15.Size = new Size(44, 20);
            textBox15.TabIndex = 0;
            textBox15.Tag = "tag";
            textBox15.Text = "0.2";
            textBox15.TextChanged += textBox15_TextChanged;
            textBox15.DoubleClick += textBox15_DoubleClick;
            textBox15.MouseLeave += textBox15_MouseLeave;
            textBox15.MouseHover += textBox15_MouseHover;
            // 
            // textBox16
            // 
            textBox16.ForeColor = SystemColors.ControlText;
            textBox16.Location = new Point(168, 66);
            textBox16.Margin = new Padding(3, 2, 3, 2);
            textBox16.Name = "textBox16";
            textBox16.Size = new Size(46, 20);
            textBox16.TabIndex = 0;
            textBox16.Text = "0.1";
            toolTip1.SetToolTip(textBox16, "Để lớp cuối cùng không bị mỏng quá. \r\nKhuyến nghị tối thiểu 0.1m theo TCVN 9436-2012\r\nLớp cuối cùng của mặt cắt, không phải lớp cuối cùng của 1 bên trái hoặc phải");
            textBox16.TextChanged += textBox16_TextChanged;
            // 
            // textBox11
            // 
            textBox11.ForeColor = SystemColors.ControlText;
            textBox11.Location = new Point(122, 40);
            textBox11.Margin = new Padding(3, 2, 3, 2);
            textBox11.Name = "textBox11";
            textBox11.Size = new Size(44, 20);
            textBox11.TabIndex = 0;
            textBox11.Click += textBox11_Click;
            textBox11.TextChanged += textBox11_TextChanged;
            textBox11.Enter += textBox11_Enter;
            textBox11.Leave += textBox11_Leave;
            textBox11.MouseDoubleClick += textBox11_MouseDoubleClick;
            textBox11.MouseLeave += textBox11_MouseLeave;
            textBox11.MouseHover += textBox11_MouseHover;
            // 
            // groupBox24
            // 
            groupBox24.Controls.Add(linkLabel25);
            groupBox24.Controls.Add(label121);
            groupBox24.Controls.Add(button44);
            groupBox24.Controls.Add(label75);
            groupBox24.Location = new Point(283, 16);
            groupBox24.Margin = new Padding(3, 2, 3, 2);
            groupBox24.Name = "groupBox24";
            groupBox24.Padding = new Padding(3, 2, 3, 2);
            groupBox24.Size = new Size(213, 76);
            groupBox24.TabIndex = 12;
            groupBox24.TabStop = false;
            groupBox24.Text = "Chọn layer đường bao đắp:";
            // 
            // linkLabel25
            // 
            linkLabel25.AutoSize = true;
            linkLabel25.Location = new Point(162, 20);
            linkLabel25.Name = "linkLabel25";
            linkLabel25.Size = new Size(52, 13);
            linkLabel25.TabIndex = 10;
            linkLabel25.TabStop = true;
            linkLabel25.Text = "Tạo ngay";
            toolTip1.SetToolTip(linkLabel25, "Nếu chưa có đường bao đắp nhấn vào đây để di chuyển tới tab tạo đường bao đắp");
            linkLabel25.LinkClicked += linkLabel24_LinkClicked;
            // 
            // label121
            // 
            label121.AutoSize = true;
            label121.Location = new Point(57, 21);
            label121.Name = "label121";
            label121.Size = new Size(107, 13);
            label121.TabIndex = 9;
            label121.Text = "Chưa có đường bao?";
            // 
            // button44
            // 
            button44.Cursor = Cursors.Hand;
            button44.Location = new Point(16, 17);
            button44.Margin = new Padding(3, 2, 3, 2);
            button44.Name = "button44";
            button44.Size = new Size(40, 20);
            button44.TabIndex = 0;
            button44.Text = "Chọn";
            toolTip1.SetToolTip(button44, "Chọn trên bản vẽ đường bao của khối đắp cần phân lớp.\r\nLà đường bao đã chia tách 1 bên trái hoặc phải.\r\nĐường bao 2 bên phải cùng 1 layer");
            button44.UseVisualStyleBackColor = true;
            button44.Click += button44_Click;
            // 
            // label75
            // 
            label75.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, 163);
            label75.ForeColor = SystemColors.WindowFrame;
            label75.Location = new Point(8, 46);
            label75.Name = "label75";
            label75.Size = new Size(189, 13);
            label75.TabIndex = 1;
            label75.Text = "label75";
            toolTip1.SetToolTip(label75, "Click đúp để xóa layer");
            label75.Click += label75_Click;
            label75.MouseDoubleClick += label75_MouseDoubleClick;
            // 
            // button29
            // 
            button29.BackColor = Color.Transparent;
            button29.Cursor = Cursors.Hand;
            button29.ForeColor = SystemColors.ControlText;
            button29.Location = new Point(133, 326);
            button29.Margin = new Padding(3, 2, 3, 2);
            button29.Name = "button29";
            button29.Size = new Size(125, 39);
            button29.TabIndex = 8;
            button29.Text = "Phân lớp đắp";
            toolTip1.SetToolTip(button29, "- Click sau đó quét chọn trên bản vẽ các mặt cắt cần phân lớp.\r\n- Nếu không muốn xóa lớp đắp cũ thì vào tab \"Cài đặt\" > bỏ tích \"Tự động xóa dữ liệu cũ...\"");
            button29.UseVisualStyleBackColor = false;
            button29.Click += button29_Click;
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(checkBox6);
            tabPage4.Controls.Add(linkLabel10);
            tabPage4.Controls.Add(comboBox21);
            tabPage4.Controls.Add(comboBox20);
            tabPage4.Controls.Add(comboBox19);
            tabPage4.Controls.Add(comboBox18);
            tabPage4.Controls.Add(label125);
            tabPage4.Controls.Add(comboBox9);
            tabPage4.Controls.Add(label126);
            tabPage4.Controls.Add(label124);
            tabPage4.Controls.Add(label123);
            tabPage4.Controls.Add(label122);
            tabPage4.Controls.Add(label71);
            tabPage4.Controls.Add(listView2);
            tabPage4.Controls.Add(label70);
            tabPage4.Controls.Add(comboBox8);
            tabPage4.Controls.Add(button41);
            tabPage4.Controls.Add(button34);
            tabPage4.Location = new Point(4, 22);
            tabPage4.Margin = new Padding(3, 2, 3, 2);
            tabPage4.Name = "tabPage4";
            tabPage4.Padding = new Padding(3, 2, 3, 2);
            tabPage4.Size = new Size(515, 401);
            tabPage4.TabIndex = 3;
            tabPage4.Text = "Xuất Excel";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // checkBox6
            // 
            checkBox6.AutoSize = true;
            checkBox6.Cursor = Cursors.Hand;
            checkBox6.Location = new Point(84, 358);
            checkBox6.Margin = new Padding(3, 2, 3, 2);
            checkBox6.Name = "checkBox6";
            checkBox6.Size = new Size(276, 17);
            checkBox6.TabIndex = 11;
            checkBox6.Text = "Bật Addin hỗ trợ in ấn hàng loạt tự động trong Excel";
            checkBox6.UseVisualStyleBackColor = true;
            checkBox6.CheckedChanged += checkBox6_CheckedChanged;
            // 
            // linkLabel10
            // 
            linkLabel10.AutoSize = true;
            linkLabel10.Location = new Point(16, 381);
            linkLabel10.Name = "linkLabel10";
            linkLabel10.Size = new Size(180, 13);
            linkLabel10.TabIndex = 10;
            linkLabel10.TabStop = true;
            linkLabel10.Text = "Hướng dẫn xuất Excel và in tự động";
            linkLabel10.LinkClicked += linkLabel10_LinkClicked;
            // 
            // comboBox21
            // 
            comboBox21.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox21.ForeColor = SystemColors.ControlText;
            comboBox21.FormattingEnabled = true;
            comboBox21.Location = new Point(261, 39);
            comboBox21.Margin = new Padding(3, 2, 3, 2);
            comboBox21.Name = "comboBox21";
            comboBox21.Size = new Size(144, 21);
            comboBox21.TabIndex = 5;
            comboBox21.SelectedIndexChanged += comboBox21_SelectedIndexChanged;
            comboBox21.SelectionChangeCommitted += comboBox21_SelectionChangeCommitted;
            comboBox21.MouseClick += comboBox21_MouseClick;
            comboBox21.MouseDoubleClick += comboBox21_MouseDoubleClick;
            // 
            // comboBox20
            // 
            comboBox20.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox20.ForeColor = SystemColors.ControlText;
            comboBox20.FormattingEnabled = true;
            comboBox20.Location = new Point(84, 39);
            comboBox20.Margin = new Padding(3, 2, 3, 2);
            comboBox20.Name = "comboBox20";
            comboBox20.Size = new Size(144, 21);
            comboBox20.TabIndex = 5;
            comboBox20.SelectedIndexChanged += comboBox20_SelectedIndexChanged;
            // 
            // comboBox19
            // 
            comboBox19.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox19.ForeColor = SystemColors.ControlText;
            comboBox19.FormattingEnabled = true;
            comboBox19.Location = new Point(19, 193);
            comboBox19.Margin = new Padding(3, 2, 3, 2);
            comboBox19.Name = "comboBox19";
            comboBox19.Size = new Size(57, 21);
            comboBox19.TabIndex = 5;
            comboBox19.SelectedIndexChanged += comboBox19_SelectedIndexChanged;
            comboBox19.SelectionChangeCommitted += comboBox9_SelectionChangeCommitted;
            // 
            // comboBox18
            // 
            comboBox18.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox18.ForeColor = SystemColors.ControlText;
            comboBox18.FormattingEnabled = true;
            comboBox18.Location = new Point(19, 135);
            comboBox18.Margin = new Padding(3, 2, 3, 2);
            comboBox18.Name = "comboBox18";
            comboBox18.Size = new Size(57, 21);
            comboBox18.TabIndex = 5;
            comboBox18.SelectedIndexChanged += comboBox18_SelectedIndexChanged;
            comboBox18.SelectionChangeCommitted += comboBox9_SelectionChangeCommitted;
            // 
            // label125
            // 
            label125.AutoSize = true;
            label125.Location = new Point(144, 42);
            label125.Name = "label125";
            label125.Size = new Size(11, 13);
            label125.TabIndex = 4;
            label125.Text = "-";
            // 
            // comboBox9
            // 
            comboBox9.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox9.ForeColor = SystemColors.ControlText;
            comboBox9.FormattingEnabled = true;
            comboBox9.Location = new Point(405, 9);
            comboBox9.Margin = new Padding(3, 2, 3, 2);
            comboBox9.Name = "comboBox9";
            comboBox9.Size = new Size(91, 21);
            comboBox9.TabIndex = 5;
            comboBox9.SelectionChangeCommitted += comboBox9_SelectionChangeCommitted;
            // 
            // label126
            // 
            label126.AutoSize = true;
            label126.Location = new Point(231, 43);
            label126.Name = "label126";
            label126.Size = new Size(25, 13);
            label126.TabIndex = 4;
            label126.Text = "đến";
            // 
            // label124
            // 
            label124.AutoSize = true;
            label124.Location = new Point(16, 43);
            label124.Name = "label124";
            label124.Size = new Size(60, 13);
            label124.TabIndex = 4;
            label124.Text = "Từ lý trình:";
            // 
            // label123
            // 
            label123.AutoSize = true;
            label123.Location = new Point(16, 178);
            label123.Name = "label123";
            label123.Size = new Size(67, 13);
            label123.TabIndex = 4;
            label123.Text = "đến lớp đắp:";
            // 
            // label122
            // 
            label122.AutoSize = true;
            label122.Location = new Point(16, 120);
            label122.Name = "label122";
            label122.Size = new Size(62, 13);
            label122.TabIndex = 4;
            label122.Text = "Từ lớp đắp:";
            // 
            // label71
            // 
            label71.AutoSize = true;
            label71.Location = new Point(339, 12);
            label71.Name = "label71";
            label71.Size = new Size(63, 13);
            label71.TabIndex = 4;
            label71.Text = "Làm tròn số";
            // 
            // listView2
            // 
            listView2.CheckBoxes = true;
            listView2.Columns.AddRange(new ColumnHeader[] { columnHeader4, columnHeader9, columnHeader8, columnHeader5, columnHeader6, columnHeader7 });
            listView2.FullRowSelect = true;
            listView2.GridLines = true;
            listView2.HideSelection = false;
            listView2.Location = new Point(84, 76);
            listView2.Margin = new Padding(3, 2, 3, 2);
            listView2.Name = "listView2";
            listView2.Size = new Size(412, 274);
            listView2.TabIndex = 3;
            listView2.UseCompatibleStateImageBehavior = false;
            listView2.View = View.Details;
            listView2.ItemCheck += listView2_ItemCheck;
            listView2.MouseDown += listView2_MouseDown;
            // 
            // columnHeader4
            // 
            columnHeader4.Text = "STT";
            columnHeader4.Width = 54;
            // 
            // columnHeader9
            // 
            columnHeader9.Text = "Tên cọc";
            columnHeader9.Width = 62;
            // 
            // columnHeader8
            // 
            columnHeader8.Text = "Lý trình";
            columnHeader8.Width = 102;
            // 
            // columnHeader5
            // 
            columnHeader5.Text = "Số điểm";
            // 
            // columnHeader6
            // 
            columnHeader6.Text = "#";
            // 
            // columnHeader7
            // 
            columnHeader7.Text = "Ghi chú";
            // 
            // label70
            // 
            label70.AutoSize = true;
            label70.Location = new Point(16, 12);
            label70.Name = "label70";
            label70.Size = new Size(47, 13);
            label70.TabIndex = 2;
            label70.Text = "Kết cấu:";
            // 
            // comboBox8
            // 
            comboBox8.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox8.ForeColor = SystemColors.ControlText;
            comboBox8.FormattingEnabled = true;
            comboBox8.Location = new Point(84, 9);
            comboBox8.Margin = new Padding(3, 2, 3, 2);
            comboBox8.Name = "comboBox8";
            comboBox8.Size = new Size(144, 21);
            comboBox8.TabIndex = 1;
            comboBox8.DropDown += comboBox8_DropDown;
            comboBox8.SelectedIndexChanged += comboBox8_SelectedIndexChanged;
            // 
            // button41
            // 
            button41.Cursor = Cursors.Hand;
            button41.Location = new Point(429, 39);
            button41.Margin = new Padding(3, 2, 3, 2);
            button41.Name = "button41";
            button41.Size = new Size(67, 24);
            button41.TabIndex = 0;
            button41.Text = "Cài đặt";
            button41.UseVisualStyleBackColor = true;
            button41.Click += button41_Click_1;
            // 
            // button34
            // 
            button34.Cursor = Cursors.Hand;
            button34.Location = new Point(429, 367);
            button34.Margin = new Padding(3, 2, 3, 2);
            button34.Name = "button34";
            button34.Size = new Size(67, 26);
            button34.TabIndex = 0;
            button34.Text = "Xuất Excel";
            button34.UseVisualStyleBackColor = true;
            button34.Click += button34_Click;
            // 
            // tabPage7
            // 
            tabPage7.Controls.Add(groupBox28);
            tabPage7.Controls.Add(linkLabel18);
            tabPage7.Controls.Add(linkLabel17);
            tabPage7.Controls.Add(linkLabel11);
            tabPage7.Controls.Add(groupBox11);
            tabPage7.Controls.Add(label82);
            tabPage7.Controls.Add(label81);
            tabPage7.Location = new Point(4, 22);
            tabPage7.Margin = new Padding(3, 2, 3, 2);
            tabPage7.Name = "tabPage7";
            tabPage7.Padding = new Padding(3, 2, 3, 2);
            tabPage7.Size = new Size(515, 401);
            tabPage7.TabIndex = 6;
            tabPage7.Text = "Tiện ích";
            tabPage7.UseVisualStyleBackColor = true;
            // 
            // groupBox28
            // 
            groupBox28.Controls.Add(comboBox11);
            groupBox28.Controls.Add(button60);
            groupBox28.Controls.Add(button59);
            groupBox28.Controls.Add(textBox19);
            groupBox28.Controls.Add(textBox18);
            groupBox28.Controls.Add(checkBox8);
            groupBox28.Controls.Add(checkBox7);
            groupBox28.Controls.Add(radioButton12);
            groupBox28.Controls.Add(radioButton11);
            groupBox28.Controls.Add(radioButton10);
            groupBox28.Controls.Add(comboBox10);
            groupBox28.Controls.Add(comboBox7);
            groupBox28.Controls.Add(label94);
            groupBox28.Controls.Add(label96);
            groupBox28.Controls.Add(label97);
            groupBox28.Controls.Add(label95);
            groupBox28.Controls.Add(label93);
            groupBox28.Controls.Add(comboBox6);
            groupBox28.Controls.Add(label92);
            groupBox28.Location = new Point(38, 227);
            groupBox28.Name = "groupBox28";
            groupBox28.Size = new Size(436, 146);
            groupBox28.TabIndex = 14;
            groupBox28.TabStop = false;
            groupBox28.Text = "in bản vẽ hàng loạt";
            // 
            // comboBox11
            // 
            comboBox11.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox11.FormattingEnabled = true;
            comboBox11.Items.AddRange(new object[] { "1:10", "1:20", "1:30", "1:50", "1:75", "1:100", "1:150", "1:200", "1:250", "1:300", "1:500", "Tùy chỉnh" });
            comboBox11.Location = new Point(255, 74);
            comboBox11.Name = "comboBox11";
            comboBox11.Size = new Size(78, 21);
            comboBox11.TabIndex = 11;
            comboBox11.SelectedIndexChanged += comboBox11_SelectedIndexChanged;
            // 
            // button60
            // 
            button60.Cursor = Cursors.Hand;
            button60.Location = new Point(101, 99);
            button60.Name = "button60";
            button60.Size = new Size(43, 23);
            button60.TabIndex = 10;
            button60.Text = "chọn";
            button60.UseVisualStyleBackColor = true;
            button60.Click += button60_Click;
            // 
            // button59
            // 
            button59.Cursor = Cursors.Hand;
            button59.Location = new Point(333, 17);
            button59.Margin = new Padding(3, 2, 3, 2);
            button59.Name = "button59";
            button59.Size = new Size(97, 25);
            button59.TabIndex = 1;
            button59.Text = "in";
            button59.UseVisualStyleBackColor = true;
            button59.Click += button59_Click;
            // 
            // textBox19
            // 
            textBox19.Location = new Point(391, 74);
            textBox19.Name = "textBox19";
            textBox19.Size = new Size(40, 20);
            textBox19.TabIndex = 9;
            textBox19.Text = "100";
            textBox19.TextChanged += textBox19_TextChanged;
            textBox19.Validating += textBox19_Validating;
            // 
            // textBox18
            // 
            textBox18.Location = new Point(344, 74);
            textBox18.Name = "textBox18";
            textBox18.Size = new Size(33, 20);
            textBox18.TabIndex = 9;
            textBox18.Text = "1";
            // 
            // checkBox8
            // 
            checkBox8.AutoSize = true;
            checkBox8.Location = new Point(125, 78);
            checkBox8.Name = "checkBox8";
            checkBox8.Size = new Size(70, 17);
            checkBox8.TabIndex = 8;
            checkBox8.Text = "Xuất PDF";
            checkBox8.UseVisualStyleBackColor = true;
            checkBox8.Visible = false;
            checkBox8.CheckedChanged += checkBox8_CheckedChanged;
            // 
            // checkBox7
            // 
            checkBox7.AutoSize = true;
            checkBox7.Cursor = Cursors.Hand;
            checkBox7.Location = new Point(10, 78);
            checkBox7.Name = "checkBox7";
            checkBox7.Size = new Size(101, 17);
            checkBox7.TabIndex = 8;
            checkBox7.Text = "Vừa khít tờ giấy";
            checkBox7.UseVisualStyleBackColor = true;
            checkBox7.CheckedChanged += checkBox7_CheckedChanged;
            // 
            // radioButton12
            // 
            radioButton12.AutoSize = true;
            radioButton12.Cursor = Cursors.Hand;
            radioButton12.Location = new Point(368, 47);
            radioButton12.Name = "radioButton12";
            radioButton12.Size = new Size(65, 17);
            radioButton12.TabIndex = 7;
            radioButton12.TabStop = true;
            radioButton12.Tag = "12";
            radioButton12.Text = "Tự động";
            radioButton12.UseVisualStyleBackColor = true;
            radioButton12.CheckedChanged += radioButton12_CheckedChanged;
            // 
            // radioButton11
            // 
            radioButton11.AutoSize = true;
            radioButton11.Cursor = Cursors.Hand;
            radioButton11.Location = new Point(322, 47);
            radioButton11.Name = "radioButton11";
            radioButton11.Size = new Size(43, 17);
            radioButton11.TabIndex = 7;
            radioButton11.TabStop = true;
            radioButton11.Tag = "11";
            radioButton11.Text = "Dọc";
            radioButton11.UseVisualStyleBackColor = true;
            radioButton11.CheckedChanged += radioButton11_CheckedChanged;
            // 
            // radioButton10
            // 
            radioButton10.AutoSize = true;
            radioButton10.Cursor = Cursors.Hand;
            radioButton10.Location = new Point(264, 46);
            radioButton10.Name = "radioButton10";
            radioButton10.Size = new Size(56, 17);
            radioButton10.TabIndex = 7;
            radioButton10.TabStop = true;
            radioButton10.Tag = "10";
            radioButton10.Text = "Ngang";
            radioButton10.UseVisualStyleBackColor = true;
            radioButton10.CheckedChanged += radioButton10_CheckedChanged;
            // 
            // comboBox10
            // 
            comboBox10.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox10.ForeColor = SystemColors.ControlText;
            comboBox10.FormattingEnabled = true;
            comboBox10.Location = new Point(288, 113);
            comboBox10.Margin = new Padding(3, 2, 3, 2);
            comboBox10.Name = "comboBox10";
            comboBox10.Size = new Size(142, 21);
            comboBox10.TabIndex = 6;
            comboBox10.SelectedIndexChanged += comboBox10_SelectedIndexChanged;
            // 
            // comboBox7
            // 
            comboBox7.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox7.Enabled = false;
            comboBox7.ForeColor = SystemColors.ControlText;
            comboBox7.FormattingEnabled = true;
            comboBox7.Items.AddRange(new object[] { "---Vui lòng chọn---" });
            comboBox7.Location = new Point(77, 44);
            comboBox7.Margin = new Padding(3, 2, 3, 2);
            comboBox7.Name = "comboBox7";
            comboBox7.Size = new Size(181, 21);
            comboBox7.TabIndex = 6;
            comboBox7.SelectedIndexChanged += comboBox7_SelectedIndexChanged;
            // 
            // label94
            // 
            label94.AutoSize = true;
            label94.Location = new Point(219, 78);
            label94.Name = "label94";
            label94.Size = new Size(34, 13);
            label94.TabIndex = 0;
            label94.Text = "Tỷ lệ:";
            // 
            // label96
            // 
            label96.AutoSize = true;
            label96.Location = new Point(160, 116);
            label96.Name = "label96";
            label96.Size = new Size(122, 13);
            label96.TabIndex = 0;
            label96.Text = "Chọn file cấu hình nét in";
            // 
            // label97
            // 
            label97.AutoSize = true;
            label97.Location = new Point(6, 124);
            label97.Name = "label97";
            label97.Size = new Size(41, 13);
            label97.TabIndex = 0;
            label97.Text = "label97";
            // 
            // label95
            // 
            label95.AutoSize = true;
            label95.Location = new Point(6, 103);
            label95.Name = "label95";
            label95.Size = new Size(89, 13);
            label95.TabIndex = 0;
            label95.Text = "Layer khung tên:";
            // 
            // label93
            // 
            label93.AutoSize = true;
            label93.Location = new Point(8, 46);
            label93.Name = "label93";
            label93.Size = new Size(52, 13);
            label93.TabIndex = 0;
            label93.Text = "Khổ giấy:";
            // 
            // comboBox6
            // 
            comboBox6.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox6.ForeColor = SystemColors.ControlText;
            comboBox6.FormattingEnabled = true;
            comboBox6.Items.AddRange(new object[] { "---Vui lòng chọn---" });
            comboBox6.Location = new Point(77, 18);
            comboBox6.Margin = new Padding(3, 2, 3, 2);
            comboBox6.Name = "comboBox6";
            comboBox6.Size = new Size(243, 21);
            comboBox6.TabIndex = 6;
            comboBox6.SelectedIndexChanged += comboBox6_SelectedIndexChanged;
            // 
            // label92
            // 
            label92.AutoSize = true;
            label92.Location = new Point(8, 21);
            label92.Name = "label92";
            label92.Size = new Size(70, 13);
            label92.TabIndex = 0;
            label92.Text = "Chọn máy in:";
            // 
            // linkLabel18
            // 
            linkLabel18.AutoSize = true;
            linkLabel18.Location = new Point(449, 379);
            linkLabel18.Name = "linkLabel18";
            linkLabel18.Size = new Size(27, 13);
            linkLabel18.TabIndex = 13;
            linkLabel18.TabStop = true;
            linkLabel18.Text = "Zalo";
            linkLabel18.LinkClicked += linkLabel4_LinkClicked;
            // 
            // linkLabel17
            // 
            linkLabel17.AutoSize = true;
            linkLabel17.Location = new Point(349, 379);
            linkLabel17.Name = "linkLabel17";
            linkLabel17.Size = new Size(40, 13);
            linkLabel17.TabIndex = 12;
            linkLabel17.TabStop = true;
            linkLabel17.Text = "tại đây";
            linkLabel17.LinkClicked += linkLabel15_LinkClicked;
            // 
            // linkLabel11
            // 
            linkLabel11.AutoSize = true;
            linkLabel11.Location = new Point(37, 377);
            linkLabel11.Name = "linkLabel11";
            linkLabel11.Size = new Size(97, 13);
            linkLabel11.TabIndex = 11;
            linkLabel11.TabStop = true;
            linkLabel11.Text = "Hướng dẫn tiện ích";
            linkLabel11.LinkClicked += linkLabel11_LinkClicked;
            // 
            // groupBox11
            // 
            groupBox11.Controls.Add(comboBox5);
            groupBox11.Controls.Add(comboBox3);
            groupBox11.Controls.Add(listBox1);
            groupBox11.Controls.Add(button47);
            groupBox11.Controls.Add(button43);
            groupBox11.Controls.Add(button42);
            groupBox11.Controls.Add(button14);
            groupBox11.Controls.Add(label57);
            groupBox11.Controls.Add(label56);
            groupBox11.Location = new Point(38, 10);
            groupBox11.Margin = new Padding(3, 2, 3, 2);
            groupBox11.Name = "groupBox11";
            groupBox11.Padding = new Padding(3, 2, 3, 2);
            groupBox11.Size = new Size(436, 206);
            groupBox11.TabIndex = 0;
            groupBox11.TabStop = false;
            groupBox11.Text = "Xử lý nhanh đối tượng hàng loạt:";
            // 
            // comboBox5
            // 
            comboBox5.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox5.ForeColor = SystemColors.ControlText;
            comboBox5.FormattingEnabled = true;
            comboBox5.Location = new Point(171, 110);
            comboBox5.Margin = new Padding(3, 2, 3, 2);
            comboBox5.Name = "comboBox5";
            comboBox5.Size = new Size(245, 21);
            comboBox5.TabIndex = 6;
            comboBox5.SelectedIndexChanged += comboBox5_SelectedIndexChanged;
            // 
            // comboBox3
            // 
            comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox3.ForeColor = SystemColors.ControlText;
            comboBox3.FormattingEnabled = true;
            comboBox3.Location = new Point(76, 141);
            comboBox3.Margin = new Padding(3, 2, 3, 2);
            comboBox3.Name = "comboBox3";
            comboBox3.Size = new Size(341, 21);
            comboBox3.TabIndex = 6;
            comboBox3.SelectedIndexChanged += comboBox3_SelectedIndexChanged;
            // 
            // listBox1
            // 
            listBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listBox1.ForeColor = SystemColors.ControlText;
            listBox1.FormattingEnabled = true;
            listBox1.Location = new Point(171, 37);
            listBox1.Margin = new Padding(3, 2, 3, 2);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(245, 69);
            listBox1.TabIndex = 5;
            // 
            // button47
            // 
            button47.Cursor = Cursors.Hand;
            button47.Enabled = false;
            button47.Location = new Point(111, 110);
            button47.Margin = new Padding(3, 2, 3, 2);
            button47.Name = "button47";
            button47.Size = new Size(57, 20);
            button47.TabIndex = 1;
            button47.Text = "Thêm";
            button47.UseVisualStyleBackColor = true;
            button47.Click += button47_Click;
            // 
            // button43
            // 
            button43.Cursor = Cursors.Hand;
            button43.Location = new Point(111, 80);
            button43.Margin = new Padding(3, 2, 3, 2);
            button43.Name = "button43";
            button43.Size = new Size(57, 25);
            button43.TabIndex = 1;
            button43.Text = "Xóa hết";
            button43.UseVisualStyleBackColor = true;
            button43.Click += button43_Click;
            // 
            // button42
            // 
            button42.Cursor = Cursors.Hand;
            button42.Location = new Point(111, 37);
            button42.Margin = new Padding(3, 2, 3, 2);
            button42.Name = "button42";
            button42.Size = new Size(57, 38);
            button42.TabIndex = 1;
            button42.Text = "Chọn từ bản vẽ";
            button42.UseVisualStyleBackColor = true;
            button42.Click += button42_Click;
            // 
            // button14
            // 
            button14.Cursor = Cursors.Hand;
            button14.Location = new Point(163, 170);
            button14.Margin = new Padding(3, 2, 3, 2);
            button14.Name = "button14";
            button14.Size = new Size(91, 25);
            button14.TabIndex = 1;
            button14.Text = "Xử lý";
            button14.UseVisualStyleBackColor = true;
            button14.Click += button14_Click_1;
            // 
            // label57
            // 
            label57.AutoSize = true;
            label57.Location = new Point(15, 143);
            label57.Name = "label57";
            label57.Size = new Size(63, 13);
            label57.TabIndex = 0;
            label57.Text = "Hành động:";
            // 
            // label56
            // 
            label56.AutoSize = true;
            label56.Location = new Point(15, 37);
            label56.Name = "label56";
            label56.Size = new Size(96, 13);
            label56.TabIndex = 0;
            label56.Text = "Danh sách Layers:";
            // 
            // label82
            // 
            label82.AutoSize = true;
            label82.Location = new Point(391, 379);
            label82.Name = "label82";
            label82.Size = new Size(57, 13);
            label82.TabIndex = 0;
            label82.Text = "hoặc nhắn";
            // 
            // label81
            // 
            label81.AutoSize = true;
            label81.Location = new Point(189, 379);
            label81.Name = "label81";
            label81.Size = new Size(161, 13);
            label81.TabIndex = 0;
            label81.Text = "Đề xuất thêm tính năng tiện ích ";
            // 
            // tabPage6
            // 
            tabPage6.Controls.Add(groupBox32);
            tabPage6.Controls.Add(linkLabel19);
            tabPage6.Controls.Add(label63);
            tabPage6.Controls.Add(label80);
            tabPage6.Controls.Add(label62);
            tabPage6.Controls.Add(label61);
            tabPage6.Controls.Add(groupBox21);
            tabPage6.Controls.Add(groupBox20);
            tabPage6.Location = new Point(4, 22);
            tabPage6.Margin = new Padding(3, 2, 3, 2);
            tabPage6.Name = "tabPage6";
            tabPage6.Padding = new Padding(3, 2, 3, 2);
            tabPage6.Size = new Size(515, 401);
            tabPage6.TabIndex = 5;
            tabPage6.Text = "About";
            tabPage6.UseVisualStyleBackColor = true;
            // 
            // groupBox32
            // 
            groupBox32.Controls.Add(button84);
            groupBox32.Controls.Add(button83);
            groupBox32.Controls.Add(button82);
            groupBox32.Location = new Point(48, 234);
            groupBox32.Name = "groupBox32";
            groupBox32.Size = new Size(417, 46);
            groupBox32.TabIndex = 8;
            groupBox32.TabStop = false;
            groupBox32.Text = "Mạng xã hội:";
            // 
            // button84
            // 
            button84.Cursor = Cursors.Hand;
            button84.Location = new Point(285, 14);
            button84.Name = "button84";
            button84.Size = new Size(75, 23);
            button84.TabIndex = 0;
            button84.Text = "Facebook";
            button84.UseVisualStyleBackColor = true;
            button84.Click += button84_Click;
            // 
            // button83
            // 
            button83.Cursor = Cursors.Hand;
            button83.Location = new Point(181, 14);
            button83.Name = "button83";
            button83.Size = new Size(75, 23);
            button83.TabIndex = 0;
            button83.Text = "Youtube";
            button83.UseVisualStyleBackColor = true;
            button83.Click += button83_Click;
            // 
            // button82
            // 
            button82.Cursor = Cursors.Hand;
            button82.Location = new Point(78, 14);
            button82.Name = "button82";
            button82.Size = new Size(75, 23);
            button82.TabIndex = 0;
            button82.Text = "Tiktok";
            button82.UseVisualStyleBackColor = true;
            button82.Click += button82_Click;
            // 
            // linkLabel19
            // 
            linkLabel19.AutoSize = true;
            linkLabel19.Cursor = Cursors.Hand;
            linkLabel19.Location = new Point(47, 378);
            linkLabel19.Name = "linkLabel19";
            linkLabel19.Size = new Size(135, 13);
            linkLabel19.TabIndex = 7;
            linkLabel19.TabStop = true;
            linkLabel19.Text = "Lịch sử cập nhật phiên bản";
            linkLabel19.LinkClicked += linkLabel19_LinkClicked;
            // 
            // label63
            // 
            label63.AutoSize = true;
            label63.Location = new Point(395, 41);
            label63.Name = "label63";
            label63.Size = new Size(61, 13);
            label63.TabIndex = 6;
            label63.Text = "Version 1.0";
            // 
            // label80
            // 
            label80.AutoSize = true;
            label80.Location = new Point(46, 85);
            label80.Name = "label80";
            label80.Size = new Size(249, 13);
            label80.TabIndex = 5;
            label80.Text = "Phần mềm tương thích với Autocad 2007 đến 2024";
            // 
            // label62
            // 
            label62.AutoSize = true;
            label62.Location = new Point(79, 61);
            label62.Name = "label62";
            label62.Size = new Size(366, 13);
            label62.TabIndex = 5;
            label62.Text = "Được phát triển bởi ValmeNix, một đơn vị thuộc Công ty TNHH Norralia Home.";
            // 
            // label61
            // 
            label61.AutoSize = true;
            label61.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold, GraphicsUnit.Point, 163);
            label61.Location = new Point(50, 15);
            label61.Name = "label61";
            label61.Size = new Size(441, 26);
            label61.TabIndex = 4;
            label61.Text = "Phần mềm phân lớp nền đường IxtaZa";
            // 
            // groupBox21
            // 
            groupBox21.Controls.Add(linkLabel8);
            groupBox21.Controls.Add(linkLabel7);
            groupBox21.Controls.Add(label58);
            groupBox21.Controls.Add(linkLabel23);
            groupBox21.Controls.Add(linkLabel4);
            groupBox21.Controls.Add(label60);
            groupBox21.Controls.Add(label107);
            groupBox21.Controls.Add(label69);
            groupBox21.Controls.Add(label68);
            groupBox21.Location = new Point(48, 109);
            groupBox21.Margin = new Padding(3, 2, 3, 2);
            groupBox21.Name = "groupBox21";
            groupBox21.Padding = new Padding(3, 2, 3, 2);
            groupBox21.Size = new Size(417, 119);
            groupBox21.TabIndex = 3;
            groupBox21.TabStop = false;
            groupBox21.Text = "Hỗ trợ";
            // 
            // linkLabel8
            // 
            linkLabel8.AutoSize = true;
            linkLabel8.Cursor = Cursors.Hand;
            linkLabel8.Location = new Point(123, 92);
            linkLabel8.Name = "linkLabel8";
            linkLabel8.Size = new Size(167, 13);
            linkLabel8.TabIndex = 1;
            linkLabel8.TabStop = true;
            linkLabel8.Text = "https://vendor.example/docs/app/";
            toolTip1.SetToolTip(linkLabel8, "Click để truy cập");
            linkLabel8.LinkClicked += linkLabel7_LinkClicked;
            // 
            // linkLabel7
            // 
            linkLabel7.AutoSize = true;
            linkLabel7.Cursor = Cursors.Hand;
            linkLabel7.Location = new Point(65, 69);
            linkLabel7.Name = "linkLabel7";
            linkLabel7.Size = new Size(102, 13);
            linkLabel7.TabIndex = 1;
            linkLabel7.TabStop = true;
            linkLabel7.Text = "https://vendor.example";
            linkLabel7.LinkClicked += linkLabel7_LinkClicked;
            // 
            // label58
            // 
            label58.AutoSize = true;
            label58.Location = new Point(15, 92);
            label58.Name = "label58";
            label58.Size = new Size(106, 13);
            label58.TabIndex = 0;
            label58.Text = "Hướng dẫn sử dụng:";
            // 
            // linkLabel23
            // 
            linkLabel23.AutoSize = true;
            linkLabel23.Cursor = Cursors.Hand;
            linkLabel23.Location = new Point(232, 45);
            linkLabel23.Name = "linkLabel23";
            linkLabel23.Size = new Size(75, 13);
            linkLabel23.TabIndex = 1;
            linkLabel23.TabStop = true;
            linkLabel23.Text = "0900.000.000";
            toolTip1.SetToolTip(linkLabel23, "Click để nhắn tin");
            linkLabel23.LinkClicked += linkLabel23_LinkClicked;
            // 
            // linkLabel4
            // 
            linkLabel4.AutoSize = true;
            linkLabel4.Cursor = Cursors.Hand;
            linkLabel4.Location = new Point(65, 45);
            linkLabel4.Name = "linkLabel4";
            linkLabel4.Size = new Size(61, 13);
            linkLabel4.TabIndex = 1;
            linkLabel4.TabStop = true;
            linkLabel4.Text = "Norralia Home";
            toolTip1.SetToolTip(linkLabel4, "Click để nhắn tin");
            linkLabel4.LinkClicked += linkLabel4_LinkClicked;
            // 
            // label60
            // 
            label60.AutoSize = true;
            label60.Location = new Point(15, 69);
            label60.Name = "label60";
            label60.Size = new Size(50, 13);
            label60.TabIndex = 0;
            label60.Text = "Website:";
            // 
            // label107
            // 
            label107.AutoSize = true;
            label107.Location = new Point(168, 45);
            label107.Name = "label107";
            label107.Size = new Size(57, 13);
            label107.TabIndex = 0;
            label107.Text = "hoặc Zalo:";
            // 
            // label69
            // 
            label69.AutoSize = true;
            label69.Location = new Point(15, 45);
            label69.Name = "label69";
            label69.Size = new Size(34, 13);
            label69.TabIndex = 0;
            label69.Text = "Zalo: ";
            // 
            // label68
            // 
            label68.AutoSize = true;
            label68.Location = new Point(15, 20);
            label68.Name = "label68";
            label68.Size = new Size(115, 13);
            label68.TabIndex = 0;
            label68.Text = "Hotline: 0900.000.000";
            // 
            // groupBox20
            // 
            groupBox20.Controls.Add(label72);
            groupBox20.Controls.Add(linkLabel16);
            groupBox20.Controls.Add(linkLabel15);
            groupBox20.Controls.Add(label86);
            groupBox20.Controls.Add(label85);
            groupBox20.Location = new Point(49, 285);
            groupBox20.Margin = new Padding(3, 2, 3, 2);
            groupBox20.Name = "groupBox20";
            groupBox20.Padding = new Padding(3, 2, 3, 2);
            groupBox20.Size = new Size(416, 86);
            groupBox20.TabIndex = 2;
            groupBox20.TabStop = false;
            groupBox20.Text = "Góp ý/ báo lỗi";
            // 
            // label72
            // 
            label72.Location = new Point(17, 17);
            label72.Name = "label72";
            label72.Size = new Size(390, 47);
            label72.TabIndex = 2;
            label72.Text = resources.GetString("label72.Text");
            // 
            // linkLabel16
            // 
            linkLabel16.AutoSize = true;
            linkLabel16.Cursor = Cursors.Hand;
            linkLabel16.Location = new Point(318, 65);
            linkLabel16.Name = "linkLabel16";
            linkLabel16.Size = new Size(27, 13);
            linkLabel16.TabIndex = 1;
            linkLabel16.TabStop = true;
            linkLabel16.Text = "Zalo";
            toolTip1.SetToolTip(linkLabel16, "Click để nhắn tin");
            linkLabel16.LinkClicked += linkLabel4_LinkClicked;
            // 
            // linkLabel15
            // 
            linkLabel15.AutoSize = true;
            linkLabel15.Cursor = Cursors.Hand;
            linkLabel15.Location = new Point(132, 65);
            linkLabel15.Name = "linkLabel15";
            linkLabel15.Size = new Size(40, 13);
            linkLabel15.TabIndex = 1;
            linkLabel15.TabStop = true;
            linkLabel15.Text = "tại đây";
            linkLabel15.LinkClicked += linkLabel15_LinkClicked;
            // 
            // label86
            // 
            label86.AutoSize = true;
            label86.Location = new Point(231, 65);
            label86.Name = "label86";
            label86.Size = new Size(89, 13);
            label86.TabIndex = 0;
            label86.Text = "Hoặc liên hệ qua ";
            // 
            // label85
            // 
            label85.AutoSize = true;
            label85.Location = new Point(36, 65);
            label85.Name = "label85";
            label85.Size = new Size(88, 13);
            label85.TabIndex = 0;
            label85.Text = "Vui lòng phản hồi";
            // 
            // tabPage9
            // 
            tabPage9.Controls.Add(checkBox11);
            tabPage9.Controls.Add(numericUpDown1);
            tabPage9.Controls.Add(comboBox14);
            tabPage9.Controls.Add(label108);
            tabPage9.Controls.Add(label106);
            tabPage9.Controls.Add(checkBox2);
            tabPage9.Location = new Point(4, 22);
            tabPage9.Margin = new Padding(3, 2, 3, 2);
            tabPage9.Name = "tabPage9";
            tabPage9.Padding = new Padding(3, 2, 3, 2);
            tabPage9.Size = new Size(515, 401);
            tabPage9.TabIndex = 8;
            tabPage9.Text = "Cài đặt";
            tabPage9.UseVisualStyleBackColor = true;
            // 
            // checkBox11
            // 
            checkBox11.AutoSize = true;
            checkBox11.Cursor = Cursors.Hand;
            checkBox11.Location = new Point(39, 74);
            checkBox11.Margin = new Padding(3, 2, 3, 2);
            checkBox11.Name = "checkBox11";
            checkBox11.Size = new Size(339, 17);
            checkBox11.TabIndex = 13;
            checkBox11.Text = "Tự động Xóa dữ liệu cũ khi Tạo đường bao/ phân lớp/ Tạo điểm lại";
            toolTip1.SetToolTip(checkBox11, "- Lựa chọn này sẽ tự động tích lại mỗi khi mở lại Autocad");
            checkBox11.UseVisualStyleBackColor = true;
            checkBox11.CheckedChanged += checkBox11_CheckedChanged;
            checkBox11.MouseClick += checkBox10_MouseClick;
            // 
            // numericUpDown1
            // 
            numericUpDown1.DecimalPlaces = 1;
            numericUpDown1.Location = new Point(310, 162);
            numericUpDown1.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            numericUpDown1.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            numericUpDown1.Name = "numericUpDown1";
            numericUpDown1.Size = new Size(91, 20);
            numericUpDown1.TabIndex = 11;
            toolTip1.SetToolTip(numericUpDown1, resources.GetString("numericUpDown1.ToolTip"));
            numericUpDown1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown1.ValueChanged += numericUpDown1_ValueChanged;
            numericUpDown1.KeyPress += numericUpDown1_KeyPress;
            // 
            // comboBox14
            // 
            comboBox14.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox14.ForeColor = SystemColors.ControlText;
            comboBox14.FormattingEnabled = true;
            comboBox14.Location = new Point(310, 117);
            comboBox14.Margin = new Padding(3, 2, 3, 2);
            comboBox14.Name = "comboBox14";
            comboBox14.Size = new Size(91, 21);
            comboBox14.TabIndex = 9;
            comboBox14.SelectedIndexChanged += comboBox14_SelectedIndexChanged;
            comboBox14.SelectionChangeCommitted += comboBox14_SelectionChangeCommitted;
            comboBox14.MouseCaptureChanged += comboBox14_MouseCaptureChanged;
            // 
            // label108
            // 
            label108.AutoSize = true;
            label108.Location = new Point(36, 162);
            label108.Name = "label108";
            label108.Size = new Size(261, 13);
            label108.TabIndex = 8;
            label108.Text = "Kích cỡ block điểm (chứa khoảng cách, cao độ, STT) :";
            // 
            // label106
            // 
            label106.AutoSize = true;
            label106.Location = new Point(36, 117);
            label106.Name = "label106";
            label106.Size = new Size(268, 13);
            label106.TabIndex = 8;
            label106.Text = "Làm tròn số Cao độ, khoảng cách hiển thị trên bản vẽ:";
            // 
            // checkBox2
            // 
            checkBox2.AutoSize = true;
            checkBox2.Cursor = Cursors.Hand;
            checkBox2.Location = new Point(39, 42);
            checkBox2.Margin = new Padding(3, 2, 3, 2);
            checkBox2.Name = "checkBox2";
            checkBox2.Size = new Size(142, 17);
            checkBox2.TabIndex = 0;
            checkBox2.Text = "Khởi động cùng Autocad";
            checkBox2.UseVisualStyleBackColor = true;
            checkBox2.CheckedChanged += checkBox2_CheckedChanged;
            // 
            // tabPage5
            // 
            tabPage5.Controls.Add(groupBox18);
            tabPage5.Controls.Add(groupBox15);
            tabPage5.Controls.Add(groupBox16);
            tabPage5.Controls.Add(groupBox17);
            tabPage5.Location = new Point(4, 22);
            tabPage5.Margin = new Padding(3, 2, 3, 2);
            tabPage5.Name = "tabPage5";
            tabPage5.Padding = new Padding(3, 2, 3, 2);
            tabPage5.Size = new Size(515, 401);
            tabPage5.TabIndex = 4;
            tabPage5.Text = "Tài khoản";
            tabPage5.UseVisualStyleBackColor = true;
            // 
            // groupBox18
            // 
            groupBox18.Controls.Add(linkLabel20);
            groupBox18.Controls.Add(linkLabel9);
            groupBox18.Controls.Add(linkLabel6);
            groupBox18.Controls.Add(linkLabel5);
            groupBox18.Controls.Add(button57);
            groupBox18.Controls.Add(button39);
            groupBox18.Controls.Add(label128);
            groupBox18.Controls.Add(label55);
            groupBox18.Controls.Add(label127);
            groupBox18.Controls.Add(label83);
            groupBox18.Controls.Add(label54);
            groupBox18.Controls.Add(label48);
            groupBox18.Controls.Add(label47);
            groupBox18.Controls.Add(label46);
            groupBox18.Controls.Add(label45);
            groupBox18.Controls.Add(label44);
            groupBox18.Controls.Add(label43);
            groupBox18.Controls.Add(label42);
            groupBox18.Controls.Add(label41);
            groupBox18.Location = new Point(56, 17);
            groupBox18.Margin = new Padding(3, 2, 3, 2);
            groupBox18.Name = "groupBox18";
            groupBox18.Padding = new Padding(3, 2, 3, 2);
            groupBox18.Size = new Size(403, 287);
            groupBox18.TabIndex = 3;
            groupBox18.TabStop = false;
            groupBox18.Text = "Thông tin tài khoản";
            // 
            // linkLabel20
            // 
            linkLabel20.AutoSize = true;
            linkLabel20.Location = new Point(41, 248);
            linkLabel20.Name = "linkLabel20";
            linkLabel20.Size = new Size(154, 13);
            linkLabel20.TabIndex = 3;
            linkLabel20.TabStop = true;
            linkLabel20.Text = "Hướng dẫn nâng cấp tài khoản";
            linkLabel20.LinkClicked += linkLabel20_LinkClicked;
            // 
            // linkLabel9
            // 
            linkLabel9.AutoSize = true;
            linkLabel9.Cursor = Cursors.Hand;
            linkLabel9.Location = new Point(168, 177);
            linkLabel9.Name = "linkLabel9";
            linkLabel9.Size = new Size(50, 13);
            linkLabel9.TabIndex = 3;
            linkLabel9.TabStop = true;
            linkLabel9.Text = "Tham gia";
            linkLabel9.LinkClicked += linkLabel5_LinkClicked;
            // 
            // linkLabel6
            // 
            linkLabel6.AutoSize = true;
            linkLabel6.Cursor = Cursors.Hand;
            linkLabel6.Location = new Point(284, 130);
            linkLabel6.Name = "linkLabel6";
            linkLabel6.Size = new Size(70, 13);
            linkLabel6.TabIndex = 3;
            linkLabel6.TabStop = true;
            linkLabel6.Text = "Gia hạn ngay";
            linkLabel6.LinkClicked += linkLabel5_LinkClicked;
            // 
            // linkLabel5
            // 
            linkLabel5.AutoSize = true;
            linkLabel5.Cursor = Cursors.Hand;
            linkLabel5.Location = new Point(168, 84);
            linkLabel5.Name = "linkLabel5";
            linkLabel5.Size = new Size(79, 13);
            linkLabel5.TabIndex = 2;
            linkLabel5.TabStop = true;
            linkLabel5.Text = "Nâng cấp ngay";
            linkLabel5.LinkClicked += linkLabel5_LinkClicked;
            // 
            // button57
            // 
            button57.Location = new Point(121, 197);
            button57.Margin = new Padding(3, 2, 3, 2);
            button57.Name = "button57";
            button57.Size = new Size(168, 28);
            button57.TabIndex = 1;
            button57.Text = "Đăng xuất tất cả thiết bị khác";
            button57.UseVisualStyleBackColor = true;
            button57.Visible = false;
            button57.Click += button57_Click;
            // 
            // button39
            // 
            button39.Cursor = Cursors.Hand;
            button39.Location = new Point(297, 197);
            button39.Margin = new Padding(3, 2, 3, 2);
            button39.Name = "button39";
            button39.Size = new Size(75, 28);
            button39.TabIndex = 1;
            button39.Text = "Đăng xuất";
            button39.UseVisualStyleBackColor = true;
            button39.Click += button39_Click;
            // 
            // label128
            // 
            label128.AutoSize = true;
            label128.ForeColor = SystemColors.ControlText;
            label128.Location = new Point(99, 152);
            label128.Name = "label128";
            label128.Size = new Size(27, 13);
            label128.TabIndex = 0;
            label128.Text = "ABC";
            toolTip1.SetToolTip(label128, "Dùng để đối chiếu khi mua bản quyền gói Standard");
            // 
            // label55
            // 
            label55.AutoSize = true;
            label55.ForeColor = SystemColors.ControlText;
            label55.Location = new Point(99, 130);
            label55.Name = "label55";
            label55.Size = new Size(40, 13);
            label55.TabIndex = 0;
            label55.Text = "x ngày";
            // 
            // label127
            // 
            label127.AutoSize = true;
            label127.Location = new Point(35, 152);
            label127.Name = "label127";
            label127.Size = new Size(48, 13);
            label127.TabIndex = 0;
            label127.Text = "Mã máy:";
            // 
            // label83
            // 
            label83.AutoSize = true;
            label83.Location = new Point(35, 178);
            label83.Name = "label83";
            label83.Size = new Size(127, 13);
            label83.TabIndex = 0;
            label83.Text = "Kiếm tiền cùng ValmeNix:";
            // 
            // label54
            // 
            label54.AutoSize = true;
            label54.Location = new Point(35, 130);
            label54.Name = "label54";
            label54.Size = new Size(43, 13);
            label54.TabIndex = 0;
            label54.Text = "Còn lại:";
            // 
            // label48
            // 
            label48.AutoSize = true;
            label48.ForeColor = SystemColors.ControlText;
            label48.Location = new Point(99, 106);
            label48.Name = "label48";
            label48.Size = new Size(63, 13);
            label48.TabIndex = 0;
            label48.Text = "11/10/2025";
            // 
            // label47
            // 
            label47.AutoSize = true;
            label47.Location = new Point(35, 106);
            label47.Name = "label47";
            label47.Size = new Size(49, 13);
            label47.TabIndex = 0;
            label47.Text = "Hết hạn:";
            // 
            // label46
            // 
            label46.AutoSize = true;
            label46.ForeColor = SystemColors.ControlText;
            label46.Location = new Point(99, 84);
            label46.Name = "label46";
            label46.Size = new Size(56, 13);
            label46.TabIndex = 0;
            label46.Text = "Enterprise";
            // 
            // label45
            // 
            label45.AutoSize = true;
            label45.Location = new Point(35, 84);
            label45.Name = "label45";
            label45.Size = new Size(58, 13);
            label45.TabIndex = 0;
            label45.Text = "Phiên bản:";
            // 
            // label44
            // 
            label44.AutoSize = true;
            label44.ForeColor = SystemColors.ControlText;
            label44.Location = new Point(99, 59);
            label44.Name = "label44";
            label44.Size = new Size(142, 13);
            label44.TabIndex = 0;
            label44.Text = "user@example.com";
            // 
            // label43
            // 
            label43.AutoSize = true;
            label43.Location = new Point(35, 59);
            label43.Name = "label43";
            label43.Size = new Size(35, 13);
            label43.TabIndex = 0;
            label43.Text = "Email:";
            // 
            // label42
            // 
            label42.AutoSize = true;
            label42.ForeColor = SystemColors.ControlText;
            label42.Location = new Point(99, 37);
            label42.Name = "label42";
            label42.Size = new Size(32, 13);
            label42.TabIndex = 0;
            label42.Text = "Nguyễn Văn A";
            // 
            // label41
            // 
            label41.AutoSize = true;
            label41.Location = new Point(35, 37);
            label41.Name = "label41";
            label41.Size = new Size(29, 13);
            label41.TabIndex = 0;
            label41.Text = "Tên:";
            // 
            // groupBox15
            // 
            groupBox15.Controls.Add(label65);
            groupBox15.Controls.Add(label64);
            groupBox15.Controls.Add(label36);
            groupBox15.Controls.Add(label35);
            groupBox15.Controls.Add(label34);
            groupBox15.Controls.Add(label33);
            groupBox15.Controls.Add(label31);
            groupBox15.Controls.Add(linkLabel1);
            groupBox15.Controls.Add(textBox12);
            groupBox15.Controls.Add(textBox8);
            groupBox15.Controls.Add(textBox7);
            groupBox15.Controls.Add(textBox6);
            groupBox15.Controls.Add(textBox4);
            groupBox15.Controls.Add(button35);
            groupBox15.Location = new Point(15, 16);
            groupBox15.Margin = new Padding(3, 2, 3, 2);
            groupBox15.Name = "groupBox15";
            groupBox15.Padding = new Padding(3, 2, 3, 2);
            groupBox15.Size = new Size(320, 247);
            groupBox15.TabIndex = 0;
            groupBox15.TabStop = false;
            groupBox15.Text = "Đăng ký (miễn phí 30 ngày cho lần đầu đăng ký)";
            // 
            // label65
            // 
            label65.AutoSize = true;
            label65.Location = new Point(20, 15);
            label65.Name = "label65";
            label65.Size = new Size(41, 13);
            label65.TabIndex = 6;
            label65.Text = "label65";
            // 
            // label64
            // 
            label64.AutoSize = true;
            label64.Location = new Point(8, 154);
            label64.Name = "label64";
            label64.Size = new Size(114, 13);
            label64.TabIndex = 5;
            label64.Text = "Mã giới thiệu (nếu có):";
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Location = new Point(8, 125);
            label36.Name = "label36";
            label36.Size = new Size(96, 13);
            label36.TabIndex = 5;
            label36.Text = "Nhập lại mật khẩu:";
            // 
            // label35
            // 
            label35.AutoSize = true;
            label35.Location = new Point(8, 93);
            label35.Name = "label35";
            label35.Size = new Size(74, 13);
            label35.TabIndex = 5;
            label35.Text = "Mật khẩu mới:";
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Location = new Point(8, 62);
            label34.Name = "label34";
            label34.Size = new Size(35, 13);
            label34.TabIndex = 5;
            label34.Text = "Email:";
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Location = new Point(5, 32);
            label33.Name = "label33";
            label33.Size = new Size(123, 13);
            label33.TabIndex = 4;
            label33.Text = "Tên (Cá nhân/ tổ chức):";
            // 
            // label31
            // 
            label31.AutoSize = true;
            label31.Location = new Point(151, 228);
            label31.Name = "label31";
            label31.Size = new Size(106, 13);
            label31.TabIndex = 3;
            label31.Text = "Bạn đã có tài khoản?";
            // 
            // linkLabel1
            // 
            linkLabel1.AutoSize = true;
            linkLabel1.Location = new Point(259, 228);
            linkLabel1.Name = "linkLabel1";
            linkLabel1.Size = new Size(60, 13);
            linkLabel1.TabIndex = 2;
            linkLabel1.TabStop = true;
            linkLabel1.Text = "Đăng nhập";
            linkLabel1.LinkClicked += linkLabel1_LinkClicked;
            // 
            // textBox12
            // 
            textBox12.Location = new Point(129, 154);
            textBox12.Margin = new Padding(3, 2, 3, 2);
            textBox12.Name = "textBox12";
            textBox12.Size = new Size(96, 20);
            textBox12.TabIndex = 1;
            // 
            // textBox8
            // 
            textBox8.Location = new Point(129, 125);
            textBox8.Margin = new Padding(3, 2, 3, 2);
            textBox8.Name = "textBox8";
            textBox8.Size = new Size(96, 20);
            textBox8.TabIndex = 1;
            // 
            // textBox7
            // 
            textBox7.Location = new Point(129, 93);
            textBox7.Margin = new Padding(3, 2, 3, 2);
            textBox7.Name = "textBox7";
            textBox7.Size = new Size(96, 20);
            textBox7.TabIndex = 1;
            // 
            // textBox6
            // 
            textBox6.Location = new Point(129, 62);
            textBox6.Margin = new Padding(3, 2, 3, 2);
            textBox6.Name = "textBox6";
            textBox6.Size = new Size(96, 20);
            textBox6.TabIndex = 1;
            // 
            // textBox4
            // 
            textBox4.Location = new Point(129, 30);
            textBox4.Margin = new Padding(3, 2, 3, 2);
            textBox4.Name = "textBox4";
            textBox4.Size = new Size(97, 20);
            textBox4.TabIndex = 1;
            // 
            // button35
            // 
            button35.Location = new Point(137, 196);
            button35.Margin = new Padding(3, 2, 3, 2);
            button35.Name = "button35";
            button35.Size = new Size(75, 22);
            button35.TabIndex = 0;
            button35.Text = "Đăng ký";
            button35.UseVisualStyleBackColor = true;
            button35.Click += button35_Click;
            // 
            // groupBox16
            // 
            groupBox16.Controls.Add(button40);
            groupBox16.Controls.Add(checkBox1);
            groupBox16.Controls.Add(linkLabel3);
            groupBox16.Controls.Add(label38);
            groupBox16.Controls.Add(label37);
            groupBox16.Controls.Add(label110);
            groupBox16.Controls.Add(label32);
            groupBox16.Controls.Add(linkLabel21);
            groupBox16.Controls.Add(linkLabel2);
            groupBox16.Controls.Add(button36);
            groupBox16.Controls.Add(textBox9);
            groupBox16.Controls.Add(textBox5);
            groupBox16.Location = new Point(44, 16);
            groupBox16.Margin = new Padding(3, 2, 3, 2);
            groupBox16.Name = "groupBox16";
            groupBox16.Padding = new Padding(3, 2, 3, 2);
            groupBox16.Size = new Size(430, 339);
            groupBox16.TabIndex = 1;
            groupBox16.TabStop = false;
            groupBox16.Text = "Đăng nhập";
            // 
            // button40
            // 
            button40.Cursor = Cursors.Hand;
            button40.Location = new Point(297, 109);
            button40.Margin = new Padding(3, 2, 3, 2);
            button40.Name = "button40";
            button40.Size = new Size(36, 20);
            button40.TabIndex = 0;
            button40.Text = "Hiện";
            button40.UseVisualStyleBackColor = true;
            button40.Click += button40_Click;
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Location = new Point(137, 144);
            checkBox1.Margin = new Padding(3, 2, 3, 2);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(162, 17);
            checkBox1.TabIndex = 2;
            checkBox1.TabStop = false;
            checkBox1.Text = "Duy trì trạng thái đăng nhập";
            checkBox1.UseVisualStyleBackColor = true;
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            // 
            // linkLabel3
            // 
            linkLabel3.AutoSize = true;
            linkLabel3.Location = new Point(182, 206);
            linkLabel3.Name = "linkLabel3";
            linkLabel3.Size = new Size(104, 13);
            linkLabel3.TabIndex = 5;
            linkLabel3.TabStop = true;
            linkLabel3.Text = "Bạn quên mật khẩu?";
            linkLabel3.LinkClicked += linkLabel3_LinkClicked;
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Location = new Point(60, 109);
            label38.Name = "label38";
            label38.Size = new Size(55, 13);
            label38.TabIndex = 4;
            label38.Text = "Mật khẩu:";
            // 
            // label37
            // 
            label37.AutoSize = true;
            label37.Location = new Point(60, 77);
            label37.Name = "label37";
            label37.Size = new Size(35, 13);
            label37.TabIndex = 4;
            label37.Text = "Email:";
            // 
            // label110
            // 
            label110.AutoSize = true;
            label110.ForeColor = SystemColors.GrayText;
            label110.Location = new Point(130, 264);
            label110.Name = "label110";
            label110.Size = new Size(217, 13);
            label110.TabIndex = 3;
            label110.Text = "Đăng ký miễn phí (Mặc định phiên bản Free)";
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Location = new Point(147, 234);
            label32.Name = "label32";
            label32.Size = new Size(118, 13);
            label32.TabIndex = 3;
            label32.Text = "Bạn chưa có tài khoản?";
            // 
            // linkLabel21
            // 
            linkLabel21.AutoSize = true;
            linkLabel21.Location = new Point(18, 306);
            linkLabel21.Name = "linkLabel21";
            linkLabel21.Size = new Size(148, 13);
            linkLabel21.TabIndex = 7;
            linkLabel21.TabStop = true;
            linkLabel21.Text = "Hướng dẫn đăng ký tài khoản";
            linkLabel21.LinkClicked += linkLabel21_LinkClicked;
            // 
            // linkLabel2
            // 
            linkLabel2.AutoSize = true;
            linkLabel2.Location = new Point(273, 234);
            linkLabel2.Name = "linkLabel2";
            linkLabel2.Size = new Size(47, 13);
            linkLabel2.TabIndex = 6;
            linkLabel2.TabStop = true;
            linkLabel2.Text = "Đăng ký";
            linkLabel2.LinkClicked += linkLabel2_LinkClicked;
            // 
            // button36
            // 
            button36.Cursor = Cursors.Hand;
            button36.Location = new Point(196, 171);
            button36.Margin = new Padding(3, 2, 3, 2);
            button36.Name = "button36";
            button36.Size = new Size(75, 25);
            button36.TabIndex = 2;
            button36.Text = "Đăng nhập";
            button36.UseVisualStyleBackColor = true;
            button36.Click += button36_Click;
            // 
            // textBox9
            // 
            textBox9.Location = new Point(137, 109);
            textBox9.Margin = new Padding(3, 2, 3, 2);
            textBox9.Name = "textBox9";
            textBox9.Size = new Size(196, 20);
            textBox9.TabIndex = 1;
            textBox9.UseSystemPasswordChar = true;
            // 
            // textBox5
            // 
            textBox5.Location = new Point(137, 77);
            textBox5.Margin = new Padding(3, 2, 3, 2);
            textBox5.Name = "textBox5";
            textBox5.Size = new Size(196, 20);
            textBox5.TabIndex = 0;
            textBox5.TextChanged += textBox5_TextChanged;
            // 
            // groupBox17
            // 
            groupBox17.Controls.Add(label40);
            groupBox17.Controls.Add(button38);
            groupBox17.Controls.Add(button37);
            groupBox17.Controls.Add(textBox10);
            groupBox17.Controls.Add(label39);
            groupBox17.Location = new Point(49, 27);
            groupBox17.Margin = new Padding(3, 2, 3, 2);
            groupBox17.Name = "groupBox17";
            groupBox17.Padding = new Padding(3, 2, 3, 2);
            groupBox17.Size = new Size(365, 211);
            groupBox17.TabIndex = 2;
            groupBox17.TabStop = false;
            groupBox17.Text = "Nhập mã xác minh email";
            // 
            // label40
            // 
            label40.AutoSize = true;
            label40.Location = new Point(40, 108);
            label40.Name = "label40";
            label40.Size = new Size(295, 13);
            label40.TabIndex = 4;
            label40.Text = "Nếu bạn không nhận được mã. Có thể gửi lại mã sau 30 giây";
            // 
            // button38
            // 
            button38.Location = new Point(135, 145);
            button38.Margin = new Padding(3, 2, 3, 2);
            button38.Name = "button38";
            button38.Size = new Size(57, 29);
            button38.TabIndex = 3;
            button38.Text = "Xác minh";
            button38.UseVisualStyleBackColor = true;
            button38.Click += button38_Click;
            // 
            // button37
            // 
            button37.Location = new Point(222, 74);
            button37.Margin = new Padding(3, 2, 3, 2);
            button37.Name = "button37";
            button37.Size = new Size(57, 27);
            button37.TabIndex = 2;
            button37.Text = "Gửi lại";
            button37.UseVisualStyleBackColor = true;
            // 
            // textBox10
            // 
            textBox10.Location = new Point(133, 74);
            textBox10.Margin = new Padding(3, 2, 3, 2);
            textBox10.Name = "textBox10";
            textBox10.Size = new Size(76, 20);
            textBox10.TabIndex = 1;
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Location = new Point(19, 41);
            label39.Name = "label39";
            label39.Size = new Size(295, 13);
            label39.TabIndex = 0;
            label39.Text = "Vui lòng nhập mã xác nhận vừa gửi tới email xxx@gmail.com";
            // 
            // checkBox5
            // 
            checkBox5.AutoSize = true;
            checkBox5.Cursor = Cursors.Hand;
            checkBox5.ForeColor = SystemColors.ControlText;
            checkBox5.Location = new Point(771, 87);
            checkBox5.Margin = new Padding(3, 2, 3, 2);
            checkBox5.Name = "checkBox5";
            checkBox5.Size = new Size(90, 17);
            checkBox5.TabIndex = 6;
            checkBox5.Text = "MC có dữ liệu";
            checkBox5.UseVisualStyleBackColor = true;
            checkBox5.CheckedChanged += checkBox5_CheckedChanged;
            // 
            // checkBox3
            // 
            checkBox3.AutoSize = true;
            checkBox3.Cursor = Cursors.Hand;
            checkBox3.ForeColor = SystemColors.ControlText;
            checkBox3.Location = new Point(693, 87);
            checkBox3.Margin = new Padding(3, 2, 3, 2);
            checkBox3.Name = "checkBox3";
            checkBox3.Size = new Size(56, 17);
            checkBox3.TabIndex = 6;
            checkBox3.Text = "Tất cả";
            checkBox3.UseVisualStyleBackColor = true;
            checkBox3.CheckedChanged += checkBox3_CheckedChanged;
            // 
            // radioButton5
            // 
            radioButton5.AutoSize = true;
            radioButton5.Cursor = Cursors.Hand;
            radioButton5.Location = new Point(149, 467);
            radioButton5.Margin = new Padding(3, 2, 3, 2);
            radioButton5.Name = "radioButton5";
            radioButton5.Size = new Size(14, 13);
            radioButton5.TabIndex = 3;
            radioButton5.Tag = "5";
            radioButton5.UseVisualStyleBackColor = true;
            radioButton5.CheckedChanged += radioButton5_CheckedChanged;
            // 
            // groupBox7
            // 
            groupBox7.BackColor = Color.Transparent;
            groupBox7.Controls.Add(button55);
            groupBox7.Controls.Add(button15);
            groupBox7.Controls.Add(label14);
            groupBox7.Controls.Add(comboBox2);
            groupBox7.Location = new Point(157, 466);
            groupBox7.Margin = new Padding(3, 2, 3, 2);
            groupBox7.Name = "groupBox7";
            groupBox7.Padding = new Padding(3, 2, 3, 2);
            groupBox7.Size = new Size(291, 83);
            groupBox7.TabIndex = 8;
            groupBox7.TabStop = false;
            groupBox7.Text = "Tạo điểm hàng loạt";
            // 
            // button55
            // 
            button55.Cursor = Cursors.Hand;
            button55.Location = new Point(34, 43);
            button55.Margin = new Padding(3, 2, 3, 2);
            button55.Name = "button55";
            button55.Size = new Size(67, 22);
            button55.TabIndex = 7;
            button55.Text = "Hiển thị";
            button55.UseVisualStyleBackColor = true;
            button55.Click += button55_Click;
            // 
            // button15
            // 
            button15.Cursor = Cursors.Hand;
            button15.Location = new Point(108, 43);
            button15.Margin = new Padding(3, 2, 3, 2);
            button15.Name = "button15";
            button15.Size = new Size(82, 27);
            button15.TabIndex = 7;
            button15.Text = "Tạo điểm";
            button15.UseVisualStyleBackColor = true;
            button15.Click += button15_Click;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new Point(12, 22);
            label14.Name = "label14";
            label14.Size = new Size(89, 13);
            label14.TabIndex = 2;
            label14.Text = "Chọn loại kết cấu";
            // 
            // comboBox2
            // 
            comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox2.ForeColor = SystemColors.ControlText;
            comboBox2.FormattingEnabled = true;
            comboBox2.Location = new Point(108, 18);
            comboBox2.Margin = new Padding(3, 2, 3, 2);
            comboBox2.Name = "comboBox2";
            comboBox2.Size = new Size(177, 21);
            comboBox2.TabIndex = 0;
            comboBox2.DropDown += comboBox2_DropDown;
            comboBox2.SelectedIndexChanged += comboBox2_SelectedIndexChanged;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(button48);
            groupBox1.Controls.Add(label74);
            groupBox1.Location = new Point(558, 282);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(276, 53);
            groupBox1.TabIndex = 9;
            groupBox1.TabStop = false;
            groupBox1.Text = "Đáy khuôn:";
            // 
            // button48
            // 
            button48.Location = new Point(10, 20);
            button48.Margin = new Padding(3, 2, 3, 2);
            button48.Name = "button48";
            button48.Size = new Size(40, 20);
            button48.TabIndex = 0;
            button48.Text = "Chọn";
            button48.UseVisualStyleBackColor = true;
            button48.Click += button48_Click;
            // 
            // label74
            // 
            label74.ForeColor = SystemColors.ControlText;
            label74.Location = new Point(56, 24);
            label74.Name = "label74";
            label74.Size = new Size(217, 13);
            label74.TabIndex = 1;
            label74.Text = "label74";
            toolTip1.SetToolTip(label74, "Click đúp để xóa layer");
            label74.MouseDoubleClick += label49_MouseDoubleClick;
            // 
            // groupBox8
            // 
            groupBox8.Controls.Add(button91);
            groupBox8.Controls.Add(label99);
            groupBox8.Controls.Add(button72);
            groupBox8.Controls.Add(listBox5);
            groupBox8.Controls.Add(button71);
            groupBox8.Controls.Add(button67);
            groupBox8.Controls.Add(button68);
            groupBox8.Controls.Add(button70);
            groupBox8.Controls.Add(button69);
            groupBox8.Location = new Point(794, 309);
            groupBox8.Margin = new Padding(3, 2, 3, 2);
            groupBox8.Name = "groupBox8";
            groupBox8.Padding = new Padding(3, 2, 3, 2);
            groupBox8.Size = new Size(276, 127);
            groupBox8.TabIndex = 6;
            groupBox8.TabStop = false;
            groupBox8.Text = "Layers | mã màu đường hiện trạng:";
            // 
            // button91
            // 
            button91.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button91.Cursor = Cursors.Hand;
            button91.Location = new Point(116, 94);
            button91.Margin = new Padding(3, 2, 3, 2);
            button91.Name = "button91";
            button91.Size = new Size(154, 24);
            button91.TabIndex = 7;
            button91.Text = "Tạo đường hiện trạng";
            toolTip1.SetToolTip(button91, "Để tạo riêng đường hiện trạng thường dùng khi đường hiện trạng và đường hoàn thiện không khép kín.\r\nĐây là tùy chọn không bắt buộc tạo đường hiện trạng.");
            button91.UseVisualStyleBackColor = true;
            button91.Click += button80_Click;
            // 
            // label99
            // 
            label99.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            label99.ForeColor = SystemColors.GrayText;
            label99.Location = new Point(118, 23);
            label99.Name = "label99";
            label99.Size = new Size(139, 48);
            label99.TabIndex = 6;
            label99.Text = "Layer đường tự nhiên, đào hữu cơ, vét bùn, đào cấp...";
            // 
            // button72
            // 
            button72.Cursor = Cursors.Hand;
            button72.Location = new Point(5, 93);
            button72.Margin = new Padding(3, 2, 3, 2);
            button72.Name = "button72";
            button72.Size = new Size(55, 24);
            button72.TabIndex = 5;
            button72.Text = "Xóa hết";
            button72.UseVisualStyleBackColor = true;
            button72.Click += button65_Click;
            // 
            // listBox5
            // 
            listBox5.ForeColor = SystemColors.ControlText;
            listBox5.FormattingEnabled = true;
            listBox5.Location = new Point(115, 19);
            listBox5.Margin = new Padding(3, 2, 3, 2);
            listBox5.Name = "listBox5";
            listBox5.Size = new Size(155, 69);
            listBox5.TabIndex = 2;
            // 
            // button71
            // 
            button71.Cursor = Cursors.Hand;
            button71.Location = new Point(64, 93);
            button71.Margin = new Padding(3, 2, 3, 2);
            button71.Name = "button71";
            button71.Size = new Size(45, 24);
            button71.TabIndex = 3;
            button71.Text = "Thêm";
            button71.UseVisualStyleBackColor = true;
            button71.Click += button61_Click;
            // 
            // button67
            // 
            button67.Cursor = Cursors.Hand;
            button67.Location = new Point(5, 53);
            button67.Margin = new Padding(3, 2, 3, 2);
            button67.Name = "button67";
            button67.Size = new Size(55, 24);
            button67.TabIndex = 4;
            button67.Text = "Xóa";
            button67.UseVisualStyleBackColor = true;
            button67.Click += button67_Click;
            // 
            // button68
            // 
            button68.Cursor = Cursors.Hand;
            button68.Location = new Point(5, 17);
            button68.Margin = new Padding(3, 2, 3, 2);
            button68.Name = "button68";
            button68.Size = new Size(68, 24);
            button68.TabIndex = 4;
            button68.Text = "Xóa từ BV";
            button68.UseVisualStyleBackColor = true;
            button68.Click += button52_Click;
            // 
            // button70
            // 
            button70.Cursor = Cursors.Hand;
            button70.Location = new Point(79, 17);
            button70.Margin = new Padding(3, 2, 3, 2);
            button70.Name = "button70";
            button70.Size = new Size(30, 24);
            button70.TabIndex = 4;
            button70.Text = "Ẩn";
            button70.UseVisualStyleBackColor = true;
            button70.Click += button8_Click_1;
            // 
            // button69
            // 
            button69.Cursor = Cursors.Hand;
            button69.Location = new Point(64, 53);
            button69.Margin = new Padding(3, 2, 3, 2);
            button69.Name = "button69";
            button69.Size = new Size(45, 24);
            button69.TabIndex = 4;
            button69.Text = "Hiện";
            button69.UseVisualStyleBackColor = true;
            button69.Click += button50_Click;
            // 
            // groupBox10
            // 
            groupBox10.Controls.Add(button90);
            groupBox10.Controls.Add(button21);
            groupBox10.Controls.Add(button20);
            groupBox10.Controls.Add(listBox2);
            groupBox10.Controls.Add(button45);
            groupBox10.Controls.Add(button51);
            groupBox10.Controls.Add(button56);
            groupBox10.Controls.Add(button19);
            groupBox10.Location = new Point(794, 201);
            groupBox10.Margin = new Padding(3, 2, 3, 2);
            groupBox10.Name = "groupBox10";
            groupBox10.Padding = new Padding(3, 2, 3, 2);
            groupBox10.Size = new Size(276, 129);
            groupBox10.TabIndex = 6;
            groupBox10.TabStop = false;
            groupBox10.Text = "Layers | mã màu đường hoàn thiện:";
            // 
            // button90
            // 
            button90.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button90.Cursor = Cursors.Hand;
            button90.Location = new Point(115, 96);
            button90.Margin = new Padding(3, 2, 3, 2);
            button90.Name = "button90";
            button90.Size = new Size(150, 26);
            button90.TabIndex = 6;
            button90.Text = "Tạo đường hoàn thiện";
            toolTip1.SetToolTip(button90, "Tạo riêng đường hoàn thiện.\r\nLà tùy chọn không bắt buộc tạo.\r\nThường tạo khi mặt cắt lỗi không tạo đường bao đắp tự động được.");
            button90.UseVisualStyleBackColor = true;
            button90.Click += button81_Click;
            // 
            // button21
            // 
            button21.Cursor = Cursors.Hand;
            button21.Location = new Point(5, 99);
            button21.Margin = new Padding(3, 2, 3, 2);
            button21.Name = "button21";
            button21.Size = new Size(55, 24);
            button21.TabIndex = 5;
            button21.Text = "Xóa hết";
            button21.UseVisualStyleBackColor = true;
            button21.Click += button14_Click;
            // 
            // button20
            // 
            button20.Cursor = Cursors.Hand;
            button20.Location = new Point(64, 99);
            button20.Margin = new Padding(3, 2, 3, 2);
            button20.Name = "button20";
            button20.Size = new Size(45, 24);
            button20.TabIndex = 3;
            button20.Text = "Thêm";
            button20.UseVisualStyleBackColor = true;
            button20.Click += button20_Click;
            // 
            // listBox2
            // 
            listBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listBox2.ForeColor = SystemColors.ControlText;
            listBox2.FormattingEnabled = true;
            listBox2.Location = new Point(115, 20);
            listBox2.Margin = new Padding(3, 2, 3, 2);
            listBox2.Name = "listBox2";
            listBox2.Size = new Size(150, 69);
            listBox2.TabIndex = 2;
            // 
            // button45
            // 
            button45.Cursor = Cursors.Hand;
            button45.Location = new Point(79, 18);
            button45.Margin = new Padding(3, 2, 3, 2);
            button45.Name = "button45";
            button45.Size = new Size(30, 24);
            button45.TabIndex = 4;
            button45.Text = "Ẩn";
            button45.UseVisualStyleBackColor = true;
            button45.Click += button8_Click_1;
            // 
            // button51
            // 
            button51.Cursor = Cursors.Hand;
            button51.Location = new Point(64, 59);
            button51.Margin = new Padding(3, 2, 3, 2);
            button51.Name = "button51";
            button51.Size = new Size(45, 24);
            button51.TabIndex = 4;
            button51.Text = "Hiện";
            button51.UseVisualStyleBackColor = true;
            button51.Click += button50_Click;
            // 
            // button56
            // 
            button56.Cursor = Cursors.Hand;
            button56.Location = new Point(5, 18);
            button56.Margin = new Padding(3, 2, 3, 2);
            button56.Name = "button56";
            button56.Size = new Size(68, 24);
            button56.TabIndex = 4;
            button56.Text = "Xóa từ BV";
            button56.UseVisualStyleBackColor = true;
            button56.Click += button52_Click;
            // 
            // button19
            // 
            button19.Cursor = Cursors.Hand;
            button19.Location = new Point(5, 59);
            button19.Margin = new Padding(3, 2, 3, 2);
            button19.Name = "button19";
            button19.Size = new Size(55, 24);
            button19.TabIndex = 4;
            button19.Text = "Xóa";
            button19.UseVisualStyleBackColor = true;
            button19.Click += button19_Click;
            // 
            // textBox13
            // 
            textBox13.Location = new Point(1001, 80);
            textBox13.Margin = new Padding(3, 2, 3, 2);
            textBox13.Multiline = true;
            textBox13.Name = "textBox13";
            textBox13.Size = new Size(73, 32);
            textBox13.TabIndex = 1;
            textBox13.Visible = false;
            // 
            // button13
            // 
            button13.Location = new Point(938, 80);
            button13.Margin = new Padding(3, 2, 3, 2);
            button13.Name = "button13";
            button13.Size = new Size(57, 27);
            button13.TabIndex = 0;
            button13.Text = "Gửi";
            button13.UseVisualStyleBackColor = true;
            button13.Visible = false;
            // 
            // button77
            // 
            button77.BackColor = Color.Transparent;
            button77.ForeColor = SystemColors.ControlText;
            button77.Location = new Point(729, 402);
            button77.Margin = new Padding(3, 2, 3, 2);
            button77.Name = "button77";
            button77.Size = new Size(125, 34);
            button77.TabIndex = 8;
            button77.Text = "Tạo đường hoàn thiện";
            button77.UseVisualStyleBackColor = false;
            button77.Click += button77_Click;
            // 
            // label89
            // 
            label89.AutoSize = true;
            label89.Location = new Point(829, 160);
            label89.Name = "label89";
            label89.Size = new Size(61, 13);
            label89.TabIndex = 1;
            label89.Text = "Đỉnh khuôn";
            // 
            // label90
            // 
            label90.ForeColor = SystemColors.ControlText;
            label90.Location = new Point(874, 181);
            label90.Name = "label90";
            label90.Size = new Size(129, 13);
            label90.TabIndex = 1;
            label90.Text = "label90";
            toolTip1.SetToolTip(label90, "Click đúp để xóa layer");
            label90.MouseDoubleClick += label90_MouseDoubleClick;
            // 
            // button49
            // 
            button49.Location = new Point(831, 177);
            button49.Margin = new Padding(3, 2, 3, 2);
            button49.Name = "button49";
            button49.Size = new Size(40, 20);
            button49.TabIndex = 0;
            button49.Text = "Chọn";
            button49.UseVisualStyleBackColor = true;
            button49.Click += button49_Click;
            // 
            // button58
            // 
            button58.BackColor = Color.Transparent;
            button58.ForeColor = SystemColors.ControlText;
            button58.Location = new Point(989, 11);
            button58.Margin = new Padding(3, 2, 3, 2);
            button58.Name = "button58";
            button58.Size = new Size(83, 21);
            button58.TabIndex = 8;
            button58.Text = "Hiển thị";
            button58.UseVisualStyleBackColor = false;
            button58.Click += button58_Click;
            // 
            // groupBox23
            // 
            groupBox23.Controls.Add(radioButton1);
            groupBox23.Controls.Add(radioButton2);
            groupBox23.Location = new Point(832, 116);
            groupBox23.Margin = new Padding(3, 2, 3, 2);
            groupBox23.Name = "groupBox23";
            groupBox23.Padding = new Padding(3, 2, 3, 2);
            groupBox23.Size = new Size(242, 37);
            groupBox23.TabIndex = 11;
            groupBox23.TabStop = false;
            groupBox23.Text = "Đường bao phân lớp:";
            // 
            // radioButton1
            // 
            radioButton1.AutoSize = true;
            radioButton1.Location = new Point(15, 16);
            radioButton1.Margin = new Padding(3, 2, 3, 2);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new Size(53, 17);
            radioButton1.TabIndex = 10;
            radioButton1.TabStop = true;
            radioButton1.Tag = "1";
            radioButton1.Text = "Đã có";
            radioButton1.UseVisualStyleBackColor = true;
            radioButton1.CheckedChanged += radioButton1_CheckedChanged;
            // 
            // radioButton2
            // 
            radioButton2.AutoSize = true;
            radioButton2.Location = new Point(167, 17);
            radioButton2.Margin = new Padding(3, 2, 3, 2);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new Size(65, 17);
            radioButton2.TabIndex = 10;
            radioButton2.TabStop = true;
            radioButton2.Tag = "2";
            radioButton2.Text = "Chưa có";
            radioButton2.UseVisualStyleBackColor = true;
            radioButton2.CheckedChanged += radioButton2_CheckedChanged;
            // 
            // groupBox26
            // 
            groupBox26.Controls.Add(radioButton9);
            groupBox26.Controls.Add(radioButton8);
            groupBox26.Location = new Point(866, 11);
            groupBox26.Margin = new Padding(3, 2, 3, 2);
            groupBox26.Name = "groupBox26";
            groupBox26.Padding = new Padding(3, 2, 3, 2);
            groupBox26.Size = new Size(118, 61);
            groupBox26.TabIndex = 11;
            groupBox26.TabStop = false;
            // 
            // radioButton9
            // 
            radioButton9.AutoSize = true;
            radioButton9.Location = new Point(17, 37);
            radioButton9.Margin = new Padding(3, 2, 3, 2);
            radioButton9.Name = "radioButton9";
            radioButton9.Size = new Size(66, 17);
            radioButton9.TabIndex = 10;
            radioButton9.TabStop = true;
            radioButton9.Tag = "9";
            radioButton9.Text = "Phân lớp";
            radioButton9.UseVisualStyleBackColor = true;
            radioButton9.CheckedChanged += radioButton9_CheckedChanged;
            // 
            // radioButton8
            // 
            radioButton8.AutoSize = true;
            radioButton8.Location = new Point(17, 15);
            radioButton8.Margin = new Padding(3, 2, 3, 2);
            radioButton8.Name = "radioButton8";
            radioButton8.Size = new Size(98, 17);
            radioButton8.TabIndex = 10;
            radioButton8.TabStop = true;
            radioButton8.Tag = "8";
            radioButton8.Text = "Tạo đường bao";
            radioButton8.UseVisualStyleBackColor = true;
            radioButton8.CheckedChanged += radioButton8_CheckedChanged;
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new Point(567, 374);
            label23.Name = "label23";
            label23.Size = new Size(51, 13);
            label23.TabIndex = 1;
            label23.Text = "Đào cấp:";
            // 
            // label19
            // 
            label19.ForeColor = SystemColors.ControlText;
            label19.Location = new Point(627, 375);
            label19.Name = "label19";
            label19.Size = new Size(161, 13);
            label19.TabIndex = 1;
            label19.Text = "label19";
            label19.MouseDoubleClick += label9_MouseDoubleClick;
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Location = new Point(567, 348);
            label22.Name = "label22";
            label22.Size = new Size(48, 13);
            label22.TabIndex = 1;
            label22.Text = "Vét bùn:";
            // 
            // button24
            // 
            button24.Location = new Point(794, 370);
            button24.Margin = new Padding(3, 2, 3, 2);
            button24.Name = "button24";
            button24.Size = new Size(40, 20);
            button24.TabIndex = 0;
            button24.Text = "Chọn";
            button24.UseVisualStyleBackColor = true;
            button24.Click += button24_Click;
            // 
            // label18
            // 
            label18.ForeColor = SystemColors.ControlText;
            label18.Location = new Point(627, 349);
            label18.Name = "label18";
            label18.Size = new Size(161, 13);
            label18.TabIndex = 1;
            label18.Text = "label18";
            label18.MouseDoubleClick += label25_MouseDoubleClick;
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Location = new Point(567, 324);
            label21.Name = "label21";
            label21.Size = new Size(63, 13);
            label21.TabIndex = 1;
            label21.Text = "Vét hữu cơ:";
            // 
            // button23
            // 
            button23.Location = new Point(794, 345);
            button23.Margin = new Padding(3, 2, 3, 2);
            button23.Name = "button23";
            button23.Size = new Size(40, 20);
            button23.TabIndex = 0;
            button23.Text = "Chọn";
            button23.UseVisualStyleBackColor = true;
            button23.Click += button23_Click;
            // 
            // label17
            // 
            label17.ForeColor = SystemColors.ControlText;
            label17.Location = new Point(627, 324);
            label17.Name = "label17";
            label17.Size = new Size(161, 13);
            label17.TabIndex = 1;
            label17.Text = "label17";
            label17.MouseDoubleClick += label27_MouseDoubleClick;
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new Point(567, 300);
            label20.Name = "label20";
            label20.Size = new Size(60, 13);
            label20.TabIndex = 1;
            label20.Text = "Đường TN:";
            // 
            // button22
            // 
            button22.Location = new Point(794, 320);
            button22.Margin = new Padding(3, 2, 3, 2);
            button22.Name = "button22";
            button22.Size = new Size(40, 20);
            button22.TabIndex = 0;
            button22.Text = "Chọn";
            button22.UseVisualStyleBackColor = true;
            button22.Click += button22_Click;
            // 
            // label16
            // 
            label16.ForeColor = SystemColors.ControlText;
            label16.Location = new Point(627, 301);
            label16.Name = "label16";
            label16.Size = new Size(161, 13);
            label16.TabIndex = 1;
            label16.Text = "label16";
            label16.MouseDoubleClick += label29_MouseDoubleClick;
            // 
            // button17
            // 
            button17.Location = new Point(794, 296);
            button17.Margin = new Padding(3, 2, 3, 2);
            button17.Name = "button17";
            button17.Size = new Size(40, 20);
            button17.TabIndex = 0;
            button17.Text = "Chọn";
            button17.UseVisualStyleBackColor = true;
            button17.Click += button17_Click;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(564, 186);
            label6.Name = "label6";
            label6.Size = new Size(51, 13);
            label6.TabIndex = 1;
            label6.Text = "Đào cấp:";
            // 
            // label9
            // 
            label9.ForeColor = SystemColors.ControlText;
            label9.Location = new Point(628, 186);
            label9.Name = "label9";
            label9.Size = new Size(121, 13);
            label9.TabIndex = 1;
            label9.Text = "label9";
            label9.MouseDoubleClick += label9_MouseDoubleClick;
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Location = new Point(564, 163);
            label24.Name = "label24";
            label24.Size = new Size(48, 13);
            label24.TabIndex = 1;
            label24.Text = "Vét bùn:";
            // 
            // button25
            // 
            button25.Location = new Point(757, 153);
            button25.Margin = new Padding(3, 2, 3, 2);
            button25.Name = "button25";
            button25.Size = new Size(40, 20);
            button25.TabIndex = 0;
            button25.Text = "Chọn";
            button25.UseVisualStyleBackColor = true;
            button25.Click += button24_Click;
            // 
            // label25
            // 
            label25.ForeColor = SystemColors.ControlText;
            label25.Location = new Point(628, 163);
            label25.Name = "label25";
            label25.Size = new Size(122, 13);
            label25.TabIndex = 1;
            label25.Text = "label25";
            label25.MouseDoubleClick += label25_MouseDoubleClick;
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Location = new Point(564, 138);
            label26.Name = "label26";
            label26.Size = new Size(63, 13);
            label26.TabIndex = 1;
            label26.Text = "Vét hữu cơ:";
            // 
            // button26
            // 
            button26.Location = new Point(757, 129);
            button26.Margin = new Padding(3, 2, 3, 2);
            button26.Name = "button26";
            button26.Size = new Size(40, 20);
            button26.TabIndex = 0;
            button26.Text = "Chọn";
            button26.UseVisualStyleBackColor = true;
            button26.Click += button23_Click;
            // 
            // label27
            // 
            label27.ForeColor = SystemColors.ControlText;
            label27.Location = new Point(628, 138);
            label27.Name = "label27";
            label27.Size = new Size(122, 13);
            label27.TabIndex = 1;
            label27.Text = "label27";
            label27.MouseDoubleClick += label27_MouseDoubleClick;
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Location = new Point(567, 104);
            label28.Name = "label28";
            label28.Size = new Size(60, 13);
            label28.TabIndex = 1;
            label28.Text = "Đường TN:";
            // 
            // button27
            // 
            button27.Location = new Point(757, 104);
            button27.Margin = new Padding(3, 2, 3, 2);
            button27.Name = "button27";
            button27.Size = new Size(40, 20);
            button27.TabIndex = 0;
            button27.Text = "Chọn";
            button27.UseVisualStyleBackColor = true;
            button27.Click += button22_Click;
            // 
            // label29
            // 
            label29.ForeColor = SystemColors.ControlText;
            label29.Location = new Point(631, 104);
            label29.Name = "label29";
            label29.Size = new Size(122, 13);
            label29.TabIndex = 1;
            label29.Text = "label29";
            label29.MouseDoubleClick += label29_MouseDoubleClick;
            // 
            // button28
            // 
            button28.Location = new Point(760, 66);
            button28.Margin = new Padding(3, 2, 3, 2);
            button28.Name = "button28";
            button28.Size = new Size(40, 20);
            button28.TabIndex = 0;
            button28.Text = "Chọn";
            button28.UseVisualStyleBackColor = true;
            button28.Click += button17_Click;
            // 
            // groupBox25
            // 
            groupBox25.Controls.Add(label51);
            groupBox25.Controls.Add(button18);
            groupBox25.Controls.Add(label67);
            groupBox25.Controls.Add(button12);
            groupBox25.Controls.Add(label66);
            groupBox25.Controls.Add(label50);
            groupBox25.Location = new Point(567, 207);
            groupBox25.Margin = new Padding(3, 2, 3, 2);
            groupBox25.Name = "groupBox25";
            groupBox25.Padding = new Padding(3, 2, 3, 2);
            groupBox25.Size = new Size(197, 70);
            groupBox25.TabIndex = 13;
            groupBox25.TabStop = false;
            groupBox25.Text = "Layers mặt đường:";
            groupBox25.Visible = false;
            // 
            // label51
            // 
            label51.AutoSize = true;
            label51.Location = new Point(9, 19);
            label51.Name = "label51";
            label51.Size = new Size(29, 13);
            label51.TabIndex = 1;
            label51.Text = "Trái:";
            // 
            // button18
            // 
            button18.Location = new Point(151, 39);
            button18.Margin = new Padding(3, 2, 3, 2);
            button18.Name = "button18";
            button18.Size = new Size(40, 20);
            button18.TabIndex = 0;
            button18.Text = "Chọn";
            button18.UseVisualStyleBackColor = true;
            button18.Click += button18_Click;
            // 
            // label67
            // 
            label67.AutoSize = true;
            label67.Location = new Point(9, 41);
            label67.Name = "label67";
            label67.Size = new Size(31, 13);
            label67.TabIndex = 1;
            label67.Text = "Phải:";
            // 
            // button12
            // 
            button12.Location = new Point(151, 15);
            button12.Margin = new Padding(3, 2, 3, 2);
            button12.Name = "button12";
            button12.Size = new Size(40, 20);
            button12.TabIndex = 0;
            button12.Text = "Chọn";
            button12.UseVisualStyleBackColor = true;
            button12.Click += button12_Click;
            // 
            // label66
            // 
            label66.ForeColor = SystemColors.ControlText;
            label66.Location = new Point(39, 41);
            label66.Name = "label66";
            label66.Size = new Size(114, 13);
            label66.TabIndex = 1;
            label66.Text = "label66";
            label66.MouseDoubleClick += label66_MouseDoubleClick;
            // 
            // label50
            // 
            label50.ForeColor = SystemColors.ControlText;
            label50.Location = new Point(36, 19);
            label50.Name = "label50";
            label50.Size = new Size(117, 13);
            label50.TabIndex = 1;
            label50.Text = "label50";
            label50.MouseDoubleClick += label50_MouseDoubleClick;
            // 
            // toolTip1
            // 
            toolTip1.AutoPopDelay = 60000;
            toolTip1.InitialDelay = 100;
            toolTip1.ReshowDelay = 100;
            toolTip1.Popup += toolTip1_Popup;
            // 
            // textBox17
            // 
            textBox17.ForeColor = SystemColors.ControlText;
            textBox17.Location = new Point(1001, 39);
            textBox17.Margin = new Padding(3, 2, 3, 2);
            textBox17.Name = "textBox17";
            textBox17.Size = new Size(46, 20);
            textBox17.TabIndex = 10;
            textBox17.Text = "1";
            toolTip1.SetToolTip(textBox17, resources.GetString("textBox17.ToolTip"));
            textBox17.TextChanged += textBox17_TextChanged;
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { toolStripMenuItem1, xóaĐăngKýToolStripMenuItem, chọnTấtCảToolStripMenuItem });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new Size(229, 70);
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] { chỉXóaPhânLớpĐắpToolStripMenuItem, xóaTấtCảToolStripMenuItem });
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(228, 22);
            toolStripMenuItem1.Text = "Xóa dữ liệu mặt cắt đã chọn";
            // 
            // chỉXóaPhânLớpĐắpToolStripMenuItem
            // 
            chỉXóaPhânLớpĐắpToolStripMenuItem.Name = "chỉXóaPhânLớpĐắpToolStripMenuItem";
            chỉXóaPhânLớpĐắpToolStripMenuItem.Size = new Size(239, 22);
            chỉXóaPhânLớpĐắpToolStripMenuItem.Text = "Xóa phân lớp đắp";
            chỉXóaPhânLớpĐắpToolStripMenuItem.Click += chỉXóaPhânLớpĐắpToolStripMenuItem_Click;
            // 
            // xóaTấtCảToolStripMenuItem
            // 
            xóaTấtCảToolStripMenuItem.Name = "xóaTấtCảToolStripMenuItem";
            xóaTấtCảToolStripMenuItem.Size = new Size(239, 22);
            xóaTấtCảToolStripMenuItem.Text = "Xóa đường bao + phân lớp đắp";
            xóaTấtCảToolStripMenuItem.Click += xóaTấtCảToolStripMenuItem_Click;
            // 
            // xóaĐăngKýToolStripMenuItem
            // 
            xóaĐăngKýToolStripMenuItem.Name = "xóaĐăngKýToolStripMenuItem";
            xóaĐăngKýToolStripMenuItem.Size = new Size(228, 22);
            xóaĐăngKýToolStripMenuItem.Text = "Xóa đăng ký mặt cắt đã chọn";
            xóaĐăngKýToolStripMenuItem.Click += xóaĐăngKýToolStripMenuItem_Click;
            // 
            // chọnTấtCảToolStripMenuItem
            // 
            chọnTấtCảToolStripMenuItem.Name = "chọnTấtCảToolStripMenuItem";
            chọnTấtCảToolStripMenuItem.Size = new Size(228, 22);
            chọnTấtCảToolStripMenuItem.Text = "Chọn tất cả";
            chọnTấtCảToolStripMenuItem.Click += chọnTấtCảToolStripMenuItem_Click;
            // 
            // button76
            // 
            button76.BackColor = Color.Transparent;
            button76.ForeColor = SystemColors.ControlText;
            button76.Location = new Point(579, 11);
            button76.Margin = new Padding(3, 2, 3, 2);
            button76.Name = "button76";
            button76.Size = new Size(125, 32);
            button76.TabIndex = 8;
            button76.Text = "Tạo đường hiện trạng";
            button76.UseVisualStyleBackColor = false;
            button76.Click += button76_Click;
            // 
            // comboBox15
            // 
            comboBox15.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox15.ForeColor = SystemColors.ControlText;
            comboBox15.FormattingEnabled = true;
            comboBox15.Location = new Point(619, 407);
            comboBox15.Margin = new Padding(3, 2, 3, 2);
            comboBox15.Name = "comboBox15";
            comboBox15.Size = new Size(91, 21);
            comboBox15.TabIndex = 14;
            // 
            // label109
            // 
            label109.AutoSize = true;
            label109.Location = new Point(566, 410);
            label109.Name = "label109";
            label109.Size = new Size(49, 13);
            label109.TabIndex = 15;
            label109.Text = "Làm tròn";
            // 
            // button88
            // 
            button88.BackColor = Color.Transparent;
            button88.ForeColor = SystemColors.ControlText;
            button88.Location = new Point(579, 53);
            button88.Margin = new Padding(3, 2, 3, 2);
            button88.Name = "button88";
            button88.Size = new Size(125, 32);
            button88.TabIndex = 8;
            button88.Text = "Tạo đường bao tổng";
            button88.UseVisualStyleBackColor = false;
            button88.Click += button88_Click;
            // 
            // button89
            // 
            button89.BackColor = Color.Transparent;
            button89.ForeColor = SystemColors.ControlText;
            button89.Location = new Point(718, 11);
            button89.Margin = new Padding(3, 2, 3, 2);
            button89.Name = "button89";
            button89.Size = new Size(125, 32);
            button89.TabIndex = 8;
            button89.Text = "Test";
            button89.UseVisualStyleBackColor = false;
            button89.Click += button89_Click;
            // 
            // label129
            // 
            label129.AutoSize = true;
            label129.Location = new Point(18, 441);
            label129.Name = "label129";
            label129.Size = new Size(278, 13);
            label129.TabIndex = 3;
            label129.Text = "[$] Nhận hoa hồng trọn đời lên đến 25% cùng ValmeNix.";
            // 
            // linkLabel28
            // 
            linkLabel28.AutoSize = true;
            linkLabel28.Location = new Point(301, 441);
            linkLabel28.Name = "linkLabel28";
            linkLabel28.Size = new Size(70, 13);
            linkLabel28.TabIndex = 3;
            linkLabel28.TabStop = true;
            linkLabel28.Text = "[Xem chi tiết]";
            linkLabel28.LinkClicked += linkLabel28_LinkClicked;
            // 
            // Form1
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = SystemColors.Control;
            ClientSize = new Size(544, 463);
            Controls.Add(groupBox1);
            Controls.Add(checkBox5);
            Controls.Add(groupBox8);
            Controls.Add(checkBox3);
            Controls.Add(linkLabel28);
            Controls.Add(label129);
            Controls.Add(radioButton5);
            Controls.Add(textBox13);
            Controls.Add(button13);
            Controls.Add(textBox17);
            Controls.Add(groupBox10);
            Controls.Add(groupBox7);
            Controls.Add(label109);
            Controls.Add(comboBox15);
            Controls.Add(label89);
            Controls.Add(button77);
            Controls.Add(label90);
            Controls.Add(button58);
            Controls.Add(button49);
            Controls.Add(groupBox26);
            Controls.Add(groupBox23);
            Controls.Add(label23);
            Controls.Add(button89);
            Controls.Add(button88);
            Controls.Add(button76);
            Controls.Add(label6);
            Controls.Add(label19);
            Controls.Add(label28);
            Controls.Add(label22);
            Controls.Add(label9);
            Controls.Add(button24);
            Controls.Add(label29);
            Controls.Add(label18);
            Controls.Add(label21);
            Controls.Add(tabControl1);
            Controls.Add(button23);
            Controls.Add(label24);
            Controls.Add(label17);
            Controls.Add(button28);
            Controls.Add(label20);
            Controls.Add(button22);
            Controls.Add(groupBox25);
            Controls.Add(label16);
            Controls.Add(button25);
            Controls.Add(button17);
            Controls.Add(label26);
            Controls.Add(label25);
            Controls.Add(button27);
            Controls.Add(label27);
            Controls.Add(button26);
            Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, 163);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form1";
            Text = "IxtaZa - Phần mềm phân lớp đất đắp - V1.0 Free";
            FormClosing += Form1_FormClosing;
            Load += Form1_Load;
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            groupBox12.ResumeLayout(false);
            groupBox19.ResumeLayout(false);
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            groupBox6.ResumeLayout(false);
            groupBox6.PerformLayout();
            groupBox2.ResumeLayout(false);
            tabPage8.ResumeLayout(false);
            tabPage8.PerformLayout();
            groupBox36.ResumeLayout(false);
            groupBox35.ResumeLayout(false);
            groupBox31.ResumeLayout(false);
            groupBox31.PerformLayout();
            groupBox30.ResumeLayout(false);
            groupBox29.ResumeLayout(false);
            groupBox13.ResumeLayout(false);
            groupBox14.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            groupBox22.ResumeLayout(false);
            groupBox22.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            groupBox33.ResumeLayout(false);
            groupBox33.PerformLayout();
            groupBox34.ResumeLayout(false);
            groupBox34.PerformLayout();
            groupBox27.ResumeLayout(false);
            groupBox27.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox9.ResumeLayout(false);
            groupBox9.PerformLayout();
            groupBox24.ResumeLayout(false);
            groupBox24.PerformLayout();
            tabPage4.ResumeLayout(false);
            tabPage4.PerformLayout();
            tabPage7.ResumeLayout(false);
            tabPage7.PerformLayout();
            groupBox28.ResumeLayout(false);
            groupBox28.PerformLayout();
            groupBox11.ResumeLayout(false);
            groupBox11.PerformLayout();
            tabPage6.ResumeLayout(false);
            tabPage6.PerformLayout();
            groupBox32.ResumeLayout(false);
            groupBox21.ResumeLayout(false);
            groupBox21.PerformLayout();
            groupBox20.ResumeLayout(false);
            groupBox20.PerformLayout();
            tabPage9.ResumeLayout(false);
            tabPage9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDown1).EndInit();
            tabPage5.ResumeLayout(false);
            groupBox18.ResumeLayout(false);
            groupBox18.PerformLayout();
            groupBox15.ResumeLayout(false);
            groupBox15.PerformLayout();
            groupBox16.ResumeLayout(false);
            groupBox16.PerformLayout();
            groupBox17.ResumeLayout(false);
            groupBox17.PerformLayout();
            groupBox7.ResumeLayout(false);
            groupBox7.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox8.ResumeLayout(false);
            groupBox10.ResumeLayout(false);
            groupBox23.ResumeLayout(false);
            groupBox23.PerformLayout();
            groupBox26.ResumeLayout(false);
            groupBox26.PerformLayout();
            groupBox25.ResumeLayout(false);
            groupBox25.PerformLayout();
            contextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
