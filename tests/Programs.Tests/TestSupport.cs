/*
 * Shared helpers for the program tests: the repository root taken from assembly metadata, fresh
 * temp folders, shell commands run with a timeout, and builds of a repository project done once
 * per test run. BuildPart caches build outputs by project path in a static dictionary under a
 * lock, so parallel tests wait for a single build.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Programs.Tests
{
    internal static class TestSupport
    {
        public static string RepoRoot
        {
            get
            {
                // First throws if the test assembly carries no RepoRoot metadata.
                return typeof(TestSupport).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
                    .First(x => x.Key == "RepoRoot").Value;
            }
        }

        public static string NewFolder()
        {
            // A GUID keeps the folders of concurrent tests apart.
            var folder = Path.Combine(Path.GetTempPath(), "programs-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Runs a command through sh and returns exit code and output (stdout then stderr).
        /// </summary>
        public static (int ExitCode, string Output) Run(string command, string workingDirectory, int timeoutSeconds = 300)
        {
            var info = new ProcessStartInfo("sh")
            {
                WorkingDirectory = workingDirectory,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // The command is passed to sh -c as one argument, so the shell parses it, quotes and
            // all.
            info.ArgumentList.Add("-c");
            info.ArgumentList.Add(command);
            // This is set only in the child's environment.
            info.Environment["MONO_IOMAP"] = "all";
            using (var process = Process.Start(info))
            {
                // Both streams are read asynchronously before waiting, so a child that fills one
                // pipe can't block while the other pipe is unread.
                var stdout = process.StandardOutput.ReadToEndAsync();
                var stderr = process.StandardError.ReadToEndAsync();
                if (!process.WaitForExit(timeoutSeconds * 1000))
                {
                    // Kill(true) also ends the child's descendants before the timeout is reported.
                    process.Kill(true);
                    throw new TimeoutException(command);
                }
                // Stdout comes before stderr, not interleaved in the order it was written.
                return (process.ExitCode, stdout.Result + stderr.Result);
            }
        }

        /// <summary>
        /// Builds a part of the repo (once per test run) into a folder of its own and returns its
        /// output folder.
        /// </summary>
        public static string BuildPart(string project, string assemblyName)
        {
            // Building inside the lock means a second test asking for the same or another project
            // waits for the running build.
            lock (Built)
            {
                string built;
                if (!Built.TryGetValue(project, out built))
                {
                    built = Build(project, assemblyName);
                    // Only a successful build is cached, because Build asserts on the exit code
                    // first.
                    Built.Add(project, built);
                }
                return built;
            }
        }

        private static readonly Dictionary<string, string> Built = new Dictionary<string, string>();

        private static string Build(string project, string assemblyName)
        {
            var artifacts = NewFolder();
            // --artifacts-path puts all outputs under the new folder, and -v q with
            // -clp:ErrorsOnly keeps the output to errors, which become the assertion message.
            var result = Run("dotnet build \"" + Path.Combine(RepoRoot, project) + "\" --artifacts-path \"" + artifacts + "\" -v q -clp:ErrorsOnly", RepoRoot, 600);
            Assert.True(result.ExitCode == 0, result.Output);
            // The artifacts layout places the build under bin, then the assembly name, then debug.
            return Path.Combine(artifacts, "bin", assemblyName, "debug");
        }
    }
}
