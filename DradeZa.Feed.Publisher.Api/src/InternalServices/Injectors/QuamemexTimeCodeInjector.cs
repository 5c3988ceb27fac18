/*
 * Turns timecodes received from a reader into a property value that a publisher can inject into
 * outgoing messages. The constructor registers a mapping from the reader's timecode type to
 * TimeCodeStamp on the shared mapper service. Init subscribes to the reader's update event, and
 * each update replaces the cached stamp and reports the connection state to the signal hub.
 * RegisterForInjection adds a stamp-to-target mapping for each target type, and GetValue maps the
 * cached stamp into that type. Init must run first, because those calls assert Initialized.
 */
using AutoMapper;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models.InjectorStamps;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.Injectors;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Models;
using DradeZa.Feed.Timecode.Common;
using DradeZa.Calvilia.Base.Logging.Interface;
using System;


namespace DradeZa.Feed.Publisher.Api.InternalServices.Injectors
{
    internal class QuamemexTimeCodeInjector : IGeneralInjector
    {
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        private readonly ITimecodeReader _timecodeReader;
        private readonly IInternalTimeCodeReader _internalTimeCodeReader;
        private readonly ITimeCodeSignalHub _timeCodeSignalHub;
        private readonly IMapperService _mapperService;

        /// <summary>
        /// Latest stamp from the reader, replaced as a whole on each update; it stays null until
        /// the first event arrives.
        /// </summary>
        private TimeCodeStamp? _timeCodeStamp;

        public QuamemexTimeCodeInjector(ILoggingApplicationHandler loggingApplicationHandler,
            ITimecodeReader timecodeReader,
            IMapperService mapperService,
            ITimeCodeSignalHub timeCodeSignalHub)
        {
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();
            Ensure.That(timecodeReader, nameof(timecodeReader)).IsNotNull();
            Ensure.That(timeCodeSignalHub, nameof(timeCodeSignalHub)).IsNotNull();
           
            Ensure.That(mapperService, nameof(mapperService)).IsNotNull();

            _loggingApplicationHandler = loggingApplicationHandler;
            _timecodeReader = timecodeReader;
            _timeCodeSignalHub = timeCodeSignalHub;
            _mapperService = mapperService;

            // register the mapping for translations
            if (!_mapperService.MappingAlreadyDefined<QuamemexTimecode, TimeCodeStamp>())
            {
                // Registration is skipped when the mapping already exists, because the mapper
                // service is shared with other users and the same map could otherwise be defined
                // twice.
                _mapperService.CreateMap<QuamemexTimecode, TimeCodeStamp>(x =>
                {
                    x.ForMember(d => d.CreationTimeUTC, opt => opt.MapFrom(s => s.CreationTimeStamp.UtcTicks));
                    x.ForMember(d => d.FrameRate, opt => opt.MapFrom(s => (UInt32)s.Framerate));
                    x.ForMember(d => d.Resolution, opt => opt.MapFrom(s => (UInt32)s.Resolution));
                    x.ForMember(d => d.TimeCodeSegmentCount, opt => opt.MapFrom(s => s.SegmentsCount));
                    // An empty or null vendor id becomes "UNKNOWN", while null vendor data becomes
                    // an empty string, so neither string reaches the target as null.
                    x.ForMember(d => d.VendorKey, opt => opt.MapFrom(s => string.IsNullOrEmpty(s.VendorId) ? "UNKNOWN" : s.VendorId));
                    x.ForMember(d => d.VendorTimeCode, opt => opt.MapFrom(s => s.VendorData ?? ""));
                });
            }
            // the reader may also need to be initialized by the publisher
            _internalTimeCodeReader = (_timecodeReader as IInternalTimeCodeReader)!;
        }

        #region IGeneralInjector
        public bool Initialized { get; private set; }

        /// <summary>
        /// When the reader does not implement the internal interface, the cast in the constructor
        /// yields null and the initialization call is skipped.
        /// </summary>
        public void Init(int multiCastGroup)
        {
            //init reader if necessary
            _internalTimeCodeReader?.Initialize(multiCastGroup);

            _timecodeReader.TimecodeUpdate += OnReceivedTvTimesCode;

            Initialized = true;
        }

        public void RegisterForInjection<TDest>()
        {
            // RegisterForInjection, GetPropertyName and GetValue throw until Init has set this
            // flag.
            Ensure.That(Initialized, nameof(Initialized)).Is(true);
            if (!_mapperService.MappingAlreadyDefined<TimeCodeStamp, TDest>())
            {
                // A null configuration leaves the member mapping to the mapper's own conventions
                // for matching names.
                _mapperService.CreateMap<TimeCodeStamp, TDest>(null);
            }
        }

        
        public string GetPropertyName()
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);
            return "TimeCode";
        }

        public TDest? GetValue<TDest>()
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);
            try
            {
                // Before any update arrives, an invalid stamp with empty vendor strings is mapped
                // instead, so callers still get a value flagged IsValid = false.
                return _timeCodeStamp != null
                    ? _mapperService.Map<TimeCodeStamp, TDest>(_timeCodeStamp)
                    : _mapperService.Map<TimeCodeStamp, TDest>(new TimeCodeStamp
                    {
                        IsValid = false,
                        VendorKey = "",
                        VendorTimeCode = ""
                    });
            }
            catch (Exception ex)
            {
                _loggingApplicationHandler.Error(ex, $"Error while converting QuamemexTimeCode to \"{typeof(TDest)}\".");

                // Besides logging, a mapping failure is reported to the hub as an Error state, and
                // the caller receives default(TDest).
                _timeCodeSignalHub.Notify(new GenericSignalContext<QuamemexTimecode>
                {
                    ConnectionState = SignalConnectionState.Error,
                });

                return default;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// A non-null timecode produces a valid mapped stamp and a Connected signal. A null
        /// timecode produces an invalid stamp with no vendor strings set and a Disconnected signal.
        /// </summary>
        private void OnReceivedTvTimesCode(object? sender, QuamemexTimecode? timeCode)
        {
            if (timeCode != null)
            {
                _timeCodeStamp = _mapperService.Map<QuamemexTimecode, TimeCodeStamp>(timeCode);
                // The mapping from the timecode does not set IsValid, so the flag is set here
                // after mapping.
                _timeCodeStamp.IsValid = true;
            }
            else
            {
                _timeCodeStamp = new TimeCodeStamp()
                {
                    IsValid = false,
                };
            }

            _timeCodeSignalHub.Notify(new GenericSignalContext<QuamemexTimecode>
            {
                Data = timeCode,
                ConnectionState = timeCode != null ? SignalConnectionState.Connected : SignalConnectionState.Disconnected
            });
        }
        #endregion


    }
}
