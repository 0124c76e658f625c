// Stand-in for the event list of Talmevel.LoggerLib: the events this library logs.
namespace Talmevel.LoggerLib
{
    public enum EventDefinition
    {
        ZoomLib_ZoomChatParser_ParseZoomChatLine_Exception,
        ZoomLib_ZoomChatParser_ParseZoomChatLine_InvalidFormat,
        ZoomLib_ZoomRecordingStream_CompleteCutsOnStreams_FailedToFindStreamError,
        ZoomLib_ZoomSessionApiManager_FileFilterFailed,
        ZoomLib_ZoomSessionApiManager_GetAccountId_FailedToGetAccountId,
        ZoomLib_ZoomSessionApiManager_GetHostUserInfoAsync_FailedToGetHostInfoFromZoom,
        ZoomLib_ZoomSessionApiManager_GetHostUserSettingsAsync_FailedToGetMeeting,
        ZoomLib_ZoomSessionApiManager_GetHostUserSettingsAsync_GetUserSettingsFailed,
        ZoomLib_ZoomSessionApiManager_GetHostUserSettingsAsync_NoMeetingHostFound,
        ZoomLib_ZoomSessionApiManager_UserEmailMissing,
        ZoomLib_ZoomApiClient_RequestFailed,
        ZoomLib_ZoomOAuthClient_RefreshTokenFailed
    }
}
