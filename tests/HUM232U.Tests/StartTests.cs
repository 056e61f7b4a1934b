/*
 * Runs the program's entry point and checks that a visible TEMPer window appears, closing it from
 * a 500 ms timer.
 */
using System.Windows.Forms;
using Xunit;

namespace HUM232U.Tests
{
    public class StartTests
    {
        [Fact]
        public void ProgramMainOpensTheMainWindow()
        {
            UI.Sensor("23.5 45");
            bool shown = false;
            Timer timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is TEMPer && form.Visible)
                    {
                        shown = true;
                        form.Close();
                        return;
                    }
                }
            };
            timer.Start();
            // A Forms timer ticks only while a message loop runs, so the check happens during this
            // call.
            typeof(TEMPer).Assembly.EntryPoint.Invoke(null, null);
            timer.Dispose();
            Assert.True(shown);
        }
    }
}
