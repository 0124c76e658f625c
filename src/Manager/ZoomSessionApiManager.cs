using Talmevel.LoggerLib;
using Talmevel.ZoomLib.Clients;
using Talmevel.ZoomLib.Models;
using Talmevel.ZoomLib.Models.Api;
using Talmevel.ZoomLib.Providers;
using Talmevel.ZoomLib.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Talmevel.ZoomLib.Manager
{
    /// <summary>
    /// Gets API responses from the API client and processes them for the ZoomController
    /// </summary>    
    public class ZoomSessionApiManager : IZoomSessionApiManager
    {
        private readonly IZoomOAuthClient oAuthClient;
        private readonly IResourceProvider resourceProvider;
        private readonly ZoomApiClient zoomApiClient;
        /// <summary>
        /// Initializes a new instance of the <see cref="ZoomSessionApiManager"/> class.
        /// </summary>
        /// <param name="httpClientFactory">The factory to use to create <see cref="System.Net.Http.HttpClient" /> instances.</param>
        /// <param name="oAuthClient">The client to use to make OAuth calls to Zoom.</param>
        /// <param name="resourceProvider">The resource provider.</param>
        public ZoomSessionApiManager(IHttpClientFactory httpClientFactory, IZoomOAuthClient oAuthClient, IResourceProvider resourceProvider)
        {
            this.oAuthClient = oAuthClient;
            this.resourceProvider = resourceProvider;
            // The API client shares the OAuth client, so every request uses the same tokens as the
            // other OAuth calls made here.
            zoomApiClient = new ZoomApiClient(httpClientFactory, oAuthClient);
        }
        /// <summary>
        /// Get session info based on combining users data, recording details and participant info
        /// </summary>        
        /// <param name="recordingId">Zoom session id for which recording info needed</param>        
        /// <returns>Session info combining user info and recording details, or null on failure</returns>
        public async Task<ZoomSessionInfo> GetRecordingInfoAsync(string recordingId)
        {
            // Stays null when the recording details request fails, so callers receive null for
            // every kind of failure.
            ZoomSessionInfo sessionInfo = null;

            //Get all session recording details from Zoom
            var recordingDetailsResponse = await zoomApiClient.GetRecordingInformationAsync(recordingId);

            //Get all participant recording details from Zoom
            var meetingParticipantsResponse = await zoomApiClient.GetParticipantsForMeetingAsync(recordingId);

            //Get user names for each participant
            if (recordingDetailsResponse.Item1)
            {
                //Get user info for GetUserDataAsync & host info from recording detail
                var userData = await GetUserDataAsync(recordingDetailsResponse, meetingParticipantsResponse);

                //Extract the download url
                var masterStreamResponse = FilterAudioVideoStreams(recordingDetailsResponse.Item2.recording_files);
                var streamsValidated = masterStreamResponse.Item1;
                var streamFilesResult = masterStreamResponse.Item2;

                // Stream filtering runs before the host lookup, so a recording with no importable
                // media fails without the extra user request.
                if (!streamsValidated)
                {
                    Logger.LogSafe(EventDefinition.ZoomLib_ZoomSessionApiManager_FileFilterFailed, recordingId, recordingDetailsResponse.Item2.id.ToString(), recordingDetailsResponse.Item2.account_id);
                    return null;
                }

                // Create description with session data
                var description = CreateDescription(recordingDetailsResponse.Item2, meetingParticipantsResponse.Item2, userData.Select(pair => pair.Value).ToList());

                //Get host email
                var hostData = await GetHostUserInfoAsync(recordingDetailsResponse, userData);

                //If We don't absolutely know the host and they do not have an email, we fail!
                //This session will look and feel terrible!
                if (!string.IsNullOrWhiteSpace(hostData?.email))
                {
                    // Built only when the host has a non-blank email. That email is the one
                    // required owner field; without it the import stops.
                    sessionInfo = new ZoomSessionInfo
                    {
                        Title = recordingDetailsResponse.Item2.topic,
                        Description = description,
                        RecordingFiles = streamFilesResult,
                        SessionStartTime = recordingDetailsResponse.Item2.start_time,
                        HostEmail = hostData.email,
                        ChatFiles = GetChatFiles(recordingDetailsResponse.Item2.recording_files),
                        TranscriptionFiles = GetTranscriptFiles(recordingDetailsResponse.Item2.recording_files),
                        TimelineFiles = GetTimelineFiles(recordingDetailsResponse.Item2.recording_files),
                        UserNameToEmailDictionary = GetParticipantsInfo(meetingParticipantsResponse.Item2, userData)
                    };
                }
                else
                {
                    Logger.LogSafe(EventDefinition.ZoomLib_ZoomSessionApiManager_UserEmailMissing, recordingId, recordingDetailsResponse.Item2.id.ToString(), recordingDetailsResponse.Item2.account_id);
                    return null;
                }
            }

            return sessionInfo;
        }

        /// <summary>
        /// Get the user account's id
        /// </summary>
        /// <returns>Account Id, if found. Empty string if failure</returns>
        public async Task<string> GetAccountIdAsync()
        {
            var accountId = String.Empty;
            // "me" asks the API for the user the OAuth token belongs to.
            var result = await zoomApiClient.GetUserInfoAsync("me");
            var success = result.Item1;
            var userInfo = result.Item2;
            if (success)
            {
                accountId = userInfo.account_id;
            }
            else
            {
                Logger.LogSafe(EventDefinition.ZoomLib_ZoomSessionApiManager_GetAccountId_FailedToGetAccountId);
            }

            // An empty string signals failure, so callers must check for it instead of for null.
            return accountId;
        }

        /// <summary>
        /// Get the recording's host user settings (specifically cloud recording storage settings) from Zoom UserSettings API
        /// </summary>
        /// <param name="recordingId">The recording to get the user of</param>
        /// <returns>The settings</returns>
        public async Task<UserSettings> GetHostUserSettingsAsync(string recordingId)
        {
            UserSettings userSettings = null;

            // Get recording details (we need the host id)
            var recordingDetailsResponse = await zoomApiClient.GetRecordingInformationAsync(recordingId);

            // If we get recording details it's a Zoom session for this API key
            if (recordingDetailsResponse.Item1)
            {
                // The host id from the recording details is the only way to reach the user
                // settings endpoint.
                var userId = recordingDetailsResponse.Item2.host_id;

                // If we have the user's id we can ask the Zoom user settings api for a preferred ordering
                if (!String.IsNullOrEmpty(userId))
                {
                    var userSettingsResponse = await zoomApiClient.GetUserSettingsAsync(userId);
                    if (!userSettingsResponse.Item1)
                    {
                        Logger.LogSafe(EventDefinition.ZoomLib_ZoomSessionApiManager_GetHostUserSettingsAsync_GetUserSettingsFailed, userId);
                    }
                    else
                    {
                        userSettings = userSettingsResponse.Item2;
                    }
                }
                else
                {
                    Logger.LogSafe(EventDefinition.ZoomLib_ZoomSessionApiManager_GetHostUserSettingsAsync_NoMeetingHostFound, recordingId);
                }
            }
            else
            {
                Logger.LogSafe(EventDefinition.ZoomLib_ZoomSessionApiManager_GetHostUserSettingsAsync_FailedToGetMeeting, recordingId);
            }

            return userSettings;
        }

        /// <summary>
        /// Gets the participants info
        /// </summary>
        /// <param name="response">The response, null when the participants request failed.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>Dictionary of user name to user email</returns>
        private Dictionary<string, string> GetParticipantsInfo(ParticipantInfo response, Dictionary<string, UserInfo> userData)
        {
            var profiles = new Dictionary<string, string>();
            foreach (var participant in response?.participants ?? new List<Participant>())
            {
                // Keyed by display name, so two participants with the same name collapse into one
                // entry and the later one wins. Guests without an id, or ids with no fetched user,
                // map to an empty email.
                profiles[participant.name] = participant.id != null && userData.ContainsKey(participant.id) ? userData[participant.id].email : string.Empty;
            }

            return profiles;
        }

        /// <summary>
        /// Gets the chat files
        /// </summary>
        /// <param name="files">
        /// The list of recording files associated with this meeting
        /// </param>
        /// <returns>
        /// The chat files associated with this recording. Null if empty.
        /// </returns>
        private List<RecordingFile> GetChatFiles(List<SessionRecordingFile> files)
        {
            List<RecordingFile> chatFiles = null;
            if (files != null)
            {
                if (files.Any(x => x.recording_type == "chat_file"))
                {
                    // Unlike the transcript and timeline getters, this returns null rather than an
                    // empty list when there is no chat. DateTime.Parse throws if recording_start
                    // cannot be parsed.
                    chatFiles = files.Where(file => file.recording_type == "chat_file").Select(
                        file => new RecordingFile()
                        {
                            DownloadUrl = file.download_url,
                            Type = ZoomFileType.ChatContents,
                            FileName = "chat_file.txt",
                            StartTime = DateTime.Parse(file.recording_start)
                        }).ToList();
                }
            }

            return chatFiles;
        }

        /// <summary>
        /// Gets the transcript files
        /// </summary>
        /// <param name="files">
        /// The list of recording files associated with this meeting
        /// </param>
        /// <returns>The transcript files associated with this recording. Empty if none.</returns>
        private List<RecordingFile> GetTranscriptFiles(List<SessionRecordingFile> files)
        {
            var transcriptFiles = new List<RecordingFile>();

            if (files != null && files.Any())
            {
                // Transcripts are matched on recording_type with an exact, case-sensitive string.
                // Timelines below are matched on file_type without regard to case.
                var transcriptCollection = files.Where(file => file.recording_type == "audio_transcript");
                if (transcriptCollection.Count() > 0)
                {
                    foreach (var transcriptFile in transcriptCollection)
                    {
                        // Format of file is Beginning HH.MM.SS-Ending HH.MM.SS
                        var fileTimeTitle = ZoomNameHelper.GetFileRecordingTimeString(transcriptFile.recording_start, transcriptFile.recording_end);

                        transcriptFiles.Add(
                            new RecordingFile()
                            {
                                DownloadUrl = transcriptFile.download_url,
                                Type = ZoomFileType.Transcript,
                                FileName = fileTimeTitle + ".vtt"
                            });
                    }
                }
            }

            return transcriptFiles;
        }

        /// <summary>
        /// Gets the timeline files
        /// </summary>
        /// <param name="files">
        /// The list of recording files associated with this cloud recording
        /// </param>
        /// <returns>
        /// The timeline files associated with this recording. Empty if none.
        /// </returns>
        private List<RecordingFile> GetTimelineFiles(List<SessionRecordingFile> files)
        {
            var timelineFiles = new List<RecordingFile>();

            if (files != null && files.Any())
            {
                var timelineCollection = files.Where(file => file.file_type.ToLower() == "timeline");
                if (timelineCollection.Any())
                {
                    foreach (var timelineFile in timelineCollection)
                    {
                        // Format of file is Beginning HH.MM.SS-Ending HH.MM.SS
                        var fileTimeTitle = ZoomNameHelper.GetFileRecordingTimeString(timelineFile.recording_start, timelineFile.recording_end);

                        timelineFiles.Add(
                            new RecordingFile()
                            {
                                DownloadUrl = timelineFile.download_url,
                                Type = ZoomFileType.Timeline,
                                FileName = fileTimeTitle + ".json"
                            });
                    }
                }
            }

            return timelineFiles;
        }

        /// <summary>
        /// Gets the host user info.
        /// </summary>
        /// <param name="recordingInfoResponse">The recording info response.</param>
        /// <param name="userData">The user data.</param>
        /// <returns>UserInfo object that contains the host information.</returns>
        private async Task<UserInfo> GetHostUserInfoAsync((bool, SessionRecording) recordingInfoResponse, Dictionary<string, UserInfo> userData)
        {
            var hostId = recordingInfoResponse.Item2.host_id;
            // Host info is fetched from the API only when the host was not already among the
            // participants looked up. That avoids a second request for the same user.
            if (!userData.TryGetValue(hostId, out var userInfo))
            {
                //Get the profile for the meeting host first
                var hostResponse = await zoomApiClient.GetUserInfoAsync(hostId);
                var success = hostResponse.Item1;
                var userProfile = hostResponse.Item2;
                if (success)
                {
                    userInfo = userProfile;
                }
                else
                {
                    // On failure userInfo stays null. The caller treats this the same as a host
                    // without an email.
                    Logger.LogSafe(EventDefinition.ZoomLib_ZoomSessionApiManager_GetHostUserInfoAsync_FailedToGetHostInfoFromZoom, hostId);
                }
            }

            return userInfo;
        }

        /// <summary>
        /// Get all user info
        /// </summary>
        /// <param name="recordingDetailsResponse">Response which contains recording detail</param>
        /// <param name="meetingParticipants">Response which contains participnat info</param>
        /// <returns>List of user info</returns>
        private async Task<Dictionary<string, UserInfo>> GetUserDataAsync((bool, SessionRecording) recordingDetailsResponse, (bool, ParticipantInfo) meetingParticipants)
        {
            List<string> userIds = new List<string>();
            //If we have a participant list, use that to get users (will be empty if meeting was recorded without starting)
            if (meetingParticipants.Item1)
            {
                //Only records with Ids
                userIds.AddRange(meetingParticipants.Item2.participants.Where(x => !string.IsNullOrWhiteSpace(x.id)).Select(x => x.id));
            }

            //If no participants were found with Id, we should use the host, because there was no recording.
            if (!userIds.Any() && recordingDetailsResponse.Item1)
            {
                // A meeting recorded without participants with ids still needs one user, so the
                // host is looked up alone. This keeps the description and the host email
                // resolvable.
                userIds.Add(recordingDetailsResponse.Item2.host_id);
            }

            //Attempt to find the participants
            return await zoomApiClient.GetUsersInfoAsync(userIds);
        }

        /// <summary>
        /// Create meeting description similar to ones created in zoom
        /// </summary>
        /// <param name="sessionRecording">session recording response</param>
        /// <param name="participantInfo">participant response</param>
        /// <param name="userInfoList">list of user info</param>
        /// <returns>Formatted string containing session info</returns>
        private string CreateDescription(SessionRecording sessionRecording, ParticipantInfo participantInfo, List<UserInfo> userInfoList)
        {
            var separator = "•";

            var userInfo = GetCreator(sessionRecording.host_id, userInfoList, sessionRecording);

            var meetingIdString = $"Zoom Meeting ID: {sessionRecording.id}";
            var hostString = $"{separator} Host: {userInfo.first_name} {userInfo.last_name}";
            var timeString = $"{separator} Time: {GetFormattedMeetingTime(sessionRecording.start_time)}";
            // duration is in minutes. For example, 90 gives "1 hr 30 mins ".
            var durationString = $"{separator} Duration: {ToPrettyFormat(TimeSpan.FromMinutes(sessionRecording.duration))}";
            var participantsInfo = $"{separator} Participants: {BuildParticipantString(participantInfo, userInfoList)}";

            return meetingIdString + "\n" + hostString + "\n" + timeString + "\n" + durationString + "\n" + participantsInfo;
        }

        private string GetFormattedMeetingTime(DateTime meetingTime)
        {
            var startTime = resourceProvider.GetLocalTimeFromUtc(meetingTime);
            // Converted to local time first. Example: "03/07/2021 @ 2:05 PM".
            return startTime.ToString("MM/dd/yyyy @ h:mm tt");
        }

        /// <summary>
        /// Formats time span
        /// </summary>
        /// <param name="span">timespan object to format</param>
        /// <returns>Formatted time string</returns>
        public static string ToPrettyFormat(TimeSpan span)
        {
            // Only an exact zero gets "0 minutes". A span shorter than a minute but above zero
            // returns an empty string, because seconds are never printed.
            if (span == TimeSpan.Zero)
            {
                return "0 minutes";
            }

            StringBuilder sb = new StringBuilder();
            if (span.Days > 0)
                sb.AppendFormat("{0} day{1} ", span.Days, span.Days > 1 ? "s" : String.Empty);
            if (span.Hours > 0)
                sb.AppendFormat("{0} hr{1} ", span.Hours, span.Hours > 1 ? "s" : String.Empty);
            if (span.Minutes > 0)
                sb.AppendFormat("{0} min{1} ", span.Minutes, span.Minutes > 1 ? "s" : String.Empty);
            // Each part ends with a space, so the result has a trailing space. For example, 1 day
            // 2 hours gives "1 day 2 hrs ".
            return sb.ToString();
        }

        /// <summary>
        /// Builds participant string which contain comma seperated partcipant names
        /// </summary>
        /// <param name="participantInfo">Participant info object</param>
        /// <param name="userInfoList">Info for all users</param>
        /// <returns>Participant string</returns>
        private static string BuildParticipantString(ParticipantInfo participantInfo, List<UserInfo> userInfoList)
        {
            var participantsString = string.Empty;

            //We have participants, so we list each of them by name
            if (participantInfo != null && participantInfo.participants?.Any() == true)
            {
                participantsString += string.Join(", ", participantInfo.participants.Select(x => GetNameString(x, userInfoList)));
            }
            //In this case the session was never started, so we will simply put the host as the lone participant
            else
            {
                // In this branch userInfoList normally holds only the host, because that is the
                // one id requested. If the host was not found, the list is empty and the string is
                // empty.
                participantsString += string.Join(", ", userInfoList.Select(x => x.first_name + " " + x.last_name));
            }

            return participantsString;
        }

        /// <summary>
        /// Get participant name based on data found or overridden via templated meeting (name value only)
        /// </summary>
        /// <param name="participant">Participant object</param>
        /// <param name="userInfoList">User info list</param>
        /// <returns>Return UI displayable name</returns>
        private static string GetNameString(Participant participant, List<UserInfo> userInfoList)
        {
            var userName = string.Empty;

            //Id - Registered user
            if (!string.IsNullOrWhiteSpace(participant.id))
            {
                var user = userInfoList.FirstOrDefault(x => x.id == participant.id);
                if (user != null)
                {
                    userName = user.first_name + " " + user.last_name;
                }
            }

            // Covers both an unmatched id and a user with blank names. The participant's own name
            // is then shown.
            if (string.IsNullOrWhiteSpace(userName))
            {
                //Name is the either the guest name or the name of the Template that was used
                userName = participant.name;
            }

            return userName;
        }

        /// <summary>
        /// Get the creator's user information. 
        /// </summary>
        /// <param name="host_id">The host's Id</param>
        /// <param name="userList">The full list of users in the account</param>
        /// <param name="sessionRecording">The recording session (for backup reporting)</param>
        private static UserInfo GetCreator(string host_id, List<UserInfo> userList, SessionRecording sessionRecording)
        {
            //Recording sessions require a host id
            var creator = userList.FirstOrDefault(x => x.id == host_id);
            // host_email comes from the recording itself, so an email is available even when the
            // user lookup failed.
            if (creator == null)
            {
                creator = new UserInfo()
                {
                    // Name is an optional field, it will be overwritten by an associated account or leaving it blank.
                    first_name = String.Empty,
                    last_name = String.Empty,
                    email = sessionRecording.host_email
                };
            }

            return creator;
        }

        /// <summary>
        /// Filters the streams for files that can be import into Talmevel.
        /// </summary>
        /// <param name="sessionRecordingFiles">The list of Zoom files.</param>
        /// <returns>
        /// Outputs a list of the filtered RecordingFiles that will be imported.
        /// </returns>
        private static (bool, List<RecordingFile>) FilterAudioVideoStreams(List<SessionRecordingFile> sessionRecordingFiles)
        {
            List<RecordingFile> recordingFiles = new List<RecordingFile>();

            var success = true;
            var masterStream = "mp4";
            IEnumerable<SessionRecordingFile> mediaFiles = null;

            //Check to see if we have mp4 files
            if (sessionRecordingFiles.Any(file => file.file_type.ToLower() == masterStream))
            {
                // When any mp4 exists, the mp4 video is the master stream. All m4a files are
                // dropped, while every other file type (timeline, transcript, chat) passes
                // through. The comparison ignores case.
                mediaFiles = sessionRecordingFiles.Where(file => file.file_type.ToLower() != "m4a");
            }
            //Fall back to m4a an if we only find those files we don't have a master stream
            else if (!sessionRecordingFiles.Any(file => file.file_type.ToLower() == "m4a"))
            {
                // Neither mp4 nor m4a means there is no stream to build the session from. The
                // caller logs this and returns null.
                success = false;
            }
            //We have m4a files, they will be the master stream.
            else
            {
                // Audio-only recording: every file is kept, and the m4a streams become the
                // selectable media.
                mediaFiles = sessionRecordingFiles;
            }

            if (success)
            {
                //Map our RecordingFile objects.
                recordingFiles = mediaFiles.Select(x => MapZoomRecordingFile(x)).ToList();
                recordingFiles = MapRecordingFilesToStreamsForImport(recordingFiles);
            }

            return (success, recordingFiles);
        }

        /// <summary>
        /// Selects RecordingFiles and selects what type they are in Talmevel.
        /// </summary>
        /// <param name="recordings">The RecordingFiles to map</param>
        /// <returns>The mapped RecordingFiles for Talmevel.</returns>
        private static List<RecordingFile> MapRecordingFilesToStreamsForImport(List<RecordingFile> recordings)
        {
            var selectFilesToImport = new List<RecordingFile>();
            // Files are grouped by start time, so each group is one recorded segment and gets its
            // own stream selection. Files whose start time failed to parse all carry
            // DateTime.MinValue and end up in one group together.
            var groupedRecordings = recordings.GroupBy(x => x.StartTime);
            //Select the files to import
            foreach (var group in groupedRecordings)
            {
                var files = SelectFilesToImport(group);
                selectFilesToImport.AddRange(files);
            }

            return selectFilesToImport;
        }

        /// <summary>
        /// recordings is one group of files sharing a start time. The Type of the chosen files is
        /// overwritten in place with the import type.
        /// </summary>
        private static List<RecordingFile> SelectFilesToImport(IEnumerable<RecordingFile> recordings)
        {
            //Finds the streams to import them. Zoom's naming conventions will be better once the come out with further APIs.
            //But to make sure we display the recordings as recorded we get the stream types from the imported name.
            //Tag the files.
            List<RecordingFile> selectedFiles = new List<RecordingFile>();
            //Prepare the required stream types.
            var requestedStreamTypesCondensed = ZoomRecordingType.None;
            foreach (var file in recordings)
            {
                if (file.RecordingType != null)
                {
                    // Transcripts are left out of the combination because they are not audio or
                    // video streams and must not change which streams are chosen.
                    if (file.RecordingType != ZoomRecordingType.AudioTranscript)
                    {
                        // The recording types are OR-ed into one flag value, so each type is
                        // counted once however many files carry it. The helper then decides which
                        // streams to import from that combination.
                        requestedStreamTypesCondensed |= file.RecordingType.Value;
                    }
                }
            }

            var streamImportList = ZoomFileImportMappingHelper.GetImportFilesFromRecordingFileList(requestedStreamTypesCondensed);
            //Find the right recordings and set the type.
            foreach (var importMapping in streamImportList)
            {
                // Takes the first file of the group with this recording type. Any further file of
                // the same type in the same group is left out of the import.
                var recordingStreamFile = recordings.Where(r => r.RecordingType == importMapping.RecordingType)
                                                    .FirstOrDefault();
                if (recordingStreamFile != null)
                {
                    recordingStreamFile.Type = importMapping.Type;
                }

                //even if this file is not found we add it, because we want to create the session according to the zoom recorded file types.
                selectedFiles.Add(recordingStreamFile);
            }

            return selectedFiles;
        }

        /// <summary>
        /// Maps the SessionRecordingFile into our internally used RecordingFile.
        /// </summary>
        /// <param name="inputFile">The input RecordingFile</param>
        /// <returns>A mapped RecordingFile</returns>
        private static RecordingFile MapZoomRecordingFile(SessionRecordingFile inputFile)
        {
            // TryParse leaves DateTime.MinValue on failure instead of throwing. A file with a bad
            // or missing timestamp is still mapped.
            DateTime.TryParse(inputFile.recording_start, out var timeResult);
            DateTime.TryParse(inputFile.recording_end, out var endTimeResult);

            return new RecordingFile
            {
                DownloadUrl = inputFile.download_url,
                FileName = GetFileNameForFileType(inputFile.file_type, inputFile.recording_type, inputFile.recording_start, inputFile.recording_end),
                Type = GetZoomFileType(inputFile.file_type),
                FileSize = inputFile.file_size,
                StartTime = timeResult,
                EndTime = endTimeResult,
                RecordingType = GetZoomRecordingType(inputFile.recording_type),
            };
        }

        /// <summary>
        /// Gets the type of file from the zoom file_type property.
        /// </summary>
        /// <param name="file_type">The Zoom file_type property.</param>
        /// <returns>File type</returns>
        private static ZoomFileType GetZoomFileType(string file_type)
        {
            var type = ZoomFileType.Unknown;

            // The match ignores case. Unlisted types map to Unknown.
            switch (file_type.ToLower())
            {
                case "m4a":
                case "mp4":
                    type = ZoomFileType.SecondaryStream;
                    break;
                case "timeline":
                    type = ZoomFileType.Timeline;
                    break;
                case "transcript":
                    type = ZoomFileType.Transcript;
                    break;
            }

            return type;
        }

        /// <summary>
        /// Gets the type of recording from the zoom recording_type property.
        /// </summary>
        /// <param name="recording_type">The Zoom recording_type property.</param>
        private static ZoomRecordingType? GetZoomRecordingType(string recording_type)
        {
            ZoomRecordingType? type = null;

            // Blank or unrecognised values give null, so those files never match an import
            // mapping.
            if (!string.IsNullOrWhiteSpace(recording_type))
            {
                switch (recording_type.ToLower())
                {
                    case "active_speaker":
                        type = ZoomRecordingType.ActiveSpeaker;
                        break;
                    case "audio_only":
                        type = ZoomRecordingType.AudioOnly;
                        break;
                    case "audio_transcript":
                        type = ZoomRecordingType.AudioTranscript;
                        break;
                    case "shared_screen":
                        type = ZoomRecordingType.SharedScreen;
                        break;
                    case "gallery_view":
                        type = ZoomRecordingType.Gallery;
                        break;
                    case "shared_screen_with_gallery_view":
                        type = ZoomRecordingType.GalleryWithSharedScreen;
                        break;
                    case "shared_screen_with_speaker_view":
                        type = ZoomRecordingType.ActiveSpeakerWithSharedScreen;
                        break;
                }
            }

            return type;
        }

        /// <summary>
        /// Get the downloaded file name for zoom media file.
        /// </summary>
        /// <remarks>
        /// Note that mp4 or m4v will have a specific order for session
        /// </remarks>
        private static string GetFileNameForFileType(string file_type, string recording_type, string recording_start, string recording_end)
        {
            var fileName = string.Empty;

            // Format of file is Beginning HH.MM.SS-Ending HH.MM.SS
            var fileTimeTitle = ZoomNameHelper.GetFileRecordingTimeString(recording_start, recording_end);

            // file_type is lower-cased both for matching and for the extension, so "MP4" yields
            // ".mp4".
            switch (file_type.ToLower())
            {
                case "m4a":
                case "mp4":
                    // Media files are named after the view and time range, for example
                    // "shared_screen_with_speaker_view-<start>-<end>.mp4". Types not listed here
                    // get an empty name.
                    fileName = recording_type + "-" + fileTimeTitle + "." + file_type.ToLower();
                    break;
                case "timeline":
                    fileName = "timeline-" + fileTimeTitle + ".json";
                    break;
                case "transcript":
                    fileName = "transcript-" + fileTimeTitle + ".vtt";
                    break;
            }

            return fileName;
        }
    }
}
