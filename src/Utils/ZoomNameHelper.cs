using System;

namespace Talmevel.ZoomLib.Utils
{
    public class ZoomNameHelper
    {
        /// <summary>
        /// Joins the two strings and strips dashes and colons, e.g. "2020-01-01T10:00:00Z" and
        /// "2020-01-01T11:00:00Z" give "20200101T100000Z20200101T110000Z".
        /// </summary>
        public static String GetFileRecordingTimeString(string recording_start, string recording_end)
        {
            String combinedRecordingStartEnd = string.Empty;
            combinedRecordingStartEnd = recording_start + recording_end;
            combinedRecordingStartEnd = combinedRecordingStartEnd.Replace("-", "");
            combinedRecordingStartEnd = combinedRecordingStartEnd.Replace(":", "");

            return combinedRecordingStartEnd;
        }

        /// <summary>
        /// Parses Zoom ProviderRequestId from transcription
        /// </summary>
        /// <param name="zoomTranscriptionRequestId">Zoom provided transcription request id in the format of MeetingUuid - StreamUUID</param>
        /// <returns>Returns extracted meeting stream and stream uuid</returns>
        public static (string, string) ParseZoomTranscriptionProviderJobId(string zoomTranscriptionRequestId)
        {
            // Splits on every dash, so only the first two pieces are returned; fewer than two
            // pieces throws IndexOutOfRangeException.
            var idTokens = zoomTranscriptionRequestId.Split('-');
            return (idTokens[0], idTokens[1]);
        }

        /// <summary>
        /// Zoom Transcription CallBack when using OnDemand endpoint 
        /// The request is still correct but the stream-name cannot be guaranteed to be the same as used from Talmevel 
        /// To make sure a unique job id but one that matches to the request we always take the id from the request and append the fileId from the request
        /// </summary>
        /// <param name="zoomSessionId">Zoom transcription provider meeting guid</param>
        /// <param name="streamName">stream name from zoom transcription provider</param>
        /// <returns>unique transcription job that can be matched to job request through callback, or the session id when there is no stream name</returns>
        public static string GetZoomTranscriptionJobIdFromStreamName(string zoomSessionId, string streamName)
        {
            // Falls back to the bare session id when there is no stream name.
            string jobId = zoomSessionId;
            // callback transcribeRequestId comes in the form of //meetingId.payload.phone_number
            // or MeetingId-StreamUUid.inferenceTime when we are an ondemand request
            if (!string.IsNullOrEmpty(streamName))
            {
                // Drops everything after the first dot, e.g. "M-S.123" gives "M-S".
                string streamUuid = streamName.Split('.')[0];
                var uuids = streamUuid.Split('-');
                // If this is on demand submission, we have Meeting-StreamUUID in the next part we just want the streamuuid part for the actual id 
                if (uuids.Length > 1)
                {
                    // Takes the second dash piece, so "M-S" becomes "S" and the job id is
                    // "{session}-S".
                    streamUuid = uuids[1];
                }
                jobId = $"{zoomSessionId}-{streamUuid}";
            }
            return jobId;
        }
    }
}
