/// <summary>
/// Callbacks a game implements for ad display, closing, load failure and reward.
/// </summary>
public interface GameAdsEvents
{
    void onShow();
    void OnClose();
    void OnFailedToLoad();
    void OnAdRewarded();
}
