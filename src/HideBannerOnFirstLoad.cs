using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Start is empty, so this component has no effect.
/// </summary>
public class HideBannerOnFirstLoad : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

}
