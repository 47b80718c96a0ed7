using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace FenlaRix.Tests
{
    // Starts the installed Installer.exe with -uninstall, as the uninstall string does, and answers it with xdotool.
    public class UninstallTests
    {
        public UninstallTests()
        {
            Wizard.RemoveUninstallKey();
        }

        [Fact]
        public void YesRemovesTheGameItsKeyAndItsStartMenuLinks()
        {
            string folder = Wizard.TempFolder();
            string startMenu = Wizard.TempFolder() + "/PrilafenGame";
            Install(folder, startMenu);
            using (Process uninstaller = StartUninstaller(folder))
            {
                string box = Find("^Deinstallation$");
                // No is the default button, so Tab moves focus to Yes before Return answers.
                Xdotool("key --window " + box + " Tab");
                Xdotool("keydown --window " + box + " Return");
                Assert.True(uninstaller.WaitForExit(30000));
            }
            // The folder can outlast the uninstaller's exit, so it is polled for rather than
            // checked once.
            Wizard.Pump(() => !Directory.Exists(folder));
            Assert.False(Directory.Exists(Wizard.UninstallKeyFolder));
            Assert.False(Directory.Exists(startMenu));
        }

        [Fact]
        public void NoLeavesEverythingInPlace()
        {
            string folder = Wizard.TempFolder();
            string startMenu = Wizard.TempFolder() + "/PrilafenGame";
            Install(folder, startMenu);
            using (Process uninstaller = StartUninstaller(folder))
            {
                string box = Find("^Deinstallation$");
                Xdotool("keydown --window " + box + " Return");
                // Declining leaves a cancelled page, and only its Fertig button ends the process.
                Find("^Deinstallation Abgebrochen$");
                string finish = Find("^Fertig$");
                Xdotool("mousemove --window " + finish + " 10 10 click 1");
                Assert.True(uninstaller.WaitForExit(30000));
            }
            Assert.True(File.Exists(Path.Combine(folder, "Data", "level1.dat")));
            Assert.True(File.Exists(startMenu + "\\PrilafenGame.lnk"));
            Assert.True(Directory.Exists(Wizard.UninstallKeyFolder));
        }

        private static void Install(string folder, string startMenu)
        {
            using (Wizard wizard = new Wizard())
            {
                wizard.Install(folder, false, startMenu);
                wizard.Click("nextButton");
            }
            Assert.Equal(folder + "\\Installer.exe -uninstall", Registry.LocalMachine.OpenSubKey(Wizard.UninstallKey).GetValue("UninstallString"));
            // The finish page copied the running exe, here the test runner: put the installer in its place.
            File.Copy(typeof(InstallerForm).Assembly.Location, Path.Combine(folder, "Installer.exe"), true);
        }

        private static Process StartUninstaller(string folder)
        {
            // Started through mono with a forward slash so the path resolves on Linux.
            return Process.Start(new ProcessStartInfo("mono", "\"" + folder + "/Installer.exe\" -uninstall") { UseShellExecute = false });
        }

        // The first visible window of that name, once it is there: a search fails while windows come and go.
        private static string Find(string name)
        {
            string window = "";
            Wizard.Pump(() => (window = Xdotool("search --onlyvisible --name \"" + name + "\"")) != "");
            // Several windows can match, so only the first id is used.
            return window.Split('\n')[0];
        }

        private static string Xdotool(string arguments)
        {
            using (Process xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                string output = xdotool.StandardOutput.ReadToEnd().Trim();
                xdotool.WaitForExit();
                // xdotool exits nonzero when a search finds nothing, which reads as no window
                // here.
                return xdotool.ExitCode == 0 ? output : "";
            }
        }
    }
}
