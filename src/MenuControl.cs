/*
 * Slides a menu page between two fixed positions with iTween. When an open finishes at
 * openPosition, it uses SendMessage to tell the manager passed to Setup which page, uiSetName, is
 * current.
 */
using UnityEngine;

public class MenuControl : MonoBehaviour
{
    public string uiSetName;
    public Vector3 openPosition;
    public Vector3 closePosition;
    public float openSpeedInSeconds = 1.0f;
    public float closeSpeedInSeconds = 1.0f;
    private GameObject manager;

    public void Open()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", openPosition, "time", openSpeedInSeconds, "easetype", "linear", "oncomplete", "PageOpened"));
    }

    private void PageOpened()
    {
        // If the move ended anywhere else, no page is reported.
        if (transform.position == openPosition)
        {
            manager.SendMessage("SetCurrentPage", uiSetName);
        }
    }

    public void Close()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", closePosition, "time", closeSpeedInSeconds, "easetype", "linear", "oncomplete", "PageClosed"));
    }

    private void PageClosed()
    {
    }

    public void Setup(GameObject go)
    {
        manager = go;
    }
}
