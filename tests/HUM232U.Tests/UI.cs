using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using HUM232U;
using HUM232U.ClassModle;
using HUM232U.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HUM232U.Tests
{
    // Drives the forms as a user does: clicks, a message pump, and the modal dialogs they open.
    static class UI
    {
        public static readonly string Readings = Path.Combine(Path.GetTempPath(), "hum232u-tests", "readings.txt");

        // A file of stubs/, found above the test's folder.
        public static string Stub(string name)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "stubs", name);
        }

        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        // Runs act; the message box it shows is read and closed, any other dialog is handed to onDialog.
        public static string Modal(Action act, Action<Form> onDialog = null)
        {
            string text = null;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form dialog = null;
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal && form.Visible)
                        dialog = form;
                }
                if (dialog == null)
                    return;
                if (dialog.GetType().Name == "MessageBoxForm")
                {
                    text = (string)dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                    dialog.Close();
                }
                else if (onDialog != null)
                {
                    dialog.BeginInvoke(onDialog, dialog);//a nested dialog keeps this timer going
                }
            };
            timer.Start();
            act();
            timer.Dispose();
            return text;
        }

        // The sensor stand-in reads this file; the settings as a first start has them.
        public static void Sensor(string readings)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Readings));
            File.Delete(Readings + ".flash");
            File.WriteAllText(Readings, readings);
            Environment.SetEnvironmentVariable("TEMPERHUM_FILE", Readings);
            ulong written = 0;//the stand-in keeps the last calibration while the process lives
            EvleNo.WriteUSB(EvleNo.OpenUSBDevice(0x0C45, 0x7402), new byte[9] { 0x00, 0x01, 0x81, 0x55, 0x01, 0x00, 0x00, 0x00, 0x00 }, 9, ref written);
            foreach (SettingsProperty setting in Settings.Default.Properties)//Mono's Reset() keeps what the last test saved
                Settings.Default[setting.Name] = TypeDescriptor.GetConverter(setting.PropertyType).ConvertFromInvariantString((string)setting.DefaultValue);
            TEMPer.set = false;
        }

        // Presses the Open or OK button of a common dialog.
        public static void Accept(Control dialog)
        {
            foreach (Control c in dialog.Controls)
            {
                if (c is Button && (c.Text == "OK" || c.Text == "Open"))
                    ((Button)c).PerformClick();
                else
                    Accept(c);
            }
        }

        // Brings the control's tab to the front and clicks it.
        public static void Click(object form, string name)
        {
            Control control = Get<Control>(form, name);
            for (Control c = control; c != null; c = c.Parent)
            {
                if (c is TabPage)
                    ((TabControl)c.Parent).SelectedTab = (TabPage)c;
            }
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        public static TEMPer Main()
        {
            TEMPer main = new TEMPer();
            main.Show();
            Pump(100);
            return main;
        }

        public static TEMPer_Setting Setting(TEMPer main)
        {
            Click(main, "btnSetting");
            foreach (Form form in Application.OpenForms)
            {
                if (form is TEMPer_Setting && form.Visible)
                    return (TEMPer_Setting)form;
            }
            return null;
        }

        // Every window a test opened, the hidden e-mail windows too.
        public static void CloseAll()
        {
            foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
            {
                if (form is TEMPer)
                    Get<Form>(form, "email").Dispose();
                form.Dispose();
            }
        }
    }
}
