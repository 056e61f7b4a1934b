/*
 * Checks the settings window: it opens once and shows saved values, and folder, sound and colour
 * come from their dialogs. It also checks the file type, the file count, interval and curve
 * points, the alarm limits, Fahrenheit display, language switching and the start-with-system
 * registry value. Several tests pump messages so the main window's 500 ms timer_ui tick applies a
 * change there too.
 */
using System;
using System.IO;
using System.Windows.Forms;
using HUM232U.Properties;
using Microsoft.Win32;
using Xunit;

namespace HUM232U.Tests
{
    public class SettingTests : IDisposable
    {
        private readonly TEMPer main;
        private readonly TEMPer_Setting setting;

        public SettingTests()
        {
            UI.Sensor("23.5 45");
            // These saved values are set before either window exists, so the settings window opens
            // showing them.
            Settings.Default.sPath = "/tmp/hum232u-data";
            Settings.Default.maxAlart = 33;
            Settings.Default.radioCheked = 0;
            main = UI.Main();
            setting = UI.Setting(main);
        }

        public void Dispose()
        {
            UI.CloseAll();
        }

        private string Text(string control)
        {
            return UI.Get<Control>(setting, control).Text;
        }

        private void Type(string control, string text)
        {
            UI.Get<Control>(setting, control).Text = text;
        }

        [Fact]
        public void OpensOnceWithTheSavedSettingsAndClosingLetsItOpenAgain()
        {
            Assert.Equal("/tmp/hum232u-data", Text("tBx_fileName"));
            Assert.Equal("33", Text("tBx_setMaxAlart"));
            Assert.True(UI.Get<RadioButton>(setting, "radioButton_cvs").Checked);
            // A second click on the settings button must not create another window.
            UI.Click(main, "btnSetting");
            Assert.Single(System.Linq.Enumerable.OfType<TEMPer_Setting>(Application.OpenForms));
            setting.Close();
            // The flag is expected to be cleared on close, so the next request builds a new
            // window.
            Assert.False(TEMPer.set);
            Assert.NotSame(setting, UI.Setting(main));
        }

        [Fact]
        public void DataFolderComesFromTheFolderDialog()
        {
            // GetTempPath ends with a separator; trimming it gives the path in the form the dialog
            // reports.
            string folder = Path.GetTempPath().TrimEnd('/');
            UI.Get<FolderBrowserDialog>(setting, "folderBrowserDialog1").SelectedPath = folder;
            UI.Modal(() => UI.Click(setting, "btn_selectFileName"), UI.Accept);
            Assert.Equal(folder, Settings.Default.sPath);
            Assert.Equal(folder, Text("tBx_fileName"));
        }

        [Fact]
        public void FileTypeIsKept()
        {
            UI.Click(setting, "radioButton_txt");
            // radioCheked 1 means the txt type; the reopened window must show it checked.
            Assert.Equal(1, Settings.Default.radioCheked);
            setting.Close();
            Assert.True(UI.Get<RadioButton>(UI.Setting(main), "radioButton_txt").Checked);
        }

        [Theory]
        [InlineData("3", "5", "50", "update success.")]
        [InlineData("3", "0", "50", "The number must be greater than 0 .")]
        [InlineData("x", "y", "50", "Please enter a number.")]
        [InlineData("3", "5", "many", "Please check your enter.")]
        public void FileCountIntervalAndCurvePointsAreChecked(string files, string interval, string points, string message)
        {
            Type("tbx_filesizenumber", files);
            Type("textBox_invalTime", interval);
            Type("txtSizeNum", points);
            Assert.Equal(message, UI.Modal(() => UI.Click(setting, "btn_savefilenumber")));
            bool saved = message == "update success.";
            Assert.Equal(saved ? 4 : 2, Settings.Default.filesizenumber);
            Assert.Equal(saved ? 5 : 1, Settings.Default.invaTime);
            Assert.Equal(saved ? 50 : 100, Settings.Default.CurveSizeNum);
            UI.Pump(1300);
            // 1300 ms let one tick run at the old 1000 ms; that tick reads the saved 5 s and sets
            // 5000.
            Assert.Equal(saved ? 5000 : 1000, UI.Get<Timer>(main, "timer_read").Interval);//the running window reads at the saved interval
        }

