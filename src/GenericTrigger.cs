using System;
using UnityEngine;

/// <summary>
/// A trigger that can be used to call a method on another object.
/// </summary>
public class GenericTrigger : MonoBehaviour
{
    /// <summary>
    /// The GameObject that the message will be send to.
    /// </summary>
    public GameObject callOn;

    /// <summary>
    /// Should this trigger's collider be disabled after trigger?
    /// </summary>
    public bool deactivateOnTrigger;

    /// <summary>
    /// The layer of the Collider that can trigger this trigger.
    /// </summary>
    public Flags.Level allowedTriggeree = Flags.Level.Wall;

    /// <summary>
    /// The message that will be called on the GameObject when someone enters the trigger.
    /// </summary>
    public string callThis = "OnTriggerTriggered";

    /// <summary>
    /// The message that will be called on the GameObject when something exits the trigger.
    /// </summary>
    public string callThisOnExit = string.Empty;

    #region Methods

    /// <summary>
    /// To be sent when someone enters the trigger.
    /// </summary>
    private void OnTriggerEnter(Collider triggered)
    {
        if (!callOn)
            return;

        if (callThis == string.Empty)
            return;

        // Only a collider whose layer equals the allowedTriggeree value passes; the cast assumes
        // the enum value is a layer number.
        if (triggered.gameObject.layer != (int)allowedTriggeree)
            return;

        // A target without a matching method is ignored on enter. The exit message below has no
        // such option, so a missing receiver there is reported by Unity.
        callOn.SendMessage(callThis, triggered, SendMessageOptions.DontRequireReceiver);

        // Disabling the collider stops any further enter and exit calls from this trigger.
        if (deactivateOnTrigger)
            collider.enabled = false;
    }

    /// <summary>
    /// To be sent when the Collider stops touching this trigger.
    /// </summary>
    private void OnTriggerExit(Collider triggered)
    {
        if (!callOn)
            return;

        if (callThisOnExit == string.Empty)
            return;

        if (triggered.gameObject.layer != (int)allowedTriggeree)
            return;

        callOn.SendMessage(callThisOnExit, triggered);
    }

    /// <summary>
    /// Draw the triggers bounds
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(collider.bounds.center, collider.bounds.size);
    }

    #endregion
}
