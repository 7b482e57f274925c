using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pub_Control
{
    public partial class frmDownMenu_yt
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.grdMain = new DataGridView();
            this.timer1 = new Timer(this.components);
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.txtHStdPrice = new TextBox();
            this.textBox1 = new TextBox();
            this.label2 = new Label();
            this.textBox2 = new TextBox();
            this.label3 = new Label();
            ((ISupportInitialize)(this.grdMain)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdMain
            // 
            this.grdMain.AllowUserToAddRows = false;
            this.grdMain.AllowUserToDeleteRows = false;
            this.grdMain.BackgroundColor = Color.White;
            this.grdMain.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMain.Dock = DockStyle.Fill;
            this.grdMain.Location = new Point(0, 41);
            this.grdMain.Name = "grdMain";
            this.grdMain.ReadOnly = true;
            this.grdMain.RowTemplate.Height = 23;
            this.grdMain.Size = new Size(513, 263);
            this.grdMain.TabIndex = 0;
            this.grdMain.DoubleClick += new System.EventHandler(this.grdMain_DoubleClick);
            this.grdMain.KeyDown += new KeyEventHandler(this.grdMain_KeyDown);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.textBox2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.txtHStdPrice);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(513, 41);
            this.panel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "面价";
            // 
            // txtHStdPrice
            // 
            this.txtHStdPrice.Location = new Point(43, 12);
            this.txtHStdPrice.Name = "txtHStdPrice";
            this.txtHStdPrice.Size = new Size(79, 21);
            this.txtHStdPrice.TabIndex = 1;
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(187, 11);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(85, 21);
            this.textBox1.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(128, 12);
            this.label2.Name = "label2";
            this.label2.Size = new Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "最近售价";
            // 
            // textBox2
            // 
            this.textBox2.Location = new Point(338, 11);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(81, 21);
            this.textBox2.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(291, 11);
            this.label3.Name = "label3";
            this.label3.Size = new Size(41, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "总库存";
            // 
            // frmDownMenu_yt
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(513, 304);
            this.Controls.Add(this.grdMain);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmDownMenu_yt";
            this.Text = "frmDownMenu_yt";
            this.Load += new System.EventHandler(this.frmDownMenu_yt_Load);
            ((ISupportInitialize)(this.grdMain)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private Timer timer1;
        public DataGridView grdMain;
        private Panel panel1;
        private TextBox textBox2;
        private Label label3;
        private TextBox textBox1;
        private Label label2;
        private TextBox txtHStdPrice;
        private Label label1;
    }
}
