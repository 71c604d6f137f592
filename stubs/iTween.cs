// Stand-in for the tween library: ScaleBy really scales its object toward the amount each frame,
// looping or ping-ponging, until StopByName removes it. Both print their call with the object's name.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none, loop, pingPong }
    public enum EaseType { linear, easeOutBack }

    string tweenName;
    Vector3 from, to;
    float duration, elapsed;
    LoopType loop;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ScaleBy(GameObject target, Hashtable args)
    {
        Console.WriteLine("tween: ScaleBy(" + target.name + ", " + args["name"] + ")");
        iTween tween = target.AddComponent<iTween>();
        Vector3 amount = (Vector3)args["amount"], scale = target.transform.localScale;
        tween.tweenName = (string)args["name"];
        tween.from = scale;
        tween.to = new Vector3(scale.x * amount.x, scale.y * amount.y, scale.z * amount.z);
        // A missing "time" key throws here, while iTween falls back to its default duration of one
        // second.
        tween.duration = (float)args["time"];
        tween.loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
    }

    public static void StopByName(GameObject target, string name, bool includechildren)
    {
        Console.WriteLine("tween: StopByName(" + target.name + ", " + name + ")");
        // The includechildren flag is ignored, so tweens on child objects keep running, unlike
        // iTween, which stops them too.
        foreach (iTween tween in target.GetComponents<iTween>())
            if (tween.tweenName == name) Destroy(tween);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = elapsed / duration;
        t = loop == LoopType.pingPong ? Mathf.PingPong(t, 1) : loop == LoopType.loop ? t % 1 : System.Math.Min(t, 1);
        if (ease == EaseType.easeOutBack)
        {
            float s = 1.70158f, u = t - 1;
            t = u * u * ((s + 1) * u + s) + 1;
        }
        transform.localScale = Vector3.Lerp(from, to, t);
    }
}
