// Stand-in for Squirrel's launcher, which no package serves here.
// It installs nothing: it writes the command line it got and returns 0.
using System;

namespace Squirrel.Launcher
{
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: eIDSigner.Launcher <install|uninstall|update> [options]");
                return 1;
            }
            Console.WriteLine("Squirrel launcher: " + string.Join(" ", args));
            return 0;
        }
    }
}
