using Talmevel.LoggerLib;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Talmevel.ZoomLib.Models
{
    /// <summary>
    /// This class is only added for file cuts. Am agnostic link to ImportFiles of recordings
    /// </summary>
    public class ZoomRecordingStream
    {
        public Guid StreamPublicId { get; set; }

        public ZoomRecordingType RecordingType { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        // Cuts for recordings are ONLY added for file cuts and may be null
        public List<ZoomRecordingCut> Cuts { get; set; }

        /// <summary>
        /// Converts zoom session data into streams 
        /// </summary>
        /// <param name="recordingsByStream"></param>
        /// <returns></returns>
        public static List<ZoomRecordingStream> ConvertZoomRecordingToStreams(Dictionary<Guid, Models.RecordingFile> recordingsByStream)
        {
            // One stream per dictionary entry; RecordingType.Value throws if a recording file has
            // no type.
            return recordingsByStream.Select(r => new ZoomRecordingStream()
            {
                StreamPublicId = r.Key,
                StartTime = r.Value.StartTime,
                Cuts = new List<ZoomRecordingCut>(),
                RecordingType = r.Value.RecordingType.Value,
                EndTime = r.Value.EndTime
            }).ToList();
        }

        /// <summary>
        /// Determines whether a recording event is in any of the active speakers.
        /// If so, add cuts for the piece of recording that corresponds 
        /// with where the recording event happened
        /// </summary>
        /// <param name="recordingStreams"></param>
        /// <param name="fileTypesToKeep"></param>
        /// <param name="requiredFileTypes"></param>
        /// <param name="eventTime"></param>
        public static Dictionary<Guid, ZoomRecordingCut> CreateCutsForStreams(List<ZoomRecordingStream> recordingStreams,
            ZoomRecordingType fileTypesToKeep, ZoomRecordingType requiredFileTypes, DateTime eventTime)
        {
            Dictionary<Guid, ZoomRecordingCut> unfinishedCuts = new Dictionary<Guid, ZoomRecordingCut>();
            List<ZoomRecordingStream> selectedStreams = new List<ZoomRecordingStream>();
            // Cuts are made only when at least one stream has a type inside requiredFileTypes;
            // otherwise the result is empty.
            if (recordingStreams.Any(s => requiredFileTypes.HasFlag(s.RecordingType)))
            {
                // A stream is cut when the event lies within its start and end, both inclusive,
                // and its type is not in fileTypesToKeep.
                selectedStreams = recordingStreams.Where(
                        s => eventTime >= s.StartTime
                             && eventTime <= s.EndTime
                        && !fileTypesToKeep.HasFlag(s.RecordingType))
                        .ToList();
            }

            foreach (var stream in selectedStreams)
            {
                ZoomRecordingCut currentEventCut = new ZoomRecordingCut();
                // Start is relative to the stream, e.g. event 10:05 on a stream starting 10:00
                // gives 00:05:00.
                currentEventCut.RelativeStartTime = eventTime.Subtract(stream.StartTime);
                // Dictionary.Add throws if the same stream id appears twice in recordingStreams.
                unfinishedCuts.Add(stream.StreamPublicId, currentEventCut);
            }
            return unfinishedCuts;
        }

        /// <summary>
        /// Cut end times are determing by Zoom recording events
        /// the cuts end time is the cut start time of the next person coming into view
        /// However there are cases where zoom stops recording a persons feed 
        /// before this next person comes into view (non-shared feed from 2 days)
        /// in which case we have infinite cut up until someone changes stream 
        /// or the session ends (whichever comes first)
        /// </summary>
        /// <param name="zoomStreams"></param>
        /// <param name="unfinishedCuts"></param>
        /// <param name="cutsEndTime"></param>
        /// <returns></returns>
        public static Dictionary<Guid, ZoomRecordingCut> CompleteCutsOnStreams(List<ZoomRecordingStream> zoomStreams,
            Dictionary<Guid, ZoomRecordingCut> unfinishedCuts, DateTime cutsEndTime)
        {
            // Same instance as unfinishedCuts: cuts are completed and added in place and the
            // caller's dictionary is changed.
            Dictionary<Guid, ZoomRecordingCut> cut = unfinishedCuts;
            // End the cuts for each unfinished cut recording
            foreach (var streamCut in unfinishedCuts.ToList())
            {
                // SingleOrDefault throws when two streams share the same id.
                var currentStream = zoomStreams.Where(s=>s.StreamPublicId == streamCut.Key).SingleOrDefault();

                if (currentStream != null)
                {
                    // If the cut ends the cuts end time we will cut only up until the cutend time
                    if (currentStream.EndTime >= cutsEndTime)
                    {
                        // Example: stream start 10:00, cut start 00:05:00, cutsEndTime 10:20 gives
                        // a 15 minute duration.
                        TimeSpan cutDuration = cutsEndTime.Subtract(currentStream.StartTime);
                        cut[streamCut.Key].Duration = cutDuration.Subtract(streamCut.Value.RelativeStartTime);
                    }
                    else
                    {
                        // We want to account for the end of the recordings stream and zoom stopping 
                        // for this stream time

                        TimeSpan cutDurationToEndOfRecording = currentStream.EndTime.Subtract(currentStream.StartTime);
                        // Stream ended before cutsEndTime, so the cut runs to the end of this
                        // stream's recording.
                        cut[streamCut.Key].Duration = cutDurationToEndOfRecording.Subtract(streamCut.Value.RelativeStartTime);

                        // Find any other streams of the same recordings type
                        // this is to see if the cut has to go on in streams that cover the time after this one stopped
                        var newStreamsToAdd = zoomStreams.Where(s => s.StreamPublicId != streamCut.Key && // streams you are tagging to
                                    s.RecordingType == currentStream.RecordingType).ToList(); // same recording types i.e. active speaker

                        // Iterates a copied list while adding to cut; adding a stream id already
                        // present throws.
                        foreach(var newStream in newStreamsToAdd)
                        {
                            // When the cut began in the current stream
                            DateTime cutStartTime = currentStream.StartTime.Add(streamCut.Value.RelativeStartTime);

                            // The cuts end time falls within this stream, so cut from its start up to the cuts end time
                            if (cutsEndTime >= newStream.StartTime && cutsEndTime <= newStream.EndTime)
                            {
                                // Covers a later stream of the same type that is still running at
                                // cutsEndTime, cut from its own start.
                                cut.Add(newStream.StreamPublicId, new ZoomRecordingCut()
                                {
                                    RelativeStartTime = TimeSpan.Zero,
                                    Duration = cutsEndTime.Subtract(newStream.StartTime)
                                });
                            }
                            // This stream lies wholly between the cut start and the cuts end time, so cut all of it
                            else if (cutStartTime < newStream.StartTime && cutsEndTime > newStream.EndTime)
                            {
                                // Covers a whole stream of the same type that both started after
                                // the cut and ended before cutsEndTime.
                                cut.Add(newStream.StreamPublicId, new ZoomRecordingCut()
                                {
                                    RelativeStartTime = TimeSpan.Zero,
                                    Duration = newStream.EndTime.Subtract(newStream.StartTime)
                                });
                            }
                        }
                    }
                }
                else
                {
                    // A cut with no matching stream is logged and left with its zero duration.
                    Logger.LogSafe(EventDefinition.ZoomLib_ZoomRecordingStream_CompleteCutsOnStreams_FailedToFindStreamError, streamCut.Key);
                }
            }
            return cut;
        }
    }

    /// <summary>
    /// Maps to talmevel cuts
    /// </summary>
    public class ZoomRecordingCut
    {
        /// <summary>
        /// Time chopped period starts  
        /// </summary>
        public TimeSpan RelativeStartTime { get; set;}

        /// <summary>
        /// Duration of the chop
        /// </summary>
        public TimeSpan Duration { get; set; } 
    }
}
