/*
 * Backs a settings window whose controls are loaded from, and written straight back to, the
 * persisted Settings.Default store. It covers the data folder and file type, the logging interval
 * and file count, alarm limits and sound, colour, temperature unit, language, start-with-Windows
 * and sensor calibration. The Load handler fills most controls from Settings, and most change
 * handlers call Settings.Default.Save at once, so a choice is persisted when it is made or
 * confirmed rather than when the window closes. The Settings.Default.uart flag splits the form
 * between a serial-port device path and a USB device path; it decides which stored interval and
 * calibration values are shown and how calibration is applied. The form talks to the rest of the
 * program through static members of TEMPer (color, language, set, Cal, OpenUSBDevice) and through
 * the static vsensor instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using HUM232U.ClassModle;
using System.Threading;
using Microsoft.Win32;
using Garvoria.LanguageLibrary;
using HUM232U.Properties;
using System.IO.Ports;

namespace HUM232U
{
    public partial class TEMPer_Setting : Form
    {
        /// <summary>
        /// Supplies jugeNumber for the save handlers; the code treats a result of 0 as acceptable
        /// input and a result of 1 as a separate "not a number" case.
        /// </summary>
        private EvleNoHelp helps = new EvleNoHelp();
        /// <summary>
        /// Data folder, read from Settings when the form is constructed and replaced when the user
        /// picks a new folder.
        /// </summary>
        String sFolder = Settings.Default.sPath;
        /// <summary>
        /// Extension set by the file-type radio buttons (".txt" or ".csv"); the persisted choice
        /// itself goes to Settings.Default.radioCheked.
        /// </summary>
        String fileTypes = Settings.Default.filetype;
        /// <summary>
        /// Mirrors Settings.Default.radioCheked: 1 means text files, 0 means CSV.
        /// </summary>
        private int statusRadioCheked;
        /// <summary>
        /// True selects Celsius, false Fahrenheit; kept in step with Settings.Default.isCF.
        /// </summary>
        private Boolean isCF = false;
        /// <summary>
        /// Static, so other code can reach it through the class name; the calibration-read button
        /// reads its correction values after TEMPer.GetTHVcalibration runs.
        /// </summary>
        public static CSensor vsensor = new CSensor();

        public TEMPer_Setting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 判断串口,保存串口名称
        /// </summary>
        /// <returns></returns>
        public Boolean IsPort()
        {
            // Probes each serial port in turn: it opens the port, writes a fixed four-byte
            // request, waits 10 ms and accepts the port if the first reply byte is 0x80.
            Boolean status = false;
            try
            {
                String[] myPort = SerialPort.GetPortNames();//获取所有的串口名
                byte[] senddata = { 0x01, 0x80, 0x33, 0xfe };
                byte[] recdata = new byte[9];
                foreach (String portName in myPort)
                {

                    // Closing first lets the same SerialPort object be reused for each candidate,
                    // because PortName cannot be changed while the port is open.
                    port.Close();
                    port.PortName = portName;
                    try
                    {
                        port.Open();
                    }
                    catch (Exception)//打不开的串口跳过, 继续找下一个
                    {
                        continue;
                    }
                    port.Write(senddata, 0, senddata.Length);
                    // Gives the device a short window to answer; if nothing has arrived after 10
                    // ms the port is treated as not matching.
                    Thread.Sleep(10);
                    int readnum = port.BytesToRead;
                    if (readnum > 0)
                    {

                        // Only the first byte of the reply is checked; the rest of the nine-byte
                        // buffer is not used.
                        port.Read(recdata, 0, recdata.Length);
                        if (recdata[0] == 0x80)
                        {
                            // Records the matched port name in Settings; Save is not called here,
                            // so the name stays in memory until Settings is saved elsewhere.
                            Settings.Default.portName = portName;
                            port.Close();
                            status = true;
                        }

                    }
                }
            }
            catch (Exception)
            {
            }
            // Any exception other than a failed Open, such as a failed write or read, is
            // swallowed, and the method returns whatever status held at that point.
            return status;
        }

        private void TEMPer_Setting_Load(object sender, EventArgs e)
        {
            // Fills the folder box and checks one file-type radio; checking a radio raises its
            // CheckedChanged handler, which saves Settings again.
            initSetting(sFolder);
           //num1校验值
            if (Settings.Default.uart)
            {
                tbx_Tcalibration.Text = Settings.Default.num1.ToString();
                tbx_Hcalibration.Text = Settings.Default.num2.ToString();
            }
            else
            {
                tbx_Tcalibration.Text = GlobalV.TEMPerHUMx.TEMPerCal.ToString(); 
                tbx_Hcalibration.Text = GlobalV.TEMPerHUMx.TEMPerHUMcal.ToString();
            }

            txtColor.BackColor = Settings.Default.backcolor;
            tBx_setMaxAlart.Text = Settings.Default.maxAlart.ToString();
            tBx_setMinAlart.Text = Settings.Default.minAlart.ToString();
            tBx_fileName.Text = Settings.Default.sPath.ToString();
            txt_backcolor.BackColor = Settings.Default.backcolor;
            // The stored count is one more than the count the user sees: a stored 8 shows as 7,
            // and btn_savefilenumber_Click adds the 1 back.
            tbx_filesizenumber.Text = Convert.ToString(Settings.Default.filesizenumber - 1);
            // Serial and USB modes keep separate interval settings (invaulTime and invaTime).
            if (Settings.Default.uart)
            {
                textBox_invalTime.Text = Settings.Default.invaulTime.ToString();
            }
            else
            {
                textBox_invalTime.Text = Settings.Default.invaTime.ToString();
            }
            // If systemStar is true, this moves the check box off its unchecked default and raises
            // checkBox1_CheckedChanged, which rewrites the start-up registry entry during load.
            checkBox1.Checked = Settings.Default.systemStar;
            txtSizeNum.Text = Settings.Default.CurveSizeNum.ToString();
            txtSound.Text = Settings.Default.MusicUrl;
            // Neither alarm radio has a handler; their state is read only when the alarm limits
            // are confirmed.
            if (Settings.Default.IsStartAlart)
            {
                radbtn1.Checked = true;
            }
            else
            {
                radbtn2.Checked = true;
            }
            // Runs last; it checks one unit radio, and that radio's _1 handler writes the same
            // isCF value back to Settings.
            checkCF();
        }
        /// <summary>
        /// 选择数据文件存放路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_selectFileName_Click(object sender, EventArgs e)
        {
            // The dialog result is not checked; only an empty SelectedPath is rejected below.
            folderBrowserDialog1.ShowDialog();
            if (folderBrowserDialog1.SelectedPath != "")
            {
                tBx_fileName.Text = folderBrowserDialog1.SelectedPath;
                sFolder = tBx_fileName.Text;
                // The new folder is saved at once, so it takes effect without pressing any other
                // button.
                Settings.Default.sPath = sFolder;
                Settings.Default.Save();
            }
        }
        /// <summary>
        /// 修改数据文件存储周期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_savefilenumber_Click(object sender, EventArgs e)
        {
            // All three boxes (file count, interval, curve size) must get 0 from jugeNumber before
            // any of them is parsed; nothing is saved unless all three pass.
            if (helps.jugeNumber(tbx_filesizenumber.Text.Trim()) == 0 && helps.jugeNumber(textBox_invalTime.Text.Trim()) == 0 && helps.jugeNumber(txtSizeNum.Text.Trim()) == 0)
            {
                // Zero and negative values are rejected, so each value must be at least 1.
                if (Convert.ToInt32(tbx_filesizenumber.Text.Trim()) > 0 && Convert.ToInt32(textBox_invalTime.Text.Trim()) > 0 && Convert.ToInt32(txtSizeNum.Text.Trim()) > 0)
                {
                    // Stored plus one to match the minus one applied in the Load handler; entering
                    // 7 stores 8.
                    Settings.Default.filesizenumber = Convert.ToInt32(tbx_filesizenumber.Text.Trim()) + 1;
                    if (Settings.Default.uart)
                    {
                        Settings.Default.invaulTime = Convert.ToInt32(textBox_invalTime.Text.Trim());
                    }
                    else
                    {
                        Settings.Default.invaTime = Convert.ToInt32(textBox_invalTime.Text.Trim());
                    }
                    Settings.Default.CurveSizeNum = Convert.ToInt32(txtSizeNum.Text.Trim());
                    Settings.Default.Save();
                    // Settings.Default.utils selects the message language throughout the form: 1
                    // for English, any other value for Chinese.
                    if (Settings.Default.utils == 1)
                    {
                        MessageBox.Show("update success.");
                    }
                    else
                    {
                        MessageBox.Show("修改成功。");
                    }
                }
                else
                {
                    if (Settings.Default.utils == 1)
                    {
                        MessageBox.Show("The number must be greater than 0 .");
                    }
                    else
                    {
                        MessageBox.Show("这个数字必须大于0。");
                    }
                }
            }
            else if (helps.jugeNumber(tbx_filesizenumber.Text.ToString()) == 1 && helps.jugeNumber(textBox_invalTime.Text.ToString()) == 1)
            {
                if (Settings.Default.utils == 1)
                {
                    MessageBox.Show("Please enter a number.");
                }
                else
                {
                    MessageBox.Show("请输入一个合法的数字。");
                }
            }
            else
            {
                if (Settings.Default.utils == 1)
                {
                    MessageBox.Show("Please check your enter.");
                }
                else
                {
                    MessageBox.Show("请检查您的输入内容。");
                }
            }
        }
        //界面加载即刻初始化 
        public void initSetting(String sfilename)
        {
            // Called from the Load handler with the folder read when the form was constructed.
            tBx_fileName.Text = sfilename;
            // Any stored value other than 1 selects CSV.
            if (Settings.Default.radioCheked == 1)
            {
                radioButton_txt.Checked = true;
            }
            else
            {
                radioButton_cvs.Checked = true;
            }
        }
        /// <summary>
        /// 数据文件类型选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_cvs_CheckedChanged(object sender, EventArgs e)
        {
            // Records CSV as the chosen type and persists radioCheked 0 immediately.
            fileTypes = ".csv";
            statusRadioCheked = 0;
            Settings.Default.radioCheked = statusRadioCheked;
            Settings.Default.Save();
        }
        /// <summary>
        /// 数据文件类型选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_txt_CheckedChanged(object sender, EventArgs e)
        {
            // Records text files as the chosen type and persists radioCheked 1 immediately.
            fileTypes = ".txt";
            statusRadioCheked = 1;
            Settings.Default.radioCheked = statusRadioCheked;
            Settings.Default.Save();
        }
        /// <summary>
        /// 温湿度上下限设定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_setting_OK_Click(object sender, EventArgs e)
        {
            // TryParse leaves 0 when parsing fails; the parsed values are used only after the
            // jugeNumber checks pass.
            Double MaxAlart = 0;
            Double MinAlart = 0;
            Double.TryParse(tBx_setMaxAlart.Text.ToString(), out MaxAlart);
            Double.TryParse(tBx_setMinAlart.Text.ToString(), out MinAlart);
            if (helps.jugeNumber(tBx_setMaxAlart.Text.ToString()) == 0 && helps.jugeNumber(tBx_setMinAlart.Text.ToString()) == 0)
            {
                try
                {
                    // Blank boxes are reported here, so an empty entry never overwrites the stored
                    // limits.
                    if (tBx_setMaxAlart.Text.Trim() == "" || tBx_setMinAlart.Text.Trim() == "")
                    {
                        if (Settings.Default.utils == 1)
                        {
                            MessageBox.Show("You are not fill anything.");
                        }
                        else
                        {
                            MessageBox.Show("内容不能为空。");
                        }
                    }
                    else
                    {
                        // The upper limit must be strictly above the lower one: 30 and 30 is
                        // rejected, while 30 and 29.5 is accepted.
                        if (MaxAlart <= MinAlart)
                        {
                            if (Settings.Default.utils == 0)
                            {
                                MessageBox.Show("上限值必须大于下限值。");
                            }
                            else
                            {
                                MessageBox.Show("The TQS greater than HYST.");
                            }
                        }
                        else
                        {
                            // The alarm on/off choice is persisted only here, together with the
                            // limits, and only when the limits are valid.
                            if (radbtn1.Checked)
                            {
                                Settings.Default.IsStartAlart = true;
                            }
                            else
                            {
                                Settings.Default.IsStartAlart = false;
                            }
                            Settings.Default.maxAlart = MaxAlart;
                            Settings.Default.minAlart = MinAlart;
                            Settings.Default.Save();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception ends the handler without a message and without saving.
                    ex.ToString();
                }
            }
            else if (helps.jugeNumber(tBx_setMaxAlart.Text.ToString()) == 1 && helps.jugeNumber(tBx_setMinAlart.Text.ToString()) == 1)
            {
                if (Settings.Default.utils == 1)
                {
                    MessageBox.Show("Please enter a number.");
                }
                else
                {
                    MessageBox.Show("请输入一个合法的数字。");
                }
            }
            else
            {
                if (Settings.Default.utils == 1)
                {
                    MessageBox.Show("Please check your enter.");
                }
                else
                {
                    MessageBox.Show("请检查您的输入内容。");
                }
            }
        } 
        /// <summary>
        /// 背景颜色设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            
                // Cancelling changes nothing. An accepted colour is shown in the swatch, saved,
                // applied to this form, and the static flag TEMPer.color is set to true.
                if (colorDialog1.ShowDialog() == DialogResult.OK)
                {
                    txtColor.BackColor = colorDialog1.Color;
                    Settings.Default.backcolor = colorDialog1.Color;
                    Settings.Default.Save();
                    TEMPer.color = true;
                    this.BackColor = colorDialog1.Color;
                }
         
     
        }
        /// <summary>
        /// 温度 华氏度  判断
        /// </summary>
        public void checkCF()
        {
            // isCF true checks the Celsius radio and false checks the Fahrenheit radio; both
            // radios share one group box, so checking one also unchecks the other.
            isCF = Settings.Default.isCF;
            try
            {
                if (isCF)
                {
                    radioButton_centigrade.Checked = true;
                    radioButton_Fahrenheit.Checked = false;
                }
                else
                {
                    radioButton_centigrade.Checked = false;
                    radioButton_Fahrenheit.Checked = true;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// 摄氏度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_centigrade_CheckedChanged(object sender, EventArgs e)
        {
            isCF = true;
            Settings.Default.isCF = true;
            Settings.Default.Save();
        }
        /// <summary>
        /// 华氏度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_Fahrenheit_CheckedChanged(object sender, EventArgs e)
        {
            isCF = false;
            Settings.Default.isCF = false;
            Settings.Default.Save();
        }
       //颜色修改
        private void textBox1_Click(object sender, EventArgs e)
        {
            // Repeats the colour button's steps, so clicking the swatch itself also opens the
            // picker.
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                txtColor.BackColor = colorDialog1.Color;
                Settings.Default.backcolor = colorDialog1.Color;
                Settings.Default.Save();
                TEMPer.color = true;
                this.BackColor = colorDialog1.Color;
            }
        }
/// <summary>
/// 语言、
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // The handler runs when the radio is checked and when it is unchecked, so this test
            // makes only the newly selected language take effect.
            if (rdlan1.Checked)
            {
                // Re-applies this form's localized resources for the culture, records utils 0 so
                // later messages use Chinese, and sets the static TEMPer.language flag.
                SetLanguage.SetLang("zh-CHS", this, typeof(TEMPer_Setting));
                Settings.Default.utils = 0;
                Settings.Default.Save();
                TEMPer.language = true;
            }
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (rdlan2.Checked)
            {
                // English counterpart of the handler above; it records utils 1.
                SetLanguage.SetLang("en-US", this, typeof(TEMPer_Setting));
                Settings.Default.utils = 1;
                Settings.Default.Save();
                TEMPer.language = true;
            }
        }

        public void checkedLanguage()
        {
            // Syncs the language radios from utils, where any value other than 1 selects the first
            // radio; setting them raises their handlers, which re-apply the language and save.
            if (Settings.Default.utils == 1)
            {
                rdlan1.Checked = false;
                rdlan2.Checked = true;
            }
            else
            {
                rdlan1.Checked = true;
                rdlan2.Checked = false;
            }
        }
        //窗口关闭事件
        private void TEMPer_Setting_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clears the static TEMPer.set flag when the window closes.
            TEMPer.set = false;
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // The setting is saved before the registry is written; if SetAutoRun fails, it flips
            // systemStar back.
            if ((checkBox1.Checked) == true)
            {
                Settings.Default.systemStar = true;
                Settings.Default.Save();
                SetAutoRun(Application.ExecutablePath, true);
            }
            else
            {
                Settings.Default.systemStar = false;
                Settings.Default.Save();
                SetAutoRun(Application.ExecutablePath, false);
            }
        }
        /// <summary>
        /// 修改注册表，开机启动
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="isAutoRun"></param>
        public void SetAutoRun(string fileName, bool isAutoRun)
        {
            RegistryKey reg = null;
            try
            {
                // A missing executable goes straight to the catch, which shows the message.
                if (!File.Exists(fileName))
                    throw new Exception("ERROR,NO the file!");
                // The registry value name is the part after the last backslash; a path ending in
                // \Tools\app.exe gives the name app.exe.
                String name = fileName.Substring(fileName.LastIndexOf(@"\") + 1);
                // The Run key under LocalMachine applies to all users; opening it for writing
                // normally needs elevated rights, and a refusal lands in the catch below.
                reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
                // Creates the key if opening it returned null.
                if (reg == null)
                    reg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
                // The false argument to DeleteValue means a missing entry is not treated as an
                // error.
                if (isAutoRun)
                    reg.SetValue(name, fileName);
                else
                    reg.DeleteValue(name, false);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                // Restores the previous value so systemStar keeps matching a registry that was not
                // changed.
                Settings.Default.systemStar = !isAutoRun;//注册表未改
                Settings.Default.Save();
            }
            finally
            {
                // Closes the key in every case, including after an exception.
                if (reg != null)
                    reg.Close();
            }

        }
        //获取报警音乐地址
        private void button2_Click(object sender, EventArgs e)
        {
            // The dialog is shown before InitialDirectory is assigned, so the stored sound path
            // only affects the next time the dialog opens.
            DialogResult result = openFileDialog1.ShowDialog();
            openFileDialog1.InitialDirectory = Settings.Default.MusicUrl;
            // Cancel or an empty file name leaves the stored sound unchanged.
            if (result == DialogResult.OK && openFileDialog1.FileName != "")
            {
                txtSound.Text = openFileDialog1.FileName;
                Settings.Default.MusicUrl = openFileDialog1.FileName;
                Settings.Default.Save();
            }
        }





       //校验温湿度
        private void button1_Click_1(object sender, EventArgs e)
        {
            // Reads calibration through a new TEMPer instance, then takes the results from the
            // static vsensor rather than from that instance.
            TEMPer temper = new TEMPer();
            temper.GetTHVcalibration();
            tbx_Tcalibration.Text = vsensor.TempCorrection.ToString();
            tbx_Hcalibration.Text = vsensor.HUMcorrection.ToString();
        }

        private void button2_Click_1(object sender, EventArgs e)
        {
            // Writes the temperature and humidity offsets; both must parse as numbers and lie
            // within -8 to 8 inclusive, so 8 and -8 pass while 8.01 fails.
            Double ss = 0.0;
            Double hh = 0.0;
            String strIn = tbx_Tcalibration.Text.ToString();
            if (tbx_Tcalibration.Text != null)
            {
                if (Double.TryParse(strIn, out ss) && Double.TryParse(tbx_Hcalibration.Text, out hh))//数值判断
                {
              
                     if(ss>8 || hh>8)
                     {
                         if (Settings.Default.utils == 1)
                         {
                             MessageBox.Show("The digit must between 8 and -8.");
                         }
                         else
                         {
                             MessageBox.Show("输入的数字必须在 -8<x< 8之间");
                         }
                     }

                     else  if (ss < -8 || hh < -8)
                    {
                         if (Settings.Default.utils == 1)
                         {
                             MessageBox.Show("The digit must between 8 and -8.");
                         }
                         else
                         {
                             MessageBox.Show("输入的数字必须在 -8<x< 8之间");
                         }
                        
                    }
                  
                     else {
                         // In serial mode the offsets are only stored in Settings; in USB mode
                         // they are also sent to the device.
                         if (Settings.Default.uart)
                         {
                             Settings.Default.num1 = Convert.ToDouble(tbx_Tcalibration.Text.ToString());
                             Settings.Default.num2 = Convert.ToDouble(tbx_Hcalibration.Text.ToString());
                             Settings.Default.Save();
                             if (Settings.Default.utils == 1)
                             {
                                 MessageBox.Show("update success.");
                             }
                             else
                             {
                                 MessageBox.Show("修改成功");
                             }
                         }
                         else
                         {

                            int vid = 0x0C45;
                            int pid = 0x7402;
                            // The handle returned here is used for every USB read and write that
                            // follows.
                            IntPtr hardwareHandle = TEMPer.OpenUSBDevice(vid, pid);//打开接口
                            byte[] inBuffer = new byte[9];//接收数据
                            byte[] outBuffer = new byte[9] { 0x00, 0x01, 0x81, 0x55, 0x01, 0x00, 0x00, 0x00, 0x00 };//发送数据
                            byte[] writeBuffer3 = new byte[9] { 0x00, 0x01, 0x85, 0x11, 0x00, 0x00, 0x00, 0x00, 0x00 };//写flash指令
                            // Report lengths come from the device handle and are passed to each
                            // WriteUSB and ReadUSB call.
                            ushort outLength = EvleNo.GetOutputLength(hardwareHandle);
                            ushort inLength = EvleNo.GetInputLength(hardwareHandle);
                            ulong length = 0;
                            ulong received_length = 0;
                             Double ValueCompT = 0;                          
                             Double ValueCompT1 = 0;
                             Double ValueCompT2 = 0;
                             Double ValueCompH = 0;
                             Double ValueCompH1 = 0;
                             Double ValueCompH2 = 0;

                             ValueCompT = Math.Round(Convert.ToDouble(tbx_Tcalibration.Text.ToString())*100);//取整到 0.01, 字节不溢出
                             ValueCompH = Math.Round(Convert.ToDouble(tbx_Hcalibration.Text.ToString()) * 100);

                             // The rounded offsets go into Settings before the device is
                             // contacted, so they stay saved even if the device then reports
                             // failure.
                             Settings.Default.num1 = ValueCompT / 100;
                             Settings.Default.num2 = ValueCompH / 100;
                             Settings.Default.Save();


                             // A negative value becomes 16-bit two's complement: -1.5 gives -150,
                             // then 65536 - 150 = 65386, a high byte of floor(65386 / 256) = 255
                             // and a low byte of 65386 - 255 * 256 = 106.
                             if (ValueCompT < 0)//温度为负
                             {

                                 ValueCompT = 65536 + ValueCompT;//负数SHT20换算
                                 ValueCompT1 = Math.Floor(ValueCompT / 256);//取整数部分
                                 ValueCompT2 = ValueCompT - ValueCompT1 * 256;
                                 outBuffer[5] = Convert.ToByte(ValueCompT1);
                                 outBuffer[6] = Convert.ToByte(ValueCompT2);

                             }
                             else
                             {
                                 // Positive examples: 1.25 (125) gives high byte 0 and low byte
                                 // 125; 8.00 (800) gives high byte 3 and low byte 32.
                                 ValueCompT1 = Math.Floor(ValueCompT / 256);//取整数部分
                                 ValueCompT2 = ValueCompT - ValueCompT1 * 256;

                             }
                             // The temperature offset goes into bytes 5 (high) and 6 (low) of the
                             // request, whatever its sign.
                             outBuffer[5] = Convert.ToByte(ValueCompT1);
                             outBuffer[6] = Convert.ToByte(ValueCompT2);


                             // Humidity uses the same conversion: -0.5 gives -50, then 65486, a
                             // high byte of 255 and a low byte of 206.
                             if (ValueCompH < 0)//湿度为负
                             {

                                 ValueCompH = 65536 + ValueCompH;//负数SHT20换算
                                 ValueCompH1 = Math.Floor(ValueCompH / 256);//取整数部分
                                 ValueCompH2 = ValueCompH - ValueCompH1 * 256;
                                

                             }
                             else
                             {
                                 ValueCompH1 = Math.Floor(ValueCompH / 256);//取整数部分
                                 ValueCompH2 = ValueCompH - ValueCompH1 * 256;

                             }
                             // The humidity offset goes into bytes 7 (high) and 8 (low).
                             outBuffer[7] = Convert.ToByte(ValueCompH1);
                             outBuffer[8] = Convert.ToByte(ValueCompH2);
                             

                            // Sends the offsets and waits 100 ms before reading the reply; a byte
                            // 4 of 0x55 in the reply is taken as acceptance.
                            EvleNo.WriteUSB(hardwareHandle, outBuffer, outLength, ref length);//发送数据
                            Thread.Sleep(100);
                            EvleNo.ReadUSB(hardwareHandle, inBuffer, inLength, ref received_length);

                             // Only after acceptance does the code set TEMPer.Cal, send
                             // writeBuffer3 and check byte 4 of the new reply for 0x55 in the same
                             // way.
                             if (inBuffer[4] == 0x55)
                             {
                                 TEMPer.Cal = true;

                                    //发送写flash指令
                                    Thread.Sleep(100);
                                    EvleNo.WriteUSB(hardwareHandle, writeBuffer3, outLength, ref length);
                                    Thread.Sleep(100);
                                    EvleNo.ReadUSB(hardwareHandle, inBuffer, inLength, ref received_length);
                                    Thread.Sleep(100);

                                 // No message is shown if this second reply does not match.
                                 if (inBuffer[4] == 0x55)
                                 {
                                     MessageBox.Show("write flash Succeed");
                                 }
                             }
                             else
                             {
                                 MessageBox.Show("Fail");
                             }
                         }
                    }
                     
                }
                else
                {
                    if (Settings.Default.utils == 1)
                    {
                        MessageBox.Show("Please enter a number.");
                    }
                    else
                    {
                        MessageBox.Show("请输入一个合法的数字。");
                    }
                }
            }
            else
            {              
                // The language of this message is chosen from the folder button's caption rather
                // than from utils.
                if (btn_selectFileName.Text == "file directory")
                {
                    MessageBox.Show("please enter something.");
                }
                else
                {
                    MessageBox.Show("内容不能为空。");
                }
            }
        }

        private void tabPage3_Click(object sender, EventArgs e)
        {

        }

        private void tbx_Tcalibration_TextChanged(object sender, EventArgs e)
        {

        }

        private void radioButton_centigrade_CheckedChanged_1(object sender, EventArgs e)
        {
            // The Celsius radio is wired to this handler, which persists the unit choice at once.
            isCF = true;
            Settings.Default.isCF = true;
            Settings.Default.Save();
        }

        private void radioButton_Fahrenheit_CheckedChanged_1(object sender, EventArgs e)
        {
            // The Fahrenheit radio is wired to this handler, which persists the unit choice at
            // once.
            isCF = false;
            Settings.Default.isCF = false;
            Settings.Default.Save();
        }
    }
}
