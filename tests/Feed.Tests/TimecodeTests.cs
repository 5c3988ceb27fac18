/*
 * Exercises two timecode factories: the feed's own TimecodeFactory and the Quamemex one, brought
 * in under aliases so both can be named in the same file. Each test builds a factory for a
 * resolution and frame rate, then parses, adds or converts timecodes and checks the segment count
 * or the formatted text.
 */
using DradeZa.Feed.Timecode.Common;
using DradeZa.Feed.Timecode.Common.BroadcastStandards;
using DradeZa.Feed.Timecode.Common.Exceptions;
using Xunit;
using QuamemexFactory = DradeZa.Quamemex.Tools.Timecode.TimecodeFactory;
using QuamemexResolution = DradeZa.Quamemex.Tools.Timecode.BroadcastStandards.BroadcastResolution;
using QuamemexFramerate = DradeZa.Quamemex.Tools.Timecode.BroadcastStandards.BroadcastFramerate;

namespace Feed.Tests
{
    public class TimecodeTests
    {
        [Fact]
        public void FeedTimecode_ParsedOnInterlacedPal_CountsFieldsAndAddsAFrameAsTwoFields()
        {
            // On interlaced PAL the last group of "10:20:30:05" counts fields, so it adds 5
            // segments, not 10.
            var factory = new TimecodeFactory(BroadcastResolution.PAL, BroadcastFramerate.FrameRate25);

            var timecode = factory.FromString("10:20:30:05");
            // Adding one frame moves the count by two fields, from 5 to 7, which prints as "007".
            var next = factory.AddFrame(timecode);

            // PAL is interlaced: 50 fields per second.
            Assert.Equal((10 * 3600 + 20 * 60 + 30) * 50 + 5, timecode.SegmentsCount);
            Assert.Equal("10:20:30:007", next.ToString());
        }

        [Fact]
        public void FeedTimecode_StringWithoutFourNumbers_IsRejected()
        {
            var factory = new TimecodeFactory(BroadcastResolution.HD1080p, BroadcastFramerate.FrameRate25);

            // Three groups are not enough; the string is rejected with
            // InvalidTimecodeFormatException instead of being padded.
            Assert.Throws<InvalidTimecodeFormatException>(() => factory.FromString("10:20:30"));
        }

        [Fact]
        public void QuamemexTimecode_FromSegmentsCount_SplitsIntoHoursMinutesSecondsAndWrapsAtOneDay()
        {
            // HD1080p at 25 frames per second is progressive, so one segment is one frame.
            var factory = new QuamemexFactory(QuamemexResolution.HD1080p, QuamemexFramerate.FrameRate25);

            // 93780 segments divided by 25 gives 3751 seconds and 5 frames left over, which is 1
            // hour, 2 minutes and 31 seconds.
            var timecode = factory.FromSegmentsCount(93780);
            // 23:59:59:24 plus one frame reaches a full day and wraps to zero instead of showing
            // 24 hours.
            var wrapped = factory.AddTimecode(factory.FromValues(23, 59, 59, 24), factory.FromValues(0, 0, 0, 1));

            Assert.Equal("01:02:31:005", timecode.ToString());
            Assert.Equal("00:00:00:000", wrapped.ToString());
        }
    }
}
