// Stand-in for the Garvoria.LanguageLibrary assembly, which is not to be had: not part of HUM232U.
// It does the one thing its callers ask: switch a form's texts to another culture from the form's resources.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Garvoria.LanguageLibrary
{
    public class SetLanguage
    {
        public static void SetLang(string lang, Form form, Type formType)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
            ComponentResourceManager resources = new ComponentResourceManager(formType);
            resources.ApplyResources(form, "$this");
            ApplyControls(resources, form.Controls);
        }

        private static void ApplyControls(ComponentResourceManager resources, Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                resources.ApplyResources(control, control.Name);
                ApplyControls(resources, control.Controls);
            }
        }
    }
}
