/*
 * Lets the user write one SMS text and send it to mobile numbers held in a range of rows on the
 * active Excel worksheet. On load it fills the sender list from the saved sender XML. It also
 * offers the sheet's header columns, from A to at most K, both as placeholders to put in the text
 * and as the column that holds the mobile numbers. Send and Preview check the start and end rows
 * the same way. Send then hides the form and shows a wait dialog on a second thread. It hands the
 * message to FileSMSData and SendMsgClass, then closes the dialog before closing itself.
 */
using System;
using System.Net;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Office.Tools.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using System.Web;

namespace SMS_ExcelAddIn
{
    /// <summary>
    /// SendSMSForm Holds the Functionalities and works according to its user friendly actions.
    /// Using this form user can send messages to different mobile numbers available in an excel sheet.
    /// </summary>
    public class SendSMSForm : Form
    {
        private System.ComponentModel.IContainer components;
        private GroupBox GenGroupBox;
        private TextBox Msg;
        private Label Sender;
        private Label labeltxt;
        private ComboBox CBSender;
        private Label lblCntr;
        private Label lbl;
        private Button btncancel;
        private Button btnsend;
        private ComboBox comboBox;
        private Label label1;
        private TextBox txtend;
        private TextBox txtst;
        private Label labelend;
        private Label labelst;
        private Button btnCols;
        private ListBox Cols;
        private RadioButton radionow;
        private RadioButton radiolater;
        private DateTimePicker DatePicker;
        private Label lblTime;
        private ComboBox lstMins;
        private ComboBox lstHrs;
        private Button btnPreview;
        private Label label2;
        /// <summary>
        /// Disposes the controls.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control inside one group box and wires up the event handlers. The hour list
        /// holds "00" to "23" and the minute list "00" to "59". btnsend_Click turns these strings
        /// into numbers with Convert.ToInt32. The length limit on the message is enforced by
        /// Msg_TextChanged, not by this setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.GenGroupBox = new GroupBox();
            this.label2 = new Label();
            this.btnPreview = new Button();
            this.lstMins = new ComboBox();
            this.lstHrs = new ComboBox();
            this.lblTime = new Label();
            this.DatePicker = new DateTimePicker();
            this.radiolater = new RadioButton();
            this.radionow = new RadioButton();
            this.Sender = new Label();
            this.labeltxt = new Label();
            this.CBSender = new ComboBox();
            this.lblCntr = new Label();
            this.lbl = new Label();
            this.btncancel = new Button();
            this.btnsend = new Button();
            this.comboBox = new ComboBox();
            this.label1 = new Label();
            this.txtend = new TextBox();
            this.txtst = new TextBox();
            this.labelend = new Label();
            this.labelst = new Label();
            this.btnCols = new Button();
            this.Cols = new ListBox();
            this.Msg = new TextBox();
            this.GenGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // GenGroupBox
            // 
            this.GenGroupBox.Controls.Add(this.label2);
            this.GenGroupBox.Controls.Add(this.btnPreview);
            this.GenGroupBox.Controls.Add(this.lstMins);
            this.GenGroupBox.Controls.Add(this.lstHrs);
            this.GenGroupBox.Controls.Add(this.lblTime);
            this.GenGroupBox.Controls.Add(this.DatePicker);
            this.GenGroupBox.Controls.Add(this.radiolater);
            this.GenGroupBox.Controls.Add(this.radionow);
            this.GenGroupBox.Controls.Add(this.Sender);
            this.GenGroupBox.Controls.Add(this.labeltxt);
            this.GenGroupBox.Controls.Add(this.CBSender);
            this.GenGroupBox.Controls.Add(this.lblCntr);
            this.GenGroupBox.Controls.Add(this.lbl);
            this.GenGroupBox.Controls.Add(this.btncancel);
            this.GenGroupBox.Controls.Add(this.btnsend);
            this.GenGroupBox.Controls.Add(this.comboBox);
            this.GenGroupBox.Controls.Add(this.label1);
            this.GenGroupBox.Controls.Add(this.txtend);
            this.GenGroupBox.Controls.Add(this.txtst);
            this.GenGroupBox.Controls.Add(this.labelend);
            this.GenGroupBox.Controls.Add(this.labelst);
            this.GenGroupBox.Controls.Add(this.btnCols);
            this.GenGroupBox.Controls.Add(this.Cols);
            this.GenGroupBox.Controls.Add(this.Msg);
            this.GenGroupBox.Location = new System.Drawing.Point(12, 12);
            this.GenGroupBox.Name = "GenGroupBox";
            this.GenGroupBox.Size = new System.Drawing.Size(440, 527);
            this.GenGroupBox.TabIndex = 1;
            this.GenGroupBox.TabStop = false;
            this.GenGroupBox.Text = "Send SMS";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(37, 296);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(231, 13);
            this.label2.TabIndex = 46;
            this.label2.Text = "        SMS Balance Deduct as per SMS Length.";
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new System.Drawing.Point(311, 474);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(75, 23);
            this.btnPreview.TabIndex = 45;
            this.btnPreview.Text = "Preview";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // lstMins
            // 
            this.lstMins.FormattingEnabled = true;
            this.lstMins.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59"});
            this.lstMins.Location = new System.Drawing.Point(321, 442);
            this.lstMins.Name = "lstMins";
            this.lstMins.Size = new System.Drawing.Size(51, 21);
            this.lstMins.TabIndex = 44;
            // 
            // lstHrs
            // 
            this.lstHrs.FormattingEnabled = true;
            this.lstHrs.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23"});
            this.lstHrs.Location = new System.Drawing.Point(246, 442);
            this.lstHrs.Name = "lstHrs";
            this.lstHrs.Size = new System.Drawing.Size(50, 21);
            this.lstHrs.TabIndex = 43;
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(196, 445);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(30, 13);
            this.lblTime.TabIndex = 40;
            this.lblTime.Text = "Time";
            // 
            // DatePicker
            // 
            this.DatePicker.Location = new System.Drawing.Point(199, 402);
            this.DatePicker.Name = "DatePicker";
            this.DatePicker.Size = new System.Drawing.Size(200, 20);
            this.DatePicker.TabIndex = 37;
            // 
            // radiolater
            // 
            this.radiolater.AutoSize = true;
            this.radiolater.Location = new System.Drawing.Point(130, 405);
            this.radiolater.Name = "radiolater";
            this.radiolater.Size = new System.Drawing.Size(49, 17);
            this.radiolater.TabIndex = 36;
            this.radiolater.Tag = "Grp";
            this.radiolater.Text = "Later";
            this.radiolater.UseVisualStyleBackColor = true;
            this.radiolater.CheckedChanged += new System.EventHandler(this.radiolater_CheckedChanged);
            // 
            // radionow
            // 
            this.radionow.AutoSize = true;
            this.radionow.Location = new System.Drawing.Point(31, 405);
            this.radionow.Name = "radionow";
            this.radionow.Size = new System.Drawing.Size(75, 17);
            this.radionow.TabIndex = 35;
            this.radionow.Tag = "Grp";
            this.radionow.Text = "Send Now";
            this.radionow.UseVisualStyleBackColor = true;
            this.radionow.CheckedChanged += new System.EventHandler(this.radionow_CheckedChanged);
            // 
            // Sender
            // 
            this.Sender.AutoSize = true;
            this.Sender.Location = new System.Drawing.Point(31, 33);
            this.Sender.Name = "Sender";
            this.Sender.Size = new System.Drawing.Size(41, 13);
            this.Sender.TabIndex = 34;
            this.Sender.Text = "Sender";
            // 
            // labeltxt
            // 
            this.labeltxt.AutoSize = true;
            this.labeltxt.Location = new System.Drawing.Point(32, 279);
            this.labeltxt.Name = "labeltxt";
            this.labeltxt.Size = new System.Drawing.Size(212, 13);
            this.labeltxt.TabIndex = 33;
            this.labeltxt.Text = "Note: Max Limit to send a message is 1065.";
            // 
            // CBSender
            // 
            this.CBSender.FormattingEnabled = true;
            this.CBSender.Location = new System.Drawing.Point(106, 26);
            this.CBSender.Name = "CBSender";
            this.CBSender.Size = new System.Drawing.Size(121, 21);
            this.CBSender.TabIndex = 31;
            this.CBSender.SelectedIndexChanged += new System.EventHandler(this.CBSender_SelectedIndexChanged);
            // 
            // lblCntr
            // 
            this.lblCntr.AutoSize = true;
            this.lblCntr.Location = new System.Drawing.Point(114, 252);
            this.lblCntr.Name = "lblCntr";
            this.lblCntr.Size = new System.Drawing.Size(13, 13);
            this.lblCntr.TabIndex = 30;
            this.lblCntr.Text = "0";
            this.lblCntr.Click += new System.EventHandler(this.lblCntr_Click);
            // 
            // lbl
            // 
            this.lbl.AutoSize = true;
            this.lbl.Location = new System.Drawing.Point(31, 252);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(87, 13);
            this.lbl.TabIndex = 29;
            this.lbl.Text = "Message Count: ";
            // 
            // btncancel
            // 
            this.btncancel.Location = new System.Drawing.Point(188, 474);
            this.btncancel.Name = "btncancel";
            this.btncancel.Size = new System.Drawing.Size(75, 23);
            this.btncancel.TabIndex = 28;
            this.btncancel.Text = "Cancel";
            this.btncancel.UseVisualStyleBackColor = true;
            this.btncancel.Click += new System.EventHandler(this.btncancel_Click);
            // 
            // btnsend
            // 
            this.btnsend.Location = new System.Drawing.Point(65, 474);
            this.btnsend.Name = "btnsend";
            this.btnsend.Size = new System.Drawing.Size(75, 23);
            this.btnsend.TabIndex = 27;
            this.btnsend.Text = "Send";
            this.btnsend.UseVisualStyleBackColor = true;
            this.btnsend.Click += new System.EventHandler(this.btnsend_Click);
            // 
            // comboBox
            // 
            this.comboBox.FormattingEnabled = true;
            this.comboBox.Location = new System.Drawing.Point(204, 367);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(121, 21);
            this.comboBox.TabIndex = 26;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 373);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 13);
            this.label1.TabIndex = 25;
            this.label1.Text = "Enter Mobile Number Column";
            // 
            // txtend
            // 
            this.txtend.Location = new System.Drawing.Point(246, 334);
            this.txtend.Name = "txtend";
            this.txtend.Size = new System.Drawing.Size(77, 20);
            this.txtend.TabIndex = 24;
            // 
            // txtst
            // 
            this.txtst.Location = new System.Drawing.Point(89, 337);
            this.txtst.Name = "txtst";
            this.txtst.Size = new System.Drawing.Size(77, 20);
            this.txtst.TabIndex = 23;
            // 
            // labelend
            // 
            this.labelend.AutoSize = true;
            this.labelend.Location = new System.Drawing.Point(185, 337);
            this.labelend.Name = "labelend";
            this.labelend.Size = new System.Drawing.Size(51, 13);
            this.labelend.TabIndex = 22;
            this.labelend.Text = "End Row";
            // 
            // labelst
            // 
            this.labelst.AutoSize = true;
            this.labelst.Location = new System.Drawing.Point(28, 342);
            this.labelst.Name = "labelst";
            this.labelst.Size = new System.Drawing.Size(54, 13);
            this.labelst.TabIndex = 21;
            this.labelst.Text = "Start Row";
            // 
            // btnCols
            // 
            this.btnCols.Location = new System.Drawing.Point(266, 227);
            this.btnCols.Name = "btnCols";
            this.btnCols.Size = new System.Drawing.Size(120, 23);
            this.btnCols.TabIndex = 19;
            this.btnCols.Text = "Select Column";
            this.btnCols.UseVisualStyleBackColor = true;
            this.btnCols.Click += new System.EventHandler(this.btnCols_Click);
            // 
            // Cols
            // 
            this.Cols.FormattingEnabled = true;
            this.Cols.Location = new System.Drawing.Point(266, 26);
            this.Cols.Name = "Cols";
            this.Cols.Size = new System.Drawing.Size(120, 186);
            this.Cols.TabIndex = 18;
            // 
            // Msg
            // 
            this.Msg.Location = new System.Drawing.Point(31, 65);
            this.Msg.MaxLength = 0;
            this.Msg.Multiline = true;
            this.Msg.Name = "Msg";
            this.Msg.Size = new System.Drawing.Size(196, 179);
            this.Msg.TabIndex = 17;
            this.Msg.TextChanged += new System.EventHandler(this.Msg_TextChanged);
            // 
            // SendSMSForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 594);
            this.Controls.Add(this.GenGroupBox);
            this.Name = "SendSMSForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SendSMSForm";
            this.Load += new System.EventHandler(this.SendSMSForm_Load);
            this.GenGroupBox.ResumeLayout(false);
            this.GenGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        
        /// <summary>
        /// Invokation of interface generated.
        /// </summary>
        public SendSMSForm()
        {
            InitializeComponent();
           
        }

        /// <summary>
        /// Button click event to cancel the actions of SendSMSForm.
        /// </summary>
        /// <param name="sender">Accepts source of form.</param>
        /// <param name="e">Accepts press event.</param>
        private void btncancel_Click(object sender, EventArgs e)
        {
            // Dispose follows Close so the form's resources are freed at once. Every path that
            // ends a send does the same.
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Load Event handler set the values of form
        /// </summary>
        /// <param name="sender">Source of Form</param>
        /// <param name="e">Form Load Event</param>
        private void SendSMSForm_Load(object sender, EventArgs e)
        {
            FileSenderList objSenderList = new FileSenderList();
            this.CBSender.DisplayMember = "DispName";
            this.CBSender.ValueMember = "DispName";
            // Binds to the "List" table written by FileSenderList.writeOnLogin, which has one
            // DispName row per sender. Display and value are both DispName, so SelectedValue later
            // gives the sender text itself.
            this.CBSender.DataSource = objSenderList.ReadData().Tables["List"];
            // Index 0 can only be set when the sender list has at least one row.
            this.CBSender.SelectedIndex = 0;
            Excel.Worksheet xlWorksheet = (Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
            Excel.Range Cells_used = xlWorksheet.get_Range("A1",Type.Missing);
            // get_End(xlToRight) stops at the last filled cell before a gap in row 1. For example,
            // headers in A1:D1 give the range A1:D1 and a count of 4.
            Cells_used = Cells_used.get_Range("A1", Cells_used.get_End(Excel.XlDirection.xlToRight));
            int Columns = Cells_used.Columns.Count;
            char[] letters = new char[Columns];
            // j runs over the character codes for 'A' to 'K'. A sheet with 4 header columns offers
            // A to D, and one with 15 offers only A to K.
            for (int i = 0, j = 65; i < Columns && j<=75; i++, j++)
            {
                letters[i] = (char)j;
                this.Cols.Items.Add(letters[i]);
                this.comboBox.Items.Add(letters[i]);
            }
            // Both lists always contain at least 'A', because the measured range starts at A1.
            this.Cols.SelectedIndex = 0;
            this.comboBox.SelectedIndex = 0;
            // Checking this raises radionow_CheckedChanged, which disables the date and time
            // pickers until Later is picked.
            this.radionow.Checked = true;
            // Preselecting "00" means the hour and minute lists never give a null SelectedItem
            // when the send time is built.
            this.lstHrs.SelectedIndex = 0;
            this.lstMins.SelectedIndex = 0;
        }

        /// <summary>
        /// Button click event to Select Column
        /// </summary>
        /// <param name="sender">form accepts focus of buttion click event.</param>
        /// <param name="e">click event</param>
        private void btnCols_Click(object sender, EventArgs e)
        {
            // Adds the chosen column letter wrapped in '#' to the end of the text. For example,
            // "Hi " with column B picked becomes "Hi #B#".
            this.Msg.Text = this.Msg.Text + "#" + this.Cols.SelectedItem.ToString() + "#";
            this.Msg.Focus();
            // Puts the caret after the inserted token so typing continues at the end.
            this.Msg.Select(this.Msg.Text.Length, 0);
        }

        /// <summary>
        /// TextBox Event Handler works while changing the text in the textbox.
        /// </summary>
        /// <param name="sender">Accepts TextBox Event.</param>
        /// <param name="e">Ontext Change</param>
        private void Msg_TextChanged(object sender, EventArgs e)
        {
            int cntr = this.Msg.Text.Length;
            // Pasting 1,100 characters leaves the first 1,065. Setting Text raises this handler
            // again, but at 1,065 the check fails, so it runs only once more.
            if (cntr >= 1066)
                this.Msg.Text = this.Msg.Text.Substring(0, 1065);            
            this.lblCntr.Text = this.Msg.Text.Length.ToString();
        }

        /// <summary>
        /// Send Click Event handler.
        /// Handling the Exceptions while sending the message,And also Progress bar Waiting Screen Form has codes for Sending the messages.
        /// </summary>
        /// <param name="sender">Send Buttion Click Event Sender.</param>
        /// <param name="e">Send Click Event</param>
        private void btnsend_Click(object sender, EventArgs e)
        {
            #region Validation of Start and End Box
            // Each check runs on its own and shows its own box, so one click can raise several
            // messages. Error only records that at least one check failed.
            bool Error = false;
            bool Success;
            int StartResult; int EndResult;

            // Rows are parsed as whole numbers, as Convert.ToInt32 reads them later, so text like
            // "2.5" is refused here.
            Success = int.TryParse(this.txtst.Text.Trim(), out StartResult);
            if (!Success)
            {
                MessageBox.Show("        Enter Valid Number in Start Box        ", "Error Message");
                Error = true;
            }

            // When TryParse fails it leaves the value at 0. The Success check stops a second,
            // misleading message about the row being below 1.
            if (StartResult < 1)
            {
                if (Success)
                {
                    MessageBox.Show("        Start Row has to Greater that 0        ", "Error Message");
                    Error = true;
                }
            }

            Success = int.TryParse(this.txtend.Text.Trim(), out EndResult);
            if (!Success)
            {
                MessageBox.Show("        Enter Valid Number in End Box        ", "Error Message");
                Error = true;
            }
            if (EndResult < 1)
            {
                if (Success)
                {
                    MessageBox.Show("        End Row has to Greater that 0        ", "Error Message");
                    Error = true;
                }
            }
            // Start 1 and end 100001 differ by 100000 and pass; an end of 100002 is refused.
            if((EndResult - StartResult) > 100000)
            {
                MessageBox.Show("        Please Note that user can send 100000 Messages in a request        ", "Error Message");
                Error = true;
            }

            // If both boxes fail to parse, both values are 0, so this and the range check stay
            // quiet and only the parse messages appear.
            if (EndResult < StartResult)
            {
                MessageBox.Show("        End Row cannot be Less than Start Row        ", "Error Message");
                Error = true;
            }
            #endregion

            if (!Error)
            {
                Thread backgrndThread = null;
                try
                {
                    
                    if (this.Msg.Text != "" && this.txtst.Text != "" && this.txtend.Text != "")
                    {
                        // Hiding this form first leaves only the wait dialog on screen while
                        // sending runs on this thread.
                        this.Hide();
                        backgrndThread = new Thread(new ThreadStart(startProcess));
                        // The wait dialog gets its own thread and message loop, so it keeps
                        // animating while this thread blocks in saveMsg and sendMsg.
                        backgrndThread.Start();
                        #region Epoch Timing
                        double seconds = 0;
                        // When Send Now is checked, seconds stays 0 and that is what is passed on.
                        if (this.radiolater.Checked)
                        {
                            DateTime sendDate = new DateTime(DatePicker.Value.Year, DatePicker.Value.Month, DatePicker.Value.Day,
                            Convert.ToInt32(lstHrs.SelectedItem), Convert.ToInt32(lstMins.SelectedItem), 0);
                            // The picked local time is turned into seconds since 1970-01-01 UTC by
                            // subtracting the local offset at the picked date; for example 10:00
                            // local at UTC+2 gives 08:00 UTC.
                            TimeSpan timeSpan = sendDate.Subtract(new DateTime(1970, 1, 1));
                            // The offset is taken for the picked date, not for today, so that
                            // date's daylight-saving rule applies.
                            TimeSpan timeSpanLocalOffset = TimeZoneInfo.Local.GetUtcOffset(sendDate);
                            seconds = (timeSpan - timeSpanLocalOffset).TotalSeconds;
                        }
                        #endregion
                        // Passes, in order: the text, the start row, the end row, the
                        // mobile-number column letter, the sender name and the send time as
                        // seconds text.
                        FileSMSData objSendMessage = new FileSMSData(this.Msg.Text, Convert.ToInt32(this.txtst.Text), 
                        Convert.ToInt32(this.txtend.Text), this.comboBox.SelectedItem.ToString(),
                        this.CBSender.SelectedValue.ToString(),seconds.ToString());
                        objSendMessage.saveMsg();
                        SendMsgClass obj = new SendMsgClass();
                        obj.sendMsg();
                        // Ending the wait closes its dialog; Join waits until that thread
                        // has finished before this form closes.
                        WaitMessageForm_Send.endWait();
                        // Join returns once the wait dialog's thread has ended, so the dialog is
                        // gone before this form closes.
                        backgrndThread.Join();
                        this.Close();
                        this.Dispose();
                    }
                    else if (this.Msg.Text == "")
                    {
                        MessageBox.Show("        Enter Text to Message        ", "Error Message");
                    }
                    else
                        if (this.txtst.Text == "")
                        {
                            MessageBox.Show("        Please Enter Start Row        ", "Error Message");
                        }
                        else
                            if (this.txtend.Text == "")
                            {
                                MessageBox.Show("        Please Enter End Row        ", "Error Message");
                            }
                }
                catch (WebException we)
                {                   
                    // A failed connection first ends the wait dialog and waits for its thread. Two
                    // messages follow, the exception text and then a general one, and the form
                    // closes.
                    WaitMessageForm_Send.endWait();
                    backgrndThread.Join();
                    MessageBox.Show(we.Message, "Internet Connection failed");
                    MessageBox.Show("     Internet Connection Failed      ", "Internet Connection");
                    this.Close();
                    this.Dispose();
                }
                catch (Exception ex)
                {
                    // Any other failure is cleaned up the same way, so the wait dialog never
                    // outlives the form.
                    WaitMessageForm_Send.endWait();
                    backgrndThread.Join();
                    MessageBox.Show(ex.Message, "General error");
                    MessageBox.Show("        Kindly Contact Admin, a system error has occured.        ", "System Error Message");
                    this.Close();
                    this.Dispose();
                }
            }
        }

        /// <summary>
        /// Starting the progress bar Screen.
        /// </summary>
        void startProcess()
        {
            // ShowDialog runs its own message loop on this worker thread, which keeps the dialog
            // alive until endWait is called.
            WaitMessageForm_Send waitForm = new WaitMessageForm_Send();
            waitForm.ShowDialog();
        }

        /// <summary>
        /// Radio Button setting to Update the fields in the form based on the selection.
        /// Disable date picker and time section
        /// </summary>
        /// <param name="sender">Form ontriggering radio button change event.</param>
        /// <param name="e">Radio button change event.</param>
        private void radionow_CheckedChanged(object sender, EventArgs e)
        {
            // This only reacts when Send Now becomes checked; becoming unchecked is handled when
            // Later's handler runs.
            if (this.radionow.Checked)
            {
                this.DatePicker.Enabled = false;
                this.lstHrs.Enabled = false;
                this.lstMins.Enabled = false;
            }
        }

        /// <summary>
        /// Radio Button setting to Update the fields in the form based on the selection.
        /// Enable date picker and time section.
        /// </summary>
        /// <param name="sender">Form ontriggering radio button checked change event.</param>
        /// <param name="e">Radio button change event.</param>
        private void radiolater_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radiolater.Checked)
            {
                this.DatePicker.Enabled = true;
                this.lstHrs.Enabled = true;
                this.lstMins.Enabled = true;
            }
        }

        /// <summary>
        /// PreView Click of button to show the sample messages which will be sent on the selected mobile numbers.
        /// </summary>
        /// <param name="sender">Form ontriggering Prv button click event</param>
        /// <param name="e">Click Event</param>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            #region Validation of Start and End Box
            // These checks and messages match btnsend_Click; a change to one should be made to
            // both.
            bool Error = false;
            bool Success;
            int StartResult; int EndResult;

            Success = int.TryParse(this.txtst.Text.Trim(), out StartResult);
            if (!Success)
            {
                MessageBox.Show("        Enter Valid Number in Start Box        ", "Error Message");
                Error = true;
            }

            if (StartResult < 1)
            {
                if (Success)
                {
                    MessageBox.Show("        Start Row has to Greater that 0        ", "Error Message");
                    Error = true;
                }
            }

            Success = int.TryParse(this.txtend.Text.Trim(), out EndResult);
            if (!Success)
            {
                MessageBox.Show("        Enter Valid Number in End Box        ", "Error Message");
                Error = true;
            }
            if (EndResult < 1)
            {
                if (Success)
                {
                    MessageBox.Show("        End Row has to Greater that 0        ", "Error Message");
                    Error = true;
                }
            }
            if ((EndResult - StartResult) > 100000)
            {
                MessageBox.Show("        Please Note that user can send 100000 Messages in a request        ", "Error Message");
                Error = true;
            }

            if (EndResult < StartResult)
            {
                MessageBox.Show("        End Row cannot be Less than Start Row        ", "Error Message");
                Error = true;
            }
            #endregion

            if (!Error)
            {
                PrvForm prvForm = new PrvForm();
                // The preview gets the same text, rows and mobile-number column that Send would
                // use, but no sender or time.
                prvForm.PrvFormData(this.Msg.Text, Convert.ToInt32(this.txtst.Text), Convert.ToInt32(this.txtend.Text), this.comboBox.SelectedItem.ToString());
                prvForm.ShowDialog();
                // A dialog shown with ShowDialog is not disposed when it closes, so it is disposed
                // here.
                prvForm.Dispose();
            }
        }

        /// <summary>
        /// Both empty handlers are wired in InitializeComponent, so removing either one means
        /// removing that wiring too.
        /// </summary>
        private void lblCntr_Click(object sender, EventArgs e)
        {

        }

        private void CBSender_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }


}
