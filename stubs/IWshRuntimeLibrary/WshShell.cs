// Stand-in for the Windows Script Host object model (IWshRuntimeLibrary), which can't be had off
// Windows. It holds only the members that ClockMark calls: Save writes a small text shortcut file
// at the path given to CreateShortcut, pointing at TargetPath.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShellClass
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private readonly string pathLink;

        public WshShortcut(string pathLink)
        {
            this.pathLink = pathLink;
        }

        public string TargetPath { get; set; }
        public string IconLocation { get; set; }

        public void Save()
        {
            File.WriteAllLines(pathLink, new string[] { "[Shortcut]", "TargetPath=" + TargetPath, "IconLocation=" + IconLocation });
        }
    }
}
