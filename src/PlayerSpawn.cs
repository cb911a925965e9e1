using DressProfile;
using UnityEngine;

/// <summary>
/// Spawns one of the game dress prefabs in place of this gameobject
/// dependent on the current active color. 
/// </summary>
public class PlayerSpawn : MonoBehaviour
{
    /// <summary>
    /// The princess red object.
    /// </summary>
    public GameObject princessRed;

    /// <summary>
    /// The princess blue object.
    /// </summary>
    public GameObject princessBlue;

    /// <summary>
    /// The princess green object.
    /// </summary>
    public GameObject princessGreen;

    /// <summary>
    /// The princess orange object.
    /// </summary>
    public GameObject princessOrange;

    /// <summary>
    /// The princess purple object.
    /// </summary>
    public GameObject princessPurple;

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    private void Start()
    {
        GameObject princess;

        // Any colour without a prefab case falls back to red.
        switch (GameManager.currentActiveColor)
        {
            case DressColor.Red:
                princess = Instantiate(princessRed, transform.position, Quaternion.identity) as GameObject;
                break;
            case DressColor.Blue:
                princess = Instantiate(princessBlue, transform.position, Quaternion.identity) as GameObject;
                break;
            case DressColor.Green:
                princess = Instantiate(princessGreen, transform.position, Quaternion.identity) as GameObject;
                break;
            case DressColor.Orange:
                princess = Instantiate(princessOrange, transform.position, Quaternion.identity) as GameObject;
                break;
            case DressColor.Purple:
                princess = Instantiate(princessPurple, transform.position, Quaternion.identity) as GameObject;
                break;
            default:
                princess = Instantiate(princessRed, transform.position, Quaternion.identity) as GameObject;
                break;
        }

        // get rid of clone in name
        if (princess)
            princess.name = "Princess";

        // The spawn point removes itself, so only the princess copy remains.
        Destroy(gameObject);
    }
}
