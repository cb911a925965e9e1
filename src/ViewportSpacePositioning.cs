using System.Collections;
using UnityEngine;

/// <summary>
/// Provide positioning for a game object with coordinates relative to the screen
/// using the normalised viewport space, i.e. half the screen width would be 0.5f and 
/// three quarters of the screen width would be 0.75f.
/// </summary>
public class ViewportSpacePositioning : MonoBehaviour
{
    public Vector2 alignment = Vector2.zero;
    public Vector2 offset = Vector2.zero;

    /// <summary>
    /// Start this instance.
    /// </summary>
    private IEnumerator Start()
    {
        // Waits one frame before the first placement.
        yield return null;
        Vector3 newPos = Camera.main.ViewportToWorldPoint(alignment);
        newPos.z = transform.position.z;
        transform.position = newPos;
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    private void Update()
    {
        // Outside Playing the object stays where it was last placed. The offset is added only
        // here, not in Start.
        if (GameManager.Instance.gameMode == GameManager.GameMode.Playing)
        { 
	    Vector3 newPos = Camera.main.ViewportToWorldPoint(alignment);
	    newPos.z = transform.position.z;
	    transform.position = newPos + (Vector3)offset;
        }
    }
}
