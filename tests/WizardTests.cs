using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace FenlaRix.Tests
{
    public class WizardTests
    {
        public WizardTests()
        {
            Wizard.RemoveUninstallKey();
        }

        /// <summary>
        /// The folder served for version 1.0.0; tests read, hide and restore its files directly.
        /// </summary>
        private static readonly string ServedFolder = Path.GetFullPath(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/assets/games/videogame/1.0.0"));

        [Fact]
        public void InstallTargetStaysInsideTheFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "game");
            Assert.Equal(Path.Combine(folder, "Game.exe"), Wizard.Call("ResolveInstallTarget", folder, "Game.exe"));
            Assert.Equal(Path.Combine(folder, "Data", "level1.dat"), Wizard.Call("ResolveInstallTarget", folder + "/", "Data/level1.dat"));
            // A target resolving outside the folder gives null, also through a nested "..".
            Assert.Null(Wizard.Call("ResolveInstallTarget", folder, "../x"));
            Assert.Null(Wizard.Call("ResolveInstallTarget", folder, "Data/../../game2/x"));
        }

        [Fact]
        public void FormatBytesPicksTheUnit()
        {
            Assert.Equal("512 B", Wizard.Call("FormatBytes", 512L));
            // Uses the current culture, so the decimal separator can vary.
            Assert.Equal(string.Format("{0:0.##} KB", 1.5), Wizard.Call("FormatBytes", 1536L));
            // Whole values drop the decimals: 3145728 bytes gives 3 MB.
            Assert.Equal("3 MB", Wizard.Call("FormatBytes", 3L * 1024 * 1024));
        }

        [Fact]
        public void StartShowsTheServedVersion()
        {
            using (Wizard wizard = new Wizard())
            {
                Assert.Equal("PrilafenGame Setup v.1.0.0", wizard.Form.Text);
                Assert.Equal("Dieser Assistent wird PrilafenGame 1.0.0", wizard.Text("label3"));
                Assert.False(wizard.Get<Button>("backButton").Visible);
            }
        }

        [Fact]
        public void AnInstalledVersionIsNotInstalledAgain()
        {
            // An existing DisplayVersion puts the form into its installed state, showing that
            // version rather than the served one.
            Registry.LocalMachine.CreateSubKey(Wizard.UninstallKey).SetValue("DisplayVersion", "0.9.0");
            using (Wizard wizard = new Wizard())
            {
                Assert.Equal("PrilafenGame Setup v.0.9.0 | Schon installiert", wizard.Form.Text);
                Assert.Equal("PrilafenGame 0.9.0 ist \nbereits installiert!", wizard.Text("label1"));
                Assert.Equal("Schliessen", wizard.Text("nextButton"));
                wizard.Click("nextButton");
                // No answer is queued, so closing must not ask for confirmation or Pump times out.
                Wizard.Pump(() => !wizard.Form.Visible);
            }
        }

        [Fact]
        public void TheLicenceMustBeAccepted()
        {
            using (Wizard wizard = new Wizard())
            {
                wizard.Click("nextButton");
                RichTextBox licence = wizard.Get<RichTextBox>("licenseTextBox");
                Assert.Contains("Lizenzvereinbarung", licence.Text);
                Assert.True(licence.ReadOnly);
                // Next stays disabled until the licence is accepted, and is disabled again on
                // declining.
                Assert.False(wizard.Get<Button>("nextButton").Enabled);
                wizard.Get<RadioButton>("radioButton1").Checked = true;
                Assert.True(wizard.Get<Button>("nextButton").Enabled);
                wizard.Get<RadioButton>("radioButton2").Checked = true;
                Assert.False(wizard.Get<Button>("nextButton").Enabled);
            }
        }

        [Fact]
        public void TheFolderPageShowsTheSpaceAndCreatesTheFolder()
        {
            string chosen = Path.Combine(System.Environment.GetEnvironmentVariable("HOME"), "Games");
            Directory.CreateDirectory(chosen);
            using (Wizard wizard = new Wizard())
            {
                wizard.Click("nextButton");
                wizard.Get<RadioButton>("radioButton1").Checked = true;
                wizard.Click("nextButton");
                Assert.EndsWith("\\Prilafen Studios\\PrilafenGame", wizard.Text("fileNameTextBox"));
                Assert.StartsWith("Freier Speicher: ", wizard.Text("freeSpaceLabel"));
                // size.txt holds the byte total that the needed-space label shows formatted.
                long served = long.Parse(File.ReadAllText(Path.Combine(ServedFolder, "size.txt")));
                Assert.Equal("Benötigter Speicher: " + Wizard.Call("FormatBytes", served), wizard.Text("neededSpaceLabel"));
                // The answerer selects this folder in the browse dialog that button1 opens.
                wizard.FolderToChoose = chosen;
                wizard.Click("button1");
                Assert.Equal(chosen, wizard.Text("fileNameTextBox"));
                wizard.Get<TextBox>("fileNameTextBox").Text = Path.Combine(chosen, "PrilafenGame");
                wizard.Click("nextButton");
                // Next creates a missing install folder before moving to the extra tasks.
                Assert.True(Directory.Exists(Path.Combine(chosen, "PrilafenGame")));
                Assert.True(wizard.Get<Panel>("extraPanel").Visible);
            }
        }

        [Fact]
        public void BackStepsBackAndCancelAsksFirst()
        {
            using (Wizard wizard = new Wizard())
            {
                wizard.Click("nextButton");
                wizard.Get<RadioButton>("radioButton1").Checked = true;
                wizard.Click("nextButton");
                wizard.Click("backButton");
                Assert.Equal("Lizenzvereinbarungen", wizard.Text("infoTitleLabel"));
                Assert.True(wizard.Get<Panel>("licensePanel").Visible);
                Assert.False(wizard.Get<Panel>("destinationPanel").Visible);
                wizard.Click("backButton");
                Assert.True(wizard.Get<Panel>("welcomePanel").Visible);
                Assert.False(wizard.Get<Button>("backButton").Visible);
                // Cancel on the confirmation keeps the form open.
                wizard.Answers.Enqueue(DialogResult.Cancel);
                wizard.Click("cancelButton");
                Assert.Equal("Sind Sie sicher, dass Sie das Setup abbrechen möchten?", Assert.Single(wizard.Messages));
                Assert.True(wizard.Form.Visible);
                // Closing the form asks again; OK lets it close, giving the second message.
                wizard.Answers.Enqueue(DialogResult.OK);
                wizard.Form.Close();
                Assert.Equal(2, wizard.Messages.Count);
                Assert.False(wizard.Form.Visible);
            }
        }

        [Fact]
        public void DownloadFetchesEachListedFile()
        {
            using (Wizard wizard = new Wizard())
            {
                wizard.StartDownload(Wizard.TempFolder());
                Wizard.Pump(() => wizard.Text("infoTitleLabel") == "Download Erfolgreich!");
                // The label keeps the last file fetched, so after success it names the final
                // listed entry.
                Assert.Equal("Data/level1.dat", wizard.Text("currentDownloadLabel"));
                Assert.Equal("100%", wizard.Text("currentDownloadProgress"));
                Assert.True(wizard.Get<Button>("nextButton").Enabled);
            }
        }

        [Fact]
        public void AFileThatTheServerLacksIsReported()
        {
            string level = Path.Combine(ServedFolder, "Data", "level1.dat");
            // Hiding the file makes its request fail with 404; finally puts it back for the other
            // tests.
            File.Move(level, level + ".hidden");
            try
            {
                using (Wizard wizard = new Wizard())
                {
                    // OK answers the error box.
                    wizard.Answers.Enqueue(DialogResult.OK);
                    wizard.StartDownload(Wizard.TempFolder());
                    Wizard.Pump(() => wizard.Form.Text.EndsWith(" | Error"));
                    Assert.StartsWith("Folgender Fehler ist aufgetreten: ", wizard.Messages[0]);
                    Assert.Contains("404", wizard.Messages[0]);
                    Assert.Equal("Schliessen", wizard.Text("nextButton"));
                }
            }
            finally
            {
                File.Move(level + ".hidden", level);
            }
        }

        [Fact]
        public void InstallCopiesTheFilesAndSkipsThoseThatLeaveTheFolder()
        {
            string parent = Wizard.TempFolder();
            string folder = Path.Combine(parent, "PrilafenGame");
            using (Wizard wizard = new Wizard())
            {
                wizard.StartDownload(folder);
                Wizard.Pump(() => wizard.Text("infoTitleLabel") == "Download Erfolgreich!");
                string escaping = Path.GetTempFileName();
                // An entry with ".." is added after the download so the copy step has to skip it
                // instead of writing above the folder.
                wizard.Get<System.Collections.Generic.List<string>>("files").Add("../escaped.txt");
                wizard.Get<System.Collections.Generic.Dictionary<string, string>>("tempFiles").Add("../escaped.txt", escaping);
                wizard.Click("nextButton");
                Wizard.Pump(() => wizard.Get<Panel>("finishPanel").Visible);
                Assert.Equal(File.ReadAllBytes(Path.Combine(ServedFolder, "Data", "level1.dat")), File.ReadAllBytes(Path.Combine(folder, "Data", "level1.dat")));
                Assert.Equal(File.ReadAllBytes(Path.Combine(ServedFolder, "PrilafenGame.exe")), File.ReadAllBytes(Path.Combine(folder, "PrilafenGame.exe")));
                Assert.False(File.Exists(Path.Combine(parent, "escaped.txt")));
                Assert.Equal("Fertig", wizard.Text("nextButton"));
            }
        }

        [DllImport("libc")]
        private static extern int dup(int fd);

        [DllImport("libc")]
        private static extern int dup2(int fd, int fd2);

        [Fact]
        public void FinishRegistersCopiesTheInstallerAndStartsTheGame()
        {
            string folder = Wizard.TempFolder();
            string gameOutput = Path.GetTempFileName();
            using (Wizard wizard = new Wizard())
            using (FileStream output = new FileStream(gameOutput, FileMode.Open))
            {
                wizard.Install(folder);
                // Ticking this starts the game when the finished form closes.
                wizard.Get<CheckBox>("checkBox3").Checked = true;
                // The game inherits standard output, so descriptor 1 is pointed at the file to
                // capture what it prints.
                int stdout = dup(1);
                dup2(output.SafeFileHandle.DangerousGetHandle().ToInt32(), 1);
                try
                {
                    wizard.Form.Close();
                    // The game runs in its own process, so its output is polled for.
                    Wizard.Pump(() => new FileInfo(gameOutput).Length > 0);
                }
                finally
                {
                    // Restores standard output even if the wait fails.
                    dup2(stdout, 1);
                }
                Assert.False(wizard.Form.Visible);
            }
            Assert.Contains("PrilafenGame started from " + folder, File.ReadAllText(gameOutput));
            RegistryKey key = Registry.LocalMachine.OpenSubKey(Wizard.UninstallKey);
            Assert.Equal("1.0.0", key.GetValue("DisplayVersion"));
            Assert.Equal(folder, key.GetValue("InstallLocation"));
            Assert.Equal(folder + "\\Installer.exe -uninstall", key.GetValue("UninstallString"));
            // EstimatedSize is the installed bytes in KB, truncated: 5000 bytes gives 4.
            Assert.Equal((int)(new FileInfo(Path.Combine(folder, "Data", "level1.dat")).Length + new FileInfo(Path.Combine(folder, "PrilafenGame.exe")).Length) / 1024, key.GetValue("EstimatedSize"));
            Assert.True(File.Exists(Path.Combine(folder, "Installer.exe")));
            // Without desktop or start-menu links no Shortcuts list is written.
            Assert.False(File.Exists(Path.Combine(folder, "Shortcuts")));
        }
    }
}
