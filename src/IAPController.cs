using UnityEngine;

/// <summary>
/// Holds whether ads were removed. Nothing here buys anything, so isRemoveAds stays false.
/// </summary>
public class IAPController : MonoBehaviour
{
    public static IAPController Singleton;
    public bool isRemoveAds;

    void Awake()
    {
        Singleton = this;
    }
}
