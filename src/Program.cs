/*
 * Starts the main window and, once it is shown, opens either the backup restore form or a
 * factory-defaults restore for a data kind chosen on the command line. The window subscribes to
 * the mediator on the UI thread, so a published shutdown closes it and ends Application.Run.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torrimex.Navsuite.DatabaseServer;
using Torrimex.Navsuite.DataCommon;
using Torrimex.Navsuite.EventMediator;
using Torrimex.Navsuite.UI;

namespace Torrimex.Navsuite
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            bool factoryDefaults = args.Contains("--factory-defaults");
            // The first argument other than the flag names the data kind: "--factory-defaults
            // LocalSettings" restores LocalSettings from the defaults. With no argument the kind
            // is GlobalSettings, and an unknown name throws.
            DataType dataType = (DataType)Enum.Parse(typeof(DataType), args.FirstOrDefault(arg => arg != "--factory-defaults") ?? "GlobalSettings");

            NodeMainWindow window = new NodeMainWindow();
            EventMediatorFacade.Subscribe(window, true);
            window.Shown += (sender, e) =>
            {
                System.Drawing.Point location = ThemeController.Instance.CurrentTheme.GetLocation(ThemeLocation.BlockForm);
                if (factoryDefaults)
                {
                    RestoreBackupForm.RestoreFactoryDefaults(window, dataType, location);
                }
                else
                {
                    RestoreBackupForm.OpenRestoreBackupForm(window, dataType, location);
                }
            };
            Application.Run(window);
        }
    }
}
