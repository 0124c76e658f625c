/*
 * Checks the library's static helpers on fixed input. It covers chat parsing, e-mail listing, the
 * choice of primary and secondary streams, reading transcription job ids, and UTC conversion in a
 * provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talmevel.ZoomLib.Models;
using Talmevel.ZoomLib.Providers;
using Talmevel.ZoomLib.Utils;
using Xunit;

namespace Talmevel.ZoomLib.Tests
{
    public class ZoomHelpersTests
    {
        [Fact]
        public void ParseChatFileContents_ReadsEachMessage()
        {
            // 00:03:40 is 220 s and 00:04:02 is 242 s. The colon after each name is not part of
            // UserName.
            var messages = ZoomChatParser.ParseChatFileContents("00:03:40\tAnn Host:\thello\n00:04:02\tGuest:\thi all");

            Assert.Equal(new[] { (TimeSpan.FromSeconds(220), "Ann Host", "hello"), (TimeSpan.FromSeconds(242), "Guest", "hi all") },
                messages.Select(m => (m.TimeOffset, m.UserName, m.Message)));
        }

        [Fact]
        public void ParseChatFileContents_NudgesSameSecondMessagesApart_AndDropsBadLines()
        {
            // The lines "no tabs" and "xx:03:40…" cannot be parsed and are dropped, leaving three
            // messages that all fall at 220 s.
            var messages = ZoomChatParser.ParseChatFileContents("00:03:40\tAnn:\ta\nno tabs\n00:03:40\tBob:\tb\nxx:03:40\tBob:\tc\n00:03:40\tAnn:\td").ToList();

            Assert.Equal(new[] { "a", "b", "d" }, messages.Select(m => m.Message));
            // Messages in the same second are pushed 10 ms apart in order, and the dropped lines
            // take no slot.
            Assert.Equal(new[] { 220000.0, 220010, 220020 }, messages.Select(m => m.TimeOffset.TotalMilliseconds));
        }

        [Fact]
        public void GetAllUserEmailsFromRecordingInfo_PutsTheHostFirst()
        {
            var info = new ZoomSessionInfo
            {
                HostEmail = "host@x.com",
                UserNameToEmailDictionary = new Dictionary<string, string> { ["Bob"] = "bob@x.com", ["Guest"] = " ", ["Ann"] = "host@x.com" }
            };

            // The host comes first. Ann's address equals the host's and appears once, and Guest's
            // blank address is left out.
            Assert.Equal(new[] { "host@x.com", "bob@x.com" }, ZoomEmailMapper.GetAllUserEmailsFromRecordingInfo(info));
        }

        [Fact]
        public void GetImportFilesFromRecordingFileList_PicksPrimaryAndSecondaryStreams()
        {
            // Three types go in, but only two come back. AudioOnly gets no mapping here.
            var mappings = ZoomFileImportMappingHelper.GetImportFilesFromRecordingFileList(
                ZoomRecordingType.ActiveSpeaker | ZoomRecordingType.GalleryWithSharedScreen | ZoomRecordingType.AudioOnly);

            Assert.Equal(new[] { (ZoomRecordingType.ActiveSpeaker, ZoomFileType.PrimaryStream), (ZoomRecordingType.GalleryWithSharedScreen, ZoomFileType.SecondaryStream) },
                mappings.Select(m => (m.RecordingType, m.Type)));
        }

        [Fact]
        public void ZoomNameHelper_ReadsTranscriptionJobIds()
        {
            Assert.Equal(("M", "S"), ZoomNameHelper.ParseZoomTranscriptionProviderJobId("M-S"));
            // The session id is joined to the part of the stream name after the hyphen and before
            // the dot. With a null stream name, only the session id remains.
            Assert.Equal("sess-S", ZoomNameHelper.GetZoomTranscriptionJobIdFromStreamName("sess", "M-S.123"));
            Assert.Equal("sess", ZoomNameHelper.GetZoomTranscriptionJobIdFromStreamName("sess", null));
        }

        [Fact]
        public void GetLocalTimeFromUtc_ConvertsIntoTheProvidersTimeZone()
        {
            var provider = new ZoomResourceProvider(TimeZoneInfo.CreateCustomTimeZone("UTC-5", TimeSpan.FromHours(-5), "UTC-5", "UTC-5"));

            // 15:00 UTC in a fixed −5 h zone, which has no daylight rules, gives 10:00 on the same
            // day.
            Assert.Equal(new DateTime(2026, 11, 2, 10, 0, 0), provider.GetLocalTimeFromUtc(new DateTime(2026, 11, 2, 15, 0, 0, DateTimeKind.Utc)));
        }
    }
}
