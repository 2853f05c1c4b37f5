// Working replacement for the iTween tweening plug-in, written from the calls the scripts make.
// Each tween is an iTween component on the moved object, run over game time by the engine
// stand-in's frames; a new tween of the same kind (move or rotate) on an object replaces the old.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutCirc, easeOutBounce, easeInOutCirc }
    public enum LoopType { none, loop, pingPong }

    string kind;
    bool relative, pingPong, paused, dead;
    Vector3[] path;
    Vector3 from, to;
    float time = 1, elapsed, lastEase;
    EaseType ease = EaseType.linear;
    string oncomplete;
    GameObject oncompletetarget;

    /// <summary>Key and value pairs; keys are matched without regard to case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    static float F(object v) => Convert.ToSingle(v);

    static Vector3 Axes(Hashtable h, Vector3 v)
    {
        if (h.ContainsKey("x")) v.x = F(h["x"]);
        if (h.ContainsKey("y")) v.y = F(h["y"]);
        if (h.ContainsKey("z")) v.z = F(h["z"]);
        return v;
    }

    static iTween Launch(GameObject target, Hashtable h, string kind)
    {
        foreach (iTween old in target.GetComponents<iTween>().Where(t => t.kind == kind)) old.Kill();
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        if (h.ContainsKey("time")) t.time = F(h["time"]);
        if (h["easetype"] is EaseType e) t.ease = e;
        t.pingPong = h["looptype"] is LoopType l && l == LoopType.pingPong;
        t.oncomplete = h["oncomplete"] as string;
        t.oncompletetarget = h["oncompletetarget"] as GameObject ?? target;
        return t;
    }

    /// <summary>To "position", along "path" (Transform[] or Vector3[]), or to the "x"/"y"/"z" given.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.position;
        Vector3[] points = args["path"] is Transform[] ts ? ts.Select(x => x.position).ToArray()
            : args["path"] as Vector3[] ?? new[] { args["position"] is Vector3 p ? p : Axes(args, start) };
        if (Vector3.Distance(points[0], start) > 1e-4f) points = new[] { start }.Concat(points).ToArray();
        Launch(target, args, "move").path = points;
    }

    /// <summary>Adds "x"/"y"/"z" to the position; with loopType pingPong it goes back and forth until stopped.</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, "move");
        t.relative = true;
        t.to = Axes(args, Vector3.zero);
    }

    /// <summary>To the "rotation" euler angles or the "x"/"y"/"z" given, the angles taken as numbers.</summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, "rotate");
        t.from = target.transform.eulerAngles;
        t.to = args["rotation"] is Vector3 r ? r : Axes(args, t.from);
    }

    /// <summary>Turns by "x"/"y"/"z" degrees in the object's own space.</summary>
    public static void RotateAdd(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, args, "rotate");
        t.relative = true;
        t.to = Axes(args, Vector3.zero);
    }

    /// <summary>Places the object at that share of the path's length (clamped to its ends).</summary>
    public static void PutOnPath(GameObject target, Transform[] path, float percent) =>
        target.transform.position = PointOnPath(path.Select(x => x.position).ToArray(), Mathf.Clamp01(percent));

    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.Kill();
    }

    public static void Stop()
    {
        foreach (GameObject g in Host.objects.ToList()) Stop(g);
    }

    public static void Pause(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.paused = true;
    }

    void Kill()
    {
        dead = true;
        Destroy(this);
    }

    static Vector3 PointOnPath(Vector3[] points, float f)
    {
        float total = 0;
        for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
        float d = f * total;
        for (int i = 1; i < points.Length; i++)
        {
            float leg = Vector3.Distance(points[i - 1], points[i]);
            if (d <= leg && leg > 0) return Vector3.Lerp(points[i - 1], points[i], d / leg);
            d -= leg;
        }
        return points[points.Length - 1];
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeOutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
            case EaseType.easeInOutCirc:
                return t < 0.5f ? (float)(1 - Math.Sqrt(1 - 4 * t * t)) / 2 : (float)(Math.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1) / 2;
            case EaseType.easeOutBounce:
                if (t < 1 / 2.75f) return 7.5625f * t * t;
                if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
            default: return t;
        }
    }

    void Update()
    {
        if (dead || paused) return;
        elapsed += Time.deltaTime;
        float t = time <= 0 ? 1 : elapsed / time;
        bool back = false;
        if (pingPong) { back = ((int)t & 1) == 1; t -= (int)t; }
        else t = Mathf.Clamp01(t);
        float e = Ease(ease, t);
        if (back) e = 1 - e;
        if (relative)
        {
            Vector3 step = to * (e - lastEase);
            if (kind == "move") transform.position += step;
            else transform.Rotate(step);
            lastEase = e;
        }
        else if (kind == "move") transform.position = PointOnPath(path, e);
        else transform.eulerAngles = from + (to - from) * e;
        if (pingPong || t < 1) return;
        Kill();
        if (!string.IsNullOrEmpty(oncomplete)) oncompletetarget.SendMessage(oncomplete, null, SendMessageOptions.DontRequireReceiver);
    }
}
