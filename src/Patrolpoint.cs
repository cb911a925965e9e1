using UnityEngine;

/// <summary>
/// Marks a point with a direction.
/// </summary>
public class Patrolpoint : MonoBehaviour
{
    /// <summary>
    /// Player should walk towards destinationDirection from this position
    /// </summary>
    public Flags.WP direction;
}
