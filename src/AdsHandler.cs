using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the full-screen ads.
/// </summary>
public class AdsHandler : MonoBehaviour
{
    public static AdsHandler Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowUnityAd()
    {
        Advertisement.Show();
    }
}
