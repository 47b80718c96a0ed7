using System;
using System.IO;
using Xunit;

namespace FenlaRix.Tests
{
    public class ShortcutTests
    {
        public ShortcutTests()
        {
            Wizard.RemoveUninstallKey();
        }

        [Fact]
        public void FinishWritesTheDesktopAndStartMenuLinks()
        {
            string folder = Wizard.TempFolder();
            string startMenu = Wizard.TempFolder() + "/Prilafen Studios/PrilafenGame";
            string desktopLink = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\PrilafenGame.lnk";
            using (Wizard wizard = new Wizard())
            {
                wizard.Install(folder, true, startMenu);
                wizard.Click("nextButton");
                // Next on the finish page closes the form.
                Assert.False(wizard.Form.Visible);
            }
            string game = "TargetPath=" + folder + "\\PrilafenGame.exe";
            // Links are read back as plain text lines: target, description, then icon.
            Assert.Equal(new[] { game, "Description=Unser neues Videogame", "IconLocation=" + folder + "\\PrilafenGame.exe" }, File.ReadAllLines(desktopLink));
            Assert.Equal(game, File.ReadAllLines(startMenu + "\\PrilafenGame.lnk")[0]);
            // The Shortcuts file lists the desktop link, the start-menu link, then the start-menu
            // folder itself.
            Assert.Equal(new[] { desktopLink, startMenu + "\\PrilafenGame.lnk", startMenu }, File.ReadAllLines(Path.Combine(folder, "Shortcuts")));
        }
    }
}
