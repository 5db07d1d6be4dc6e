using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;
using static SMS_ExcelAddIn.Tests.AddIn;
using Excel = Microsoft.Office.Interop.Excel;

namespace SMS_ExcelAddIn.Tests
{
    public class SmsTests
    {
        /// <summary>
        /// Each entry pairs a mobile from column B with the template filled from columns A and C of
        /// the same row.
        /// </summary>
        private static readonly string[] Rows = { "4790000001: Hello Anna in Oslo", "4790000002: Hello Bjorn in Bergen", "4790000003: Hello Carl in Tromso" };

        private static void Fill(Form form, string startRow, string endRow)
        {
            Find<TextBox>(form, "Msg").Text = "Hello #A# in #C#";
            Find<TextBox>(form, "txtst").Text = startRow;
            Find<TextBox>(form, "txtend").Text = endRow;
            Find<ComboBox>(form, "comboBox").SelectedItem = 'B';
        }

        private static DataRowCollection Outbox()
        {
            return new FileSMSData().ReadData().Tables["Outbox"].Rows;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SendSendsEachRowOfTheRangeNowOrLaterAndEmptiesTheOutbox(bool later)
        {
            Reset();
            new LoginClass().validateLogin("demo", "demo123");
            DateTime picked = new DateTime(2030, 1, 2, 10, 30, 0);
            string[] messages = null;
            string printed = Printed(() => messages = Run(() => Menu("Send SMS").Execute(), form =>
            {
                // A reversed range must refuse with one message and send nothing, since only three
                // sent lines are expected afterwards.
                Fill(form, "4", "2");
                Click(form, "btnsend");
                Fill(form, "2", "4");
                Find<RadioButton>(form, "radiolater").Checked = later;
                Find<DateTimePicker>(form, "DatePicker").Value = picked.Date;
                // The hour and minute lists are chosen by index, and the test takes index 10 to
                // mean 10 hours and index 30 to mean 30 minutes.
                Find<ComboBox>(form, "lstHrs").SelectedIndex = picked.Hour;
                Find<ComboBox>(form, "lstMins").SelectedIndex = picked.Minute;
                Click(form, "btnsend");
            }).ToArray());
            Assert.Equal(new[] { "End Row cannot be Less than Start Row" }, messages);
            // The text is trimmed because Console.WriteLine ends lines with "\r\n" on Windows, and
            // "." still matches the "\r".
            var sent = Regex.Matches(printed, "sent from ACME to (.*) at (.*): (.*)").Cast<Match>().ToArray();
            Assert.Equal(Rows, sent.Select(m => m.Groups[1].Value + ": " + m.Groups[3].Value.TrimEnd()));
            // A later send must pass the picked local time as Unix seconds, and an immediate send
            // must pass 0. For example, at a local offset of +01:00, 2030-01-02 10:30 is 09:30
            // UTC, which gives 1893576600.
            long time = later ? new DateTimeOffset(picked, TimeZoneInfo.Local.GetUtcOffset(picked)).ToUnixTimeSeconds() : 0;
            Assert.All(sent, m => Assert.Equal(time.ToString(), m.Groups[2].Value));
            Assert.Empty(Outbox());
        }

        [Fact]
        public void PreviewRefusesAFractionalRowAndShowsEachRowsNumberAndFilledMessage()
        {
            Reset();
            new LoginClass().validateLogin("demo", "demo123");
            string[] shown = null;
            var messages = Run(() => Menu("Send SMS").Execute(), form =>
            {
                // Run hands every add-in form to this one handler, so the preview window is told
                // apart by its type, read and closed.
                if (form is PrvForm)
                {
                    shown = Find<DataGridView>(form, "grdPreview").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + ": " + r.Cells[1].Value).ToArray();
                    form.Close();
                    return;
                }
                // "2.5" is refused with "Enter Valid Number in Start Box" and opens no preview.
                // Only the second click's preview fills shown, and btncancel closes the send form
                // so the menu call returns.
                Fill(form, "2.5", "4");
                Click(form, "btnPreview");
                Fill(form, "2", "4");
                Click(form, "btnPreview");
                Click(form, "btncancel");
            });
            Assert.Equal(new[] { "Enter Valid Number in Start Box" }, messages);
            Assert.Equal(Rows, shown);
        }

        [Fact]
        public void FailedSendKeepsTheMessagesInTheOutboxWhichListsThem()
        {
            Reset();
            new LoginClass().validateLogin("demo", "demo123");
            UseProxyPort(DeadPort());
            var messages = Run(() => Menu("Send SMS").Execute(), form =>
            {
                Fill(form, "2", "4");
                Click(form, "btnsend");
            });
            // Only the last message is checked, because the failure is the final box the send
            // shows.
            Assert.Equal("Internet Connection Failed", messages.Last());
            DataTable listed = null;
            Run(() => Menu("Message Outbox").Execute(), form =>
            {
                listed = (DataTable)Find<DataGridView>(form, "grdOutbox").DataSource;
                form.Close();
            });
            Assert.Equal(Rows, listed.Rows.Cast<DataRow>().Select(r => r["Mobile"] + ": " + r["Message"]));
        }

        [Theory]
        [InlineData(DialogResult.Yes)]
        [InlineData(DialogResult.No)]
        public void LoginWithUnsentMessagesSendsThemOnYesAndEmptiesTheOutboxOnNo(DialogResult reply)
        {
            Reset();
            // The template is saved for rows 2 to 4 before anyone logs in. On login, the reply
            // given to the box decides whether they are sent: three lines are printed on Yes and
            // none on No, and the outbox ends up empty either way.
            new FileSMSData("Hello #A# in #C#", 2, 4, "B", "ACME", "0").saveMsg();
            string[] messages = null;
            string printed = Printed(() => messages = Run(() => Menu("Login").Execute(), form =>
            {
                Find<TextBox>(form, "txtUserName").Text = "demo";
                Find<TextBox>(form, "txtPassword").Text = "demo123";
                Click(form, "btnLogin");
            }, reply).ToArray());
            Assert.Equal(new[] { "User has Some Messages in OutBox, System is sending it Now." }, messages);
            Assert.Equal(reply == DialogResult.Yes ? 3 : 0, Regex.Matches(printed, "sent from").Count);
            Assert.Empty(Outbox());
        }

        [Fact]
        public void SaveMsgAddsOneMessageForEachRowWithItsPlaceholdersFilled()
        {
            Reset();
            // #A#, #B# and #C# take row 3's and row 4's cells. Lowercase #a# is left as is, and
            // #Z# becomes empty, so the text ends in a comma. Each outbox row is mobile, message,
            // sender and time.
            new FileSMSData("#A#,#B#,#C#,#a#,#Z#", 3, 4, "B", "ACME", "1893580200").saveMsg();
            Assert.Equal(new[] { "4790000002|Bjorn,4790000002,Bergen,#a#,|ACME|1893580200", "4790000003|Carl,4790000003,Tromso,#a#,|ACME|1893580200" },
                Outbox().Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }

        [Fact]
        public void ProviderRefusalStopsSendingAndKeepsTheUnsentMessages()
        {
            Reset();
            new LoginClass().validateLogin("small", "small123");
            new FileSMSData(new string('x', 161), 2, 3, "B", "Shop", "0").saveMsg();
            Exception refusal = Assert.Throws<Exception>(() => new SendMsgClass().sendMsg());
            Assert.Equal("refused: credit balance too low", refusal.Message);
            Assert.Equal(2, Outbox().Count);
        }
    }
}
