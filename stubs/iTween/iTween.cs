// Replacement for the iTween tweening library: ScaleFrom and ScaleTo ease a GameObject's scale over
// the frames, after an optional delay. Keys are read case-insensitively.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float duration, delay, elapsed;
    bool bounce, begun;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    // Jumps to the given scale, then eases back to the object's own.
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 own = target.transform.localScale;
        target.transform.localScale = Scale(args, own);
        Launch(target, args, own);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Scale(args, target.transform.localScale));
    }

    static Vector3 Scale(Hashtable args, Vector3 current)
    {
        return new Vector3(Number(args, "x", current.x), Number(args, "y", current.y), Number(args, "z", current.z));
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    static void Launch(GameObject target, Hashtable args, Vector3 to)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.to = to;
        tween.duration = Number(args, "time", 1);
        tween.delay = Number(args, "delay", 0);
        // Only the string "easeOutBounce" changes the curve here, and any other ease type, an
        // iTween.EaseType value included, eases linearly. iTween itself defaults to easeOutExpo.
        tween.bounce = "easeOutBounce".Equals(args["easetype"]);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun) { begun = true; from = transform.localScale; }
        float progress = duration > 0 ? Mathf.Clamp01((elapsed - delay) / duration) : 1;
        transform.localScale = Vector3.Lerp(from, to, bounce ? EaseOutBounce(progress) : progress);
        if (progress >= 1) Destroy(this);
    }

    static float EaseOutBounce(float p)
    {
        if (p < 1 / 2.75f) return 7.5625f * p * p;
        if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
        if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
        p -= 2.625f / 2.75f;
        return 7.5625f * p * p + 0.984375f;
    }
}
