/*
 * Writes a text log of calls that reach the "ScoringInterfaceHub" while this instance is in main
 * mode, with one file per skater under a per-day folder of the segment's log export directory. The
 * mode, the selected segment and the current skater come from Prism events subscribed in the
 * constructor. They are kept in fields that each incoming call reads, and nothing is written until
 * a segment and a non-zero skater id have been received. Writes go through one lock, and a failed
 * write is logged rather than rethrown.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Log;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Event.Connections;
using MelbeVex.Infrastructure.Event.Expert;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Newtonsoft.Json;
using Prism.Events;
using System;
using System.IO;
using System.Linq;

namespace MelbeVex.Iis.AutoStart
{
    public class LogScoringPipeLineModule : HubPipelineModule, ILogScoringPipeLineModule
    {
        #region Fields

        /// <summary>
        /// Makes concurrent hub calls append to the log files one at a time within this instance.
        /// </summary>
        private readonly object _lock = new object();
        private int _currentSkaterId;
        private bool _isMainMode;
        private Segment _selectedSegment;

        #endregion

        #region Constructors

        public LogScoringPipeLineModule(IEventAggregator eventAggregator)
        {
            eventAggregator.GetEvent<MainBackupChanged>().Subscribe(OnMainBackupChanged);
            eventAggregator.GetEvent<SelectSegmentEvent>().Subscribe(OnSegmentChanged);
            eventAggregator.GetEvent<SelectSkaterEvent>().Subscribe(OnSkaterChanged);
        }

        #endregion

        #region Properties

        public IExportFolderNameCreator ExportFolderNameCreator { get; set; }

        public ILoggingWrapper Logger { get; set; }

        #endregion

        #region Methods

        protected override bool OnBeforeIncoming(IHubIncomingInvokerContext context)
        {
            var hubName = context.MethodDescriptor.Hub.Name;

            // Calls to any other hub, and any call made while not in main mode, pass through
            // without being logged.
            if (!string.Equals(hubName, "ScoringInterfaceHub") || !_isMainMode)
            {
                return base.OnBeforeIncoming(context);
            }

            var methodName = context.MethodDescriptor.Name;
            // Each argument is serialized to JSON and null is written as "null", so the arguments
            // 5 and null give "5, null".
            var methodArgument = string.Join(", ", context.Args.Select(a => a == null ? "null" : JsonConvert.SerializeObject(a)));
            var info = "[SignalR] Hub '" + hubName + "', Method '" + methodName + "', Args: " + methodArgument;
            var messageInfo = new MessageInfoDto
            {
                Segment = _selectedSegment,
                SkaterId = _currentSkaterId,
                Message = info,
                Mode = string.Empty,
                TimeStamp = DateTime.Now
            };
            WriteMessage(messageInfo);

            return base.OnBeforeIncoming(context);
        }

        protected override bool OnBeforeOutgoing(IHubOutgoingInvokerContext context)
        {
            return base.OnBeforeOutgoing(context);
        }

        private void OnMainBackupChanged(bool isMainMode)
        {
            _isMainMode = isMainMode;
        }

        private void OnSegmentChanged(Segment segment)
        {
            _selectedSegment = segment;
        }

        private void OnSkaterChanged(SkaterEventDto skaterEventDto)
        {
            _currentSkaterId = skaterEventDto.SkaterId;
        }

        /// <summary>
        /// Drops each character that Path.GetInvalidFileNameChars reports and keeps the rest in
        /// order; it is applied to the date string before that string becomes a folder name.
        /// </summary>
        private static string RemoveIllegalFileNameChars(string input)
        {
            var invalidFileNameChars = Path.GetInvalidFileNameChars();
            return new string(input.Where(c => !invalidFileNameChars.Contains(c)).ToArray());
        }

        private void WriteMessage(MessageInfoDto messageInfo)
        {
            if (messageInfo.Segment == null)
            {
                return;
            }

            if (messageInfo.SkaterId == 0)
            {
                return;
            }

            lock (_lock)
            {
                try
                {
                    var exportFolder = ExportFolderNameCreator.GetExportFolderDirectoryWithRoot(messageInfo.Segment, ExportType.Log);
                    var date = RemoveIllegalFileNameChars(messageInfo.TimeStamp.ToString("yyyyMMdd"));
                    var directoryInfo = new DirectoryInfo(Path.Combine(exportFolder, date));
                    if (!directoryInfo.Exists)
                    {
                        directoryInfo.Create();
                    }

                    // The "00" format pads the skater id to at least two digits, so id 7 gives
                    // "07.slf" and id 123 gives "123.slf".
                    var fileInfo = new FileInfo(Path.Combine(directoryInfo.FullName, $"{messageInfo.SkaterId:00}.slf"));

                    // FileMode.Append creates the file if it is missing and writes at its end.
                    // Each call adds one line: the date as yyyy.MM.dd, the time as HH:mm:ss.fff, a
                    // colon, then the message.
                    using (var writer = new StreamWriter(fileInfo.Open(FileMode.Append, FileAccess.Write)))
                    {
                        var logMessage = $"{messageInfo.TimeStamp:yyyy.MM.dd} {messageInfo.TimeStamp:HH:mm:ss.fff}:{messageInfo.Message}";
                        writer.WriteLine(logMessage);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Could not write Score Log file.");
                }
            }
        }

        #endregion
    }
}
