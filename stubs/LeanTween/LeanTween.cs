// Stand-in for LeanTween: rotate tweens, ticked each frame by a hidden runner object's Update, each
// frame standing for Engine.FrameTime seconds.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    public int id;
    internal GameObject obj;
    internal Vector3 from, to;
    internal float time, passed;
    internal Action done;

    public LTDescr setOnComplete(Action onComplete)
    {
        done = onComplete;
        return this;
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    static List<LTDescr> tweens = new List<LTDescr>();
    static int ids;

    public static LTDescr rotate(GameObject obj, Vector3 to, float time)
    {
        if (!runner) runner = new GameObject("~LeanTween", typeof(LeanTween)).GetComponent<LeanTween>();
        var d = new LTDescr { id = ++ids, obj = obj, from = obj.transform.eulerAngles, to = to, time = time };
        tweens.Add(d);
        return d;
    }

    void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!d.obj) { tweens.Remove(d); continue; }
            d.passed += Engine.FrameTime;
            bool end = d.passed >= d.time - 1e-4f;
            d.obj.transform.eulerAngles = end ? d.to : d.from + (d.to - d.from) * (d.passed / d.time);
            if (!end) continue;
            tweens.Remove(d);
            d.done?.Invoke();
        }
    }
}
