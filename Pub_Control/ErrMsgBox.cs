/*
 * A fixed-size, always-on-top dialog, centred on screen, that shows text in the public multiline
 * txtHErrMsg box; its single button closes the form, and Dispose releases the designer component
 * container.
 */
using System;
using System.Windows.Forms;

namespace Pub_Control
{
    public class ErrMsgBox : System.Windows.Forms.Form
    {
        public System.Windows.Forms.TextBox txtHErrMsg;
        private System.Windows.Forms.Button cmdOK;
        private System.ComponentModel.IContainer components = null;

        public ErrMsgBox()
        {
            InitializeComponent();
        }

        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            // Close on a form opened with Show disposes it; on a modal form it hides the form
            // instead.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtHErrMsg = new System.Windows.Forms.TextBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtHErrMsg
            // 
            this.txtHErrMsg.Location = new System.Drawing.Point(12, 12);
            this.txtHErrMsg.Multiline = true;
            this.txtHErrMsg.Name = "txtHErrMsg";
            this.txtHErrMsg.Size = new System.Drawing.Size(488, 231);
            this.txtHErrMsg.TabIndex = 0;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(425, 249);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "确  定";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // ErrMsgBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(512, 284);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.txtHErrMsg);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrMsgBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "错误提示";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
