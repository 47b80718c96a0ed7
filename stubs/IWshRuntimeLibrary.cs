// Stand-in for the Windows Script Host's COM interop (IWshRuntimeLibrary), which no registry serves and
// this machine lacks. Compiled into Installer.exe, as embedded interop types would be, with only the members
// that the installer calls. Save writes a plain text file in place of a Windows shell link.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string Description { get; set; }

        string IconLocation { get; set; }

        string TargetPath { get; set; }

        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }

        private class WshShortcut : IWshShortcut
        {
            private readonly string pathLink;

            public WshShortcut(string pathLink)
            {
                this.pathLink = pathLink;
            }

            public string Description { get; set; }

            public string IconLocation { get; set; }

            public string TargetPath { get; set; }

            public void Save()
            {
                File.WriteAllLines(pathLink, new[] { "TargetPath=" + TargetPath, "Description=" + Description, "IconLocation=" + IconLocation });
            }
        }
    }
}
