/*
 * Checks the main window in serial-port mode against a python sensor on a pty. Each test starts
 * from the stub's readings 23.5 and 45 with default settings and uart on; Dispose closes every
 * form, deletes the dead link and stops the sensor if one was started.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using HUM232U.Properties;
using Xunit;

namespace HUM232U.Tests
{
    public class UartTests : IDisposable
    {
        /// <summary>
        /// Set only by StartSensor, so it stays null in tests that run without a sensor and Dispose
        /// skips the kill.
        /// </summary>
        private Process sensor;
        private const string Dead = "/dev/ttyUSB99";//a link to nothing: Open throws

        public UartTests()
        {
            UI.Sensor("23.5 45");
            Settings.Default.uart = true;
        }

        public void Dispose()
        {
            UI.CloseAll();
            File.Delete(Dead);
            if (sensor != null)
            {
                Process.Start("kill", sensor.Id.ToString()).WaitForExit();//SIGTERM: it removes its /dev link
                sensor.WaitForExit();
            }
        }

        // stubs/uart/uart_sensor.py on a pty; its first line is the /dev/ttyUSB link
        private string StartSensor()
        {
            ProcessStartInfo start = new ProcessStartInfo("/usr/bin/python3", UI.Stub("uart/uart_sensor.py") + " --file " + UI.Readings) { UseShellExecute = false, RedirectStandardOutput = true };
            sensor = Process.Start(start);
            // Reading the first stdout line blocks until the sensor has printed its link, so the
            // window's port scan can find it.
            return sensor.StandardOutput.ReadLine();
        }

        [Fact]
        public void StartFindsThePortAndReadsWithTheSavedCalibration()
        {
            string port = StartSensor();
            Settings.Default.num1 = 1;
            Settings.Default.num2 = -2;
            Settings.Default.invaulTime = 2;
            TEMPer main = UI.Main();
            // invaulTime is in seconds: 2 gives a 2000 ms read interval.
            Assert.Equal(2000, UI.Get<Timer>(main, "timer_read").Interval);
            Assert.Equal(port, Settings.Default.portName);
            Assert.Contains("serial port: " + port, main.richTextBox_log.Text);
            // The offsets add to the stub's readings: 23.5 + 1 = 24.5 and 45 - 2 = 43.
            Assert.Equal(24.5, TEMPer.vsensor.Temperature);
            Assert.Equal(43, TEMPer.vsensor.HUM);
            TEMPer_Setting setting = UI.Setting(main);
            Assert.Equal("1", UI.Get<TextBox>(setting, "tbx_Tcalibration").Text);
            UI.Get<TextBox>(setting, "tbx_Tcalibration").Text = "1.5";
            Assert.Equal("update success.", UI.Modal(() => UI.Click(setting, "bt_setcalibration")));
            main.ReadSensor();
            // The new offset replaces the old one rather than adding to it: 23.5 + 1.5 = 25.
            Assert.Equal(25, TEMPer.vsensor.Temperature);
        }

        [Fact]
        public void ScanGoesOnPastAPortThatDoesNotOpen()
        {
            string port = StartSensor();
            Process.Start("ln", "-s /dev/pts/none " + Dead).WaitForExit();//newest first in /dev: scanned before the sensor
            TEMPer main = UI.Main();
            Assert.Contains("serial port: " + port, main.richTextBox_log.Text);
        }

        [Fact]
        public void NoAnsweringPortIsLogged()
        {
            // No sensor runs in this test, so no port answers the scan.
            TEMPer main = UI.Main();
            Assert.Contains("no serial port found.", main.richTextBox_log.Text);
            Assert.Contains("no sensor.", main.richTextBox_log.Text);
        }
    }
}
