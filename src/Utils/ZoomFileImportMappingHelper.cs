/*
 * Chooses which recording types to import from a flag set of available types, and whether each one
 * becomes the primary or secondary stream. ZoomFileImportMapping pairs one ZoomRecordingType with
 * one ZoomFileType. GetImportFilesFromRecordingFileList tries the combinations in a fixed priority
 * order and returns the mappings of the first one that matches.
 */
using Talmevel.ZoomLib.Models;
using System.Collections.Generic;

namespace Talmevel.ZoomLib.Utils
{
    public static class ZoomFileImportMappingHelper
    {
        public class ZoomFileImportMapping
        {
            public ZoomRecordingType RecordingType;
            public ZoomFileType Type;
        }

        public static List<ZoomFileImportMapping> GetImportFilesFromRecordingFileList(ZoomRecordingType allRecordingFileTypes)
        {
            List<ZoomFileImportMapping> importResources = new List<ZoomFileImportMapping>();
            // HasFlag with an OR-ed argument is true only when every one of those flags is set, so
            // this branch needs ActiveSpeaker, Gallery and GalleryWithSharedScreen together. It
            // then also maps SharedScreen as a secondary stream, whether or not that flag was set.
            if (allRecordingFileTypes.HasFlag(ZoomRecordingType.ActiveSpeaker | ZoomRecordingType.Gallery | ZoomRecordingType.GalleryWithSharedScreen))
            {
                importResources.Add(new ZoomFileImportMapping() { RecordingType = ZoomRecordingType.Gallery, Type = ZoomFileType.PrimaryStream });
                importResources.Add(new ZoomFileImportMapping() { RecordingType = ZoomRecordingType.ActiveSpeaker, Type = ZoomFileType.PrimaryStream });
                importResources.Add(new ZoomFileImportMapping() { RecordingType = ZoomRecordingType.GalleryWithSharedScreen, Type = ZoomFileType.SecondaryStream });
                importResources.Add(new ZoomFileImportMapping() { RecordingType = ZoomRecordingType.SharedScreen, Type = ZoomFileType.SecondaryStream });
            }
            else if (allRecordingFileTypes.HasFlag(ZoomRecordingType.ActiveSpeaker | ZoomRecordingType.GalleryWithSharedScreen))
            {
                // This branch is reached only when the first one failed, and it needs both
                // ActiveSpeaker and GalleryWithSharedScreen set.
                importResources.Add(new ZoomFileImportMapping() { RecordingType = ZoomRecordingType.ActiveSpeaker, Type = ZoomFileType.PrimaryStream });
                importResources.Add(new ZoomFileImportMapping() { RecordingType = ZoomRecordingType.GalleryWithSharedScreen, Type = ZoomFileType.SecondaryStream });
            }
            else if (allRecordingFileTypes.HasFlag(ZoomRecordingType.GalleryWithSharedScreen))
            {
                // From here on a single type is enough. Only the first matching type in this order
                // is mapped, and always as the primary stream.
                importResources.Add(new ZoomFileImportMapping() { RecordingType = ZoomRecordingType.GalleryWithSharedScreen, Type = ZoomFileType.PrimaryStream });

            }
            else if (allRecordingFileTypes.HasFlag(ZoomRecordingType.ActiveSpeakerWithSharedScreen))
            {
                importResources.Add(new ZoomFileImportMapping() { RecordingType = ZoomRecordingType.ActiveSpeakerWithSharedScreen, Type = ZoomFileType.PrimaryStream });

            }
            else if (allRecordingFileTypes.HasFlag(ZoomRecordingType.Gallery))
            {
                importResources.Add(new ZoomFileImportMapping() { RecordingType = ZoomRecordingType.Gallery, Type = ZoomFileType.PrimaryStream });

            }
            else if (allRecordingFileTypes.HasFlag(ZoomRecordingType.ActiveSpeaker))
            {
                importResources.Add(new ZoomFileImportMapping() { RecordingType = ZoomRecordingType.ActiveSpeaker, Type = ZoomFileType.PrimaryStream });

            }
            else if (allRecordingFileTypes.HasFlag(ZoomRecordingType.SharedScreen))
            {
                importResources.Add(new ZoomFileImportMapping() { RecordingType = ZoomRecordingType.SharedScreen, Type = ZoomFileType.PrimaryStream });

            }
            else if (allRecordingFileTypes.HasFlag(ZoomRecordingType.AudioOnly))
            {
                importResources.Add(new ZoomFileImportMapping() { RecordingType = ZoomRecordingType.AudioOnly, Type = ZoomFileType.PrimaryStream });

            }

            // Callers get an empty list, not null, when no branch matched.
            return importResources;
        }
    }
}
