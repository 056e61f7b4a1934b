/*
 * Checks the reading path from the sensor to vsensor, the labels and the log. It covers how a
 * missing sensor is reported, and how calibration is written to the device, offsets later readings
 * and is read back, including a restart. It also checks the range and number rules on the
 * calibration inputs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using HUM232U.ClassModle;
using Xunit;

namespace HUM232U.Tests
{
    public class SensorTests : IDisposable
    {
        public void Dispose()
        {
            UI.CloseAll();
        }

        [Fact]
        public void ReadingsReachTheSensorValuesAndTheWindowEveryInterval()
        {
            UI.Sensor("23.5 45");
            TEMPer main = UI.Main();
            Assert.Equal(23.5, TEMPer.vsensor.Temperature);
            Assert.Equal("45.00 %RH", UI.Get<Label>(main, "lblHumidity").Text);
            File.WriteAllText(UI.Readings, "31 50");
            // 1300 ms give at least one tick at the 1000 ms interval that SettingTests expects by
            // default.
            UI.Pump(1300);
            Assert.Equal(31, TEMPer.vsensor.Temperature);
            Assert.Equal(50, TEMPer.vsensor.HUM);
            // Dew point for 31 and 50: g = 1.9925 - 0.6931 = 1.2993, and 237.7 * 1.2993 / 15.9707
            // ≈ 19.34.
            Assert.Equal(19.34, TEMPer.vsensor.Dew, 2);
            Assert.Equal(31, TEMPer.vsensor.TempMax);
            // The max follows the new 31 while the min keeps the first reading, 23.5.
            Assert.Equal(23.5, TEMPer.vsensor.TempMin);
            Assert.Equal("31.00 ℃", UI.Get<Label>(main, "lblTemperature").Text);
            Assert.Equal("23.50 ℃", UI.Get<Label>(main, "lblMin").Text);
            Assert.Contains(TEMPer.vsensor.Time + "  31.00 ℃  50.00 %RH", main.richTextBox_log.Text);
            // With at least two readings, 23.5 and 31, the mean lies strictly between them.
            Assert.True(TEMPer.vsensor.TempAvg > 23.5 && TEMPer.vsensor.TempAvg < 31);
        }

        [Fact]
        public void NoSensorIsLogged()
        {
            UI.Sensor("23.5 45");
            // The readings file is removed before the window exists, so the immediate read in Load
            // is what logs the message.
            File.Delete(UI.Readings);
            TEMPer main = UI.Main();
            Assert.Contains("no sensor.", main.richTextBox_log.Text);
        }

        [Fact]
        public void WrittenCalibrationOffsetsTheReadingsAndIsReadBack()
        {
            UI.Sensor("23.5 45");
            TEMPer main = UI.Main();
            TEMPer_Setting setting = UI.Setting(main);
            UI.Get<TextBox>(setting, "tbx_Tcalibration").Text = "1.5";
            UI.Get<TextBox>(setting, "tbx_Hcalibration").Text = "-2";
            Assert.Equal("write flash Succeed", UI.Modal(() => UI.Click(setting, "bt_setcalibration")));
            // The flash file holds hundredths: 1.5 and -2 become 150 and -200.
            Assert.Equal("150 -200", File.ReadAllText(UI.Readings + ".flash").Trim());
            main.ReadSensor();
            // The offsets now show in the readings: 23.5 + 1.5 = 25 and 45 - 2 = 43.
            Assert.Equal(25, TEMPer.vsensor.Temperature);
            Assert.Equal(43, TEMPer.vsensor.HUM);
            // 700 ms cover a 500 ms timer_ui tick, which is expected to re-read calibration into
            // GlobalV.
            UI.Pump(700);
            Assert.Equal(1.5, GlobalV.TEMPerHUMx.TEMPerCal);
            UI.Get<TextBox>(setting, "tbx_Tcalibration").Text = "";
            // button1 is expected to fill the boxes back from the device after the temperature box
            // was emptied.
            UI.Click(setting, "button1");
            Assert.Equal("1.5", UI.Get<TextBox>(setting, "tbx_Tcalibration").Text);
            Assert.Equal("-2", UI.Get<TextBox>(setting, "tbx_Hcalibration").Text);
            setting.Close();
            UI.CloseAll();
            // TEMPerCal is zeroed before a new window starts, so the box showing 1.5 afterwards
            // proves that Load read the calibration again.
            GlobalV.TEMPerHUMx.TEMPerCal = 0;
            setting = UI.Setting(UI.Main());
            Assert.Equal(-2, GlobalV.TEMPerHUMx.TEMPerHUMcal);
            Assert.Equal("1.5", UI.Get<TextBox>(setting, "tbx_Tcalibration").Text);
        }

        [Theory]
        [InlineData("9", "0", true, "The digit must between 8 and -8.")]
        [InlineData("-8.5", "0", true, "The digit must between 8 and -8.")]
        [InlineData("x", "0", true, "Please enter a number.")]
        [InlineData("1", "x", true, "Please enter a number.")]
        [InlineData("1", "80", true, "The digit must between 8 and -8.")]
        [InlineData("2.557", "0", true, "write flash Succeed")]
        [InlineData("1", "0", false, "Fail")]
        public void CalibrationIsCheckedAndNeedsTheSensor(string offset, string humidity, bool sensor, string message)
        {
            UI.Sensor("23.5 45");
            TEMPer_Setting setting = UI.Setting(UI.Main());
            if (!sensor)
                File.Delete(UI.Readings);
            UI.Get<TextBox>(setting, "tbx_Tcalibration").Text = offset;
            UI.Get<TextBox>(setting, "tbx_Hcalibration").Text = humidity;
            Assert.Equal(message, UI.Modal(() => UI.Click(setting, "bt_setcalibration")));
            // A flash file exists only after a successful write, and then holds exactly the
            // expected hundredths.
            Assert.Equal(message == "write flash Succeed" ? "256 0" : null, File.Exists(UI.Readings + ".flash") ? File.ReadAllText(UI.Readings + ".flash").Trim() : null);
        }
    }
}
