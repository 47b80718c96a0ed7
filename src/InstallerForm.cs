/*
 * Runs a Windows Forms setup wizard that downloads a versioned set of files from a configurable
 * web location, copies them into a chosen folder, registers an uninstall entry and creates
 * shortcuts. Started with -uninstall, it removes that installation instead. One integer page
 * counter drives the wizard: NextButton_Click does the work for the current page and then
 * increments it, BackButton_Click undoes a step and decrements it, and negative values mark the
 * already-installed, error and cancelled screens. Downloads run one at a time on a WebClient whose
 * completion handler starts the next entry and records its temp file in tempFiles, which the
 * install thread later reads to copy files into place. The Shortcuts file written at the end of
 * installation is what the uninstall path reads back to remove the shortcuts.
 */
using IWshRuntimeLibrary;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using File = System.IO.File;

namespace FenlaRix
{
    /// <summary>
    /// Single form that holds every wizard screen as panels at the same positions and moves between
    /// them by toggling Visible, without opening new windows.
    /// </summary>
    public class InstallerForm : Form
    {
        /// <summary>
        /// Copied from the desktop checkbox when leaving the extras page; read on the final page to
        /// create the desktop link and to decide what goes into the Shortcuts file.
        /// </summary>
        private bool createDesktopShortcut;

        /// <summary>
        /// Copied from the start menu checkbox on page 3; decides whether the start menu folder
        /// page is shown or downloading starts at once.
        /// </summary>
        private bool createStartMenuShortcut;

        /// <summary>
        /// Index into files of the entry being downloaded; starts at 0 and is advanced by the
        /// completion handlers until it reaches maxDownloads.
        /// </summary>
        private int currentDownload;

        /// <summary>
        /// Set by the install thread to the index of the file being copied.
        /// </summary>
        private int currentInstall;

        /// <summary>
        /// Entries from the version's file list; each entry is the URL suffix under the version
        /// folder, the relative path under installPath and the key in tempFiles.
        /// </summary>
        private List<string> files;

        /// <summary>
        /// Target folder taken from the destination text box when leaving page 2; every install
        /// target must resolve inside it.
        /// </summary>
        private string installPath;

        /// <summary>
        /// Base URL for every download; an AssetsUrl app setting overrides the built-in default,
        /// and the value must end with a slash because paths are appended by plain concatenation.
        /// </summary>
        private readonly string assetsUrl = ConfigurationManager.AppSettings["AssetsUrl"] ?? "https://assets.studio.example/games/videogame/";

        /// <summary>
        /// Used for the small synchronous text fetches on the UI thread; kept apart from
        /// downloader, which is busy with asynchronous transfers, since a WebClient runs one
        /// operation at a time.
        /// </summary>
        private readonly WebClient client = new WebClient();

        /// <summary>
        /// Runs the chained asynchronous downloads; its progress and completion events are wired in
        /// InstallerForm_Load and are raised on the UI thread that started the transfer.
        /// </summary>
        private readonly WebClient downloader = new WebClient();

        /// <summary>
        /// Default executable name, replaced in InstallerForm_Load by the name listed for the
        /// fetched version; used for both shortcuts and the optional launch.
        /// </summary>
        private string mainExecutable = "PrilafenGame.exe";

        /// <summary>
        /// Index of the last entry (files.Count - 1); a completion handler that sees
        /// currentDownload at or past it stops chaining and enables Next. For three files it is 2.
        /// </summary>
        private int maxDownloads;

        /// <summary>
        /// Wizard state: 0 to 6 are the normal steps, -4 and -3 belong to the already-installed
        /// screen, -2 and -1 to the error or cancelled screen; at -3 and -1 the next click exits.
        /// </summary>
        private int page;

        /// <summary>
        /// Needed size parsed from size.txt on page 1; shown through FormatBytes as bytes and
        /// divided by 1024 for the registry. Stays 0 if the text does not parse.
        /// </summary>
        private long size;

        /// <summary>
        /// Absolute start menu folder built on page 4; the link goes into it, and it is recorded in
        /// the Shortcuts file so that uninstall can remove it.
        /// </summary>
        private string startMenuPath;

        /// <summary>
        /// Maps each file-list entry to the temp file its download was written to; the install
        /// thread copies from these files and then deletes them.
        /// </summary>
        private readonly Dictionary<string, string> tempFiles = new Dictionary<string, string>();

        /// <summary>
        /// Version string from version.txt with line breaks removed; it names the remote folder and
        /// file list, and is replaced by the installed version when the registry has one.
        /// </summary>
        private string version;

        private IContainer components = null;

        private PictureBox wizardBox;

        private Panel welcomePanel;

        private Label label5;

        private Label label4;

        private Label label3;

        private Label label2;

        private Label label1;

        private Panel buttonPanel;

        private Button backButton;

        private Button nextButton;

        private Button cancelButton;

        private Panel licensePanel;

        private RadioButton radioButton2;

        private RadioButton radioButton1;

        private Label label9;

        private Label label8;

        private RichTextBox licenseTextBox;

        private Panel infoPanel;

        private Label infoLabel;

        private Label infoTitleLabel;

        private PictureBox pictureBox1;

        private Panel destinationPanel;

        private Label label11;

        private PictureBox pictureBox2;

        private Label label10;

        private GroupBox groupBox1;

        private Button button1;

        private TextBox fileNameTextBox;

        private Label neededSpaceLabel;

        private Label freeSpaceLabel;

        private Panel extraPanel;

        private CheckBox checkBox2;

        private CheckBox checkBox1;

        private Label label13;

        private Label label12;

        private Label label6;

        private Panel startMenuDestinationPanel;

        private PictureBox pictureBox3;

        private Button button2;

        private TextBox startMenuDestinationTextBox;

        private Label label15;

        private Label label14;

        private Panel downloadPanel;

        private Label downloadProgress;

        private ProgressBar downloadProgressbar;

        private Label currentDownloadSize;

        private Label currentDownloadProgress;

        private Label currentDownloadLabel;

        private ProgressBar currentDownloadProgressBar;

        private Panel installPanel;

        private Label label16;

        private ProgressBar progressBar1;

        private Panel finishPanel;

        private CheckBox checkBox3;

        private Label label20;

        private Label label19;

        private Label label18;

        private Label label17;

        private Panel uninstallPanel;

