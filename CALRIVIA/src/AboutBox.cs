using System;
using System.Reflection;
using System.Windows.Forms;

namespace CALRIVIA
{
    /// <summary>
    /// Help > About: product name, version and copyright, as the assembly states them.
    /// </summary>
    partial class AboutBox : Form
    {
        public AboutBox()
        {
            // This must run first, because it creates the labels that the lines below set.
            InitializeComponent();

            Assembly ThisAssembly = Assembly.GetExecutingAssembly();
            string Product = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(ThisAssembly, typeof(AssemblyProductAttribute))).Product;

            this.Text = "About " + Product;
            this.labelProductName.Text = Product;
            this.labelVersion.Text = "Version " + ThisAssembly.GetName().Version.ToString();
            this.labelCopyright.Text = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(ThisAssembly, typeof(AssemblyCopyrightAttribute))).Copyright;
        }
    }
}
