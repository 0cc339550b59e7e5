// Stand-in for iTween, the tweening library: MoveBy and RotateBy tweens with the eases that the
// scripts name and ping-pong loops, and easeInQuad. Written from the scripts' calls.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 _amount;
    private bool _rotate;
    private float _time, _delay, _elapsed, _done;
    private bool _pingPong;
    private Func<float, float, float, float> _ease;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Add(target, args, false);
    }

    /// <summary>The amounts are whole turns: 1 is 360 degrees.</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Add(target, args, true);
    }

    private static void Add(GameObject target, Hashtable args, bool rotate)
    {
        iTween tween = target.AddComponent<iTween>();
        tween._rotate = rotate;
        tween._amount = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0)) * (rotate ? 360 : 1);
        tween._time = Number(args, "time", 1);
        tween._delay = Number(args, "delay", 0);
        tween._pingPong = (string)args["loopType"] == "pingPong";
        switch ((string)args["easeType"])
        {
            case "easeInOutExpo": tween._ease = easeInOutExpo; break;
            case "easeInOutBack": tween._ease = easeInOutBack; break;
            // Any other ease falls back to linear here, while iTween's default ease is
            // easeOutExpo.
            default: tween._ease = linear; break;
        }
    }

    private static float Number(Hashtable args, string name, float absent)
    {
        return args.ContainsKey(name) ? Convert.ToSingle(args[name]) : absent;
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        float phase = Math.Max(0, _elapsed - _delay) / _time;
        if (_pingPong) phase %= 2;
        float progress = _ease(0, 1, phase > 1 ? (_pingPong ? 2 - phase : 1) : phase);
        Vector3 step = _amount * (progress - _done);
        _done = progress;
        if (_rotate)
        {
            transform.Rotate(new Vector3(1, 0, 0), step.x);
            transform.Rotate(Vector3.up, step.y);
            transform.Rotate(Vector3.forward, step.z);
        }
        else transform.position += step;
        if (!_pingPong && phase >= 1) Destroy(this);
    }

    private static float linear(float start, float end, float value)
    {
        return start + (end - start) * value;
    }

    public static float easeInQuad(float start, float end, float value)
    {
        return start + (end - start) * value * value;
    }

    private static float easeInOutExpo(float start, float end, float value)
    {
        if (value <= 0 || value >= 1) return value <= 0 ? start : end;
        float part = value < 0.5f ? (float)Math.Pow(2, 20 * value - 10) / 2 : 1 - (float)Math.Pow(2, 10 - 20 * value) / 2;
        return start + (end - start) * part;
    }

    private static float easeInOutBack(float start, float end, float value)
    {
        const float s = 1.70158f * 1.525f;
        float v = value * 2;
        float part = v < 1 ? v * v * ((s + 1) * v - s) / 2 : ((v - 2) * (v - 2) * ((s + 1) * (v - 2) + s) + 2) / 2;
        return start + (end - start) * part;
    }
}
