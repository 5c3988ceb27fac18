/*
 * Exercises the signing and checking of a folder of format files. The collector finds the format
 * files and their Include lines, the signing core writes Sign.cp with each file's path, Version,
 * LastChange and MD5, and the checker compares a folder against its Sign.cp. Issues go into the
 * static ErrorHandler.CollectedIssues list, which every test instance clears in its constructor,
 * so the tests run in one collection without parallelization. Each test builds its folder in a
 * fresh temp folder and asserts on the exact lines written and on the issue levels reported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using DradeZa.Validator.Model;
using DradeZa.Validator.Signation;
using DradeZa.Validator.Signation.Controller;
using DradeZa.Validator.Signation.Model;
using Xunit;

namespace Programs.Tests
{
    /// <summary>
    /// Tests in this collection never run in parallel with each other, which the shared static
    /// issue list needs.
    /// </summary>
    [CollectionDefinition("ErrorHandler", DisableParallelization = true)]
    public class ErrorHandlerCollection
    {
    }

    /// <summary>
    /// The signation (SigCollector + SigCore, as SignationViewModel runs them) and the check
    /// (SigChecker, as the ServiceValidationView runs it) of DradeZa.Validator on a folder made here.
    /// </summary>
    [Collection("ErrorHandler")]
    public class ValidatorTests
    {
        public ValidatorTests()
        {
            // xUnit builds a new instance per test, so every test starts with no collected issues.
            ErrorHandler.CollectedIssues.Clear();
        }

        /// <summary>
        /// main.fmt includes sub/a.inc (which includes c.inc) and b.inc; one include line is
        /// commented out.
        /// </summary>
        private static string MakeSportFolder()
        {
            var folder = TestSupport.NewFolder();
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            // Include lines may be indented and may carry a trailing // comment, and a line
            // starting with // is skipped; notes.txt is not a format file and stays out of
            // Sign.cp.
            File.WriteAllLines(Path.Combine(folder, "main.fmt"), new[] { "Version=1.0", "LastChange=2024-05-01", "  Include sub/a.inc // first", "  // Include x.inc", "  Include b.inc" });
            File.WriteAllLines(Path.Combine(folder, "sub", "a.inc"), new[] { "Version=2.0", "  Include c.inc" });
            // The key is written in lower case here, and the signed version 3.0 shows that it is
            // still found.
            File.WriteAllLines(Path.Combine(folder, "b.inc"), new[] { "version=3.0" });
            File.WriteAllLines(Path.Combine(folder, "c.inc"), new[] { "nothing" });
            File.WriteAllLines(Path.Combine(folder, "notes.txt"), new[] { "not a format file" });
            return folder;
        }

        private static SportSetting Sign(string folder, string listtoolVersion, string ignore = "")
        {
            var sport = new SportSetting { Name = "Sport", FileFolderPath = folder, ListtoolVersion = listtoolVersion, ExpressionFilter = ignore };
            var collector = new SigCollector();
            // The collector passes the collected files and the setting to this handler, which
            // signs them and asserts success; the handler must be attached before the collection
            // runs.
            collector.ResultfilelistAction += (s, files) => Assert.True(new SigCore().DoSignFiles(files, s));
            collector.GetFilesFormatfiles(sport);
            return sport;
        }

        private static string Md5(string file)
        {
            // BitConverter.ToString gives upper-case hex pairs joined by dashes, which is the form
            // expected in Sign.cp.
            return BitConverter.ToString(MD5.HashData(File.ReadAllBytes(file)));
        }

        [Fact]
        public void Signation_WritesSignCpWithIncludesBeforeTheirFormatFile()
        {
            var folder = MakeSportFolder();

            Sign(folder, "4.2");

            var lines = File.ReadAllLines(Path.Combine(folder, "Sign.cp"));
            // Includes come before the file that includes them, depth first: c.inc, then
            // sub/a.inc, then b.inc, then main.fmt, numbered from 1 with paths relative to the
            // folder.
            Assert.Equal(new[]
            {
                "[Definition]",
                "Listtool=Version",
                "Files=ID;Path;Version;LastChange;MD5Hash;Error",
                "[Listtool]",
                "4.2",
                "[Files]",
                "1;/c.inc;;;" + Md5(Path.Combine(folder, "c.inc")) + ";",
                "2;/sub/a.inc;2.0;;" + Md5(Path.Combine(folder, "sub", "a.inc")) + ";",
                "3;/b.inc;3.0;;" + Md5(Path.Combine(folder, "b.inc")) + ";",
                "4;/main.fmt;1.0;2024-05-01;" + Md5(Path.Combine(folder, "main.fmt")) + ";"
            }, lines);
            // Exactly one issue is collected, at level 3.
            Assert.Single(ErrorHandler.CollectedIssues);
            Assert.Equal(3, ErrorHandler.CollectedIssues[0].Level);
        }

        [Fact]
        public void Signation_IgnorePatternSkipsTheIncludeAndWhatItIncludes()
        {
            var folder = MakeSportFolder();

            // The pattern is a regular expression on the path; skipping sub/a.inc also skips
            // c.inc, which only sub/a.inc includes.
            Sign(folder, "4.2", "a\\.inc$");

            var files = File.ReadAllLines(Path.Combine(folder, "Sign.cp")).SkipWhile(x => x != "[Files]").Skip(1).Select(x => x.Split(';')[1]);
            Assert.Equal(new[] { "/b.inc", "/main.fmt" }, files);
        }

        [Fact]
        public void Signation_MissingIncludeIsWarnedAndStillListed()
        {
            var folder = MakeSportFolder();
            File.Delete(Path.Combine(folder, "b.inc"));

            Sign(folder, "4.2");

            // A missing include keeps its row, with empty version, date and hash.
            Assert.Contains(File.ReadAllLines(Path.Combine(folder, "Sign.cp")), x => x.StartsWith("3;/b.inc;;;;"));
            // It is reported at level 2 and the message names the file.
            Assert.Contains(ErrorHandler.CollectedIssues, x => x.Level == 2 && x.Message.Contains("b.inc"));
        }

        [Fact]
        public void Signation_IncludeAtLineStartAndSelfIncludeAreListedOnce()
        {
            var folder = TestSupport.NewFolder();
            File.WriteAllLines(Path.Combine(folder, "main.fmt"), new[] { "Include a.inc" });
            // An Include without indentation is found too, and a file that includes itself is
            // listed only once and not followed again.
            File.WriteAllLines(Path.Combine(folder, "a.inc"), new[] { "  Include a.inc" });

            Sign(folder, "4.2");

            var files = File.ReadAllLines(Path.Combine(folder, "Sign.cp")).SkipWhile(x => x != "[Files]").Skip(1).Select(x => x.Split(';')[1]);
            Assert.Equal(new[] { "/a.inc", "/main.fmt" }, files);
        }

        [Fact]
        public void Check_SignedFolderIsClean()
        {
            var main = TestSupport.NewFolder();
            var sport = MakeSportFolder();
            // The checker is given the parent folder and finds the signed sport folder beneath it.
            Directory.Move(sport, Path.Combine(main, "sport1"));
            Sign(Path.Combine(main, "sport1"), "4.2");
            // Issues from signing are dropped, so only the checker's issues are asserted.
            ErrorHandler.CollectedIssues.Clear();

            List<IFormatFile> files = new SigChecker().CheckFormatFiles(main, "4.2", true);

            // All four signed files are checked, and each reports OK.
            Assert.Equal(4, files.Count);
            Assert.All(files, x => Assert.Equal("OK", x.Message));
            Assert.Empty(ErrorHandler.CollectedIssues);
        }

        [Fact]
        public void Check_ChangedFile_VersionAlwaysChecked_ChecksumOnlyWhenAsked()
        {
            var folder = MakeSportFolder();
            Sign(folder, "4.2");
            File.AppendAllLines(Path.Combine(folder, "b.inc"), new[] { "changed" });
            // a.inc changes its version, while b.inc only changes its content.
            File.WriteAllLines(Path.Combine(folder, "sub", "a.inc"), new[] { "Version=2.1", "  Include c.inc" });

            // Both calls get an empty listtool version, and the flag decides whether hashes are
            // compared.
            var withoutChecksum = new SigChecker().CheckFormatFiles(folder, "", false);
            var withChecksum = new SigChecker().CheckFormatFiles(folder, "", true);

            // Without hashes, only the version change counts as Wrong; the Substring call strips
            // the folder to leave the relative path.
            Assert.Equal(new[] { "/sub/a.inc" }, withoutChecksum.Where(x => x.Message == "Wrong").Select(x => x.Filepath.Substring(folder.Length)));
            Assert.True(withoutChecksum.Single(x => x.Filepath.EndsWith("a.inc")).IsVersionWrong);
            // With hashes, both changed files have a wrong MD5.
            Assert.Equal(new[] { "/sub/a.inc", "/b.inc" }, withChecksum.Where(x => x.IsMD5Wrong).Select(x => x.Filepath.Substring(folder.Length)));
        }

        [Fact]
        public void Check_OtherListtoolVersionAndMissingFileAreErrors()
        {
            var folder = MakeSportFolder();
            Sign(folder, "4.2");
            File.Delete(Path.Combine(folder, "c.inc"));
            ErrorHandler.CollectedIssues.Clear();

            // The folder was signed with 4.2 but is checked against 4.3, after deleting the file
            // with id 1.
            var files = new SigChecker().CheckFormatFiles(folder, "4.3", false);

            Assert.Equal("File is missing", files.Single(x => x.FileID == 1).Error);
            // The missing file and the listtool version mismatch are both level 1 issues, and the
            // handler is then marked as going down.
            Assert.Equal(2, ErrorHandler.CollectedIssues.Count(x => x.Level == 1));
            Assert.Contains(ErrorHandler.CollectedIssues, x => x.Message.Contains("Listtool version 4.2 is not 4.3"));
            Assert.True(ErrorHandler.IsGoingDown);
        }

        [Fact]
        public void Check_FolderWithoutSignCp_IsAnError()
        {
            // A folder that was never signed gives no files and a level 1 issue.
            var files = new SigChecker().CheckFormatFiles(MakeSportFolder(), "", true);

            Assert.Empty(files);
            Assert.Contains(ErrorHandler.CollectedIssues, x => x.Level == 1 && x.Message.StartsWith("No Sign.cp"));
        }

        [Fact]
        public void SportSettings_SaveAndLoad_AndRemoveRenumbers()
        {
            var file = Path.Combine(TestSupport.NewFolder(), "project.cp");
            var sports = new List<SportSetting>();
            // AddElementToSettings appends a new setting and returns it.
            sports.AddElementToSettings().Name = "A";
            sports.AddElementToSettings().Name = "B";
            var c = sports.AddElementToSettings();
            c.Name = "C";
            c.ExpressionFilter = "x\\.inc";
            c.FileFolderPath = "/data/c";
            Assert.True(SportSetting.SaveSportSettings(file, sports));

            var loaded = SportSetting.LoadSportSettings(file);
            Assert.Equal(new[] { "A", "B", "C" }, loaded.Select(x => x.Name));
            Assert.Equal("x\\.inc", loaded[2].ExpressionFilter);
            Assert.Equal("/data/c", loaded[2].FileFolderPath);

            // Removing B returns the following setting and renumbers InternalIndex from 0.
            var next = loaded.RemoveElementFromSettings(loaded[1]);
            Assert.Equal("C", next.Name);
            Assert.Equal(new[] { 0, 1 }, loaded.Select(x => x.InternalIndex));
        }
    }
}
