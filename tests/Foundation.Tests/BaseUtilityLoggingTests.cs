/*
 * Checks the logging manager, its Microsoft.Extensions.Logging facade, the exception handler and
 * the gzip file helper against files and values they produce. Each test builds a manager through
 * CreateManager, which points all log files at a folder of its own. Logging tests write through
 * the manager, let the using block dispose it, then read Application.log, Trace.log and Spy.log
 * from that folder. Dispose deletes the folder again after each test.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using DradeZa.Calvilia.Base.ExceptionHandling.Handler;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface.Context;
using DradeZa.Calvilia.Base.Logging.Manager;
using DradeZa.Calvilia.Base.Logging.MicrosoftLogging;
using DradeZa.Calvilia.Base.Logging.Model;
using Microsoft.Extensions.Logging;
using Xunit;

namespace Foundation.Tests
{
    /// <summary>
    /// DradeZa.Calvilia.Base.Utility: the logging manager every backend and feed part logs through,
    /// its Microsoft.Extensions.Logging facade, the exception handler of the bus parts, and its
    /// gzip file helper.
    /// </summary>
    public class BaseUtilityLoggingTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own random folder and
        /// the log files of one test never show up in another.
        /// </summary>
        private readonly string _logFolder = Path.Combine(Path.GetTempPath(), "FoundationTests", Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The exception handler test never creates the folder, so a plain Delete would throw
            // there.
            if (Directory.Exists(_logFolder))
            {
                Directory.Delete(_logFolder, true);
            }
        }

        private LoggingManager CreateManager(bool traceActive = true)
        {
            // Trace activity and the folder are set before the manager is constructed, since the
            // manager is given the configuration only at that point.
            var configuration = StdkLoggingConfiguration.DesktopDefault;
            configuration.IsTraceActive = traceActive;
            configuration.ChangeLoggingFolder(_logFolder);
            return new LoggingManager(configuration);
        }

        [Fact]
        public void LoggingManager_WritesApplicationAndTraceLinesIntoTheConfiguredLogFolder()
        {
            // The files are read only after this block, once the manager has been disposed, so the
            // assertions see everything it wrote.
            using (var manager = CreateManager())
            {
                manager.DefaultLoggingApplicationHandler.Info("Competition {0} saved", 7);
                var handle = manager.DefaultLoggingTraceHandler.Start("Calculate ranking");
                manager.DefaultLoggingTraceHandler.Stop(handle);
                manager.DefaultLoggingSpyHandler.InputMessage("{\"Id\":7}");
            }

            var application = File.ReadAllText(Path.Combine(_logFolder, "Application.log"));
            var trace = File.ReadAllText(Path.Combine(_logFolder, "Trace.log"));
            var spy = File.ReadAllText(Path.Combine(_logFolder, "Spy.log"));
            Assert.Contains("|INFO|Application|Competition 7 saved", application);
            Assert.Contains("Start ", trace);
            // A matching line looks like "Stop 3f2a-9b: Calculate ranking (0.42 ms)", with the
            // handle's id and the elapsed time.
            Assert.Matches(@"Stop [0-9a-f\-]+: Calculate ranking \([0-9.]+ ms\)", trace);
            Assert.Contains("IN|{\"Id\":7}", spy);
        }

        [Fact]
        public void StdkLogger_WritesDebugAsInfoAndCriticalAsErrorWithException_AndReportsTraceDisabledWhenTraceIsInactive()
        {
            using (var manager = CreateManager(traceActive: false))
            using (var factory = new StdkLoggerFactory(manager))
            {
                var logger = factory.CreateLogger("Backend");
                logger.LogDebug("debug line");
                logger.LogCritical(new InvalidOperationException("database gone"), "critical line");

                // Trace is off because of traceActive false, yet Debug stays enabled and is
                // written as INFO, as the assertions below show.
                Assert.False(logger.IsEnabled(LogLevel.Trace));
                Assert.True(logger.IsEnabled(LogLevel.Debug));
            }

            var application = File.ReadAllText(Path.Combine(_logFolder, "Application.log"));
            Assert.Contains("|INFO|Application|debug line", application);
            Assert.Contains("|ERROR|Application|critical line", application);
            Assert.Contains("System.InvalidOperationException: database gone", application);
        }

        [Fact]
        public void StdkLoggerFactory_RejectsABlankCategoryName()
        {
            using (var manager = CreateManager())
            using (var factory = new StdkLoggerFactory(manager))
            {
                // A name made only of spaces counts as blank.
                Assert.Throws<ArgumentException>(() => factory.CreateLogger("  "));
            }
        }

        [Fact]
        public void ExceptionHandler_ShieldsTheExceptionBehindTheSanitizedMessageAndKeepsItsDetails()
        {
            var original = new IOException("disk unplugged");
            original.Data["File"] = "custom_qos.xml";
            var context = "Manager-1";

            // The shield carries the given message, wraps the original as InnerException and
            // copies its Data entries, adding the handling id as a string, the original type's
            // full name and the context object itself.
            var shield = new ExceptionHandler().CaptureAsErrorAndShield("Cannot open custom QoS file", original, context);

            Assert.Equal("Cannot open custom QoS file", shield.Message);
            Assert.Same(original, shield.InnerException);
            Assert.Equal(((ICalviliaApplicationException)shield).HandlingInstanceId.ToString(), shield.Data[ExceptionDataKeys.HandlingInstanceId]);
            Assert.Equal("custom_qos.xml", shield.Data["File"]);
            Assert.Equal(typeof(IOException).FullName, shield.Data[ExceptionDataKeys.OriginalExceptionType]);
            Assert.Same(context, shield.Data[ExceptionDataKeys.Context]);
        }

        [Fact]
        public void GUnZip_OfAFileWithoutExtension_LeavesTheCompressedFileIntact()
        {
            Directory.CreateDirectory(_logFolder);
            var file = new FileInfo(Path.Combine(_logFolder, "results"));
            // Disposing the GZipStream writes the gzip trailer and closes the file before its
            // bytes are read.
            using (var gzip = new GZipStream(File.Create(file.FullName), CompressionMode.Compress))
            {
                gzip.Write(new byte[] { 1, 2, 3 });
            }
            var compressed = File.ReadAllBytes(file.FullName);
            // FileInfoExtensions is looked up by name in the assembly of LoggingManager; GUnZip is
            // invoked with a null target, so it is static.
            var gunzip = typeof(LoggingManager).Assembly.GetType("DradeZa.Calvilia.Base.Utility.FileInfoExtensions").GetMethod("GUnZip");

            // Anything GUnZip throws reaches the caller wrapped in TargetInvocationException by
            // reflection.
            Assert.ThrowsAny<TargetInvocationException>(() => gunzip.Invoke(null, new object[] { file }));
            // The bytes are compared with the copy taken before the call.
            Assert.Equal(compressed, File.ReadAllBytes(file.FullName));
        }
    }
}
