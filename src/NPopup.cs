using UnityEngine;

/// <summary>
/// A popup of the Game scene that starts hidden; Show brings it up.
/// </summary>
public class NPopup : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }
}
