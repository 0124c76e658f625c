using System;
using System.Collections.Generic;
using System.IO;
using Talmevel.LoggerLib;
using Talmevel.ZoomLib.Models;

namespace Talmevel.ZoomLib.Utils
{
    /// <summary>
    /// Parses the Zoom Recording chat files into chat messages
    /// </summary>
    public class ZoomChatParser
    {
        /// <summary>
        /// Used to when a single message sent M1, M2 have the same timestamp.
        /// The offset allows us to give M2 a different timestamp without messing up the order
        /// </summary>
        private static readonly TimeSpan SameTimeChatOffset = TimeSpan.FromMilliseconds(10);

        /// <summary>
        /// The format seen in the txt files is::
        /// timestamp       sender.name     message
        /// 00:03:40        Sender Name:    message text
        /// </summary>
        /// <param name="fileContents"></param>
        public static IEnumerable<ZoomChatMessage> ParseChatFileContents(string fileContents)
        {
            // Messages come back in file order; lines that do not parse are logged and dropped, so
            // empty input yields an empty list.
            List<ZoomChatMessage> chatMessages = new List<ZoomChatMessage>();
            // Holds the offset given to the previous kept message, after any nudge, so a run of
            // same-second lines keeps climbing.
            TimeSpan? lastTime = null;
            using (var sr = new StringReader(fileContents))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    var parsedChatMessage = ParseZoomChatLine(line);
                    if(parsedChatMessage!=null)
                    {
                        // lastTime is truncated to whole seconds and compared to the raw new
                        // offset, so only a new offset with no fraction can match. Example:
                        // 00:03:40 then 00:03:40 becomes 00:03:40.010.
                        if (lastTime != null && SameTimeStamp(lastTime.Value, parsedChatMessage.TimeOffset))
                        {
                            // A third line at 00:03:40 compares against 00:03:40.010, truncated to
                            // 220 seconds, and becomes 00:03:40.020, keeping the order strictly
                            // increasing.
                            parsedChatMessage.TimeOffset = lastTime.Value + SameTimeChatOffset;
                        }

                        chatMessages.Add(parsedChatMessage);
                        // Updated only for kept messages, so a skipped line does not break a
                        // same-second run.
                        lastTime = parsedChatMessage.TimeOffset;
                    }
                }
            }
            return chatMessages;
        }

        /// <summary>
        /// Determines whether we had the same time stamp (last time rounded down)
        /// </summary>
        /// <param name="lastTime"></param>
        /// <param name="thisTime"></param>
        /// <returns></returns>
        private static bool SameTimeStamp(TimeSpan lastTime, TimeSpan thisTime)
        {
            // The cast drops the fractional part of lastTime only; thisTime keeps its fraction, so
            // 00:03:40.5 never counts as the same second.
            return (long)lastTime.TotalSeconds == thisTime.TotalSeconds;
        }

        /// <summary>
        /// The zoom format is:
        /// timestamp       sender.name     message
        /// 00:03:40        Sender Name:    message text
        /// </summary>
        /// <param name="line"></param>
        private static ZoomChatMessage ParseZoomChatLine(string line)
        {
            ZoomChatMessage message = null;
            // Empty fields are dropped, so runs of tabs count as one separator; a tab inside the
            // message text would make more than three fields and reject the line.
            var splitLine = line.Split(new[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if(splitLine.Length != 3)
            {
                Logger.LogSafe(EventDefinition.ZoomLib_ZoomChatParser_ParseZoomChatLine_InvalidFormat, line); 
            }
            else
            {
                try
                {
                    // TimeSpan.Parse throws on a bad timestamp; the catch turns that into a
                    // logged, skipped line rather than a failed import.
                    TimeSpan timeOffset = TimeSpan.Parse(splitLine[0]);
                    message = new ZoomChatMessage()
                    {
                        TimeOffset = timeOffset,
                        UserName = CleanUpUserName(splitLine[1]),
                        Message = splitLine[2]
                    };
                }
                catch(Exception e)
                {
                    Logger.LogSafe(EventDefinition.ZoomLib_ZoomChatParser_ParseZoomChatLine_Exception, line, e);
                }
            }
            return message;
        }

        /// <summary>
        /// Removes the trailing i.e Jim: to Jim
        /// </summary>
        /// <param name="parsedUserName"></param>
        /// <returns></returns>
        private static string CleanUpUserName(string parsedUserName)
        {
            if (parsedUserName.EndsWith(":"))
            {
                // Only one trailing colon is removed; "Jim::" becomes "Jim:".
                return parsedUserName.Substring(0, parsedUserName.Length - ":".Length);
            }
            return parsedUserName;
        }
    }
}
