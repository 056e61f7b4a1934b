/*
 * Main window that polls a temperature and humidity sensor, over the native HID library or over a
 * serial port as Settings.Default.uart chooses. Each good reading goes into the static vsensor
 * with dew point, running max, min and average, and into the labels and the log. timer_read reads
 * at the saved interval in seconds. timer_ui polls the static flags every 500 ms to apply colour,
 * language and a calibration re-read. Load sets up the email window, probes the port or reads
 * calibration, reads once at once and then starts both timers. The USB handle and the serial port
 * open on first use and are dropped after a failed exchange, so the next tick reopens them.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Garvoria.LanguageLibrary;
using HUM232U.ClassModle;
using HUM232U.Properties;

namespace HUM232U
{
    public partial class TEMPer : Form
    {
        /// <summary>
        /// Static, so every TEMPer instance and the tests see the same object, while count and sum
        /// are per instance: a new window's first reading reseeds max and min in it.
        /// </summary>
        public static CSensor vsensor = new CSensor();
        /// <summary>
        /// Request flags polled by timer_ui_Tick. Each is cleared before its action runs, so one
        /// request gives one action.
        /// </summary>
        public static bool color = false;
        public static bool language = false;
        /// <summary>
        /// True while a settings window exists; btnSetting_Click creates a window only while it is
        /// false.
        /// </summary>
        public static bool set = false;
        public static bool Cal = false;
        private TEMPer_Setting setting = null;
        private Email email = null;
        private SerialPort uartPort = null;
        /// <summary>
        /// IntPtr.Zero means not open; shared by all instances through the static OpenUSBDevice.
        /// </summary>
        private static IntPtr usbHandle = IntPtr.Zero;
        /// <summary>
        /// Only successful readings change these, so TempAvg stays the mean of real samples.
        /// </summary>
        private int count = 0;
        private double sum = 0;

        public TEMPer()
        {
            InitializeComponent();
        }

        private void TEMPer_Load(object sender, EventArgs e)
        {
            this.BackColor = Settings.Default.backcolor;
            // utils 0 switches to Chinese; any other value keeps the texts InitializeComponent
            // applied from the resources.
            if (Settings.Default.utils == 0)
            {
                SetLanguage.SetLang("zh-CHS", this, typeof(TEMPer));
            }
            email = new Email();
            email.temper = this;
            // Reading Handle creates the email window's handle now, though the window is not shown
            // until btnEmail is clicked.
            IntPtr handle = email.Handle;//SendMail 用 Invoke 回报
            email.LoadForm(this, e);
            if (Settings.Default.uart)
            {
                // This settings form is made only to probe the port and is disposed right after.
                TEMPer_Setting finder = new TEMPer_Setting();
                if (finder.IsPort())
                {
                    richTextBox_log.AppendText("serial port: " + Settings.Default.portName + "\n");
                }
                else
                {
                    richTextBox_log.AppendText(Settings.Default.utils == 1 ? "no serial port found.\n" : "未找到串口。\n");
                }
                finder.Dispose();
            }
            else
            {
                // Calibration is read only in USB mode; in serial mode the offsets num1 and num2
                // from Settings are added in ReadUart instead.
                GetTHVcalibration();
            }
            // The first read happens at once rather than after a full interval. Going through the
            // tick also sets timer_read.Interval before Start.
            timer_read_Tick(this, e);
            timer_read.Start();
            timer_ui.Start();
        }

        private void timer_read_Tick(object sender, EventArgs e)
        {
            // The interval is recomputed on every tick, so a changed setting takes effect after
            // the next read: invaTime 5 gives 5000 ms.
            timer_read.Interval = (Settings.Default.uart ? Settings.Default.invaulTime : Settings.Default.invaTime) * 1000;//设置窗口保存的采样间隔
            ReadSensor();
        }

        //设置窗口的颜色、语言与校验
        private void timer_ui_Tick(object sender, EventArgs e)
        {
            if (color)
            {
                color = false;
                this.BackColor = Settings.Default.backcolor;
            }
            if (language)
            {
                language = false;
                SetLanguage.SetLang(Settings.Default.utils == 0 ? "zh-CHS" : "en-US", this, typeof(TEMPer));
            }
            if (Cal)
            {
                Cal = false;
                GetTHVcalibration();
            }
        }

        /// <summary>
        /// 读取温湿度
        /// </summary>
        public void ReadSensor()
        {
            double t, h;
            // The transport is chosen again on each call, so changing Settings.Default.uart
            // switches it on the next read.
            if (!(Settings.Default.uart ? ReadUart(out t, out h) : ReadUSB(out t, out h)))
            {
                richTextBox_log.AppendText(Settings.Default.utils == 1 ? "no sensor.\n" : "未找到传感器。\n");
                // On failure vsensor, the labels and the running statistics are left exactly as
                // they were.
                return;
            }
            count++;
            sum += t;
            vsensor.Temperature = t;
            vsensor.HUM = h;
            // Worked example: t 31 and h 50 give g = 1.9925 - 0.6931 = 1.2993, so Dew = 237.7 *
            // 1.2993 / 15.9707 ≈ 19.34. An h of 0 makes Math.Log return negative infinity, and Dew
            // becomes NaN.
            double g = 17.27 * t / (237.7 + t) + Math.Log(h / 100);//露点 (Magnus)
            vsensor.Dew = 237.7 * g / (17.27 - g);
            // The first good reading seeds both max and min; after that each one only widens the
            // range.
            vsensor.TempMax = count == 1 ? t : Math.Max(vsensor.TempMax, t);
            vsensor.TempMin = count == 1 ? t : Math.Min(vsensor.TempMin, t);
            vsensor.TempAvg = sum / count;
            // Local time. The log line below repeats this stamp, which the tests match exactly.
            vsensor.Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            lblTemperature.Text = ShowTemp(t);
            lblHumidity.Text = h.ToString("F2") + " %RH";
            lblDew.Text = ShowTemp(vsensor.Dew);
            lblMax.Text = ShowTemp(vsensor.TempMax);
            lblMin.Text = ShowTemp(vsensor.TempMin);
            lblAvg.Text = ShowTemp(vsensor.TempAvg);
            richTextBox_log.AppendText(vsensor.Time + "  " + lblTemperature.Text + "  " + lblHumidity.Text + "\n");
        }

        //摄氏度或华氏度
        private string ShowTemp(double t)
        {
            // isCF true means Celsius. Otherwise the value is converted, so 23.5 shows as "74.30
            // ℉".
            return Settings.Default.isCF ? t.ToString("F2") + " ℃" : (t * 1.8 + 32).ToString("F2") + " ℉";
        }

        private static double ToValue(byte[] data, int index)
        {
            // Big-endian signed 16-bit value in hundredths. Bytes 0x09 0x2E give 2350, or 23.50.
            // Bytes 0xFF 0x38 give 65336, which the short cast turns into -200, or -2.00.
            return (short)((data[index] << 8) | data[index + 1]) / 100.0;
        }

        //打开传感器: 句柄只开一次, 一直用到没有应答
        public static IntPtr OpenUSBDevice(int vid, int pid)
        {
            // A failed open leaves the handle at zero, so every later call tries again.
            if (usbHandle == IntPtr.Zero)
            {
                usbHandle = EvleNo.OpenUSBDevice(vid, pid);
            }
            return usbHandle;
        }

        //发送一条指令, 读回应答
        private bool SendUSB(byte[] outBuffer, byte[] inBuffer)
        {
            IntPtr hardwareHandle = OpenUSBDevice(0x0C45, 0x7402);
            if (hardwareHandle == IntPtr.Zero)
            {
                return false;
            }
            // The report lengths come from the device, not from the buffers, which callers size at
            // 9 bytes.
            ushort outLength = EvleNo.GetOutputLength(hardwareHandle);
            ushort inLength = EvleNo.GetInputLength(hardwareHandle);
            ulong length = 0;
            ulong received_length = 0;
            EvleNo.WriteUSB(hardwareHandle, outBuffer, outLength, ref length);
            // Called from timer ticks on the UI thread, so each exchange holds the window for at
            // least this long.
            Thread.Sleep(100);
            EvleNo.ReadUSB(hardwareHandle, inBuffer, inLength, ref received_length);
            // Byte 4 set to 0x55 is the only success test; the return values of WriteUSB and
            // ReadUSB are not used. A missing marker clears the cached handle so the next call
            // reopens the device.
            if (inBuffer[4] != 0x55)
            {
                usbHandle = IntPtr.Zero;//传感器拔出: 下次重新打开
            }
            return inBuffer[4] == 0x55;
        }

        private bool ReadUSB(out double t, out double h)
        {
            byte[] inBuffer = new byte[9];
            // The && skips the 0x80 check at index 1 when the exchange itself failed.
            bool ok = SendUSB(new byte[9] { 0x00, 0x01, 0x80, 0x33, 0x01, 0x00, 0x00, 0x00, 0x00 }, inBuffer) && inBuffer[1] == 0x80;
            // Decoded even on failure because out parameters must be assigned; callers look at the
            // result first. No Settings offset is added on this path.
            t = ToValue(inBuffer, 5);
            h = ToValue(inBuffer, 7);
            return ok;
        }

        private bool ReadUart(out double t, out double h)
        {
            byte[] senddata = { 0x01, 0x80, 0x33, 0xfe };
            byte[] recdata = new byte[9];
            try
            {
                // The port opens on the first call and stays open across ticks; reads give up
                // after 1000 ms.
                if (uartPort == null)
                {
                    uartPort = new SerialPort(Settings.Default.portName);
                    uartPort.ReadTimeout = 1000;
                    uartPort.Open();
                }
                uartPort.Write(senddata, 0, senddata.Length);
                // Read may return fewer bytes than asked, so the loop continues until all 9 have
                // arrived.
                for (int n = 0; n < recdata.Length; )
                {
                    n += uartPort.Read(recdata, n, recdata.Length - n);
                }
            }
            catch (Exception)
            {
                // Any exception, a timeout included, disposes the port and clears it, so the next
                // call opens it again. recdata keeps the bytes already read and zeros after them.
                if (uartPort != null)
                {
                    uartPort.Dispose();
                }
                uartPort = null;
            }
            // Offsets num1 and num2 from Settings are added to the decoded values.
            t = ToValue(recdata, 5) + Settings.Default.num1;
            h = ToValue(recdata, 7) + Settings.Default.num2;
            // Here the marker is at index 0, not at index 1 as in the USB reply.
            return recdata[0] == 0x80;
        }

        /// <summary>
        /// 读取传感器校验值
        /// </summary>
        public void GetTHVcalibration()
        {
            byte[] inBuffer = new byte[9];
            // A failed exchange leaves both stored calibration values as they were.
            if (SendUSB(new byte[9] { 0x00, 0x01, 0x82, 0x77, 0x01, 0x00, 0x00, 0x00, 0x00 }, inBuffer))
            {
                // The chained assignment writes the same decoded value into TEMPer_Setting.vsensor
                // and into GlobalV.
                TEMPer_Setting.vsensor.TempCorrection = GlobalV.TEMPerHUMx.TEMPerCal = ToValue(inBuffer, 5);
                TEMPer_Setting.vsensor.HUMcorrection = GlobalV.TEMPerHUMx.TEMPerHUMcal = ToValue(inBuffer, 7);
            }
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            // While set is true a click only brings the existing window forward; set is never
            // cleared in this method.
            if (set)
            {
                setting.Activate();
                return;
            }
            set = true;
            setting = new TEMPer_Setting();
            // checkedLanguage runs before Show, so the window's first paint already has its state.
            setting.checkedLanguage();
            setting.Show();
        }

        private void btnEmail_Click(object sender, EventArgs e)
        {
            // The same Email window made in Load is reused on every click.
            email.Show();
            email.Activate();
        }
    }
}
