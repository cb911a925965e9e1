// Stand-in for the Facebook plug-in: its share dialog, which prints and keeps each post, and the
// event it raises when a share succeeds.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FacebookManager
{
    public static event Action<Dictionary<string, object>> shareDialogSucceededEvent;

    /// <summary>The posts shared so far, for the host to read.</summary>
    public static readonly List<Dictionary<string, object>> posts = new List<Dictionary<string, object>>();

    public static void showShareDialog(Dictionary<string, object> parameters)
    {
        posts.Add(parameters);
        Debug.Log("Shared: " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
        if (shareDialogSucceededEvent != null) shareDialogSucceededEvent(parameters);
    }

    internal static void Reset()
    {
        posts.Clear();
        shareDialogSucceededEvent = null;
    }
}
