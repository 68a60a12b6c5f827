// Stands in for the iTween package: MoveTo, ScaleTo and ValueTo, all eased linearly over game time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInBounce }
    public enum LoopType { none, pingPong }

    enum Kind { move, scale, value }

    Kind kind;
    Vector3 start, end;
    float time, elapsed;
    bool pingPong;
    string onUpdate, onComplete;
    GameObject updateTarget, completeTarget;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) =>
        Add(target, Kind.move, target.transform.position, position, time);

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.localScale;
        var to = new Vector3(Convert.ToSingle(args["x"]), Convert.ToSingle(args["y"]), from.z);
        Add(target, Kind.scale, from, to, Convert.ToSingle(args["time"])).pingPong = Equals(args["loopType"], LoopType.pingPong);
    }

    // The value rides in the x of the vectors so that one lerp serves every kind.
    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = Add(target, Kind.value, new Vector3(Convert.ToSingle(args["from"]), 0), new Vector3(Convert.ToSingle(args["to"]), 0), Convert.ToSingle(args["time"]));
        tween.onUpdate = args["onupdate"] as string;
        tween.updateTarget = args["onupdatetarget"] as GameObject ?? target;
        tween.onComplete = args["oncomplete"] as string;
        tween.completeTarget = args["oncompletetarget"] as GameObject ?? target;
    }

    static iTween Add(GameObject target, Kind kind, Vector3 start, Vector3 end, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.start = start;
        tween.end = end;
        tween.time = time;
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        // The tolerance stops summed frame times like 0.6 from needing one frame more.
        bool done = !pingPong && elapsed >= time - 1e-4f;
        float t = time > 0 ? elapsed / time % 2 : 1;
        if (t > 1) t = 2 - t;
        // The last value is exactly the target, as callers compare it with ==.
        Vector3 v = done ? end : Vector3.Lerp(start, end, t);
        if (kind == Kind.move) transform.position = v;
        else if (kind == Kind.scale) transform.localScale = v;
        else if (onUpdate != null) updateTarget.SendMessage(onUpdate, v.x);
        if (!done) return;
        if (onComplete != null) completeTarget.SendMessage(onComplete, null);
        Destroy(this);
    }
}
