using UnityEngine;

/// <summary>
/// Scales a GUITexture to the size of the screen.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class FullScreenGUITexture : MonoBehaviour
{
    /// <summary>
    /// Awake is called when the script instance is being loaded
    /// </summary>
    private void Awake()
    {
        // Shifting right by one halves the size, so the inset is centred. For example, on a
        // 1024x768 screen the inset starts at (-512, -384) with size 1024x768.
        Rect screenRect = new Rect(-(Screen.width >> 1), -(Screen.height >> 1), Screen.width, Screen.height);
        guiTexture.pixelInset = screenRect;
    }
}
