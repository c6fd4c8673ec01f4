using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Level;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins from an empty scene, builds what its job needs with the example's level
/// builders and reads what the stand-in printed.
/// </summary>
public abstract class SceneTest
{
    protected StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Host.Clear();
        Console.SetOut(output);
    }

    protected static void run(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++) Host.Frame(0.02f, keys);
    }

    protected static float dis(SpriteRenderer r)
    {
        MaterialPropertyBlock mp = new MaterialPropertyBlock();
        r.GetPropertyBlock(mp);
        return mp.GetFloat("_dis");
    }

    protected int played(string name)
    {
        return output.ToString().Split('\n').Count(l => l == "sound: " + name);
    }

    protected static GameObject[] explosions()
    {
        return Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "explosion");
    }

    /// <summary>
    /// A solid ground on layer 10 whose top is y = 0.
    /// </summary>
    protected static GameObject ground(int layer = 10)
    {
        GameObject g = obj("ground", 0, -0.5f, layer);
        box(g, 20, 0.5f, 0, 0.25f);
        return g;
    }
}
