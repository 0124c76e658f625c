/*
 * Converts UTC times into the time zone supplied at construction, using
 * TimeZoneInfo.ConvertTimeFromUtc.
 */
using System;
using Talmevel.LoggerLib;
using Talmevel.ZoomLib.Models;

namespace Talmevel.ZoomLib.Providers
{
    public class ZoomResourceProvider : IResourceProvider
    {
        private readonly TimeZoneInfo timeZoneInfo;

        public ZoomResourceProvider(TimeZoneInfo timeZoneInfo)
        {
            this.timeZoneInfo = timeZoneInfo;
        }

        /// <summary>
        /// ConvertTimeFromUtc throws ArgumentException when utcTime.Kind is Local.
        /// </summary>
        public DateTime GetLocalTimeFromUtc(DateTime utcTime)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(utcTime, timeZoneInfo);
        }
    }
}
