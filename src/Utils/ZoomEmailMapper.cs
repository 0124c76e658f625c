using System;
using System.Collections.Generic;
using System.Linq;
using Talmevel.ZoomLib.Models;

namespace Talmevel.ZoomLib.Utils
{
    // Static class that helps manage mapping of emails from Zoom User Names
    // relies on including user names / emails of non-ccollaborators from the Zoom timeline webhook
    // you can access the timeline file with the zoomWriter.ImportZoomTimeline(string timelineUrl)
    // empty emails will return UserNameToEmailDictionary ={[User Name, ""]} this is just to allow deduping and counting
    public class ZoomEmailMapper
    {
        /// <summary>
        /// The host e-mail is always first when present; blank or whitespace e-mails are left out.
        /// </summary>
        public static List<string> GetAllUserEmailsFromRecordingInfo(ZoomSessionInfo zoomRecordingInfo)
        {
            List<string> userEmails = new List<string>();

            if (!string.IsNullOrWhiteSpace(zoomRecordingInfo.HostEmail))
            {
                userEmails.Add(zoomRecordingInfo.HostEmail);
            }

            if (zoomRecordingInfo.UserNameToEmailDictionary != null)
            {
                // Drops entries equal to the host e-mail with a case-sensitive comparison, so the
                // host shows once only when the cases match; other duplicates are kept.
                userEmails.AddRange(zoomRecordingInfo.UserNameToEmailDictionary
                    .Values.Where(email => !string.IsNullOrWhiteSpace(email) && !string.Equals(email, zoomRecordingInfo.HostEmail)));
            }
            return userEmails;            
        }
    }
}