        public InstallerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chooses between the uninstall path, the already-installed screen and the normal welcome
        /// page, and fetches the version data that later pages depend on.
        /// </summary>
        private void InstallerForm_Load(object sender, EventArgs e)
        {
            // The -uninstall switch is the one written into UninstallString on page 6; Contains
            // matches it anywhere in the full command line, including the executable path.
            if (Environment.CommandLine.Contains("-uninstall"))
            {
                wizardBox.Visible = false;
                welcomePanel.Visible = false;
                infoPanel.Visible = true;
                uninstallPanel.Visible = true;
                nextButton.Enabled = false;
                backButton.Enabled = false;
                cancelButton.Enabled = false;
                infoTitleLabel.Text = "PrilafenGame Deinstallation";
                infoLabel.Text = "Bitte warten Sie während der Installer PrilafenGame deinstalliert.";
                // Button2 (No) is the default button, so pressing Enter does not uninstall.
                if (MessageBox.Show("Wollen Sie PrilafenGame wirklich deinstallieren?", "Deinstallation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // The uninstaller runs as the Installer.exe copied into the install folder, so
                    // its startup folder is the installation itself, and the relative paths and
                    // deletions below all target that folder.
                    Environment.CurrentDirectory = Application.StartupPath;
                    // DeleteSubKey without a second argument throws if the key is absent, and that
                    // happens before any file is removed.
                    Registry.LocalMachine.DeleteSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\PrilafenGame");
                    // The running executable cannot delete its own files, so their removal is
                    // written into a batch script that runs after the installer exits.
                    string batchPath = Path.GetTempPath() + "uninstall.bat";
                    using (StreamWriter streamWriter = File.CreateText(batchPath))
                    {
                        // The two-second pause gives Application.Exit time to finish, so
                        // Installer.exe is no longer locked when del runs.
                        streamWriter.WriteLine("timeout /t 2 /nobreak > nul");
                        if (File.Exists(Environment.CurrentDirectory + "\\Shortcuts"))
                        {
                            // The line layout matches what page 6 writes: desktop only gives one
                            // line; start menu only gives the link and then the folder; both give
                            // the desktop link, the start menu link and the folder. Any other
                            // count removes only the list file.
                            string[] shortcuts = File.ReadAllLines(Environment.CurrentDirectory + "\\Shortcuts");
                            switch (shortcuts.Length)
                            {
                                case 1:
                                    File.Delete(shortcuts[0]);
                                    break;
                                case 2:
                                    File.Delete(shortcuts[0]);
                                    // Directory.Delete without recursion only succeeds on an empty
                                    // folder, which is why the link inside it is deleted first.
                                    Directory.Delete(shortcuts[1]);
                                    break;
                                case 3:
                                    File.Delete(shortcuts[0]);
                                    File.Delete(shortcuts[1]);
                                    Directory.Delete(shortcuts[2]);
                                    break;
                            }
                            File.Delete(Environment.CurrentDirectory + "\\Shortcuts");
                        }
                        // Subfolders are removed at once; only the top-level files, which include
                        // the running Installer.exe, are left for the batch script.
                        foreach (string directory in Directory.GetDirectories(Environment.CurrentDirectory))
                        {
                            RecursiveDelete(new DirectoryInfo(directory));
                        }
                        foreach (string file in Directory.GetFiles(Environment.CurrentDirectory))
                        {
                            streamWriter.WriteLine("del \"" + file + "\"");
                        }
                        // Changing to the temp folder keeps cmd from holding the install folder as
                        // its working directory, which would make rmdir fail.
                        streamWriter.WriteLine("cd " + Path.GetTempPath());
                        // rmdir without /s needs an empty folder, so it only succeeds after every
                        // del above has run.
                        streamWriter.WriteLine("rmdir \"" + Environment.CurrentDirectory + "\"");
                        streamWriter.WriteLine("cd " + Path.GetTempPath());
                        // The script deletes itself last; the file name is relative, so this
                        // depends on the cd to the temp folder just above.
                        streamWriter.WriteLine("cmd /k del uninstall.bat /Q & exit");
                        streamWriter.WriteLine("exit");
                    }
                    // Runs the script in a hidden cmd.exe; the outer pair of quotes keeps a temp
                    // path that contains spaces intact under cmd's quoting rules.
                    Process.Start(new ProcessStartInfo("cmd.exe", "/k \"\"" + batchPath + "\" & exit\"")
                    {
                        CreateNoWindow = true,
                        UseShellExecute = true,
                        WindowStyle = ProcessWindowStyle.Hidden
                    });
                    // Exiting releases Installer.exe, so the script can delete it after its
                    // timeout.
                    Application.Exit();
                    return;
                }
                // Declined: the finish panel is reused as a cancelled screen with only the finish
                // button; page -1 makes the next click exit.
                infoPanel.Visible = false;
                uninstallPanel.Visible = false;
                wizardBox.Visible = true;
                finishPanel.Visible = true;
                label17.Text = "Deinstallation Abgebrochen";
                label18.Text = "Klicken Sie auf Fertig, um den Installer zu beenden.";
                label19.Visible = false;
                label20.Visible = false;
                checkBox3.Visible = false;
                backButton.Visible = false;
                cancelButton.Visible = false;
                nextButton.Enabled = true;
                nextButton.Text = "Fertig";
                page = -1;
                return;
            }
            // Handlers are attached only on the install path; the uninstall branch returns before
            // reaching this point.
            downloader.DownloadProgressChanged += Downloader_DownloadProgressChanged;
            downloader.DownloadDataCompleted += Downloader_DownloadDataCompleted;
            downloader.DownloadFileCompleted += Downloader_DownloadFileCompleted;
            downloader.Credentials = CredentialCache.DefaultCredentials;
            // Synchronous fetch before the form is first shown; CR and LF are stripped so the
            // value can be joined into URLs such as the MainExecutable.txt path below.
            version = client.DownloadString(assetsUrl + "version.txt").Replace("\r", string.Empty).Replace("\n", string.Empty);
            mainExecutable = client.DownloadString(assetsUrl + version + "/MainExecutable.txt").Replace("\r", string.Empty).Replace("\n", string.Empty);
            Text = "PrilafenGame Setup v." + version;
            label3.Text = "Dieser Assistent wird PrilafenGame " + version;
            backButton.Visible = false;
            nextButton.Select();
            // Checks both the native and the WOW6432Node uninstall keys; GetValue returns null for
            // a missing key and the given null default for a missing value, so both cases give
            // null.
            string installedVersion = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\PrilafenGame", "DisplayVersion", null)
                ?? (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\PrilafenGame", "DisplayVersion", null);
            if (installedVersion == null)
            {
                return;
            }
            // An existing install overrides version, so the already-installed screen names the
            // installed version instead of the fetched one.
            version = installedVersion;
            // Setting -4 and then clicking runs the already-installed case of NextButton_Click,
            // which leaves page at -3 so the next click exits.
            page = -4;
            nextButton.PerformClick();
        }

        /// <summary>
        /// Shows the current file's progress; the overall bar gets a third of the same percentage
        /// by integer division, e.g. 91% gives 30. TotalBytesToReceive is -1 when the server sends
        /// no length.
        /// </summary>
        private void Downloader_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            currentDownloadProgressBar.Value = e.ProgressPercentage;
            currentDownloadProgress.Text = e.ProgressPercentage + "%";
            currentDownloadSize.Text = FormatBytes(e.BytesReceived) + " / " + FormatBytes(e.TotalBytesToReceive);
            downloadProgressbar.Value = e.ProgressPercentage / 3;
            downloadProgress.Text = (e.ProgressPercentage / 3) + "%";
        }

        /// <summary>
        /// Chains the file downloads: each completion either reports a failure, ends the chain at
        /// the last index, or starts the next entry into a new temp file. With three entries
        /// maxDownloads is 2, so completions at indexes 0 and 1 start entries 1 and 2, and the
        /// completion at 2 enables Next.
        /// </summary>
        private void Downloader_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Shows the inner exception's message when there is one and the outer message
            // otherwise; both lead to the error screen.
            if (e.Error?.InnerException != null)
            {
                MessageBox.Show("Folgender Fehler ist aufgetreten: " + e.Error.InnerException.Message, "FenlaRix | Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                page = -2;
                // PerformClick raises Click only on an enabled button, and Next was disabled for
                // the download, so it is enabled first; page -2 then runs the error case.
                nextButton.Enabled = true;
                nextButton.PerformClick();
                return;
            }
            if (e.Error != null)
            {
                MessageBox.Show("Folgender Fehler ist aufgetreten: " + e.Error.Message, "FenlaRix | Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                page = -2;
                nextButton.Enabled = true;
                nextButton.PerformClick();
                return;
            }
            if (currentDownload >= maxDownloads)
            {
                infoTitleLabel.Text = "Download Erfolgreich!";
                infoLabel.Text = "Klicken Sie auf Weiter um fortzufahren.";
                nextButton.Enabled = true;
                return;
            }
            // The index is raised before it is used, so files[currentDownload] names the next
            // entry.
            currentDownload++;
            currentDownloadProgressBar.Value = 0;
            currentDownloadProgress.Text = "0%";
            currentDownloadSize.Text = "0MB / 0MB";
            // GetTempFileName creates an empty file with a unique name; the download overwrites
            // it.
            string tempFile = Path.GetTempFileName();
            downloader.DownloadFileAsync(new Uri(assetsUrl + version + "/" + files[currentDownload]), tempFile);
            // Dictionary.Add throws on a repeated key, so the file list must not hold the same
            // entry twice.
            tempFiles.Add(files[currentDownload], tempFile);
            currentDownloadLabel.Text = files[currentDownload];
        }

        /// <summary>
        /// Deletes a folder tree bottom-up, children first; a folder that no longer exists is
        /// skipped without error.
        /// </summary>
        private static void RecursiveDelete(DirectoryInfo baseDir)
        {
            if (!baseDir.Exists)
            {
                return;
            }
            foreach (DirectoryInfo directory in baseDir.EnumerateDirectories())
            {
                RecursiveDelete(directory);
            }
            baseDir.Delete(true);
        }

        /// <summary>
        /// Maps a file-list entry to an absolute path inside baseDirectory, or returns null when it
        /// would resolve elsewhere. The root gets exactly one trailing separator so that a sibling
        /// such as C:\Games\X2 cannot pass the prefix test for C:\Games\X. Example: base C:\Games\X
        /// with data\a.pak gives C:\Games\X\data\a.pak, while ..\b.dll normalises to C:\Games\b.dll
        /// and returns null; a rooted entry replaces the root in Path.Combine and is rejected
        /// unless it already lies inside.
        /// </summary>
        private static string ResolveInstallTarget(string baseDirectory, string relativePath)
        {
            string root = Path.GetFullPath(baseDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(Path.Combine(root, relativePath));
            // The comparison ignores case because Windows paths are case-insensitive.
            return target.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? target : null;
        }

        /// <summary>
        /// Does the same chaining as the file handler but for in-memory downloads, with a retry
        /// prompt: Yes restarts the entry at the current index, No sets page -2 and goes to the
        /// error screen.
        /// </summary>
        private void Downloader_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error?.InnerException != null)
            {
                MessageBox.Show("Folgender Fehler ist aufgetreten: " + e.Error.InnerException.Message, "FenlaRix | Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                if (MessageBox.Show("Möchten Sie es erneut versuchen?", "FenlaRix | Error", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    downloader.DownloadDataAsync(new Uri(assetsUrl + version + "/" + files[currentDownload]));
                    return;
                }
                page = -2;
                nextButton.PerformClick();
                return;
            }
            if (e.Error != null)
            {
                MessageBox.Show("Folgender Fehler ist aufgetreten: " + e.Error.Message, "FenlaRix | Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                if (MessageBox.Show("Möchten Sie es erneut versuchen?", "FenlaRix | Error", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    downloader.DownloadDataAsync(new Uri(assetsUrl + version + "/" + files[currentDownload]));
                    return;
                }
                page = -2;
                nextButton.PerformClick();
                return;
            }
            if (currentDownload >= maxDownloads)
            {
                infoTitleLabel.Text = "Download Erfolgreich!";
                infoLabel.Text = "Klicken Sie auf Weiter um fortzufahren.";
                nextButton.Enabled = true;
                return;
            }
            currentDownload++;
            currentDownloadProgressBar.Value = 0;
            currentDownloadProgress.Text = "0%";
            currentDownloadSize.Text = "0MB / 0MB";
            downloader.DownloadDataAsync(new Uri(assetsUrl + version + "/" + files[currentDownload]));
            currentDownloadLabel.Text = files[currentDownload];
        }

        /// <summary>
        /// Exits only on OK; Cancel leaves the wizard as it is.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Sind Sie sicher, dass Sie das Setup abbrechen möchten?", "Setup beenden", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Advances the wizard: the case for the current page does its work, then the final page++
        /// moves to the next state. A case that must skip a step adds its own increment.
        /// </summary>
        private async void NextButton_Click(object sender, EventArgs e)
        {
            switch (page)
            {
                // Already-installed screen: rewrites the welcome labels and leaves only the close
                // button active; the increment at the end sets page to -3.
                case -4:
                    nextButton.Text = "Schliessen";
                    Text = "PrilafenGame Setup v." + version + " | Schon installiert";
                    label3.Text = "PrilafenGame " + version + " ist bereits auf ihrem Computer \n installiert.\nBitte deinstallieren Sie PrilafenGame " + version + " und \nversuchen Sie es erneut.\nWenn Sie Hilfe benötigen, wenden Sie sich bitte an\nden Support.";
                    label1.Text = "PrilafenGame " + version + " ist \nbereits installiert!";
                    label2.Visible = false;
                    label4.Visible = false;
                    label5.Visible = false;
                    cancelButton.Enabled = false;
                    nextButton.Select();
                    break;
                // Error screen reached from a failed download; afterwards page becomes -1, so the
                // next click exits.
                case -2:
                {
                    wizardBox.Visible = true;
                    welcomePanel.Visible = true;
                    downloadPanel.Visible = false;
                    nextButton.Enabled = true;
                    infoPanel.Visible = false;
                    backButton.Visible = false;
                    nextButton.Text = "Schliessen";
                    Text = "PrilafenGame Setup v." + version + " | Error";
                    label1.Text = "Ein Fehler ist aufgetreten!";
                    label2.Visible = false;
                    label3.Text = "Das Setup konnte nicht erfolgreich abgeschlossen werden.";
                    label4.Text = "Bitte versuchen Sie es später erneut.";
                    label5.Text = "Falls der Fehler weiterhin auftritt,";
                    // The extra support line is built in code and added to welcomePanel beside the
                    // designer labels.
                    Label supportLabel = new Label();
                    supportLabel.Text = "kontaktieren Sie bitte den Support.";
                    supportLabel.Location = new Point(22, 152);
                    supportLabel.AutoSize = true;
                    supportLabel.Margin = new Padding(4, 0, 4, 0);
                    welcomePanel.Controls.Add(supportLabel);
                    cancelButton.Enabled = false;
                    nextButton.Select();
                    break;
                }
                // Terminal states left by the screens above or by the cancelled uninstall.
                case -3:
                case -1:
                    Application.Exit();
                    break;
                // Welcome to license: Next stays disabled until RadioButton1_CheckedChanged sees
                // the accept option checked. The license RTF is fetched synchronously each time
                // this page is entered.
                case 0:
                {
                    wizardBox.Visible = false;
                    welcomePanel.Visible = false;
                    licensePanel.Visible = true;
                    nextButton.Enabled = false;
                    licenseTextBox.Rtf = client.DownloadString(assetsUrl + "license.rtf");
                    licenseTextBox.ReadOnly = true;
                    licenseTextBox.BackColor = Color.White;
                    infoPanel.Visible = true;
                    infoTitleLabel.Text = "Lizenzvereinbarungen";
                    infoLabel.Text = "Lesen sie die folgenden wichtigen Informationen, bevor Sie fortfahren.";
                    backButton.Visible = true;
                    break;
                }
                // License to destination: proposes a default path under Program Files and shows
                // the free space on that path's drive and the size read from size.txt.
                case 1:
                {
                    licensePanel.Visible = false;
                    infoTitleLabel.Text = "Programmordner auswählen";
                    infoLabel.Text = "Bitte wählen sie den Programmordner für die Installation aus.";
                    destinationPanel.Visible = true;
                    fileNameTextBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Prilafen Studios\\PrilafenGame";
                    // Free space is read once here, for the drive of the default path.
                    DriveInfo drive = new DriveInfo(Path.GetPathRoot(fileNameTextBox.Text));
                    freeSpaceLabel.Text = "Freier Speicher: " + FormatBytes(drive.AvailableFreeSpace);
                    long neededSize;
                    // If size.txt does not parse as a whole number, size keeps its value and the
                    // label keeps its designer text.
                    if (long.TryParse(client.DownloadString(assetsUrl + version + "/size.txt").Replace("\r", string.Empty).Replace("\n", string.Empty), out neededSize))
                    {
                        size = neededSize;
                        neededSpaceLabel.Text = "Benötigter Speicher: " + FormatBytes(neededSize);
                    }
                    break;
                }
                // Destination to extras: the text box value becomes installPath, and the folder is
                // created here, before anything is downloaded.
                case 2:
                    installPath = fileNameTextBox.Text;
                    if (!Directory.Exists(installPath))
                    {
                        Directory.CreateDirectory(installPath);
                    }
                    destinationPanel.Visible = false;
                    extraPanel.Visible = true;
                    infoTitleLabel.Text = "Zusätzliche Aufgaben auswählen";
                    infoLabel.Text = "Welche zusätzlichen Aufgaben sollen ausgeführt werden?";
                    break;
                // Extras page: with start menu links the folder page comes next; without them this
                // case starts downloading at once and adds its own increment, so page goes from 3
                // to 5 and the next click installs.
                case 3:
                    createDesktopShortcut = checkBox1.Checked;
                    createStartMenuShortcut = checkBox2.Checked;
                    extraPanel.Visible = false;
                    if (createStartMenuShortcut)
                    {
                        startMenuDestinationPanel.Visible = true;
                        infoTitleLabel.Text = "Startmenü-Ordner auswählen";
                        infoLabel.Text = "Wo soll das Setup die Verknüpfungen erstellen?";
                    }
                    else
                    {
                        downloadPanel.Visible = true;
                        infoTitleLabel.Text = "Download wird ausgeführt...";
                        infoLabel.Text = "Bitte warten Sie, während das Setup die benötigten Dateien herunterlädt.";
                        nextButton.Enabled = false;
                        backButton.Enabled = false;
                        // The file list has one entry per line; splitting on both CR and LF with
                        // RemoveEmptyEntries handles either line ending and blank lines. An empty
                        // list fails at files[0].
                        files = client.DownloadString(assetsUrl + version + ".txt").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        maxDownloads = files.Count - 1;
                        currentDownload = 0;
                        currentDownloadLabel.Text = files[currentDownload];
                        string tempFile = Path.GetTempFileName();
                        // Only the first entry starts here; Downloader_DownloadFileCompleted
                        // starts each later one.
                        downloader.DownloadFileAsync(new Uri(assetsUrl + version + "/" + files[currentDownload]), tempFile);
                        tempFiles.Add(files[currentDownload], tempFile);
                        page++;
                    }
                    break;
                // Start menu page to download: the text box holds a path relative to the Programs
                // folder, so Combine gives an absolute folder; an absolute text replaces the
                // Programs part entirely.
                case 4:
                {
                    startMenuPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs), startMenuDestinationTextBox.Text);
                    startMenuDestinationPanel.Visible = false;
                    downloadPanel.Visible = true;
                    infoTitleLabel.Text = "Download wird ausgeführt...";
                    infoLabel.Text = "Bitte warten Sie, während das Setup die benötigten Dateien herunterlädt.";
                    nextButton.Enabled = false;
                    backButton.Enabled = false;
                    files = client.DownloadString(assetsUrl + version + ".txt").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    maxDownloads = files.Count - 1;
                    currentDownload = 0;
                    currentDownloadLabel.Text = files[currentDownload];
                    string tempFile = Path.GetTempFileName();
                    downloader.DownloadFileAsync(new Uri(assetsUrl + version + "/" + files[currentDownload]), tempFile);
                    tempFiles.Add(files[currentDownload], tempFile);
                    break;
                }
                // Download to install: copying runs on a worker thread so the UI stays responsive,
                // and every control update goes through Invoke. page is already 6 when this method
                // returns, long before the copy ends, and Next stays disabled until the thread
                // finishes.
                case 5:
                {
                    downloadPanel.Visible = false;
                    installPanel.Visible = true;
                    infoTitleLabel.Text = "Installation wird ausgeführt...";
                    infoLabel.Text = "Bitte warten Sie, während das Setup PrilafenGame auf ihrem Computer installiert.";
                    currentInstall = 0;
                    nextButton.Enabled = false;
                    Thread installThread = new Thread(() =>
                    {
                        foreach (string file in files)
                        {
                            // IndexOf returns the first match, which fits the rule that entries
                            // are unique.
                            currentInstall = files.IndexOf(file);
                            Invoke(new Action(() =>
                            {
                                label16.Text = file;
                            }));
                            // An entry that resolves outside installPath is skipped without
                            // creating anything.
                            string targetPath = ResolveInstallTarget(installPath, file);
                            if (targetPath == null)
                            {
                                continue;
                            }
                            // A nested entry such as data\maps\a.bin needs its folders created
                            // before the stream opens; CreateDirectory does nothing for folders
                            // that already exist.
                            string parentDirectory = Directory.GetParent(targetPath)?.FullName;
                            if (parentDirectory != null)
                            {
                                Directory.CreateDirectory(parentDirectory);
                            }
                            // FileMode.Create truncates an existing file, so installing over old
                            // files replaces them.
                            FileStream targetStream = new FileStream(targetPath, FileMode.Create);
                            string tempFile;
                            // A missing temp file ends the whole copy loop instead of skipping one
                            // entry; the finish screen is still shown.
                            if (!tempFiles.TryGetValue(file, out tempFile))
                            {
                                break;
                            }
                            FileStream sourceStream = new FileStream(tempFile, FileMode.Open);
                            Invoke(new Action(() =>
                            {
                                // The bar runs as a marquee during the copy because CopyTo reports
                                // no progress; afterwards it is set to full.
                                progressBar1.Style = ProgressBarStyle.Marquee;
                                progressBar1.MarqueeAnimationSpeed = 1;
                            }));
                            sourceStream.CopyTo(targetStream);
                            Invoke(new Action(() =>
                            {
                                progressBar1.Style = ProgressBarStyle.Continuous;
                                progressBar1.Value = 100;
                            }));
                            sourceStream.Close();
                            targetStream.Close();
                            // The temp file is removed once its content is in place.
                            File.Delete(tempFile);
                        }
                        // After the loop the finish panel is shown; FormClosing treats page 6 with
                        // Next enabled as a finished install.
                        Invoke(new Action(() =>
                        {
                            installPanel.Visible = false;
                            infoPanel.Visible = false;
                            wizardBox.Visible = true;
                            finishPanel.Visible = true;
                            backButton.Visible = false;
                            cancelButton.Visible = false;
                            nextButton.Enabled = true;
                            nextButton.Text = "Fertig";
                        }));
                    });
                    installThread.Start();
                    break;
                }
                // Finish: registers the uninstall entry, copies this executable into the install
                // folder, records and creates the shortcuts, can launch the game, then exits.
                case 6:
                {
                    // These values are what the Windows program list and the install check in
                    // InstallerForm_Load read; DisplayVersion makes a later run show the
                    // already-installed screen.
                    RegistryKey uninstallKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\PrilafenGame");
                    if (uninstallKey != null)
                    {
                        uninstallKey.SetValue("DisplayIcon", installPath + "\\Installer.exe", RegistryValueKind.String);
                        uninstallKey.SetValue("DisplayName", "PrilafenGame", RegistryValueKind.String);
                        uninstallKey.SetValue("DisplayVersion", version, RegistryValueKind.String);
                        // EstimatedSize is in kilobytes: 5,242,880 bytes from size.txt is stored
                        // as 5120.
                        uninstallKey.SetValue("EstimatedSize", size / 1024L, RegistryValueKind.DWord);
                        uninstallKey.SetValue("HelpLink", "https://studio.example", RegistryValueKind.String);
                        uninstallKey.SetValue("InstallDate", DateTime.Now.ToString("yyyyMMdd"), RegistryValueKind.String);
                        uninstallKey.SetValue("InstallLocation", installPath, RegistryValueKind.String);
                        uninstallKey.SetValue("NoModify", 0, RegistryValueKind.DWord);
                        uninstallKey.SetValue("NoRepair", 0, RegistryValueKind.DWord);
                        uninstallKey.SetValue("Publisher", "Prilafen Studios", RegistryValueKind.String);
                        // Points back at the copied Installer.exe with the switch that
                        // InstallerForm_Load checks.
                        uninstallKey.SetValue("UninstallString", installPath + "\\Installer.exe -uninstall", RegistryValueKind.String);
                        uninstallKey.Close();
                    }
                    // Overwrites any earlier copy; this copy is the uninstaller, and its folder is
                    // what the uninstall branch clears.
                    File.Copy(Application.ExecutablePath, installPath + "\\Installer.exe", true);
                    if (createDesktopShortcut || createStartMenuShortcut)
                    {
                        // The uninstall switch depends on this line order: desktop link first,
                        // then start menu link, then start menu folder.
                        string shortcutsFile = installPath + "\\Shortcuts";
                        using (StreamWriter writer = File.CreateText(shortcutsFile))
                        {
                            if (createDesktopShortcut)
                            {
                                await writer.WriteLineAsync(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\PrilafenGame.lnk");
                            }
                            if (createStartMenuShortcut)
                            {
                                await writer.WriteLineAsync(startMenuPath + "\\PrilafenGame.lnk");
                                await writer.WriteLineAsync(startMenuPath);
                            }
                        }
                        // Marked hidden; uninstall reads and deletes it by its fixed name.
                        File.SetAttributes(shortcutsFile, FileAttributes.Hidden);
                    }
                    if (createDesktopShortcut)
                    {
                        CreateShortcut("PrilafenGame", Environment.GetFolderPath(Environment.SpecialFolder.Desktop), installPath + "\\" + mainExecutable, "Unser neues Videogame", installPath + "\\" + mainExecutable);
                    }
                    // CreateDirectory creates the whole nested folder chain and returns its
                    // DirectoryInfo, so Exists is true whenever creation succeeded.
                    if (createStartMenuShortcut && Directory.CreateDirectory(startMenuPath).Exists)
                    {
                        CreateShortcut("PrilafenGame", startMenuPath, installPath + "\\" + mainExecutable, "Unser neues Videogame", installPath + "\\" + mainExecutable);
                    }
                    if (checkBox3.Checked)
                    {
                        // Launched through the shell by its path, before Exit runs.
                        Process.Start(installPath + "\\" + mainExecutable);
                    }
                    Application.Exit();
                    break;
                }
            }
            page++;
        }

