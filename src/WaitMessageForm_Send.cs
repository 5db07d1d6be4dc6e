/*
 * Shows a marquee "please wait" dialog while messages are sent, and lets another thread close it.
 * endWait only sets a static AutoResetEvent. A 100 ms timer on the dialog's own thread checks that
 * event without blocking and closes the form when it is set. The static event is shared by every
 * instance. A Set made while no dialog is open stays pending and closes the next dialog on its
 * first tick.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SMS_ExcelAddIn
{
    public class WaitMessageForm_Send : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private Label lblMsg;
        private ProgressBar prgBar;
        private System.Windows.Forms.Timer tmrEnd;
        private static readonly AutoResetEvent EndRequested = new AutoResetEvent(false);

        public WaitMessageForm_Send()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Closes the dialog from its own thread, which then ends. Aborting that thread instead
        /// leaves Mono's message loop stopped for every window.
        /// </summary>
        public static void endWait()
        {
            EndRequested.Set();
        }

        private void tmrEnd_Tick(object sender, EventArgs e)
        {
            // WaitOne(0) returns at once. A true result also resets the event, so one endWait
            // closes only one dialog.
            if (EndRequested.WaitOne(0))
            {
                this.Close();
            }
        }

        private void WaitMessageForm_Send_Load(object sender, EventArgs e)
        {
            // Disable close botton
            this.ControlBox = false;

            //Initialize Progress Bar
            this.prgBar.MarqueeAnimationSpeed = 85;
            this.prgBar.Style = ProgressBarStyle.Marquee;
            // The timer starts only once the form has loaded, so it ticks on the thread that shows
            // the dialog.
            this.tmrEnd.Start();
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
            this.lblMsg = new Label();
            this.prgBar = new ProgressBar();
            this.components = new System.ComponentModel.Container();
            this.tmrEnd = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tmrEnd
            // 
            this.tmrEnd.Interval = 100;
            this.tmrEnd.Tick += new System.EventHandler(this.tmrEnd_Tick);
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(102, 30);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(166, 13);
            this.lblMsg.TabIndex = 3;
            this.lblMsg.Text = "Please Wait....Sending Messages";
            // 
            // prgBar
            // 
            this.prgBar.Location = new System.Drawing.Point(43, 67);
            this.prgBar.Name = "prgBar";
            this.prgBar.Size = new System.Drawing.Size(273, 51);
            this.prgBar.TabIndex = 2;
            // 
            // WaitMessageForm_Send
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(359, 182);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.prgBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "WaitMessageForm_Send";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WaitMessageForm_Send";
            this.Load += new System.EventHandler(this.WaitMessageForm_Send_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
