/*
 * Drives the Email window through the main window against a local SMTP server script whose
 * standard output is collected, then checks what reached it. It covers periodic mail, a schedule
 * resumed from saved settings, receivers without an @, the alarm threshold, a single send at a
 * time, failure counting and the provider list. Each test starts from an expected sensor reading
 * of 23.5 °C and 45 %RH.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using HUM232U.Properties;
using Xunit;

namespace HUM232U.Tests
{
    public class EmailTests : IDisposable
    {
        private readonly StringBuilder mails = new StringBuilder();
        private Process server;
        private TEMPer main;
        private Email email;

        public EmailTests()
        {
            // Every server certificate is accepted, so a TLS exchange with the local server is not
            // refused over its certificate.
            ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
            UI.Sensor("23.5 45");
        }

        public void Dispose()
        {
            // Windows close before the server is killed; xUnit calls Dispose after each test.
            UI.CloseAll();
            if (server != null)
                server.Kill();
        }

        // stubs/smtp_server.py on 127.0.0.1:25, its output gathered
        private void StartServer()
        {
            // UseShellExecute must be false for standard output to be redirected.
            ProcessStartInfo start = new ProcessStartInfo("/usr/bin/python3", UI.Stub("smtp_server.py")) { UseShellExecute = false, RedirectStandardOutput = true };
            server = Process.Start(start);
            // OutputDataReceived fires on another thread, so writes here and reads in Mails share
            // the lock.
            server.OutputDataReceived += (s, e) => { lock (mails) mails.AppendLine(e.Data); };
            server.BeginOutputReadLine();
            // Waits for the server's banner so the application cannot connect before it listens.
            Assert.True(Until(() => Mails.Contains("SMTP server on")));
        }

        private string Mails
        {
            get { lock (mails) return mails.ToString(); }
        }

        private bool Until(Func<bool> done)
        {
            // At most 150 pumps of 100 ms, about 15 s, with a final check after the loop.
            for (int i = 0; i < 150 && !done(); i++)
                UI.Pump(100);
            return done();
        }

        private void Open(string receiver)
        {
            main = UI.Main();
            UI.Click(main, "btnEmail");
            email = UI.Get<Email>(main, "email");
            // The sender name "sensor" and the domain in textBox5 give the address
            // sensor@localhost that the server later reports. ProviderListFillsHostAndDomain
            // expects textBox4 to hold the host and textBox5 the domain.
            UI.Get<TextBox>(email, "tbx_sendEMailName").Text = "sensor";
            UI.Get<TextBox>(email, "tbx_sendEMailPassword").Text = "secret";
            UI.Get<TextBox>(email, "textBox4").Text = "localhost";
            UI.Get<TextBox>(email, "textBox5").Text = "localhost";
            UI.Get<TextBox>(email, "tbx_receviceEmailName").Text = receiver;
            UI.Get<TextBox>(email, "tbx_receviceEmailName2").Text = "second@localhost";
            UI.Get<TextBox>(email, "tBx_sendName").Text = "Lab";
            UI.Get<TextBox>(email, "tbx_say").Text = "Readings";
            // An interval of 1 on the scroll bar, used with checkBox_1by1 for periodic sending.
            UI.Get<HScrollBar>(email, "hScrollBar_EmailInterval").Value = 1;
            UI.Click(email, "checkBox_Emailenable");
            UI.Click(email, "btn_applyemail");
        }

        [Fact]
        public void PeriodicMailCarriesTheReadingsToBothReceivers()
        {
            StartServer();
            Open("first@localhost");
            // Applying a valid setup logs "email running.." and stores the receiver in Settings.
            Assert.Contains("email running..", main.richTextBox_log.Text);
            Assert.Equal("first@localhost", Settings.Default.toemail);
            Assert.True(UI.Get<GroupBox>(email, "groupBox1").Enabled);
            UI.Click(email, "checkBox_1by1");
            Assert.True(Until(() => Mails.Contains("END")));
            Assert.Contains("MAIL from sensor@localhost to first@localhost second@localhost", Mails);
            // The subject has the temperature with two decimals, the humidity with none and the
            // sender name appended.
            Assert.Contains("Subject: TEMPerHUM: 23.50TEMP,45%RH Lab", Mails);
            // \r is stripped so line endings do not matter. DEWpoint 10.87 follows from 23.5 and
            // 45: g = 1.5538 - 0.7985 = 0.7553, and 237.7 * 0.7553 / 16.5147 ≈ 10.87.
            Assert.Contains("Readings:  \n" + TEMPer.vsensor.Time + "\nTemp:\t23.50\nMax:\t23.50\nMin:\t23.50\nAVG:\t23.50\nHUM:\t45.00\nDEWpoint:\t10.87", Mails.Replace("\r", ""));
            // The label's first number counts mails that went through (FailedMailsAreCounted
            // expects 0 first with no server); "2/2" is accepted in case a second mail has already
            // gone.
            Assert.True(Until(() => UI.Get<Label>(email, "lb_allmail").Text.StartsWith("1/1") || UI.Get<Label>(email, "lb_allmail").Text.StartsWith("2/2")));
        }

        [Fact]
        public void SavedMailSettingsAndScheduleResumeAtStart()
        {
            StartServer();
            // Settings are written before the main window exists, so its Load is what must pick
            // them up and start sending.
            Settings.Default.fromemail = "sensor";
            Settings.Default.fromemailpassword = "secret";
            Settings.Default.popsmtp = "localhost";
            Settings.Default.mailpop3smtp = "localhost";
            Settings.Default.toemail = "first@localhost";
            Settings.Default.Email_enableFlag = true;
            Settings.Default.Email_1by1Flag = true;
            Settings.Default.Email_hScrollBar = 1;
            main = UI.Main();
            // The trailing \n asserts a single receiver, since no second receiver was saved.
            Assert.True(Until(() => Mails.Contains("MAIL from sensor@localhost to first@localhost\n")));
            email = UI.Get<Email>(main, "email");
            UI.Click(main, "btnEmail");
            Assert.Equal("first@localhost", UI.Get<TextBox>(email, "tbx_receviceEmailName").Text);
            Assert.True(UI.Get<CheckBox>(email, "checkBox_1by1").Checked);
        }

        [Fact]
        public void ApplyRefusesAReceiverWithoutAtAndSwitchesSendingOff()
        {
            // No server is started; "nobody" has no @, so apply logs an error, unchecks enabling
            // and clears the saved receiver.
            Open("nobody");
            Assert.Contains("email error..", main.richTextBox_log.Text);
            Assert.False(UI.Get<CheckBox>(email, "checkBox_Emailenable").Checked);
            Assert.Equal("", Settings.Default.toemail);
        }

        [Fact]
        public void AlarmMailGoesOutOnlyAboveTheUpperLimit()
        {
            StartServer();
            Settings.Default.maxAlart = 30;
            Open("first@localhost");
            UI.Click(email, "checkBox_AlarmSend");
            // With the limit at 30 and a reading of 23.5, 2.5 s pass with no mail.
            UI.Pump(2500);
            Assert.DoesNotContain("END", Mails);
            // The test writes "31 50" to the readings path and expects a mail once the reading is
            // above 30.
            File.WriteAllText(UI.Readings, "31 50");
            Assert.True(Until(() => Mails.Contains("END")));
            Assert.Contains("Temp:\t31.00", Mails);
        }

        [Fact]
        public void AlarmMailWaitsForTheOneStillSending()
        {
            // The listener completes each TCP handshake but never answers, so a send to it cannot
            // finish.
            TcpListener slow = new TcpListener(IPAddress.Loopback, 25);//takes the connection, says nothing
            slow.Start();
            // A reading of 23.5 is above 20, so the alarm condition holds for the whole 5 s.
            Settings.Default.maxAlart = 20;
            Open("first@localhost");
            UI.Click(email, "checkBox_AlarmSend");
            UI.Pump(5000);
            UI.Click(email, "checkBox_AlarmSend");
            int connections = 0;
            // Pending stays true while handshaken connections wait to be accepted, so this counts
            // every connection attempt. Exactly one means no new alarm mail started while one was
            // still sending.
            for (; slow.Pending(); connections++)
                slow.AcceptSocket().Close();
            slow.Stop();
            Assert.Equal(1, connections);
            // Once the listener stops, the waiting send fails and is counted as 0 sent of 1.
            Assert.True(Until(() => UI.Get<Label>(email, "lb_allmail").Text == "0/1"));
        }

        [Fact]
        public void FailedMailsAreCounted()
        {
            Open("first@localhost");
            UI.Click(email, "checkBox_1by1");
            // No server is listening, so every attempt fails and the sent count stays 0.
            Assert.True(Until(() => UI.Get<Label>(email, "lb_allmail").Text.StartsWith("0/")));
        }

        [Fact]
        public void ProviderListFillsHostAndDomain()
        {
            Open("first@localhost");
            // Index 2 of the provider list is expected to fill the Gmail host and domain.
            UI.Get<ComboBox>(email, "comboBox_emailType").SelectedIndex = 2;
            Assert.Equal("smtp.gmail.com", UI.Get<TextBox>(email, "textBox4").Text);
            Assert.Equal("gmail.com", UI.Get<TextBox>(email, "textBox5").Text);
        }
    }
}
