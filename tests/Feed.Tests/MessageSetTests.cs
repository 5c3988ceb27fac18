/*
 * Round-trips a MessageSetPackage through MessageSetJsonSerializer, checking that the sample's
 * fields survive with the enum written as its name while StdkSampleInfo is dropped. A second test
 * checks AdditionalInfoHandler's display name for an action message.
 */
using System;
using DradeZa.Feed.ServiceContract.Extensions.Handlers;
using DradeZa.Feed.ServiceContract.Extensions.MessageSet;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Xunit;

namespace Feed.Tests
{
    public class MessageSetTests
    {
        public enum Phase
        {
            Undefined,
            Final
        }

        public class Sample
        {
            public string Name { get; set; }

            public Phase Phase { get; set; }

            public string StartTime { get; set; }

            public string StdkSampleInfo { get; set; }
        }

        [Fact]
        public void MessageSetPackage_RoundTrip_KeepsContentAndDropsBusBookkeeping()
        {
            var serializer = MessageSetJsonSerializer.Instance;
            // StartTime is a plain string, so its offset must come back unchanged.
            var sample = new Sample { Name = "Men's Free", Phase = Phase.Final, StartTime = "2024-02-01T10:00:00+01:00", StdkSampleInfo = "bus only" };
            var package = new MessageSetPackage
            {
                Time = new DateTime(2024, 2, 1, 9, 0, 0, DateTimeKind.Utc),
                Deleted = false,
                Content = serializer.DeserializeObject<JObject>(serializer.SerializeObject(sample))
            };

            var json = serializer.SerializeObject(package);
            var restored = serializer.DeserializeObject<MessageSetPackage>(json);
            // The same serializer is used so the "Final" string converts back to the enum.
            var restoredSample = restored.Content.ToObject<Sample>(serializer);

            Assert.Equal(package.Time, restored.Time);
            // The enum is written as its name, not its number.
            Assert.Equal("Final", (string)restored.Content["Phase"]);
            Assert.Null(restored.Content["StdkSampleInfo"]);
            Assert.Equal("Men's Free", restoredSample.Name);
            Assert.Equal(Phase.Final, restoredSample.Phase);
            Assert.Equal("2024-02-01T10:00:00+01:00", restoredSample.StartTime);
        }

        [Fact]
        public void AdditionalInfoHandler_NamesAnActionMessage()
        {
            var handler = new AdditionalInfoHandler(null);

            // The display name is the message type's full name.
            Assert.Equal("DradeZa.Feed.ServiceContract.Action", handler.GetDisplayName(new DradeZa.Feed.ServiceContract.Action()));
        }
    }
}
