using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins from an empty scene and reads what the stand-in printed.
/// </summary>
public abstract class SceneTest
{
    protected StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Host.Clear();
        Console.SetOut(output);
    }

    protected static GameObject obj(string name, float x = 0, float y = 0, int layer = 0, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        g.layer = layer;
        if (parent != null) g.transform.SetParent(parent.transform);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    protected static Sprite sprite(string name)
    {
        Sprite s = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 8, 8), new Vector2(0, 0), 16);
        s.name = name;
        return s;
    }

    protected static SpriteRenderer renderer(GameObject g, string spriteName)
    {
        SpriteRenderer r = g.AddComponent<SpriteRenderer>();
        r.sprite = sprite(spriteName);
        return r;
    }

    protected static BoxCollider2D box(GameObject g, float w, float h)
    {
        BoxCollider2D b = g.AddComponent<BoxCollider2D>();
        b.size = new Vector2(w, h);
        return b;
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

    /// <summary>
    /// A map manager with two groups, the original player and its mirror held out of the frame
    /// loop.
    /// </summary>
    protected static MapManager map(float playerX = 0)
    {
        MapManager mm = obj("map").AddComponent<MapManager>();
        mm.gn = 2;
        mm.loaderListL = new loader[0];
        mm.loaderListR = new loader[0];
        GameObject held = obj("held");
        held.SetActive(false);
        mm.miroPlayer = obj("mirror", -playerX, 0, 18, held).AddComponent<PlayerMirror>();
        mm.oriPlayer = obj("player", playerX, 0, 0, held).AddComponent<PlayerMove>();
        mm.oriPlayer.miroPlayerList = new PlayerMirror[] { mm.miroPlayer };
        return mm;
    }

    protected static BlockData block(MapManager mm, bool isL, float x, float y, int group = 0, bool isMove = false)
    {
        GameObject g = obj(isL ? "blockL" : "blockR", x, y, isL ? 10 : 12);
        renderer(g, "block");
        box(g, 0.5f, 0.5f);
        BlockData b = g.AddComponent<BlockData>();
        b.isL = isL;
        b.mm = mm;
        b.groupNum = group;
        b.isMove = isMove;
        return b;
    }
}
