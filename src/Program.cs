/*
 * Sets up visual styles, GDI text rendering and log4net from the app config, then runs MainForm.
 */
using System;
using System.Windows.Forms;
using log4net.Config;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        XmlConfigurator.Configure();
        Application.Run(new MainForm());
    }
}
