// Stand-in for the iTween animation library: MoveTo and ScaleTo move or scale an object over the
// hash's "time" in seconds, ending exactly at the target. A new tween of the same kind on an object
// replaces the running one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween
{
    public enum EaseType { easeInExpo }

    internal static readonly List<iTween> tweens = new List<iTween>();

    GameObject target;
    bool scale, local;
    Vector3 from, to;
    double start, time;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Add(target, false, args);

    public static void ScaleTo(GameObject target, Hashtable args) => Add(target, true, args);

    static void Add(GameObject target, bool scale, Hashtable args)
    {
        var tween = new iTween { target = target, scale = scale, local = scale || args["islocal"] is true, start = Host.now };
        tween.time = Convert.ToDouble(args["time"] ?? 1);
        tween.from = tween.Value;
        var to = args["position"] is Vector3 position ? position : tween.from;
        if (args["x"] != null) to.x = Convert.ToSingle(args["x"]);
        if (args["y"] != null) to.y = Convert.ToSingle(args["y"]);
        tween.to = to;
        tweens.RemoveAll(t => ReferenceEquals(t.target, target) && t.scale == scale);
        tweens.Add(tween);
    }

    Vector3 Value
    {
        get => scale ? target.transform.localScale : local ? target.transform.localPosition : target.transform.position;
        set
        {
            if (scale) target.transform.localScale = value;
            else if (local) target.transform.localPosition = value;
            else target.transform.position = value;
        }
    }

    internal static void Advance(double now)
    {
        foreach (var t in tweens.ToList())
        {
            if (t.target.destroyed)
            {
                tweens.Remove(t);
                continue;
            }
            // Progress is linear in time and any easetype in the hash is ignored, unlike iTween,
            // which eases the motion, with easeOutExpo by default.
            var k = (float)Math.Min(1, (now - t.start) / t.time);
            t.Value = new Vector3(t.from.x + (t.to.x - t.from.x) * k, t.from.y + (t.to.y - t.from.y) * k, t.from.z + (t.to.z - t.from.z) * k);
            if (k >= 1) tweens.Remove(t);
        }
    }
}
