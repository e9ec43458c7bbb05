using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace Installation_Checking_Tool
{
    /// <summary>
    /// Shows the tool's title, version, copyright and company from its assembly attributes.
    /// </summary>
    partial class AboutBox : Form
    {
        /// <summary>
        /// Texts are looked up for culInfo, not for the thread's UI culture, so the box follows the
        /// culture the caller passes.
        /// </summary>
        public AboutBox(CultureInfo culInfo)
        {
            InitializeComponent();

            ResourceManager resManager = new ResourceManager("Installation_Checking_Tool.Resource.Res",
                typeof(AboutBox).Assembly);
            Assembly assembly = typeof(AboutBox).Assembly;
            string title = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute))).Title;

            this.Text = resManager.GetString("About", culInfo) + " " + title;
            LabelProductName.Text = title;
            LabelVersion.Text = resManager.GetString("Version", culInfo) + " " + assembly.GetName().Version;
            LabelCopyright.Text = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute))).Copyright;
            LabelCompanyName.Text = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCompanyAttribute))).Company;
            ButtonOK.Text = resManager.GetString("OK", culInfo);
        }
    }
}
