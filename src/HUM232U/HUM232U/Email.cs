/*
 * Provides a Windows Forms dialog that stores SMTP account and recipient settings and emails
 * sensor reports in one of two modes: timed sends at an interval chosen with a scroll bar, or
 * alarm sends when the reading from TEMPer.vsensor exceeds Settings.Default.maxAlart, checked
 * every 2000 ms. Field values are copied between the controls and Settings.Default, and the apply
 * button saves them only after checkEmailInputInfo passes. Each send runs SendMail on a background
 * thread, which passes the sent and failed counts back to the UI with Invoke. A one-second timer
 * counts the progress bar down between sends, and closing the form only hides it, so the timers
 * keep running.
 */
namespace HUM232U
{
    using HUM232U.ClassModle;
    using HUM232U.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Net;
    using System.Net.Mail;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    public class Email : Form
    {
        private System.Windows.Forms.Label lb_allmail;
        private GroupBox groupBox4;
        private TextBox textBox5;
        private TextBox textBox4;
        private ComboBox comboBox_emailType;
        private Label label24;
        private Label label12;
        private Label label23;
        private Label label5;
        private Label label22;
        private Label label10;
        private Label label19;
        private TextBox tbx_say;
        private TextBox tBx_sendName;
        private System.Windows.Forms.Label label16;
        private TextBox tbx_recvName2;
        private TextBox tbx_receviceEmailName2;
        private TextBox tbx_recvName;
        private TextBox tbx_receviceEmailName;
        private TextBox tbx_sendEMailPassword;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label11;
        private TextBox tbx_sendEMailName;
        private Button btn_applyemail;
        /// <summary>
        /// Drives timed sends; its Interval is set in milliseconds from the scroll bar, from 1 s up
        /// to 60 hours.
        /// </summary>
        private System.Windows.Forms.Timer timer1by1Email;
        private GroupBox groupBox1;
        private CheckBox checkBox_1by1;
        private CheckBox checkBox_AlarmSend;
        private GroupBox groupBox2;
        private CheckBox checkBox_Emailenable;
        private GroupBox groupBox3;
        private GroupBox groupBox5;
        private HScrollBar hScrollBar_EmailInterval;
        private TextBox tbx_TimeInterval;
        private TextBox textBox_S_M_H;
        /// <summary>
        /// Polls for the alarm condition; its Interval is set to 2000 ms whenever the alarm check
        /// box changes.
        /// </summary>
        private System.Windows.Forms.Timer timerAlarmEmail;
        private ProgressBar progressBar_emailRemain;
        private GroupBox groupBox6;
        private System.Windows.Forms.Label label_Remain;
        /// <summary>
        /// Decrements the countdown once per 1000 ms; both modes share it, so each mode starts or
        /// stops it only when the other mode is unchecked.
        /// </summary>
        private System.Windows.Forms.Timer timer_1s;
        private System.Windows.Forms.Label label_timer1by1emailInterval;
        private System.Windows.Forms.Label label_MSG;
        private IContainer components = null;
        /// <summary>
        /// Owning form whose richTextBox_log receives status lines; checkEmailInputInfo writes to
        /// it without a null check, so it must be assigned before the form loads or any timer
        /// ticks.
        /// </summary>
        public TEMPer temper = null;
        /// <summary>
        /// Supplies validAtSym, applied to the first receiver address during validation.
        /// </summary>
        private RDingHelp helps = new RDingHelp();
        /// <summary>
        /// Holds the most recent send thread; only the alarm tick inspects it.
        /// </summary>
        private Thread ThreadEmail = null;
        /// <summary>
        /// Number of successful sends since the form was created, shown with jj as sent/total in
        /// lb_allmail.
        /// </summary>
        private int ii = 0;
        /// <summary>
        /// Number of send attempts that threw any exception.
        /// </summary>
        private int jj = 0;

        public Email()
        {
            this.InitializeComponent();
        }

        public void SendMail()
        {
            MailMessage message = new MailMessage();
            string str = Settings.Default.fromemail + "@" + Settings.Default.mailpop3smtp;
            message.From = new MailAddress(str);
            message.To.Add(Settings.Default.toemail);
            // The second recipient is added only when toemail2 is non-empty.
            if ((Settings.Default.toemail2 != "") && (Settings.Default.toemail2 != ""))
            {
                message.To.Add(Settings.Default.toemail2);
            }
            // With a temperature of 23.456 the subject starts "TEMPerHUM: 23.46TEMP," followed by
            // HUM in its default format, "%RH " and sendName.
            message.Subject = "TEMPerHUM: " + TEMPer.vsensor.Temperature.ToString("F2") + "TEMP," + TEMPer.vsensor.HUM + "%RH " + Settings.Default.sendName;
            message.Body = this.sendMessageToEmail();
            SmtpClient client = new SmtpClient();
            client.Host = Settings.Default.popsmtp;
            // Port and SSL depend on the host: smtp.gmail.com uses port 587 with SSL, the single
            // host named next keeps the client defaults without SSL, and any other host uses SSL
            // on the client's default port.
            if (client.Host == "smtp.gmail.com")
            {
                client.Port = 0x24b;
                client.EnableSsl = true;
            }
            else if (client.Host != "mail.obtafen.com")
            {
                client.EnableSsl = true;
            }
            // Any exception, SMTP or otherwise, is caught and only counted in jj, so a wrong
            // password shows up as a growing total in lb_allmail instead of an error.
            try
            {
                client.Credentials = new NetworkCredential(str, Settings.Default.fromemailpassword);
                client.Send(message);
                this.ii++;
            }
            catch (SmtpException)
            {
                this.jj++;
            }
            catch (Exception)
            {
                this.jj++;
            }
            finally
            {
                // Invoke runs changeText on the UI thread, because this method runs on a worker;
                // it waits until the label is updated and runs after success and failure alike.
                changeUIValue method = new changeUIValue(changeText);
                object[] args = new object[] { this.lb_allmail, this.ii, this.jj };
                base.Invoke(method, args);
            }
        }

        /// <summary>
        /// Builds the plain-text body: the text from tbx_say, then the reading time and one
        /// tab-separated line each for current, max, min and average temperature, humidity and dew
        /// point, each with two decimals.
        /// </summary>
        public string sendMessageToEmail()
        {
            return (this.tbx_say.Text.ToString() + ":  \n" + TEMPer.vsensor.Time + "\nTemp:\t" + TEMPer.vsensor.Temperature.ToString("F2") + "\nMax:\t" + TEMPer.vsensor.TempMax.ToString("F2") + "\nMin:\t" + TEMPer.vsensor.TempMin.ToString("F2") + "\nAVG:\t" + TEMPer.vsensor.TempAvg.ToString("F2") + "\nHUM:\t" + TEMPer.vsensor.HUM.ToString("F2") + "\nDEWpoint:\t" + TEMPer.vsensor.Dew.ToString("F2") + "\n");
        }

        /// <summary>
        /// Saves the fields and mode flags to Settings.Default only when validation passes; on
        /// failure the check itself stops all timers and clears the mode boxes, and nothing is
        /// saved. intervalAllMs reads the saved Email_hScrollBar, so a new scroll position changes
        /// the countdown length only after this runs.
        /// </summary>
        private void btn_applyemail_Click(object sender, EventArgs e)
        {
            bool flag = this.checkEmailInputInfo();
            if (flag)
            {
                Settings.Default.fromemail = this.tbx_sendEMailName.Text.Trim();
                Settings.Default.fromemailpassword = this.tbx_sendEMailPassword.Text.Trim();
                Settings.Default.toemail2 = this.tbx_receviceEmailName2.Text.Trim();
                Settings.Default.toemail = this.tbx_receviceEmailName.Text.Trim();
                Settings.Default.mailpop3smtp = this.textBox5.Text.Trim();
                Settings.Default.receiverName = this.tbx_recvName.Text.Trim();
                Settings.Default.receiverName2 = this.tbx_recvName2.Text.Trim();
                Settings.Default.sendName = this.tBx_sendName.Text.Trim();
                Settings.Default.popsmtp = this.textBox4.Text.Trim();
                Settings.Default.Email_1by1Flag = this.checkBox_1by1.Checked;
                Settings.Default.Email_AlarmFlag = this.checkBox_AlarmSend.Checked;
                Settings.Default.Email_enableFlag = this.checkBox_Emailenable.Checked;
                Settings.Default.Email_hScrollBar = this.hScrollBar_EmailInterval.Value;
                Settings.Default.Save();
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Formats the counters as sent/total; ii = 3 and jj = 1 give "3/4".
        /// </summary>
        public void changeText(System.Windows.Forms.Label lblTxt, int ii, int jj)
        {
            lblTxt.Text = Convert.ToString(ii) + "/" + Convert.ToString((int)(ii + jj));
        }

        /// <summary>
        /// Requires the sender name, SMTP host, domain, password and first receiver to be non-empty
        /// and the receiver to pass validAtSym. On success it appends a log line each time it is
        /// called, including on every timer tick. On failure it logs, stops all three timers and
        /// unchecks the three boxes. Unchecking checkBox_Emailenable re-enters this method through
        /// checkBox1_CheckedChanged, but that second pass finds the boxes already unchecked, so no
        /// further events fire.
        /// </summary>
        private bool checkEmailInputInfo()
        {
            try
            {
                if ((((this.tbx_sendEMailName.Text != "") && (this.textBox4.Text != "")) && ((this.tbx_receviceEmailName.Text != "") && (this.tbx_sendEMailPassword.Text != ""))) && (this.textBox5.Text != "") && this.helps.validAtSym(this.tbx_receviceEmailName.Text.Trim()))
                {
                    this.label_MSG.Text = "email running...";
                    this.temper.richTextBox_log.AppendText("email running.. \n");
                    return true;
                }
                else
                {
                    // The utils setting only picks the log text; when it is 0, label_MSG keeps its
                    // previous text.
                    if (Settings.Default.utils == 0)
                    {
                        this.temper.richTextBox_log.AppendText("Email地址错误.. ");
                    }
                    else
                    {
                        this.temper.richTextBox_log.AppendText("email error.. \n");
                        this.label_MSG.Text = "Email error ^_^ ";
                    }
                    this.timer_1s.Enabled = false;
                    this.timer1by1Email.Enabled = false;
                    this.timerAlarmEmail.Enabled = false;
                    this.checkBox_1by1.Checked = false;
                    this.checkBox_AlarmSend.Checked = false;
                    this.checkBox_Emailenable.Checked = false;
                    return false;
                }
            }
            catch (ThreadStateException)
            {
                return false;
            }
        }

        /// <summary>
        /// Handles checkBox_Emailenable: with valid input, checking enables the mode group, and
        /// unchecking disables the group and stops all three timers; with invalid input the
        /// validation has already stopped everything.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = this.checkEmailInputInfo();
            bool enabled = false;
            enabled = this.timer1by1Email.Enabled;
            if (flag)
            {
                if (this.checkBox_Emailenable.Checked)
                {
                    this.groupBox1.Enabled = true;
                }
                else
                {
                    this.groupBox1.Enabled = false;
                    this.timer_1s.Enabled = false;
                    this.timer1by1Email.Enabled = false;
                    this.timerAlarmEmail.Enabled = false;
                }
            }
            enabled = this.timer1by1Email.Enabled;
        }

        /// <summary>
        /// Starts or stops timed sending and keeps the modes exclusive by disabling the alarm box
        /// while this one is checked. The countdown maximum is the interval in seconds, so a saved
        /// position of 75 gives 900000 ms and a maximum of 900.
        /// </summary>
        private void checkBox_1by1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox_1by1.Checked)
            {
                this.checkBox_AlarmSend.Enabled = false;
                this.timer1by1Email.Interval = this.intervalAllMs();
                this.timer1by1Email.Start();
                this.timer1by1Email.Enabled = true;
                if (!this.checkBox_AlarmSend.Checked)
                {
                    this.timer_1s.Start();
                    this.timer_1s.Enabled = true;
                }
                this.progressBar_emailRemain.Maximum = this.intervalAllMs() / 0x3e8;
                this.label_Remain.Text = Convert.ToString((int)(this.intervalAllMs() / 0x3e8));
                this.progressBar_emailRemain.Maximum = this.intervalAllMs() / 0x3e8;
            }
            else
            {
                this.checkBox_AlarmSend.Enabled = true;
                this.timer1by1Email.Stop();
                this.timer1by1Email.Enabled = false;
                if (!this.checkBox_AlarmSend.Checked)
                {
                    this.timer_1s.Stop();
                    this.timer_1s.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Starts or stops alarm polling at 2000 ms and disables the timed box while checked, so
        /// only one mode runs at a time. The countdown timer is started only when timed mode is
        /// off, and on uncheck it is stopped only in that case.
        /// </summary>
        private void checkBox_AlarmSend_CheckedChanged(object sender, EventArgs e)
        {
            this.timerAlarmEmail.Interval = 0x7d0;
            if (this.checkBox_AlarmSend.Checked)
            {
                this.checkBox_1by1.Enabled = false;
                this.timerAlarmEmail.Start();
                this.timerAlarmEmail.Enabled = true;
                if (!this.checkBox_1by1.Checked)
                {
                    this.timer_1s.Start();
                    this.timer_1s.Enabled = true;
                }
            }
            else
            {
                this.checkBox_1by1.Enabled = true;
                this.timerAlarmEmail.Stop();
                this.timerAlarmEmail.Enabled = false;
                if (!this.checkBox_1by1.Checked)
                {
                    this.timer_1s.Start();
                    this.timer_1s.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Sets EmailAlarmSentFlag to true whatever the validation result; the call still logs and,
        /// on failure, stops the timers.
        /// </summary>
        private void checkBox_startEMail_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkEmailInputInfo())
            {
                GlobalV.EmailFlag.EmailAlarmSentFlag = true;
            }
            else
            {
                GlobalV.EmailFlag.EmailAlarmSentFlag = true;
            }
        }

        /// <summary>
        /// Sets EmailIntervalSendFlag to true on both paths; the validation call has the same
        /// logging and shutdown effects as elsewhere.
        /// </summary>
        private void checkBox_TimeInterval_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkEmailInputInfo())
            {
                GlobalV.EmailFlag.EmailIntervalSendFlag = true;
            }
            else
            {
                GlobalV.EmailFlag.EmailIntervalSendFlag = true;
            }
        }

        /// <summary>
        /// Fills the SMTP host (textBox4) and the domain appended to the sender name (textBox5) for
        /// the five presets; any other index leaves both boxes as they were. The apply button must
        /// still be pressed to save them.
        /// </summary>
        private void comboBox_emailType_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.comboBox_emailType.SelectedIndex)
            {
                case 0:
                    this.textBox4.Text = "smtp.live.com";
                    this.textBox5.Text = "live.cn";
                    return;

                case 1:
                    this.textBox4.Text = "smtp.live.com";
                    this.textBox5.Text = "msn.com";
                    return;

                case 2:
                    this.textBox4.Text = "smtp.gmail.com";
                    this.textBox5.Text = "gmail.com";
                    return;

                case 3:
                    this.textBox4.Text = "mail.obtafen.com";
                    this.textBox5.Text = "obtafen.com";
                    return;

                case 4:
                    this.textBox4.Text = "smtp.163.com";
                    this.textBox5.Text = "163.com";
                    return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Cancels each close request and hides the form, so the instance, its timers and any
        /// running mode survive and the form can be shown again.
        /// </summary>
        private void Email_FormClosing(object sender, FormClosingEventArgs e)
        {
            base.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Copies saved settings into the controls and restores the modes. Setting the check boxes
        /// raises their CheckedChanged handlers, which set intervals and start timers. The later
        /// validation then re-enables the saved timers or, if fields are incomplete, turns every
        /// mode off. hScrollBar2EmailTimerInterval runs after the scroll bar is set, so the timed
        /// interval and its labels match the saved position.
        /// </summary>
        private void Email_Load(object sender, EventArgs e)
        {
            this.initemail();
            this.tbx_sendEMailName.Text = Settings.Default.fromemail;
            this.tbx_sendEMailPassword.Text = Settings.Default.fromemailpassword;
            this.tbx_receviceEmailName.Text = Settings.Default.toemail;
            this.tbx_receviceEmailName2.Text = Settings.Default.toemail2;
            this.textBox5.Text = Settings.Default.mailpop3smtp;
            this.tbx_recvName.Text = Settings.Default.receiverName;
            this.tbx_recvName2.Text = Settings.Default.receiverName2;
            this.textBox4.Text = Settings.Default.popsmtp;
            this.tBx_sendName.Text = Settings.Default.sendName;
            this.checkBox_Emailenable.Checked = Settings.Default.Email_enableFlag;
            this.checkBox_1by1.Checked = Settings.Default.Email_1by1Flag;
            this.checkBox_AlarmSend.Checked = Settings.Default.Email_AlarmFlag;
            this.hScrollBar_EmailInterval.Value = Settings.Default.Email_hScrollBar;
            this.hScrollBar2EmailTimerInterval();
            this.progressBar_emailRemain.Maximum = this.intervalAllMs();
            this.progressBar_emailRemain.Value = this.intervalAllMs();
            this.hScrollBar_EmailInterval.Value = Settings.Default.Email_hScrollBar;
            this.progressBar_emailRemain.Value = Settings.Default.Email_hScrollBar;
            this.label_Remain.Text = Convert.ToString(Settings.Default.Email_hScrollBar);
            bool flag = this.checkEmailInputInfo();
            if (flag)
            {
                if (Settings.Default.Email_AlarmFlag)
                {
                    this.checkBox_AlarmSend.Checked = true;
                    this.timerAlarmEmail.Enabled = true;
                }
                else
                {
                    this.timerAlarmEmail.Enabled = false;
                }
                if (Settings.Default.Email_1by1Flag)
                {
                    this.timer1by1Email.Enabled = true;
                    this.checkBox_1by1.Checked = true;
                }
                else
                {
                    this.timer1by1Email.Enabled = false;
                }
            }
            else
            {
                this.timer1by1Email.Enabled = false;
                this.timerAlarmEmail.Enabled = false;
                this.checkBox_1by1.Checked = false;
                this.checkBox_AlarmSend.Checked = false;
                this.checkBox_Emailenable.Checked = false;
            }
        }

        /// <summary>
        /// Updates the timed interval as the user drags; the position itself is saved only by the
        /// apply button.
        /// </summary>
        private void hScrollBar_EmailInterval_Scroll(object sender, ScrollEventArgs e)
        {
            this.hScrollBar2EmailTimerInterval();
            this.label_Remain.Text = Convert.ToString(this.hScrollBar_EmailInterval.Value);
        }

        /// <summary>
        /// Maps the 1–180 scroll range onto three units: 1–60 are seconds, 61–120 are minutes
        /// (value − 60) and 121–180 are hours (value − 120). A position of 75 gives 15 minutes
        /// (900000 ms), and 130 gives 10 hours (36000000 ms). The largest, 180, gives 216000000 ms,
        /// which fits in an int.
        /// </summary>
        private void hScrollBar2EmailTimerInterval()
        {
            if (this.hScrollBar_EmailInterval.Value <= 60)
            {
                this.tbx_TimeInterval.Text = Convert.ToString(this.hScrollBar_EmailInterval.Value);
                this.textBox_S_M_H.Text = "seconds";
                this.timer1by1Email.Interval = this.hScrollBar_EmailInterval.Value * 0x3e8;
                this.label_timer1by1emailInterval.Text = Convert.ToString(this.timer1by1Email.Interval);
            }
            if ((this.hScrollBar_EmailInterval.Value > 60) && (this.hScrollBar_EmailInterval.Value <= 120))
            {
                this.tbx_TimeInterval.Text = Convert.ToString((int)(this.hScrollBar_EmailInterval.Value - 60));
                this.textBox_S_M_H.Text = "minuts";
                this.timer1by1Email.Interval = (((this.hScrollBar_EmailInterval.Value - 60) * 1000) * 60);
                this.label_timer1by1emailInterval.Text = Convert.ToString(this.timer1by1Email.Interval);
            }
            if ((this.hScrollBar_EmailInterval.Value > 120) && (this.hScrollBar_EmailInterval.Value <= 180))
            {
                this.tbx_TimeInterval.Text = Convert.ToString((int)(this.hScrollBar_EmailInterval.Value - 120));
                this.textBox_S_M_H.Text = "hours";
                this.timer1by1Email.Interval = (((this.hScrollBar_EmailInterval.Value - 120) * 1000) * 3600);
                this.label_timer1by1emailInterval.Text = Convert.ToString(this.timer1by1Email.Interval);
            }
        }

        /// <summary>
        /// Uses the same mapping as hScrollBar2EmailTimerInterval, but reads the saved
        /// Email_hScrollBar instead of the live scroll bar; a saved value above 180 returns 0.
        /// </summary>
        private int intervalAllMs()
        {
            if (Settings.Default.Email_hScrollBar <= 60)
            {
                return (Settings.Default.Email_hScrollBar * 0x3e8);
            }
            if ((Settings.Default.Email_hScrollBar > 60) && (Settings.Default.Email_hScrollBar <= 120))
            {
                return (((Settings.Default.Email_hScrollBar - 60) * 0x3e8) * 60);
            }
            if ((Settings.Default.Email_hScrollBar > 120) && (Settings.Default.Email_hScrollBar <= 180))
            {
                return ((((Settings.Default.Email_hScrollBar - 120) * 0x3e8) * 60) * 60);
            }
            return 0;
        }

        /// <summary>
        /// Creates the controls, taking texts, layout and the five preset names from the form's
        /// resources. It limits the scroll bar to 1–180 starting at 1, sets the countdown timer to
        /// 1000 ms, masks the password box and wires the event handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(Email));
            this.lb_allmail = new System.Windows.Forms.Label();
            this.groupBox4 = new GroupBox();
            this.groupBox5 = new GroupBox();
            this.label_timer1by1emailInterval = new System.Windows.Forms.Label();
            this.textBox_S_M_H = new TextBox();
            this.hScrollBar_EmailInterval = new HScrollBar();
            this.tbx_TimeInterval = new TextBox();
            this.textBox5 = new TextBox();
            this.textBox4 = new TextBox();
            this.comboBox_emailType = new ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.tbx_say = new TextBox();
            this.tBx_sendName = new TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.tbx_sendEMailPassword = new TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.tbx_sendEMailName = new TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.tbx_recvName2 = new TextBox();
            this.tbx_receviceEmailName2 = new TextBox();
            this.tbx_recvName = new TextBox();
            this.tbx_receviceEmailName = new TextBox();
            this.btn_applyemail = new Button();
            this.timer1by1Email = new System.Windows.Forms.Timer(this.components);
            this.groupBox1 = new GroupBox();
            this.checkBox_1by1 = new CheckBox();
            this.checkBox_AlarmSend = new CheckBox();
            this.groupBox2 = new GroupBox();
            this.checkBox_Emailenable = new CheckBox();
            this.groupBox3 = new GroupBox();
            this.timerAlarmEmail = new System.Windows.Forms.Timer(this.components);
            this.progressBar_emailRemain = new ProgressBar();
            this.groupBox6 = new GroupBox();
            this.label_Remain = new System.Windows.Forms.Label();
            this.timer_1s = new System.Windows.Forms.Timer(this.components);
            this.label_MSG = new System.Windows.Forms.Label();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox6.SuspendLayout();
            base.SuspendLayout();
            manager.ApplyResources(this.lb_allmail, "lb_allmail");
            this.lb_allmail.ForeColor = Color.Red;
            this.lb_allmail.Name = "lb_allmail";
            this.groupBox4.Controls.Add(this.groupBox5);
            this.groupBox4.Controls.Add(this.textBox5);
            this.groupBox4.Controls.Add(this.textBox4);
            this.groupBox4.Controls.Add(this.comboBox_emailType);
            this.groupBox4.Controls.Add(this.label23);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.label22);
            this.groupBox4.Controls.Add(this.tbx_say);
            this.groupBox4.Controls.Add(this.tBx_sendName);
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Controls.Add(this.tbx_sendEMailPassword);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.tbx_sendEMailName);
            manager.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            this.groupBox5.Controls.Add(this.label_timer1by1emailInterval);
            this.groupBox5.Controls.Add(this.textBox_S_M_H);
            this.groupBox5.Controls.Add(this.hScrollBar_EmailInterval);
            this.groupBox5.Controls.Add(this.tbx_TimeInterval);
            manager.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            manager.ApplyResources(this.label_timer1by1emailInterval, "label_timer1by1emailInterval");
            this.label_timer1by1emailInterval.Name = "label_timer1by1emailInterval";
            manager.ApplyResources(this.textBox_S_M_H, "textBox_S_M_H");
            this.textBox_S_M_H.Name = "textBox_S_M_H";
            this.textBox_S_M_H.ReadOnly = true;
            this.textBox_S_M_H.TextChanged += new EventHandler(this.textBox_S_M_H_TextChanged);
            manager.ApplyResources(this.hScrollBar_EmailInterval, "hScrollBar_EmailInterval");
            this.hScrollBar_EmailInterval.Maximum = 180;
            this.hScrollBar_EmailInterval.Minimum = 1;
            this.hScrollBar_EmailInterval.Name = "hScrollBar_EmailInterval";
            this.hScrollBar_EmailInterval.Value = 1;
            this.hScrollBar_EmailInterval.Scroll += new ScrollEventHandler(this.hScrollBar_EmailInterval_Scroll);
            manager.ApplyResources(this.tbx_TimeInterval, "tbx_TimeInterval");
            this.tbx_TimeInterval.Name = "tbx_TimeInterval";
            this.tbx_TimeInterval.ReadOnly = true;
            this.textBox5.BorderStyle = BorderStyle.None;
            manager.ApplyResources(this.textBox5, "textBox5");
            this.textBox5.Name = "textBox5";
            manager.ApplyResources(this.textBox4, "textBox4");
            this.textBox4.Name = "textBox4";
            this.comboBox_emailType.FormattingEnabled = true;
            this.comboBox_emailType.Items.AddRange(new object[] { manager.GetString("comboBox_emailType.Items"), manager.GetString("comboBox_emailType.Items1"), manager.GetString("comboBox_emailType.Items2"), manager.GetString("comboBox_emailType.Items3"), manager.GetString("comboBox_emailType.Items4") });
            manager.ApplyResources(this.comboBox_emailType, "comboBox_emailType");
            this.comboBox_emailType.Name = "comboBox_emailType";
            this.comboBox_emailType.SelectedIndexChanged += new EventHandler(this.comboBox_emailType_SelectedIndexChanged);
            manager.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            manager.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            manager.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            manager.ApplyResources(this.tbx_say, "tbx_say");
            this.tbx_say.Name = "tbx_say";
            manager.ApplyResources(this.tBx_sendName, "tBx_sendName");
            this.tBx_sendName.Name = "tBx_sendName";
            manager.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            manager.ApplyResources(this.tbx_sendEMailPassword, "tbx_sendEMailPassword");
            this.tbx_sendEMailPassword.Name = "tbx_sendEMailPassword";
            this.tbx_sendEMailPassword.UseSystemPasswordChar = true;
            manager.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            manager.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            manager.ApplyResources(this.tbx_sendEMailName, "tbx_sendEMailName");
            this.tbx_sendEMailName.Name = "tbx_sendEMailName";
            manager.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            manager.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            manager.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            manager.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            manager.ApplyResources(this.tbx_recvName2, "tbx_recvName2");
            this.tbx_recvName2.Name = "tbx_recvName2";
            manager.ApplyResources(this.tbx_receviceEmailName2, "tbx_receviceEmailName2");
            this.tbx_receviceEmailName2.Name = "tbx_receviceEmailName2";
            manager.ApplyResources(this.tbx_recvName, "tbx_recvName");
            this.tbx_recvName.Name = "tbx_recvName";
            manager.ApplyResources(this.tbx_receviceEmailName, "tbx_receviceEmailName");
            this.tbx_receviceEmailName.Name = "tbx_receviceEmailName";
            manager.ApplyResources(this.btn_applyemail, "btn_applyemail");
            this.btn_applyemail.Name = "btn_applyemail";
            this.btn_applyemail.UseVisualStyleBackColor = true;
            this.btn_applyemail.Click += new EventHandler(this.btn_applyemail_Click);
            this.timer1by1Email.Tick += new EventHandler(this.timer1by1Email_Tick);
            this.groupBox1.Controls.Add(this.checkBox_1by1);
            this.groupBox1.Controls.Add(this.checkBox_AlarmSend);
            manager.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            manager.ApplyResources(this.checkBox_1by1, "checkBox_1by1");
            this.checkBox_1by1.Name = "checkBox_1by1";
            this.checkBox_1by1.UseVisualStyleBackColor = true;
            this.checkBox_1by1.CheckedChanged += new EventHandler(this.checkBox_1by1_CheckedChanged);
            manager.ApplyResources(this.checkBox_AlarmSend, "checkBox_AlarmSend");
            this.checkBox_AlarmSend.Name = "checkBox_AlarmSend";
            this.checkBox_AlarmSend.UseVisualStyleBackColor = true;
            this.checkBox_AlarmSend.CheckedChanged += new EventHandler(this.checkBox_AlarmSend_CheckedChanged);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.tbx_receviceEmailName);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label24);
            this.groupBox2.Controls.Add(this.tbx_recvName);
            this.groupBox2.Controls.Add(this.tbx_receviceEmailName2);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.tbx_recvName2);
            manager.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            manager.ApplyResources(this.checkBox_Emailenable, "checkBox_Emailenable");
            this.checkBox_Emailenable.Name = "checkBox_Emailenable";
            this.checkBox_Emailenable.UseVisualStyleBackColor = true;
            this.checkBox_Emailenable.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            this.groupBox3.Controls.Add(this.lb_allmail);
            manager.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            this.timerAlarmEmail.Tick += new EventHandler(this.timerAlarmEmail_Tick);
            manager.ApplyResources(this.progressBar_emailRemain, "progressBar_emailRemain");
            this.progressBar_emailRemain.Maximum = 0;
            this.progressBar_emailRemain.Name = "progressBar_emailRemain";
            this.groupBox6.Controls.Add(this.label_Remain);
            this.groupBox6.Controls.Add(this.progressBar_emailRemain);
            manager.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            manager.ApplyResources(this.label_Remain, "label_Remain");
            this.label_Remain.Name = "label_Remain";
            this.timer_1s.Interval = 0x3e8;
            this.timer_1s.Tick += new EventHandler(this.timer_1s_Tick);
            manager.ApplyResources(this.label_MSG, "label_MSG");
            this.label_MSG.Name = "label_MSG";
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.label_MSG);
            base.Controls.Add(this.groupBox6);
            base.Controls.Add(this.groupBox3);
            base.Controls.Add(this.checkBox_Emailenable);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.groupBox4);
            base.Controls.Add(this.btn_applyemail);
            base.Name = "Email";
            base.FormClosing += new FormClosingEventHandler(this.Email_FormClosing);
            base.Load += new EventHandler(this.Email_Load);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Copies the saved account and recipient settings into the text boxes; it changes no check
        /// box or timer, so it starts or stops no mode.
        /// </summary>
        public void initemail()
        {
            this.tbx_sendEMailName.Text = Settings.Default.fromemail;
            this.tbx_sendEMailPassword.Text = Settings.Default.fromemailpassword;
            this.tbx_receviceEmailName.Text = Settings.Default.toemail;
            this.tbx_receviceEmailName2.Text = Settings.Default.toemail2;
            this.textBox5.Text = Settings.Default.mailpop3smtp;
            this.tbx_recvName.Text = Settings.Default.receiverName;
            this.tbx_recvName2.Text = Settings.Default.receiverName2;
            this.textBox4.Text = Settings.Default.popsmtp;
            this.tBx_sendName.Text = Settings.Default.sendName;
        }

        /// <summary>
        /// Repeats the steps of Email_Load with an event-handler signature, so it can be attached
        /// to another event or called directly; the same ordering and validation rules apply.
        /// </summary>
        public void LoadForm(object sender, EventArgs e)
        {
            this.initemail();
            this.tbx_sendEMailName.Text = Settings.Default.fromemail;
            this.tbx_sendEMailPassword.Text = Settings.Default.fromemailpassword;
            this.tbx_receviceEmailName.Text = Settings.Default.toemail;
            this.tbx_receviceEmailName2.Text = Settings.Default.toemail2;
            this.textBox5.Text = Settings.Default.mailpop3smtp;
            this.tbx_recvName.Text = Settings.Default.receiverName;
            this.tbx_recvName2.Text = Settings.Default.receiverName2;
            this.textBox4.Text = Settings.Default.popsmtp;
            this.tBx_sendName.Text = Settings.Default.sendName;
            this.checkBox_Emailenable.Checked = Settings.Default.Email_enableFlag;
            this.checkBox_1by1.Checked = Settings.Default.Email_1by1Flag;
            this.checkBox_AlarmSend.Checked = Settings.Default.Email_AlarmFlag;
            this.hScrollBar_EmailInterval.Value = Settings.Default.Email_hScrollBar;
            this.hScrollBar2EmailTimerInterval();
            this.progressBar_emailRemain.Maximum = this.intervalAllMs();
            this.progressBar_emailRemain.Value = this.intervalAllMs();
            this.hScrollBar_EmailInterval.Value = Settings.Default.Email_hScrollBar;
            this.progressBar_emailRemain.Value = Settings.Default.Email_hScrollBar;
            this.label_Remain.Text = Convert.ToString(Settings.Default.Email_hScrollBar);
            bool flag = this.checkEmailInputInfo();
            if (flag)
            {
                if (Settings.Default.Email_AlarmFlag)
                {
                    this.checkBox_AlarmSend.Checked = true;
                    this.timerAlarmEmail.Enabled = true;
                }
                else
                {
                    this.timerAlarmEmail.Enabled = false;
                }
                if (Settings.Default.Email_1by1Flag)
                {
                    this.timer1by1Email.Enabled = true;
                    this.checkBox_1by1.Checked = true;
                }
                else
                {
                    this.timer1by1Email.Enabled = false;
                }
            }
            else
            {
                this.timer1by1Email.Enabled = false;
                this.timerAlarmEmail.Enabled = false;
                this.checkBox_1by1.Checked = false;
                this.checkBox_AlarmSend.Checked = false;
                this.checkBox_Emailenable.Checked = false;
            }
        }

        private void textBox_S_M_H_TextChanged(object sender, EventArgs e)
        {
        }

        private void tbx_TimeInterval_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {
        }

        /// <summary>
        /// Lowers the countdown by one per tick and stops at 0; each timed send resets it. It also
        /// refreshes the interval label in milliseconds.
        /// </summary>
        private void timer_1s_Tick(object sender, EventArgs e)
        {
            if (this.progressBar_emailRemain.Value > 0)
            {
                this.progressBar_emailRemain.Value--;
            }
            this.label_Remain.Text = Convert.ToString(this.progressBar_emailRemain.Value);
            this.label_timer1by1emailInterval.Text = Convert.ToString(this.timer1by1Email.Interval);
        }

        /// <summary>
        /// Revalidates on each tick, then starts SendMail on a new background thread; unlike the
        /// alarm tick, it does not check whether an earlier send is still running. It then resets
        /// the countdown to the interval in seconds (900000 ms gives 900), whether or not a mail
        /// was started.
        /// </summary>
        private void timer1by1Email_Tick(object sender, EventArgs e)
        {
            bool flag = this.checkEmailInputInfo();
            bool language = TEMPer.language;
            if (flag)
            {
                this.ThreadEmail = new Thread(new ThreadStart(this.SendMail));
                this.ThreadEmail.IsBackground = true;
                this.ThreadEmail.Start();
            }
            else
            {
                this.timer1by1Email.Enabled = false;
                this.timerAlarmEmail.Enabled = false;
                this.checkBox_1by1.Checked = false;
                this.checkBox_AlarmSend.Checked = false;
                this.checkBox_Emailenable.Checked = false;
            }
            int interval = 0;
            interval = this.timer1by1Email.Interval / 0x3e8;
            this.progressBar_emailRemain.Maximum = interval;
            this.progressBar_emailRemain.Value = interval;
            this.label_Remain.Text = Convert.ToString(interval);
        }

        /// <summary>
        /// Sends at most one mail at a time and at most every 2000 ms while the current temperature
        /// stays above Settings.Default.maxAlart. Here the countdown maximum is the interval in
        /// milliseconds (2000), while the label shows 2 seconds.
        /// </summary>
        private void timerAlarmEmail_Tick(object sender, EventArgs e)
        {
            bool flag = this.checkEmailInputInfo();
            if (flag)
            {
                if (TEMPer.vsensor.Temperature > Settings.Default.maxAlart && (this.ThreadEmail == null || !this.ThreadEmail.IsAlive))//上一封发完再发
                {
                    this.ThreadEmail = new Thread(new ThreadStart(this.SendMail));
                    this.ThreadEmail.IsBackground = true;
                    this.ThreadEmail.Start();
                    this.progressBar_emailRemain.Maximum = this.timerAlarmEmail.Interval;
                    this.progressBar_emailRemain.Value = this.timerAlarmEmail.Interval;
                    this.label_Remain.Text = Convert.ToString((int)(this.timerAlarmEmail.Interval / 0x3e8));
                }
            }
            else
            {
                this.timer1by1Email.Enabled = false;
                this.timerAlarmEmail.Enabled = false;
                this.checkBox_1by1.Checked = false;
                this.checkBox_AlarmSend.Checked = false;
                this.checkBox_Emailenable.Checked = false;
            }
        }
    }
}
