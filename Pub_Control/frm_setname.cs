/*
 * A small dialog that collects one name: both buttons set isOk and hide the form instead of
 * closing it, so the caller can still read isOk and txtHName afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Pub_Control
{
    public class frm_SetName : Form
    {
        private Button cmdOK;
        private Button cmdCancel;
        private Label label1;
        public TextBox txtHName;
        /// <summary>
        /// Stays false until a button is clicked; only the OK button sets it to true.
        /// </summary>
        public bool isOk;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            cmdOK = new System.Windows.Forms.Button();
            cmdCancel = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            txtHName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            cmdOK.Location = new System.Drawing.Point(132, 63);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new System.Drawing.Size(61, 32);
            cmdOK.TabIndex = 0;
            cmdOK.Text = "确定";
            cmdOK.UseVisualStyleBackColor = true;
            cmdOK.Click += new System.EventHandler(cmdOK_Click);
            // 
            // cmdCancel
            // 
            cmdCancel.Location = new System.Drawing.Point(212, 63);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new System.Drawing.Size(61, 32);
            cmdCancel.TabIndex = 1;
            cmdCancel.Text = "取消";
            cmdCancel.UseVisualStyleBackColor = true;
            cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 18);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(47, 12);
            label1.TabIndex = 2;
            label1.Text = "名   称";
            // 
            // txtHName
            // 
            txtHName.Location = new System.Drawing.Point(74, 18);
            txtHName.Name = "txtHName";
            txtHName.Size = new System.Drawing.Size(178, 21);
            txtHName.TabIndex = 3;
            // 
            // frm_SetName
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 107);
            this.ControlBox = false;
            this.Controls.Add(txtHName);
            this.Controls.Add(label1);
            this.Controls.Add(cmdCancel);
            this.Controls.Add(cmdOK);
            this.Name = "frm_SetName";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "输入名称";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        public frm_SetName()
        {
            InitializeComponent();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            isOk = true;
            // Hiding rather than closing leaves the form and the text in txtHName available to the
            // caller.
            this.Visible = false;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            isOk = false;
            this.Visible = false;
        }
    }
}
