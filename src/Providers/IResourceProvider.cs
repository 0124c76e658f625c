using System;

namespace Talmevel.ZoomLib.Providers
{
    public interface IResourceProvider
    {
        /// <summary>
        /// Converts a UTC time into the provider's time zone.
        /// </summary>
        DateTime GetLocalTimeFromUtc(DateTime utcTime);
    }
}