        [Theory]
        [InlineData("35.5", "-5", null)]
        [InlineData("10", "20", "The TQS greater than HYST.")]
        [InlineData("", "", "Please enter a number.")]
        [InlineData("", "5", "Please check your enter.")]
        public void AlarmLimitsAreChecked(string upper, string lower, string message)
        {
            Type("tBx_setMaxAlart", upper);
            Type("tBx_setMinAlart", lower);
            UI.Click(setting, "radbtn1");
            Assert.Equal(message, UI.Modal(() => UI.Click(setting, "btn_setting_OK")));
            Assert.Equal(message == null ? 35.5 : 33, Settings.Default.maxAlart);
            Assert.Equal(message == null ? -5 : 10, Settings.Default.minAlart);
            Assert.Equal(message == null, Settings.Default.IsStartAlart);
        }

        [Fact]
        public void AlarmSoundComesFromTheFileDialog()
        {
            string sound = Path.Combine(Path.GetDirectoryName(UI.Readings), "alarm.wav");//no pictures beside it: Mono's file dialog hangs making thumbnails
            // An empty file is enough for the dialog to return an existing path.
            File.WriteAllText(sound, "");
            UI.Get<OpenFileDialog>(setting, "openFileDialog1").FileName = sound;
            UI.Modal(() => UI.Click(setting, "btnChoose"), UI.Accept);
            Assert.Equal(sound, Settings.Default.MusicUrl);
            Assert.Equal(sound, Text("txtSound"));
        }

        [Theory]
        [InlineData("btnColorS")]
        [InlineData("txtColor")]
        public void BackgroundColourReachesBothWindows(string control)
        {
            UI.Get<ColorDialog>(setting, "colorDialog1").Color = System.Drawing.Color.Red;
            UI.Modal(() => UI.Click(setting, control), UI.Accept);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), Settings.Default.backcolor.ToArgb());
            // The settings window changes at once; the main window follows only after a timer_ui
            // tick, hence the 700 ms pump.
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), setting.BackColor.ToArgb());
            UI.Pump(700);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), main.BackColor.ToArgb());
        }

        [Fact]
        public void FahrenheitIsKeptAndShownInTheMainWindow()
        {
            UI.Click(setting, "radioButton_Fahrenheit");
            Assert.False(Settings.Default.isCF);
            main.ReadSensor();
            // 23.5 °C × 1.8 + 32 = 74.30 °F.
            Assert.Equal("74.30 ℉", UI.Get<Label>(main, "lblTemperature").Text);
        }

        [Fact]
        public void LanguageSwitchesBothWaysAndTheMainWindowFollows()
        {
            // rdlan1 stores utils 0 (Chinese) and rdlan2 stores 1 (English); messages switch
            // language too.
            UI.Click(setting, "rdlan1");
            Assert.Equal(0, Settings.Default.utils);
            Assert.Equal("文件目录", Text("btn_selectFileName"));
            Type("tbx_filesizenumber", "0");
            Assert.Equal("这个数字必须大于0。", UI.Modal(() => UI.Click(setting, "btn_savefilenumber")));
            UI.Pump(700);
            Assert.Equal("设置", UI.Get<Button>(main, "btnSetting").Text);
            UI.Click(setting, "rdlan2");
            Assert.Equal(1, Settings.Default.utils);
            Assert.Equal("file directory", Text("btn_selectFileName"));
            UI.Pump(700);
            Assert.Equal("Settings", UI.Get<Button>(main, "btnSetting").Text);
        }

        [Fact]
        public void StartWithTheSystemWritesAndRemovesTheRunValue()
        {
            string run = "/etc/mono/registry/LocalMachine/software/microsoft/windows/currentversion/run";//Mono's registry, first used here
            // The existing Run key directory is set aside and a plain file put in its place, so
            // writing the key fails and an error message appears.
            if (Directory.Exists(run))
                Directory.Move(run, run + ".kept");
            Directory.CreateDirectory(Path.GetDirectoryName(run));
            File.WriteAllText(run, "");//the key can't be written
            Assert.NotNull(UI.Modal(() => UI.Click(setting, "checkBox1")));
            Assert.False(Settings.Default.systemStar);
            File.Delete(run);
            if (Directory.Exists(run + ".kept"))
                Directory.Move(run + ".kept", run);
            // The test expects two further clicks to leave systemStar on with the executable's
            // path as the Run value; one more click removes it.
            UI.Click(setting, "checkBox1");
            UI.Click(setting, "checkBox1");
            Assert.True(Settings.Default.systemStar);
            Assert.Equal(Application.ExecutablePath, Run().GetValue(Application.ExecutablePath));
            UI.Click(setting, "checkBox1");
            Assert.False(Settings.Default.systemStar);
            Assert.Null(Run().GetValue(Application.ExecutablePath));
        }

        private static RegistryKey Run()
        {
            // Opened read-only under HKLM, only for reading the value back.
            return Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
        }
    }
}
