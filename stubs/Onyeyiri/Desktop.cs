// Stand-in (not the real thing) for the Onyeyiri desktop library.
// On Windows that library runs a program on a hidden desktop; here there is
// no such desktop, so the program is simply started without a window.
using System.Diagnostics;

namespace Onyeyiri
{
    public class Desktop
    {
        private readonly string name;

        private Desktop(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }

        public static Desktop CreateDesktop(string name)
        {
            return new Desktop(name);
        }

        // Starts path with args (Windows '\' separators turned into '/', the
        // host's separator), with no keyboard input, and returns the started process. Throws as
        // Process.Start throws, e.g. when path does not exist.
        public static Process CreateProcess(string path, string args, string desktopName)
        {
            ProcessStartInfo info = new ProcessStartInfo(path, (args ?? string.Empty).Replace('\\', '/'));
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            // No keyboard reaches a hidden desktop: the player gets an empty input of its own.
            info.RedirectStandardInput = true;
            return Process.Start(info);
        }
    }
}
