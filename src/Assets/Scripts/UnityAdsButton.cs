/*
 * Shows a Unity ad through the Advertisements service; ShowAd passes HandleShowResult as the
 * result callback, and that callback fires onAdFinished.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;

// 播放 Unity 广告，看完之后触发 onAdFinished
public class UnityAdsButton : MonoBehaviour
{
    public UnityEvent onAdFinished = new UnityEvent();

    public bool isADReady()
    {
        return Advertisement.IsReady();
    }

    public void ShowAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(options);
    }

    private void HandleShowResult(ShowResult result)
    {
        // Skipped and Failed results invoke nothing, so listeners run only for a fully watched ad.
        if (result == ShowResult.Finished)
        {
            onAdFinished.Invoke();
        }
    }
}
