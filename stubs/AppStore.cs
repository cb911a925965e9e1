// Stand-in for the App Store billing service. It answers on a later frame, and a product counts as
// paid only after the host's own MarkPaid call: a purchase is otherwise answered unpaid and a
// restore finds nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppStore
{
    static readonly HashSet<string> paid = new HashSet<string>();

    /// <summary>For a test only: the store will answer this product as paid.</summary>
    public static void MarkPaid(string productId) { paid.Add(productId); }

    public static void Purchase(string productId, int quantity, Action<string, bool> answered)
    {
        Debug.Log("App Store: purchase of " + quantity + " x " + productId);
        World.Later(() => answered(productId, paid.Contains(productId)));
    }

    public static void Restore(Action<string[]> answered)
    {
        Debug.Log("App Store: restore");
        World.Later(() => answered(paid.ToArray()));
    }

    internal static void Reset() { paid.Clear(); }
}