        /// <summary>
        /// Scales a byte count to the largest unit that keeps the value at 1 or above, with up to
        /// two decimals in the current culture. 1536 gives 1.5 KB after one division, 500 stays 500
        /// B, and -1 prints -1 B.
        /// </summary>
        private static string FormatBytes(long bytes)
        {
            string[] suffixes = { "B", "KB", "MB", "GB", "TB" };
            int index;
            double value = bytes;
            // value is computed before bytes is divided, so it keeps the fraction that integer
            // division drops: 1,572,864 gives value 1536 on the first pass and 1.5 on the second,
            // ending as 1.5 MB.
            for (index = 0; index < suffixes.Length && bytes >= 1024L; index++, bytes /= 1024L)
            {
                value = bytes / 1024d;
            }
            return string.Format("{0:0.##} {1}", value, suffixes[index]);
        }

        /// <summary>
        /// Runs when the accept option is checked or unchecked; it is unchecked when the decline
        /// option is chosen, which disables Next and moves focus to Cancel.
        /// </summary>
        private void RadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                nextButton.Enabled = true;
                nextButton.Select();
                return;
            }
            nextButton.Enabled = false;
            cancelButton.Select();
        }

        /// <summary>
        /// Replaces the text box only when a folder was picked; the value is read when leaving page
        /// 2.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                fileNameTextBox.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// Creates or overwrites shortcutName.lnk in shortcutPath through the Windows Script Host
        /// COM shell; the link file is written only by Save.
        /// </summary>
        private static void CreateShortcut(string shortcutName, string shortcutPath, string targetFileLocation, string description, string iconLocation)
        {
            string shortcutLocation = shortcutPath + "\\" + shortcutName + ".lnk";
            WshShell shell = new WshShell();
            IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(shortcutLocation);
            shortcut.Description = description;
            shortcut.IconLocation = iconLocation;
            shortcut.TargetPath = targetFileLocation;
            shortcut.Save();
        }

        /// <summary>
        /// Undoes the panel switch that NextButton_Click made for the same page, then decrements
        /// page. Back is disabled once downloading starts, so only pages 1 to 4 have a case.
        /// </summary>
        private void BackButton_Click(object sender, EventArgs e)
        {
            switch (page)
            {
                case 1:
                    wizardBox.Visible = true;
                    welcomePanel.Visible = true;
                    licensePanel.Visible = false;
                    nextButton.Enabled = true;
                    infoPanel.Visible = false;
                    backButton.Visible = false;
                    break;
                case 2:
                    licensePanel.Visible = true;
                    infoTitleLabel.Text = "Lizenzvereinbarungen";
                    infoLabel.Text = "Lesen sie die folgenden wichtigen Informationen, bevor Sie fortfahren.";
                    destinationPanel.Visible = false;
                    break;
                case 3:
                    extraPanel.Visible = false;
                    infoTitleLabel.Text = "Programmordner auswählen";
                    infoLabel.Text = "Bitte wählen sie den Programmordner für die Installation aus.";
                    destinationPanel.Visible = true;
                    // Going back resets the destination to the default path and drops a path
                    // picked earlier.
                    fileNameTextBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Prilafen Studios\\PrilafenGame";
                    DriveInfo drive = new DriveInfo(Path.GetPathRoot(fileNameTextBox.Text));
                    freeSpaceLabel.Text = "Freier Speicher: " + FormatBytes(drive.AvailableFreeSpace);
                    break;
                case 4:
                    startMenuDestinationPanel.Visible = false;
                    extraPanel.Visible = true;
                    infoTitleLabel.Text = "Zusätzliche Aufgaben auswählen";
                    infoLabel.Text = "Welche zusätzlichen Aufgaben sollen ausgeführt werden?";
                    break;
            }
            page--;
        }

        /// <summary>
        /// Start menu folder picker: keeps only the part after Programs\ so the text box is
        /// relative to the Programs folder, then appends the fixed subfolder. Picking ...\Start
        /// Menu\Programs\Games gives Games\ plus the subfolder; 9 is the length of Programs\.
        /// </summary>
        private void Button2_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog
            {
                Description = "Startmenü-Ordner auswählen",
                RootFolder = Environment.SpecialFolder.Programs
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string selectedPath = dialog.SelectedPath + "\\";
                int programsIndex = selectedPath.IndexOf("Programs\\");
                // When Programs\ is not found, the full absolute path is kept, and Path.Combine on
                // page 4 then uses it as it is.
                startMenuDestinationTextBox.Text = (programsIndex < 0 ? selectedPath : selectedPath.Substring(programsIndex + 9)) + "Prilafen Studios\\PrilafenGame\\";
            }
        }

        /// <summary>
        /// Handles only closes by the user; closes caused by Application.Exit pass straight
        /// through.
        /// </summary>
        private void InstallerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing)
            {
                return;
            }
            // On the terminal screens and on a finished install, closing acts like pressing Next,
            // so that page's exit or finishing steps run.
            if (page == -1 || page == -3 || (page == 6 && nextButton.Enabled))
            {
                nextButton.PerformClick();
                return;
            }
            // Anywhere else the user must confirm; Cancel keeps the form open.
            if (MessageBox.Show("Sind Sie sicher, dass Sie das Setup abbrechen möchten?", "Setup beenden", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates every control at a fixed position, with the step panels sharing
        /// the area below infoPanel. At start only the welcome panel, side image and buttons are
        /// visible. It also wires every event handler in this form.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InstallerForm));
            wizardBox = new PictureBox();
            welcomePanel = new Panel();
            label5 = new Label();
            label4 = new Label();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            buttonPanel = new Panel();
            backButton = new Button();
            nextButton = new Button();
            cancelButton = new Button();
            licensePanel = new Panel();
            radioButton2 = new RadioButton();
            radioButton1 = new RadioButton();
            label9 = new Label();
            label8 = new Label();
            licenseTextBox = new RichTextBox();
            destinationPanel = new Panel();
            label11 = new Label();
            pictureBox2 = new PictureBox();
            label10 = new Label();
            groupBox1 = new GroupBox();
            button1 = new Button();
            fileNameTextBox = new TextBox();
            neededSpaceLabel = new Label();
            freeSpaceLabel = new Label();
            infoPanel = new Panel();
            infoLabel = new Label();
            infoTitleLabel = new Label();
            pictureBox1 = new PictureBox();
            extraPanel = new Panel();
            checkBox2 = new CheckBox();
            checkBox1 = new CheckBox();
            label13 = new Label();
            label12 = new Label();
            label6 = new Label();
            startMenuDestinationPanel = new Panel();
            button2 = new Button();
            startMenuDestinationTextBox = new TextBox();
            label15 = new Label();
            label14 = new Label();
            pictureBox3 = new PictureBox();
            downloadPanel = new Panel();
            downloadProgress = new Label();
            downloadProgressbar = new ProgressBar();
            currentDownloadSize = new Label();
            currentDownloadProgress = new Label();
            currentDownloadLabel = new Label();
            currentDownloadProgressBar = new ProgressBar();
            installPanel = new Panel();
            label16 = new Label();
            progressBar1 = new ProgressBar();
            finishPanel = new Panel();
            checkBox3 = new CheckBox();
            label20 = new Label();
            label19 = new Label();
            label18 = new Label();
            label17 = new Label();
            uninstallPanel = new Panel();
            ((ISupportInitialize)wizardBox).BeginInit();
            welcomePanel.SuspendLayout();
            buttonPanel.SuspendLayout();
            licensePanel.SuspendLayout();
            destinationPanel.SuspendLayout();
            ((ISupportInitialize)pictureBox2).BeginInit();
            groupBox1.SuspendLayout();
            infoPanel.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            extraPanel.SuspendLayout();
            startMenuDestinationPanel.SuspendLayout();
            ((ISupportInitialize)pictureBox3).BeginInit();
            downloadPanel.SuspendLayout();
            installPanel.SuspendLayout();
            finishPanel.SuspendLayout();
            SuspendLayout();
            // 
            // wizardBox
            // 
            wizardBox.Image = (Image)resources.GetObject("wizardBox.Image");
            wizardBox.Location = new Point(0, 1);
            wizardBox.Margin = new Padding(0);
            wizardBox.Name = "wizardBox";
            wizardBox.Size = new Size(219, 388);
            wizardBox.TabIndex = 4;
            wizardBox.TabStop = false;
            // 
            // welcomePanel
            // 
            welcomePanel.BackColor = Color.White;
            welcomePanel.BorderStyle = BorderStyle.FixedSingle;
            welcomePanel.Controls.Add(label5);
            welcomePanel.Controls.Add(label4);
            welcomePanel.Controls.Add(label3);
            welcomePanel.Controls.Add(label2);
            welcomePanel.Controls.Add(label1);
            welcomePanel.Location = new Point(219, 1);
            welcomePanel.Margin = new Padding(0);
            welcomePanel.Name = "welcomePanel";
            welcomePanel.Size = new Size(445, 387);
            welcomePanel.TabIndex = 3;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(28, 166);
            label5.Margin = new Padding(4, 0, 4, 0);
            label5.Name = "label5";
            label5.Size = new Size(274, 16);
            label5.TabIndex = 4;
            label5.Text = "beenden, bevor Sie mit dem Setup fortfahren.\r\n";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(28, 145);
            label4.Margin = new Padding(4, 0, 4, 0);
            label4.Name = "label4";
            label4.Size = new Size(305, 16);
            label4.TabIndex = 3;
            label4.Text = "installieren. Sie sollten alle anderen Anwendungen";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(28, 124);
            label3.Margin = new Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new Size(375, 16);
            label3.TabIndex = 2;
            label3.Text = "Dieser Assistent wird PrilafenGame 1.0.0.0 auf ihrem Computer";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.Location = new Point(23, 52);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new Size(224, 29);
            label2.TabIndex = 1;
            label2.Text = "Setup-Assistenten";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.Location = new Point(23, 22);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(374, 29);
            label1.TabIndex = 0;
            label1.Text = "Willkommen zum PrilafenGame";
            // 
            // buttonPanel
            // 
            buttonPanel.Controls.Add(backButton);
            buttonPanel.Controls.Add(nextButton);
            buttonPanel.Controls.Add(cancelButton);
            buttonPanel.Location = new Point(0, 389);
            buttonPanel.Margin = new Padding(0);
            buttonPanel.Name = "buttonPanel";
            buttonPanel.Size = new Size(667, 62);
            buttonPanel.TabIndex = 5;
            // 
            // backButton
            // 
            backButton.DialogResult = DialogResult.Cancel;
            backButton.Location = new Point(327, 16);
            backButton.Margin = new Padding(4, 4, 4, 4);
            backButton.Name = "backButton";
            backButton.Size = new Size(100, 28);
            backButton.TabIndex = 2;
            backButton.Text = "< Zurück";
            backButton.UseVisualStyleBackColor = true;
            backButton.Click += BackButton_Click;
            // 
            // nextButton
            // 
            nextButton.Location = new Point(435, 16);
            nextButton.Margin = new Padding(4, 4, 4, 4);
            nextButton.Name = "nextButton";
            nextButton.Size = new Size(100, 28);
            nextButton.TabIndex = 1;
            nextButton.Text = "Weiter >";
            nextButton.UseVisualStyleBackColor = true;
            nextButton.Click += NextButton_Click;
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(543, 16);
            cancelButton.Margin = new Padding(4, 4, 4, 4);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(100, 28);
            cancelButton.TabIndex = 0;
            cancelButton.Text = "Abbrechen";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += CancelButton_Click;
            // 
            // licensePanel
            // 
            licensePanel.BorderStyle = BorderStyle.FixedSingle;
            licensePanel.Controls.Add(radioButton2);
            licensePanel.Controls.Add(radioButton1);
            licensePanel.Controls.Add(label9);
            licensePanel.Controls.Add(label8);
            licensePanel.Controls.Add(licenseTextBox);
            licensePanel.Location = new Point(0, 74);
            licensePanel.Margin = new Padding(4, 4, 4, 4);
            licensePanel.Name = "licensePanel";
            licensePanel.Size = new Size(662, 315);
            licensePanel.TabIndex = 6;
            licensePanel.Visible = false;
            // 
            // radioButton2
            // 
            radioButton2.AutoSize = true;
            radioButton2.Checked = true;
            radioButton2.Location = new Point(56, 281);
            radioButton2.Margin = new Padding(4, 4, 4, 4);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new Size(455, 20);
            radioButton2.TabIndex = 5;
            radioButton2.TabStop = true;
            radioButton2.Text = "Ich bin mit den Bedingungen der Lizenzvereinbarung nicht einverstanden";
            radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            radioButton1.AutoSize = true;
            radioButton1.Location = new Point(56, 252);
            radioButton1.Margin = new Padding(4, 4, 4, 4);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new Size(425, 20);
            radioButton1.TabIndex = 4;
            radioButton1.Text = "Ich bin mit den Bedingungen der Lizenzvereinbarung einverstanden";
            radioButton1.UseVisualStyleBackColor = true;
            radioButton1.CheckedChanged += RadioButton1_CheckedChanged;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new Point(52, 27);
            label9.Margin = new Padding(4, 0, 4, 0);
            label9.Name = "label9";
            label9.Size = new Size(366, 16);
            label9.TabIndex = 3;
            label9.Text = "Lizenzvereinbarung akzeptieren, bevor sie fortfahren können.";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(48, 6);
            label8.Margin = new Padding(4, 0, 4, 0);
            label8.Name = "label8";
            label8.Size = new Size(387, 16);
            label8.TabIndex = 2;
            label8.Text = "Bitte lesen Sie die folgende Lizenzvereinbarung. Sie müssen die";
            // 
            // licenseTextBox
            // 
            licenseTextBox.BackColor = Color.White;
            licenseTextBox.BorderStyle = BorderStyle.FixedSingle;
            licenseTextBox.Location = new Point(48, 48);
            licenseTextBox.Margin = new Padding(4, 4, 4, 4);
            licenseTextBox.Name = "licenseTextBox";
            licenseTextBox.Size = new Size(527, 178);
            licenseTextBox.TabIndex = 1;
            licenseTextBox.Text = "";
            // 
            // destinationPanel
            // 
            destinationPanel.BorderStyle = BorderStyle.FixedSingle;
            destinationPanel.Controls.Add(label11);
            destinationPanel.Controls.Add(pictureBox2);
            destinationPanel.Controls.Add(label10);
            destinationPanel.Controls.Add(groupBox1);
            destinationPanel.Controls.Add(neededSpaceLabel);
            destinationPanel.Controls.Add(freeSpaceLabel);
            destinationPanel.Location = new Point(0, 74);
            destinationPanel.Margin = new Padding(4, 4, 4, 4);
            destinationPanel.Name = "destinationPanel";
            destinationPanel.Size = new Size(662, 315);
            destinationPanel.TabIndex = 6;
            destinationPanel.Visible = false;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(97, 28);
            label11.Margin = new Padding(4, 0, 4, 0);
            label11.Name = "label11";
            label11.Size = new Size(377, 16);
            label11.TabIndex = 5;
            label11.Text = "Das Setup wird PrilafenGame in folgendem Ordner installieren.";
            // 
            // pictureBox2
            // 
            pictureBox2.Image = Properties.Resources.Image1;
            pictureBox2.Location = new Point(24, 10);
            pictureBox2.Margin = new Padding(4, 4, 4, 4);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(64, 59);
            pictureBox2.TabIndex = 4;
            pictureBox2.TabStop = false;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(20, 79);
            label10.Margin = new Padding(4, 0, 4, 0);
            label10.Name = "label10";
            label10.Size = new Size(426, 16);
            label10.TabIndex = 3;
            label10.Text = "Um einen anderen Ordner zu wählen, klicken Sie bitte auf Durchsuchen.";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(button1);
            groupBox1.Controls.Add(fileNameTextBox);
            groupBox1.Location = new Point(24, 134);
            groupBox1.Margin = new Padding(4, 4, 4, 4);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new Padding(4, 4, 4, 4);
            groupBox1.Size = new Size(583, 73);
            groupBox1.TabIndex = 2;
            groupBox1.TabStop = false;
            groupBox1.Text = "Zielverzeichnis";
            // 
            // button1
            // 
            button1.Location = new Point(433, 23);
            button1.Margin = new Padding(4, 4, 4, 4);
            button1.Name = "button1";
            button1.Size = new Size(129, 28);
            button1.TabIndex = 1;
            button1.Text = "Durchsuchen...";
            button1.UseVisualStyleBackColor = true;
            button1.Click += Button1_Click;
            // 
            // fileNameTextBox
            // 
            fileNameTextBox.Location = new Point(7, 23);
            fileNameTextBox.Margin = new Padding(4, 4, 4, 4);
            fileNameTextBox.Multiline = true;
            fileNameTextBox.Name = "fileNameTextBox";
            fileNameTextBox.Size = new Size(417, 27);
            fileNameTextBox.TabIndex = 0;
            // 
            // neededSpaceLabel
            // 
            neededSpaceLabel.AutoSize = true;
            neededSpaceLabel.Location = new Point(20, 258);
            neededSpaceLabel.Margin = new Padding(4, 0, 4, 0);
            neededSpaceLabel.Name = "neededSpaceLabel";
            neededSpaceLabel.Size = new Size(161, 16);
            neededSpaceLabel.TabIndex = 1;
            neededSpaceLabel.Text = "Benötigter Speicher: 5 MB";
            // 
            // freeSpaceLabel
            // 
            freeSpaceLabel.AutoSize = true;
            freeSpaceLabel.Location = new Point(20, 282);
            freeSpaceLabel.Margin = new Padding(4, 0, 4, 0);
            freeSpaceLabel.Name = "freeSpaceLabel";
            freeSpaceLabel.Size = new Size(134, 16);
            freeSpaceLabel.TabIndex = 0;
            freeSpaceLabel.Text = "Freier Speicher: 0 GB";
            // 
            // infoPanel
            // 
            infoPanel.BackColor = Color.White;
            infoPanel.Controls.Add(infoLabel);
            infoPanel.Controls.Add(infoTitleLabel);
            infoPanel.Controls.Add(pictureBox1);
            infoPanel.Location = new Point(0, 0);
            infoPanel.Margin = new Padding(4, 4, 4, 4);
            infoPanel.Name = "infoPanel";
            infoPanel.Size = new Size(667, 74);
            infoPanel.TabIndex = 6;
            infoPanel.Visible = false;
            // 
            // infoLabel
            // 
            infoLabel.AutoSize = true;
            infoLabel.Location = new Point(37, 28);
            infoLabel.Margin = new Padding(4, 0, 4, 0);
            infoLabel.Name = "infoLabel";
            infoLabel.Size = new Size(57, 16);
            infoLabel.TabIndex = 2;
            infoLabel.Text = "Info Text";
            // 
            // infoTitleLabel
            // 
            infoTitleLabel.AutoSize = true;
            infoTitleLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            infoTitleLabel.Location = new Point(13, 7);
            infoTitleLabel.Margin = new Padding(4, 0, 4, 0);
            infoTitleLabel.Name = "infoTitleLabel";
            infoTitleLabel.Size = new Size(67, 17);
            infoTitleLabel.TabIndex = 1;
            infoTitleLabel.Text = "InfoTitel";
            // 
            // pictureBox1
            // 
            pictureBox1.Image = Properties.Resources.Header_1;
            pictureBox1.Location = new Point(580, 4);
            pictureBox1.Margin = new Padding(4, 4, 4, 4);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(75, 69);
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            // 
            // extraPanel
            // 
            extraPanel.BorderStyle = BorderStyle.FixedSingle;
            extraPanel.Controls.Add(checkBox2);
            extraPanel.Controls.Add(checkBox1);
            extraPanel.Controls.Add(label13);
            extraPanel.Controls.Add(label12);
            extraPanel.Controls.Add(label6);
            extraPanel.Location = new Point(0, 74);
            extraPanel.Margin = new Padding(4, 4, 4, 4);
            extraPanel.Name = "extraPanel";
            extraPanel.Size = new Size(666, 315);
            extraPanel.TabIndex = 6;
            extraPanel.Visible = false;
            // 
            // checkBox2
            // 
            checkBox2.AutoSize = true;
            checkBox2.Checked = true;
            checkBox2.CheckState = CheckState.Checked;
            checkBox2.Location = new Point(39, 156);
            checkBox2.Margin = new Padding(4, 4, 4, 4);
            checkBox2.Name = "checkBox2";
            checkBox2.Size = new Size(192, 20);
            checkBox2.TabIndex = 4;
            checkBox2.Text = "Startmenüeinträge erstellen";
            checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Checked = true;
            checkBox1.CheckState = CheckState.Checked;
            checkBox1.Location = new Point(39, 133);
            checkBox1.Margin = new Padding(4, 4, 4, 4);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(186, 20);
            checkBox1.TabIndex = 3;
            checkBox1.Text = "Desktopsymbole erstellen";
            checkBox1.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new Point(35, 113);
            label13.Margin = new Padding(4, 0, 4, 0);
            label13.Name = "label13";
            label13.Size = new Size(134, 16);
            label13.TabIndex = 2;
            label13.Text = "Zusätzliche Symbole:";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(35, 71);
            label12.Margin = new Padding(4, 0, 4, 0);
            label12.Name = "label12";
            label12.Size = new Size(378, 16);
            label12.TabIndex = 1;
            label12.Text = "PrilafenGame durchführen soll und klicken Sie dann auf Weiter.";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(35, 49);
            label6.Margin = new Padding(4, 0, 4, 0);
            label6.Name = "label6";
            label6.Size = new Size(459, 16);
            label6.TabIndex = 0;
            label6.Text = "Wählen Sie die zusätzlichen Aufgaben, die das Setup bei der Installation von";
            // 
            // startMenuDestinationPanel
            // 
            startMenuDestinationPanel.BorderStyle = BorderStyle.FixedSingle;
            startMenuDestinationPanel.Controls.Add(button2);
            startMenuDestinationPanel.Controls.Add(startMenuDestinationTextBox);
            startMenuDestinationPanel.Controls.Add(label15);
            startMenuDestinationPanel.Controls.Add(label14);
            startMenuDestinationPanel.Controls.Add(pictureBox3);
            startMenuDestinationPanel.Location = new Point(0, 74);
            startMenuDestinationPanel.Margin = new Padding(4, 4, 4, 4);
            startMenuDestinationPanel.Name = "startMenuDestinationPanel";
            startMenuDestinationPanel.Size = new Size(666, 315);
            startMenuDestinationPanel.TabIndex = 5;
            startMenuDestinationPanel.Visible = false;
            // 
            // button2
            // 
            button2.Location = new Point(367, 113);
            button2.Margin = new Padding(4, 4, 4, 4);
            button2.Name = "button2";
            button2.Size = new Size(128, 28);
            button2.TabIndex = 4;
            button2.Text = "Durchsuchen...\r\n";
            button2.UseVisualStyleBackColor = true;
            button2.Click += Button2_Click;
            // 
            // startMenuDestinationTextBox
            // 
            startMenuDestinationTextBox.Location = new Point(16, 113);
            startMenuDestinationTextBox.Margin = new Padding(4, 4, 4, 4);
            startMenuDestinationTextBox.Multiline = true;
            startMenuDestinationTextBox.Name = "startMenuDestinationTextBox";
            startMenuDestinationTextBox.Size = new Size(341, 27);
            startMenuDestinationTextBox.TabIndex = 3;
            startMenuDestinationTextBox.Text = "Prilafen Studios\\PrilafenGame";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new Point(16, 70);
            label15.Margin = new Padding(4, 0, 4, 0);
            label15.Name = "label15";
            label15.Size = new Size(426, 16);
            label15.TabIndex = 2;
            label15.Text = "Um einen anderen Ordner zu wählen, klicken Sie bitte auf Durchsuchen.";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new Point(67, 22);
            label14.Margin = new Padding(4, 0, 4, 0);
            label14.Name = "label14";
            label14.Size = new Size(365, 16);
            label14.TabIndex = 1;
            label14.Text = "Setup wird die Verknüpfungen in folgendem Ordner erstellen.";
            // 
            // pictureBox3
            // 
            pictureBox3.Image = (Image)resources.GetObject("pictureBox3.Image");
            pictureBox3.Location = new Point(16, 7);
            pictureBox3.Margin = new Padding(4, 4, 4, 4);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new Size(43, 39);
            pictureBox3.TabIndex = 0;
            pictureBox3.TabStop = false;
            // 
            // downloadPanel
            // 
            downloadPanel.BorderStyle = BorderStyle.FixedSingle;
            downloadPanel.Controls.Add(downloadProgress);
            downloadPanel.Controls.Add(downloadProgressbar);
            downloadPanel.Controls.Add(currentDownloadSize);
            downloadPanel.Controls.Add(currentDownloadProgress);
            downloadPanel.Controls.Add(currentDownloadLabel);
            downloadPanel.Controls.Add(currentDownloadProgressBar);
            downloadPanel.Location = new Point(0, 74);
            downloadPanel.Margin = new Padding(4, 4, 4, 4);
            downloadPanel.Name = "downloadPanel";
            downloadPanel.Size = new Size(667, 315);
            downloadPanel.TabIndex = 5;
            downloadPanel.Visible = false;
            // 
            // downloadProgress
            // 
            downloadProgress.AutoSize = true;
            downloadProgress.Location = new Point(41, 201);
            downloadProgress.Margin = new Padding(4, 0, 4, 0);
            downloadProgress.Name = "downloadProgress";
            downloadProgress.Size = new Size(26, 16);
            downloadProgress.TabIndex = 5;
            downloadProgress.Text = "0%";
            downloadProgress.Visible = false;
            // 
            // downloadProgressbar
            // 
            downloadProgressbar.Location = new Point(41, 164);
            downloadProgressbar.Margin = new Padding(4, 4, 4, 4);
            downloadProgressbar.Name = "downloadProgressbar";
            downloadProgressbar.Size = new Size(536, 28);
            downloadProgressbar.TabIndex = 4;
            downloadProgressbar.Visible = false;
            // 
            // currentDownloadSize
            // 
            currentDownloadSize.AutoSize = true;
            currentDownloadSize.Location = new Point(487, 101);
            currentDownloadSize.Margin = new Padding(4, 0, 4, 0);
            currentDownloadSize.Name = "currentDownloadSize";
            currentDownloadSize.Size = new Size(77, 16);
            currentDownloadSize.TabIndex = 3;
            currentDownloadSize.Text = "0 MB / 0 MB";
            // 
            // currentDownloadProgress
            // 
            currentDownloadProgress.AutoSize = true;
            currentDownloadProgress.Location = new Point(41, 101);
            currentDownloadProgress.Margin = new Padding(4, 0, 4, 0);
            currentDownloadProgress.Name = "currentDownloadProgress";
            currentDownloadProgress.Size = new Size(26, 16);
            currentDownloadProgress.TabIndex = 2;
            currentDownloadProgress.Text = "0%";
            // 
            // currentDownloadLabel
            // 
            currentDownloadLabel.AutoSize = true;
            currentDownloadLabel.Location = new Point(37, 28);
            currentDownloadLabel.Margin = new Padding(4, 0, 4, 0);
            currentDownloadLabel.Name = "currentDownloadLabel";
            currentDownloadLabel.Size = new Size(39, 16);
            currentDownloadLabel.TabIndex = 1;
            currentDownloadLabel.Text = "Datei";
            // 
            // currentDownloadProgressBar
            // 
            currentDownloadProgressBar.Location = new Point(41, 59);
            currentDownloadProgressBar.Margin = new Padding(4, 4, 4, 4);
            currentDownloadProgressBar.Name = "currentDownloadProgressBar";
            currentDownloadProgressBar.Size = new Size(536, 28);
            currentDownloadProgressBar.TabIndex = 0;
            // 
            // installPanel
            // 
            installPanel.BorderStyle = BorderStyle.FixedSingle;
            installPanel.Controls.Add(label16);
            installPanel.Controls.Add(progressBar1);
            installPanel.Location = new Point(0, 74);
            installPanel.Margin = new Padding(4, 4, 4, 4);
            installPanel.Name = "installPanel";
            installPanel.Size = new Size(667, 315);
            installPanel.TabIndex = 6;
            installPanel.Visible = false;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new Point(41, 95);
            label16.Margin = new Padding(4, 0, 4, 0);
            label16.Name = "label16";
            label16.Size = new Size(39, 16);
            label16.TabIndex = 1;
            label16.Text = "Datei";
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(41, 123);
            progressBar1.Margin = new Padding(4, 4, 4, 4);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(536, 28);
            progressBar1.TabIndex = 0;
            // 
            // finishPanel
            // 
            finishPanel.BackColor = Color.White;
            finishPanel.BorderStyle = BorderStyle.FixedSingle;
            finishPanel.Controls.Add(checkBox3);
            finishPanel.Controls.Add(label20);
            finishPanel.Controls.Add(label19);
            finishPanel.Controls.Add(label18);
            finishPanel.Controls.Add(label17);
            finishPanel.Location = new Point(219, 1);
            finishPanel.Margin = new Padding(4, 4, 4, 4);
            finishPanel.Name = "finishPanel";
            finishPanel.Size = new Size(445, 387);
            finishPanel.TabIndex = 3;
            finishPanel.Visible = false;
            // 
            // checkBox3
            // 
            checkBox3.AutoSize = true;
            checkBox3.Location = new Point(28, 239);
            checkBox3.Margin = new Padding(4, 4, 4, 4);
            checkBox3.Name = "checkBox3";
            checkBox3.Size = new Size(228, 20);
            checkBox3.TabIndex = 6;
            checkBox3.Text = "Anwendung starten PrilafenGame";
            checkBox3.UseVisualStyleBackColor = true;
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new Point(28, 169);
            label20.Margin = new Padding(4, 0, 4, 0);
            label20.Name = "label20";
            label20.Size = new Size(165, 16);
            label20.TabIndex = 5;
            label20.Text = "um das Setup zu beenden.";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new Point(29, 146);
            label19.Margin = new Padding(4, 0, 4, 0);
            label19.Name = "label19";
            label19.Size = new Size(333, 16);
            label19.TabIndex = 4;
            label19.Text = "Computer abgeschlossen. Klicken Sie auf Fertigstellen,";
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new Point(28, 124);
            label18.Margin = new Padding(4, 0, 4, 0);
            label18.Name = "label18";
            label18.Size = new Size(347, 16);
            label18.TabIndex = 3;
            label18.Text = "Das Setup hat die Installation von PrilafenGame auf Ihrem";
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label17.Location = new Point(23, 22);
            label17.Margin = new Padding(4, 0, 4, 0);
            label17.Name = "label17";
            label17.Size = new Size(390, 29);
            label17.TabIndex = 1;
            label17.Text = "PrilafenGame Setup fertigstellen";
            // 
            // uninstallPanel
            // 
            uninstallPanel.BorderStyle = BorderStyle.FixedSingle;
            uninstallPanel.Location = new Point(0, 74);
            uninstallPanel.Margin = new Padding(4, 4, 4, 4);
            uninstallPanel.Name = "uninstallPanel";
            uninstallPanel.Size = new Size(666, 315);
            uninstallPanel.TabIndex = 2;
            uninstallPanel.Visible = false;
            // 
            // InstallerForm
            // 
            AutoScaleDimensions = new SizeF(8f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            CancelButton = cancelButton;
            ClientSize = new Size(661, 452);
            Controls.Add(uninstallPanel);
            Controls.Add(finishPanel);
            Controls.Add(installPanel);
            Controls.Add(downloadPanel);
            Controls.Add(startMenuDestinationPanel);
            Controls.Add(extraPanel);
            Controls.Add(destinationPanel);
            Controls.Add(infoPanel);
            Controls.Add(licensePanel);
            Controls.Add(wizardBox);
            Controls.Add(welcomePanel);
            Controls.Add(buttonPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Location = new Point(15, 15);
            Margin = new Padding(4, 4, 4, 4);
            MaximizeBox = false;
            Name = "InstallerForm";
            Text = "PrilafenGame Setup";
            FormClosing += InstallerForm_FormClosing;
            Load += InstallerForm_Load;
            ((ISupportInitialize)wizardBox).EndInit();
            welcomePanel.ResumeLayout(false);
            welcomePanel.PerformLayout();
            buttonPanel.ResumeLayout(false);
            licensePanel.ResumeLayout(false);
            licensePanel.PerformLayout();
            destinationPanel.ResumeLayout(false);
            destinationPanel.PerformLayout();
            ((ISupportInitialize)pictureBox2).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            infoPanel.ResumeLayout(false);
            infoPanel.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            extraPanel.ResumeLayout(false);
            extraPanel.PerformLayout();
            startMenuDestinationPanel.ResumeLayout(false);
            startMenuDestinationPanel.PerformLayout();
            ((ISupportInitialize)pictureBox3).EndInit();
            downloadPanel.ResumeLayout(false);
            downloadPanel.PerformLayout();
            installPanel.ResumeLayout(false);
            installPanel.PerformLayout();
            finishPanel.ResumeLayout(false);
            finishPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
