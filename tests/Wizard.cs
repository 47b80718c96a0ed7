using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace FenlaRix.Tests
{
    // Drives an InstallerForm as a user would: clicks its buttons, pumps its message loop, answers its message boxes.
    internal sealed class Wizard : IDisposable
    {
        public const string UninstallKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\PrilafenGame";

        // Mono keeps the registry on disk, a folder a key, and caches what this process read: what the
        // uninstaller, a process of its own, did to the key is read from its folder.
        public static readonly string UninstallKeyFolder = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") + "/LocalMachine/software/microsoft/windows/currentversion/uninstall/prilafengame";

        public readonly InstallerForm Form;

        public readonly List<string> Messages = new List<string>();

        public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();

        public string FolderToChoose;

        /// <summary>
        /// Every 50 ms the timer looks for a dialog to answer, since a modal box blocks the click
        /// that opened it.
        /// </summary>
        private readonly Timer answerer = new Timer { Interval = 50 };

        public Wizard()
        {
            answerer.Tick += AnswerMessageBox;
            answerer.Start();
            Form = new InstallerForm();
            Form.Show();
            // The title changes once the form has read the version, so construction waits for
            // that.
            Pump(() => Form.Text != "PrilafenGame Setup");
        }

        // The key's folder first, so that a key that this process still caches is deleted as well.
        public static void RemoveUninstallKey()
        {
            // This also makes the key exist, as DeleteSubKeyTree throws on a missing key.
            Directory.CreateDirectory(UninstallKeyFolder);
            Registry.LocalMachine.DeleteSubKeyTree(UninstallKey);
        }

        public static object Call(string method, params object[] arguments)
        {
            // A wrong name makes GetMethod return null and the call throw.
            return typeof(InstallerForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, arguments);
        }

        public T Get<T>(string field)
        {
            // Reads a private instance field of the form, such as a control or a list, by name.
            return (T)typeof(InstallerForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
            // Runs what the click queued before the caller checks the result.
            Application.DoEvents();
        }

        public string Text(string label)
        {
            return Get<Control>(label).Text;
        }

        public static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                // Fails the test after 30 seconds instead of hanging.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // Welcome, licence, folder and extra tasks: the download of the game starts.
        public void StartDownload(string installPath, bool desktop = false, string startMenuFolder = null)
        {
            Click("nextButton");
            Get<RadioButton>("radioButton1").Checked = true;
            Click("nextButton");
            Get<TextBox>("fileNameTextBox").Text = installPath;
            Click("nextButton");
            Get<CheckBox>("checkBox1").Checked = desktop;
            Get<CheckBox>("checkBox2").Checked = startMenuFolder != null;
            Click("nextButton");
            // The start-menu page is shown only when its box is ticked.
            if (startMenuFolder != null)
            {
                Get<TextBox>("startMenuDestinationTextBox").Text = startMenuFolder;
                Click("nextButton");
            }
        }

        // From the welcome page to the finish page.
        public void Install(string installPath, bool desktop = false, string startMenuFolder = null)
        {
            StartDownload(installPath, desktop, startMenuFolder);
            Pump(() => Text("infoTitleLabel") == "Download Erfolgreich!");
            Click("nextButton");
            Pump(() => Get<Panel>("finishPanel").Visible);
        }

        public void Dispose()
        {
            answerer.Dispose();
            Form.Dispose();
        }

        private void AnswerMessageBox(object sender, EventArgs e)
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == "Browse For Folder" && form.Visible);
            if (dialog != null && FolderToChoose != null)
            {
                Control tree = dialog.Controls.OfType<TreeView>().Single();
                // Set by reflection, as the property is on the tree's own type, not on Control.
                tree.GetType().GetProperty("SelectedPath").SetValue(tree, FolderToChoose);
                // Cleared so that later ticks leave a following browse dialog alone.
                FolderToChoose = null;
                dialog.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick();
            }
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm" && form.Visible);
            // With no answer queued the box stays open, so an unexpected message makes Pump time
            // out.
            if (box == null || Answers.Count == 0)
            {
                return;
            }
            Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            // Setting DialogResult closes the modal box and hands that value to its caller.
            box.DialogResult = Answers.Dequeue();
        }

        public static string TempFolder()
        {
            // A random name keeps tests from sharing a folder.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
