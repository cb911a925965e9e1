// Stand-in for the iTween tween library: MoveTo and FadeTo run as a component on the tweened
// object, driven by the frame loop, end exactly on their target and then send "oncomplete".
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool move;
    Vector3 from, to;
    float fromAlpha, toAlpha, duration, elapsed;
    string oncomplete;
    GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 position = (Vector3)args["position"];
        float distance = (position - target.transform.position).magnitude;
        Begin(target, args, true, distance).to = position;
    }

    public static void FadeTo(GameObject target, Hashtable args)
    {
        iTween tween = Begin(target, args, false, 0f);
        tween.toAlpha = System.Convert.ToSingle(args["alpha"]);
    }

    /// <summary>Ends the tweens running on the object without their oncomplete.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween running in target.components.OfType<iTween>().ToList()) DestroyImmediate(running);
    }

    static iTween Begin(GameObject target, Hashtable args, bool move, float distance)
    {
        foreach (iTween running in target.components.OfType<iTween>().ToList())
            if (running.move == move) DestroyImmediate(running);
        iTween tween = target.AddComponent<iTween>();
        tween.move = move;
        tween.from = target.transform.position;
        tween.fromAlpha = target.guiTexture ? target.guiTexture.color.a : 0f;
        tween.duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"])
            : args.ContainsKey("speed") ? distance / System.Convert.ToSingle(args["speed"]) : 1f;
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        bool ended = elapsed >= duration - 1e-5f;
        // This stub interpolates linearly and ignores "easetype", "delay" and the other keys,
        // unlike iTween, whose default easing is easeOutExpo.
        float part = ended ? 1f : elapsed / duration;
        if (move)
            transform.position = ended ? to : from + (to - from) * part;
        else if (guiTexture)
        {
            Color color = guiTexture.color;
            color.a = Mathf.Lerp(fromAlpha, toAlpha, part);
            guiTexture.color = color;
        }
        if (!ended) return;
        DestroyImmediate(this);
        if (oncomplete != null) oncompletetarget.SendMessage(oncomplete, null, SendMessageOptions.DontRequireReceiver);
    }
}
