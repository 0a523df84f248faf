using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace eIDSigner.Launcher
{
    class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            //the commandline to execute the rest of the install or update commands
            var result = Squirrel.Launcher.Program.Main(args);

            //In case we are attempting to install or uninstall
            if (args != null && args.Any())
            {
                // Only the first argument is checked, and only after Squirrel's launcher has
                // returned, so the folder is examined in the state that run left it.
                if (args[0].ToLower() == "install" || args[0].ToLower() == "uninstall")
                {
                    //We must remove the start menu folder,
                    //if there aren't any other things there.
                    RemoveMelridexStartMenuFolder();
                }
            }

            return result;
        }

        /// <summary>
        /// This method removes the Melridex start menu folder, only if it is empty.
        /// 
        /// Sometimes squirrel installs apps in the Melridex start menu folder instead 
        /// of its own folder. We know for a fact that we only install 1 app in the
        /// Melridex folder in th start menu (this app); so when we uninstall we must
        /// remove that folder since it doesnt get cleaned up.
        /// 
        /// This happens for all versions of Squirrel 1.8+ at the time of writing
        /// (1.8.0-1.8.7).
        /// </summary>
        private static void RemoveMelridexStartMenuFolder()
        {
            //This removes the folder if it is empty
            try
            {
                var melridexStartMenuFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "Programs", "Melridex");
                // Deleted only when it holds no files or subfolders, so anything else placed there
                // is kept.
                if (Directory.Exists(melridexStartMenuFolder) && !Directory.GetFileSystemEntries(melridexStartMenuFolder).Any())
                {
                    Directory.Delete(melridexStartMenuFolder);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so a failed cleanup never changes the exit code Squirrel
                // returned.
                Trace.TraceError("Error while removing melridex start menu folder:\n{0}", ex);
            }
        }
    }
}
