/*
 * Checks the built launcher end to end by starting it as a separate dotnet process in a fresh
 * temporary folder, then checking its exit code, its output and whether Programs/Melridex still
 * exists. Each Run call builds its own tree, so the cases share no state.
 */
using System.Diagnostics;
using Xunit;

namespace eIDSigner.Launcher.Tests
{
    public class LauncherTests
    {
        // Runs the built launcher in a new folder that holds Programs/Melridex
        static (int Code, bool Kept, string Output) Run(string args, bool holdsFile = false)
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            var folder = Directory.CreateDirectory(Path.Combine(dir, "Programs", "Melridex")).FullName;
            if (holdsFile)
            {
                // An empty shortcut file is enough to make the folder non-empty.
                File.WriteAllText(Path.Combine(folder, "eIDSigner.lnk"), "");
            }
            var dll = Path.Combine(AppContext.BaseDirectory, "eIDSigner.Launcher.dll");
            // The temp root is the working directory, so the launcher must find Programs/Melridex
            // relative to it.
            var info = new ProcessStartInfo("dotnet", $"\"{dll}\" {args}") { WorkingDirectory = dir, RedirectStandardOutput = true };
            using var process = Process.Start(info);
            // Output is read to the end before WaitForExit, so the child cannot block on a full
            // pipe.
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return (process.ExitCode, Directory.Exists(folder), output);
        }

        /// <summary>
        /// The capitalised Uninstall row expects command names to match regardless of case.
        /// </summary>
        [Theory]
        [InlineData("install")]
        [InlineData("Uninstall")]
        public void InstallAndUninstallDeleteAnEmptyFolder(string command)
        {
            var (code, kept, _) = Run(command);
            Assert.Equal(0, code);
            Assert.False(kept);
        }

        [Fact]
        public void UninstallKeepsAFolderThatHoldsAFile()
        {
            Assert.True(Run("uninstall", true).Kept);
        }

        [Fact]
        public void OtherCommandsAreHandedOnAndKeepTheFolder()
        {
            var (code, kept, output) = Run("update --silent");
            Assert.Equal(0, code);
            Assert.True(kept);
            Assert.Contains("update --silent", output);

            (code, kept, _) = Run("");
            // An empty string passes no arguments, so a non-zero exit and an untouched folder are
            // expected.
            Assert.NotEqual(0, code);
            Assert.True(kept);
        }
    }
}
