/*
 * Runs the manager against FakeZoom for meeting 123. The fake has a recording with six files, a
 * participant list with a repeated host and a guest without an id, and users h1 and u2. Each test
 * first edits these answers, then builds a fresh manager whose token has already expired, so the
 * first call refreshes it once. The tests cover the imported session, the cases that yield null,
 * the token user's account id, the host's settings and ToPrettyFormat.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Talmevel.ZoomLib.Clients;
using Talmevel.ZoomLib.Manager;
using Talmevel.ZoomLib.Models;
using Talmevel.ZoomLib.Providers;
using Xunit;

namespace Talmevel.ZoomLib.Tests
{
    public class ZoomSessionApiManagerTests
    {
        /// <summary>
        /// The recording start 15:00Z and end 16:30Z in compact form, as they appear in the
        /// expected file names.
        /// </summary>
        private const string Times = "20261102T150000Z20261102T163000Z";
        private readonly FakeZoom zoom = new FakeZoom();
        /// <summary>
        /// The answer below holds this same list, and FakeZoom serializes it only when a request
        /// arrives. Tests that edit the list after the constructor therefore change what the fake
        /// returns.
        /// </summary>
        private readonly List<object> files = new List<object>
        {
            File("MP4", "active_speaker"),
            File("MP4", "shared_screen_with_speaker_view"),
            File("M4A", "audio_only"),
            File("CHAT", "chat_file"),
            File("TRANSCRIPT", "audio_transcript"),
            File("TIMELINE", "timeline")
        };

        public ZoomSessionApiManagerTests()
        {
            zoom.Answers["/v2/meetings/123/recordings"] = new { id = 123, account_id = "acc", host_id = "h1", host_email = "host@x.com", topic = "Weekly", start_time = "2026-11-02T15:00:00Z", duration = 90, recording_files = files };
            // The host joined twice; the guest has no id.
            zoom.Answers["/v2/past_meetings/123/participants"] = new { participants = new object[] { new { id = "h1", name = "Ann" }, new { name = "Guest" }, new { id = "u2", name = "Bob" }, new { id = "h1", name = "Ann" } } };
            // Description names the host by first plus last name, giving "Ann Host".
            zoom.Answers["/v2/users/h1"] = new { id = "h1", account_id = "acc", email = "host@x.com", first_name = "Ann", last_name = "Host" };
            zoom.Answers["/v2/users/u2"] = new { id = "u2", account_id = "acc", email = "bob@x.com", first_name = "Bob", last_name = "User" };
        }

        private static object File(string fileType, string recordingType) => new
        {
            file_type = fileType,
            recording_type = recordingType,
            recording_start = "2026-11-02T15:00:00Z",
            recording_end = "2026-11-02T16:30:00Z",
            download_url = "https://zoom.test/" + recordingType,
            file_size = 10
        };

        /// <summary>
        /// Starts from an expired token, so the first call refreshes it.
        /// </summary>
        private ZoomSessionApiManager CreateManager(string clientSecret = "secret")
        {
            // Expiration a minute in the past forces a refresh with r1, which yields t2. The fake
            // never accepts t1.
            var oAuthClient = new ZoomOAuthClient(zoom, "id", clientSecret, new OAuthTokenInfo { OAuthToken = "t1", OAuthRefreshToken = "r1", Expiration = DateTime.UtcNow.AddMinutes(-1) });
            // A fixed +2 h zone, so 15:00Z shows as 5:00 PM.
            var timeZone = TimeZoneInfo.CreateCustomTimeZone("UTC+2", TimeSpan.FromHours(2), "UTC+2", "UTC+2");
            return new ZoomSessionApiManager(zoom, oAuthClient, new ZoomResourceProvider(timeZone));
        }

        [Fact]
        public async Task GetRecordingInfoAsync_ImportsTheRecording()
        {
            var info = await CreateManager().GetRecordingInfoAsync("123");

            Assert.Equal("Weekly", info.Title);
            // Trace: 15:00Z plus 2 h is 5:00 PM, and 90 minutes gives "1 hr 30 mins " with a
            // trailing space. All four participant entries appear in order. Those with an id use
            // the user's full name, while Guest keeps its own.
            Assert.Equal("Zoom Meeting ID: 123\n• Host: Ann Host\n• Time: 11/02/2026 @ 5:00 PM\n• Duration: 1 hr 30 mins \n• Participants: Ann Host, Guest, Bob User, Ann Host", info.Description);
            Assert.Equal("host@x.com", info.HostEmail);
            // Of the two MP4s and the M4A, only shared_screen_with_speaker_view is kept, as the
            // primary stream, typed ActiveSpeakerWithSharedScreen.
            var stream = Assert.Single(info.RecordingFiles);
            Assert.Equal((ZoomFileType.PrimaryStream, ZoomRecordingType.ActiveSpeakerWithSharedScreen, $"shared_screen_with_speaker_view-{Times}.mp4", "https://zoom.test/shared_screen_with_speaker_view"),
                (stream.Type, stream.RecordingType.Value, stream.FileName, stream.DownloadUrl));
            Assert.Equal((ZoomFileType.ChatContents, "chat_file.txt"), (Assert.Single(info.ChatFiles).Type, info.ChatFiles[0].FileName));
            Assert.Equal($"{Times}.vtt", Assert.Single(info.TranscriptionFiles).FileName);
            Assert.Equal($"{Times}.json", Assert.Single(info.TimelineFiles).FileName);
            // Keyed by participant name, so the repeated host collapses into one entry. The guest
            // without an id maps to "".
            Assert.Equal(new Dictionary<string, string> { ["Ann"] = "host@x.com", ["Guest"] = "", ["Bob"] = "bob@x.com" }, info.UserNameToEmailDictionary);
            // One refresh covers every request of the import, because t2 stays valid for 3600 s.
            Assert.Equal(1, zoom.Refreshes);
        }

        [Theory]
        [InlineData("no recording")]
        [InlineData("no mp4 or m4a")]
        [InlineData("host without e-mail")]
        public async Task GetRecordingInfoAsync_GivesNull_WhenTheRecordingCannotBeImported(string fault)
        {
            if (fault == "no recording") zoom.Answers.Remove("/v2/meetings/123/recordings");
            // Removes both MP4s and the M4A, leaving only the chat, transcript and timeline files.
            if (fault == "no mp4 or m4a") files.RemoveRange(0, 3);
            if (fault == "host without e-mail") zoom.Answers["/v2/users/h1"] = new { id = "h1", email = " " };

            Assert.Null(await CreateManager().GetRecordingInfoAsync("123"));
        }

        [Fact]
        public async Task GetRecordingInfoAsync_NamesTheHostAlone_WhenParticipantsFail()
        {
            // With participants answered by 404, only the host is listed and no names are mapped.
            zoom.Answers.Remove("/v2/past_meetings/123/participants");

            var info = await CreateManager().GetRecordingInfoAsync("123");

            Assert.EndsWith("• Participants: Ann Host", info.Description);
            Assert.Empty(info.UserNameToEmailDictionary);
        }

        [Fact]
        public async Task GetRecordingInfoAsync_TakesTheM4a_WhenThereIsNoMp4()
        {
            // Removes both MP4s, so the M4A becomes the primary stream.
            files.RemoveRange(0, 2);

            var stream = Assert.Single((await CreateManager().GetRecordingInfoAsync("123")).RecordingFiles);

            Assert.Equal((ZoomFileType.PrimaryStream, $"audio_only-{Times}.m4a"), (stream.Type, stream.FileName));
        }

        [Fact]
        public async Task GetAccountIdAsync_GivesTheTokenUsersAccount()
        {
            // "me" is answered with h1's record, whose account_id is "acc".
            zoom.Answers["/v2/users/me"] = zoom.Answers["/v2/users/h1"];

            Assert.Equal("acc", await CreateManager().GetAccountIdAsync());
            Assert.Equal(1, zoom.Refreshes);
        }

        [Fact]
        public async Task GetAccountIdAsync_GivesEmpty_WhenTheTokenCannotBeRefreshed()
        {
            zoom.Answers["/v2/users/me"] = zoom.Answers["/v2/users/h1"];

            // A different secret produces a Basic header other than ClientCredentials, so the
            // refresh gets 401. The old t1 then fails the user lookup, and the manager gives "".
            Assert.Equal("", await CreateManager("wrong").GetAccountIdAsync());
        }

        [Fact]
        public async Task GetHostUserSettingsAsync_GivesTheHostsSettings_OrNull()
        {
            // Settings exist only for h1. The recording id "404" has no recordings answer, so that
            // lookup gives null.
            zoom.Answers["/v2/users/h1/settings"] = new { recording = new { cloud_recording = true, auto_recording = "cloud" } };
            var manager = CreateManager();

            var settings = await manager.GetHostUserSettingsAsync("123");

            Assert.Equal((true, "cloud"), (settings.recording.cloud_recording, settings.recording.auto_recording));
            Assert.Null(await manager.GetHostUserSettingsAsync("404"));
            // Both calls on the same manager share the same OAuth client, so t2 is reused and only
            // one refresh happens.
            Assert.Equal(1, zoom.Refreshes);
        }

        [Fact]
        public void ToPrettyFormat_WritesDaysHoursAndMinutes()
        {
            // The unit words are "day", "hrs" and "min", each followed by a space. A zero span
            // gives "0 minutes" with no trailing space.
            Assert.Equal("1 day 2 hrs 1 min ", ZoomSessionApiManager.ToPrettyFormat(new TimeSpan(1, 2, 1, 0)));
            Assert.Equal("0 minutes", ZoomSessionApiManager.ToPrettyFormat(TimeSpan.Zero));
        }
    }
}
