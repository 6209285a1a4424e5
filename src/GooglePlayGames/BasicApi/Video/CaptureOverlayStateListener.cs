/*
 * Declares a listener that is told the new VideoCaptureOverlayState whenever the capture overlay
 * changes.
 */
namespace GooglePlayGames.BasicApi.Video
{
    public interface CaptureOverlayStateListener
    {
        void OnCaptureOverlayStateChanged(
            VideoCaptureOverlayState overlayState);
    }
}
