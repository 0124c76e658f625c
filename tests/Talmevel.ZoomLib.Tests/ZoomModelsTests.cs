/*
 * Builds four files, treating 10:00 as minute 0: three ActiveSpeaker pieces at minutes 0–30, 35–38
 * and 40–60, and one SharedScreen piece at 0–60. These become streams in the constructor, which
 * xUnit runs for each test. The cut tests check where a cut starting at an event lands on the
 * active speaker streams and how far it runs; the shared screen gets none. The last test checks
 * that Zoom payload classes bind snake_case JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Talmevel.ZoomLib.Models;
using Talmevel.ZoomLib.Models.Api;
using Xunit;

namespace Talmevel.ZoomLib.Tests
{
    public class ZoomModelsTests
    {
        private static readonly DateTime Ten = new DateTime(2026, 11, 2, 10, 0, 0);
        /// <summary>
        /// Fresh random keys per instance. The tests rely on them only to identify streams.
        /// </summary>
        private readonly Guid first = Guid.NewGuid(), brief = Guid.NewGuid(), later = Guid.NewGuid(), screen = Guid.NewGuid();
        private readonly List<ZoomRecordingStream> streams;

        public ZoomModelsTests()
        {
            streams = ZoomRecordingStream.ConvertZoomRecordingToStreams(new Dictionary<Guid, RecordingFile>
            {
                [first] = File(ZoomRecordingType.ActiveSpeaker, 0, 30),
                [brief] = File(ZoomRecordingType.ActiveSpeaker, 35, 38),
                [later] = File(ZoomRecordingType.ActiveSpeaker, 40, 60),
                [screen] = File(ZoomRecordingType.SharedScreen, 0, 60)
            });
        }

        private static RecordingFile File(ZoomRecordingType type, int startMinute, int endMinute) =>
            new RecordingFile { RecordingType = type, StartTime = Ten.AddMinutes(startMinute), EndTime = Ten.AddMinutes(endMinute) };

        /// <summary>
        /// Cuts the active speaker streams, keeping the shared screen, for an event at eventMinute.
        /// </summary>
        private Dictionary<Guid, ZoomRecordingCut> CutAt(int eventMinute, int endMinute) => ZoomRecordingStream.CompleteCutsOnStreams(streams,
            ZoomRecordingStream.CreateCutsForStreams(streams, ZoomRecordingType.SharedScreen, ZoomRecordingType.ActiveSpeaker, Ten.AddMinutes(eventMinute)),
            Ten.AddMinutes(endMinute));

        [Fact]
        public void RecordingStreams_CutTheStreamOfTheEvent_UpToTheEndTime()
        {
            // The event at minute 5 and the end at 20 both fall inside first (0–30). The result is
            // one cut that starts 5 minutes in and lasts 20 − 5 = 15 minutes.
            var cut = Assert.Single(CutAt(5, 20));

            Assert.Equal((first, TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(15)), (cut.Key, cut.Value.RelativeStartTime, cut.Value.Duration));
        }

        [Fact]
        public void RecordingStreams_RunTheCutOnIntoLaterStreamsOfTheSameType()
        {
            // With the end at 50: first runs from 5 to 30, giving 25 min; brief is taken whole, 3
            // min from its start; later runs from 40 to 50, giving 10 min from its start. The gaps
            // between files are not counted.
            var cuts = CutAt(5, 50);

            // Three, not four, because the shared screen stream is kept and gets no cut.
            Assert.Equal(3, cuts.Count);
            Assert.Equal(TimeSpan.FromMinutes(25), cuts[first].Duration);
            Assert.Equal((TimeSpan.Zero, TimeSpan.FromMinutes(3)), (cuts[brief].RelativeStartTime, cuts[brief].Duration));
            Assert.Equal((TimeSpan.Zero, TimeSpan.FromMinutes(10)), (cuts[later].RelativeStartTime, cuts[later].Duration));
        }

        [Fact]
        public void ZoomPayloads_BindTheirSnakeCaseFields()
        {
            var request = JsonConvert.DeserializeObject<ComplianceRequest>(
                "{\"client_id\":\"c\",\"deauthorization_event_received\":{\"user_data_retention\":true,\"deauthorization_time\":\"2026-11-02T15:00:00Z\"},\"compliance_completed\":true}");
            var timeline = JsonConvert.DeserializeObject<ZoomTimeline>("{\"timeline\":[{\"ts\":\"00:00:01\",\"users\":[{\"username\":\"Ann\",\"email_address\":\"a@x.com\"}]}]}");
            var settings = JsonConvert.DeserializeObject<UserSettings>("{\"recording\":{\"auto_delete_cmr_days\":30}}");

            // The hour stays 15 because the "Z" time is kept in UTC when read.
            Assert.Equal(("c", true, 15, true), (request.ClientId, request.DeauthorizationEventReceived.UserDataRetentionAllowed, request.DeauthorizationEventReceived.DeauthorizationTime.Hour, request.ComplianceCompleted));
            // Serializing writes user_data_retention, so the C# name UserDataRetentionAllowed maps
            // to the snake_case field in both directions.
            Assert.Contains("\"user_data_retention\":true", JsonConvert.SerializeObject(request));
            Assert.Equal(("Ann", "a@x.com"), (timeline.timeline[0].users[0].username, timeline.timeline[0].users[0].email_address));
            Assert.Equal(30, settings.recording.auto_delete_cmr_days);
        }
    }
}
