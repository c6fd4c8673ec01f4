using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

/// <summary>
/// Plays the host's part: builds the small level a scene would hold, then runs the frame loop on
/// the commands read from standard input, "N [KEY ...]" a line, and prints a status line after
/// each.
/// </summary>
public class Program
{
    static Texture2D tex = new Texture2D(64, 64);
    static GameObject prefabs;
    static PlayerMove player;
    static Rigidbody2D rb;
    static lifeManager life;
    static MaskManager mask;
    static loader checkpoint;
    static move1[] platforms;
    static BossMove boss;
    static SoundManager sound;
    static GameObject cam;
    static List<BlockData> blocks = new List<BlockData>();

    static GameObject obj(string name, float x, float y, int layer = 0, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        g.layer = layer;
        if (parent != null) g.transform.SetParent(parent.transform);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    static Sprite sprite(string name)
    {
        Sprite s = Sprite.Create(tex, new Rect(0, 0, 8, 8), new Vector2(0, 0), 16);
        s.name = name;
        return s;
    }

    static Sprite[] frames(string name, int n)
    {
        Sprite[] list = new Sprite[n];
        for (int i = 0; i < n; i++) list[i] = sprite(name + i);
        return list;
    }

    static SpriteRenderer renderer(GameObject g, string spriteName)
    {
        SpriteRenderer r = g.AddComponent<SpriteRenderer>();
        r.sprite = sprite(spriteName);
        return r;
    }

    static BoxCollider2D box(GameObject g, float w, float h, float ox = 0, float oy = 0)
    {
        BoxCollider2D b = g.AddComponent<BoxCollider2D>();
        b.size = new Vector2(w, h);
        b.offset = new Vector2(ox, oy);
        return b;
    }

    static AudioSource audio(string name, GameObject parent)
    {
        return obj(name, 0, 0, 0, parent).AddComponent<AudioSource>();
    }

    /// <summary>
    /// A block whose collider covers the middle cell from m to m + 0.5: a left block stands 20
    /// units left with its offset set here, a right block stands mirrored to the right and sets
    /// its own offset.
    /// </summary>
    static BlockData block(MapManager mm, bool isL, float m, float y, int group, string type = "grass", GameObject parent = null)
    {
        GameObject g = obj(isL ? "blockL" : "blockR", isL ? m - 20 : 19.5f - m, y, isL ? 10 : 12, parent);
        g.tag = "block";
        renderer(g, "block");
        box(g, 0.5f, 0.5f, 20.25f, 0.25f);
        BlockSpriteData d = g.AddComponent<BlockSpriteData>();
        d.blockType = type;
        d.dri = 'w';
        d.info = blocks.Count % 4;
        BlockData b = g.AddComponent<BlockData>();
        b.isL = isL;
        b.mm = mm;
        b.groupNum = group;
        b.isMove = parent != null;
        blocks.Add(b);
        return b;
    }

    static void deadZone(MapManager mm, bool isL, float x)
    {
        GameObject g = obj("deadZone", x, 0, 21);
        box(g, 0.5f, 2, 0, 1);
        DeadZone d = g.AddComponent<DeadZone>();
        d.isL = isL;
        d.mm = mm;
    }

    static move1 platform(string name, float m, float delay, float dy, GameObject bossObj)
    {
        GameObject g = obj(name, m - 20, 0);
        renderer(g, "platform");
        move1 p = g.AddComponent<move1>();
        p.delay = delay;
        p.speed = 0.1f;
        p.dy = dy;
        p.bbmm = bossObj == null ? null : bossObj.GetComponent<BossMove>();
        p.isFinal = bossObj != null;
        return p;
    }

    static GameObject bullet(string name, bool isL, buData bd)
    {
        GameObject g = obj(name, 0, 0, 21, prefabs);
        g.tag = "bullet";
        renderer(g, "bulletStart0");
        box(g, 0.3f, 0.3f);
        oneBu b = g.AddComponent<oneBu>();
        b.st = frames("bulletStart", 4);
        b.on = frames("bulletMove", 4);
        b.isL = isL;
        b.bd = bd;
        return g;
    }

    static buTiggrt[] script(params int[] typeInfoGap)
    {
        buTiggrt[] list = new buTiggrt[typeInfoGap.Length / 3];
        for (int i = 0; i < list.Length; i++)
        {
            list[i] = new buTiggrt { type = typeInfoGap[3 * i], info = typeInfoGap[3 * i + 1], time = typeInfoGap[3 * i + 2] };
        }
        return list;
    }

    static sign signBoard(string name, float x, bool ifShow)
    {
        GameObject g = obj(name, x, 68);
        sign s = g.AddComponent<sign>();
        s.spL = frames("sign", 8);
        s.sp = obj(name + "Sprite", x, 68, 0, g);
        renderer(s.sp, "sign0");
        s.mask = obj(name + "Mask", x, 68, 0, g);
        s.ifShow = ifShow;
        return s;
    }

    static FrameData bossFrames(int state)
    {
        FrameData f = new FrameData();
        f.SpriteListFL = frames("boss" + state + "FL", 2);
        f.SpriteListBL = frames("boss" + state + "BL", 2);
        f.SpriteListFR = frames("boss" + state + "FR", 2);
        f.SpriteListBR = frames("boss" + state + "BR", 2);
        f.time = 0.2f;
        return f;
    }

    static void build()
    {
        prefabs = obj("prefabs", 0, 0);
        prefabs.SetActive(false);

        GameObject soundObj = obj("sound", 0, 0);
        sound = soundObj.AddComponent<SoundManager>();
        string[] names = { "dead", "war", "switch", "unswitch", "j1", "j2", "bu" };
        sound.soundList = new SoundData[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            sound.soundList[i] = new SoundData { a = audio(names[i], soundObj), name = names[i] };
        }
        sound.b1 = audio("music1", soundObj);
        sound.b2 = audio("music2", soundObj);
        sound.b3 = audio("music3", soundObj);
        sound.bd2 = 0.3f;
        sound.speed = 0.1f;

        // The player, its body on layer 8, with its checkers as children.
        GameObject p = obj("player", -6, 0, 8);
        renderer(p, "stay0");
        rb = p.AddComponent<Rigidbody2D>();
        BoxCollider2D body = box(p, 0.5f, 1, 0, 0.5f);
        player = p.AddComponent<PlayerMove>();
        player.stayFrame = frames("stay", 2);
        player.moveFrame = frames("move", 4);
        player.jumpFrame = frames("jump", 4);
        player.pushFrame = frames("push", 2);
        player.groundFrame = frames("ground", 2);
        player.wallFrame = frames("wall", 2);
        player.stayTime = player.moveTime = player.jumpTime = player.pushTime = 0.1f;
        player.groundTime = player.wallTime = 0.1f;
        player.ifFlip = new bool[] { true, true, true, true, true, true };
        player.moveMaxSpeed = 5;
        player.moveAcc = 1;
        player.moveDeAcc = 1;
        player.jumpSpeed = new float[] { 6, 6, 5 };
        player.jumpTimes = 1;
        player.jumpInter = 0.1f;
        player.groundChecker = box(obj("groundChecker", -6, 0, 8, p), 0.4f, 0.1f);
        player.wallCheckerL = box(obj("wallCheckerL", -6.3f, 0.5f, 8, p), 0.1f, 0.6f);
        player.wallCheckerR = box(obj("wallCheckerR", -5.7f, 0.5f, 8, p), 0.1f, 0.6f);
        player.groundLayer = (1 << 10) | (1 << 12) | (1 << 20);
        player.wallLayer = (1 << 10) | (1 << 12) | (1 << 18);
        player.coRes = new Collider2D[4];
        player.coRes1 = new Collider2D[4];
        player.coRes2 = new Collider2D[4];
        player.soundM = sound;

        // Its copies: one mirrored across x = 0 that the player meets in the middle, one in the
        // other world; and the sprite the other world shows for it.
        GameObject mirrorWorld = obj("mirrorWorld", 0, 0);
        mirrorWorld.transform.localScale = new Vector3(-1, 1, 1);
        PlayerMirror[] copies = new PlayerMirror[2];
        GameObject[] worlds = { mirrorWorld, obj("otherWorld", -20, 0) };
        for (int i = 0; i < 2; i++)
        {
            GameObject c = obj("copy" + i, 0, 0, 18, worlds[i]);
            renderer(c, "stay0");
            if (i == 0) box(c, 0.5f, 1, 0, 0.5f);
            copies[i] = c.AddComponent<PlayerMirror>();
            copies[i].ifCopy = true;
            copies[i].oriPlayer = player;
            copies[i].sp2 = renderer(obj("copyOther" + i, 0, 0, 0, c), "stay0");
        }
        player.miroPlayerList = copies;
        player.otherSprite = renderer(obj("playerOther", -6, 0, 0, p), "stay0");
        box(obj("deadGround", 9, -0.5f, 20), 1, 0.5f, 0, 0.25f);

        // The map, the checkpoint it shows, the blocks and the dead zones.
        GameObject altar = obj("checkpoint", -18, 0);
        renderer(altar, "altar0");
        box(altar, 1, 1, 20, 0.5f);
        checkpoint = altar.AddComponent<loader>();
        checkpoint.altarFrame = frames("altar", 4);
        checkpoint.altarTime = 0.1f;
        checkpoint.pt = obj("altarLight", -18, 1, 0, altar).AddComponent<Light2D>();
        checkpoint.pt.pointLightOuterRadius = 0;
        checkpoint.player = 1 << 8;
        checkpoint.coRes = new Collider2D[4];
        checkpoint.life = new Vector2(2, 0);
        checkpoint.playerr = player;

        MapManager mm = obj("map", 0, 0).AddComponent<MapManager>();
        mm.gn = 2;
        mm.miroPlayer = copies[0];
        mm.oriPlayer = player;
        mm.loaderListL = new loader[] { checkpoint };
        mm.loaderListR = new loader[0];
        for (float m = -8; m < 8; m += 0.5f)
        {
            block(mm, true, m, -0.5f, 0);
            block(mm, false, m, -0.5f, 0);
        }
        for (float y = 0; y < 1.5f; y += 0.5f)
        {
            block(mm, true, -8.5f, y, 1, "brick");
            block(mm, false, -8.5f, y, 1, y == 0 ? "lava" : "");
        }
        block(mm, true, 0, 5, 2);
        deadZone(mm, true, -9.5f);
        deadZone(mm, false, -9.5f);

        // The boss and what it drives.
        GameObject explosion = obj("explosion", 0, 0, 0, prefabs);
        pixelBoom pb = explosion.AddComponent<pixelBoom>();
        pb.Round = obj("round", 0, 0, 0, explosion);
        pb.Mask = obj("roundMask", 0, 0, 0, explosion);
        pb.pt = obj("boomLight", 0, 0, 0, explosion).AddComponent<Light2D>();
        pb.speed = 0.1f;
        pb.speed2 = 0.1f;
        pb.size = 3;
        pb.size2 = 4;
        pb.size3 = 5;
        pb.delay = 0.2f;
        createBoom cBoom = obj("booms", 0, 0).AddComponent<createBoom>();
        cBoom.boomPreset = explosion;

        GameObject maskObj = obj("mask", 0, 0);
        buData bd = maskObj.AddComponent<buData>();
        GameObject bossObj = obj("boss", 0, 66);
        boss = bossObj.AddComponent<BossMove>();
        boss.frameList = new FrameData[] { bossFrames(0), bossFrames(1), bossFrames(2), bossFrames(3) };
        boss.signL = signBoard("signL", -5, true);
        boss.signR = signBoard("signR", 5, false);
        boss.soundM = sound;
        boss.bb = audio("bossMusic", soundObj);
        boss.LMonster = obj("monsterL", -14, 66, 0, bossObj);
        boss.RMonster = obj("monsterR", -4, 66, 0, bossObj);
        boss.LL = renderer(obj("LL", -14, 66, 0, boss.LMonster), "boss0FL0");
        boss.LR = renderer(obj("LR", -14, 66, 0, boss.LMonster), "boss0FR0");
        boss.RL = renderer(obj("RL", -4, 66, 0, boss.RMonster), "boss0BL0");
        boss.RR = renderer(obj("RR", -4, 66, 0, boss.RMonster), "boss0BR0");
        boss.cBoom = cBoom;
        BossShow show = obj("bossSprite", 0, 66).AddComponent<BossShow>();
        show.sr = renderer(show.gameObject, "bossShadow");

        buCreater bc = obj("bullets", 0, 0).AddComponent<buCreater>();
        bc.bl = bullet("bulletL", true, bd);
        bc.br = bullet("bulletR", false, bd);
        bc.bd = bd;
        bc.soundM = sound;
        bc.buList = script(0, 0, 1, 1, 1, 2, 0, -1, 3, 2, -2, 3);
        bc.buList2 = script(2, 1, 1, 0, -1, 3, 1, -3, 3);
        bc.buList3 = script(1, 2, 1, 2, -1, 3, 0, 0, 3);
        boss.butC = bc;

        // The trigger, its two platforms, the last of which starts the boss, and the moving block
        // that rides the first.
        platforms = new move1[] { platform("platform1", 4, 0, 3, null), platform("platform2", 7, 0.5f, 4, bossObj) };
        block(mm, true, 4, 0, 0, "stone", platforms[0].gameObject);
        GameObject trig = obj("trigger", 6, 0);
        box(trig, 1, 1, 0, 0.5f);
        trigger1 t1 = trig.AddComponent<trigger1>();
        t1.player = 1 << 8;
        t1.coRes = new Collider2D[4];
        t1.M = platforms[0];
        t1.M2 = platforms[1];

        life = obj("life", 0, 0).AddComponent<lifeManager>();
        life.Player = p;
        life.ppp = player;
        life.cBoom = cBoom;
        life.soundM = sound;
        life.bossM = boss;
        life.allMove = platforms;
        life.cker = body;
        life.deadZone = 1 << 21;
        life.coRes = new Collider2D[4];
        player.life = life;

        mask = maskObj.AddComponent<MaskManager>();
        mask.mm = mm;
        mask.px1 = mask.dpx1 = mask.pxx1 = -11;
        mask.speed = 0.1f;
        mask.speed2 = 0.05f;
        mask.oriPlayer = player;
        mask.maskL = obj("maskL", 0, 0, 0, maskObj);
        mask.maskR = obj("maskR", 0, 0, 0, maskObj);
        mask.maskC = obj("maskC", 0, 0, 0, maskObj);
        mask.laser1l = obj("laser1l", 0, 0, 0, maskObj);
        mask.laser1r = obj("laser1r", 0, 0, 0, maskObj);
        mask.laser2l = obj("laser2l", 0, 0, 0, maskObj);
        mask.laser2r = obj("laser2r", 0, 0, 0, maskObj);
        mask.soundM = sound;
        mask.buD = bd;
        player.MaskMana = mask;

        // The camera and what follows it.
        cam = obj("camera", 0, 0);
        CameraManager cm = cam.AddComponent<CameraManager>();
        cm.player = player;
        cm.speed = 0.1f;
        cm.cd = new classData[] { new classData { stH = 0, hRange = 5 }, new classData { stH = 60, hRange = 10 } };
        RollManager roll = obj("background", 0, 0).AddComponent<RollManager>();
        roll.carmera = cam;
        roll.height = 10;
        roll.g1 = new GameObject[] { obj("tileA", 0, 0, 0, roll.gameObject) };
        roll.g2 = new GameObject[] { obj("tileB", 0, 0, 0, roll.gameObject) };
        diffMove far = obj("farHills", 0, 0).AddComponent<diffMove>();
        far.k = 0.5f;
        far.ccamera = cam;
        GameObject door = obj("door", 3, 0);
        coB cb = door.AddComponent<coB>();
        cb.bl = obj("doorL", 3, 0, 0, door);
        cb.br = obj("doorR", 3, 0, 0, door);
        animeManager am = obj("animations", 0, 0).AddComponent<animeManager>();
        am.aa = new animeSpeed[] { new animeSpeed { speed = 0.5f, a = obj("torch", 0, 0).AddComponent<Animator>() } };

        BlockSpriteManager bsm = obj("blockSprites", 0, 0).AddComponent<BlockSpriteManager>();
        bsm.setSprite = true;
        string[] types = { "stone", "grass", "dirt", "brick" };
        bsm.blockDataList = new blockData[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            bsm.blockDataList[i] = new blockData { tex = new Texture2D(64, 64), mod = i, name = types[i] };
        }
    }

    static string status(int frame)
    {
        int shownL = 0, shownR = 0;
        foreach (BlockData b in blocks)
        {
            if (b.isShow && b.isL) shownL++;
            if (b.isShow && !b.isL) shownR++;
        }
        return "t=" + (frame * 0.02f).ToString("F2")
            + " player=" + (Vector2)player.transform.position + " v=" + rb.velocity
            + " state=" + player.animeState + " sprite=" + player.GetComponent<SpriteRenderer>().sprite.name
            + " jumps=" + player.jumpCount + " relife=" + player.relife + " dying=" + life.onDead
            + " px=" + mask.px1.ToString("F2") + "/" + mask.px2.ToString("F2")
            + " blocksL=" + shownL + " blocksR=" + shownR
            + " checkpoint=" + (checkpoint.isShow ? "shown" : "hidden") + (checkpoint.isActive ? ",active" : "") + "/" + checkpoint.onAltarFrame
            + " platforms=" + platforms[0].transform.position.y.ToString("F2") + "/" + platforms[1].transform.position.y.ToString("F2")
            + " boss=" + boss.totalT.ToString("F2") + "/" + boss.animeState + "/" + boss.LMonster.transform.position.x.ToString("F2")
            + " bullets=" + GameObject.FindGameObjectsWithTag("bullet").Length
            + " camera=" + cam.transform.position.y.ToString("F2")
            + " music=" + sound.b1.volume.ToString("F2") + "/" + sound.b2.volume.ToString("F2") + "/" + sound.b3.volume.ToString("F2");
    }

    static bool parse(string line, out int n, out KeyCode[] keys)
    {
        string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        keys = new KeyCode[Math.Max(parts.Length - 1, 0)];
        if (parts.Length == 0 || !int.TryParse(parts[0], out n) || n < 0)
        {
            n = 0;
            return false;
        }
        for (int i = 1; i < parts.Length; i++)
        {
            string k = parts[i];
            if (k == "Left" || k == "Right" || k == "Up" || k == "Down") k += "Arrow";
            if (!Enum.TryParse(k, out keys[i - 1]) || !Enum.IsDefined(keys[i - 1])) return false;
        }
        return true;
    }

    public static void Main()
    {
        build();
        int frame = 0;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            int n;
            KeyCode[] keys;
            if (!parse(line, out n, out keys))
            {
                Console.WriteLine("usage: N [A D W S R F RightShift Left Right Up Down], holds the keys for N frames of 0.02 s");
                continue;
            }
            for (int i = 0; i < n; i++, frame++) Host.Frame(0.02f, keys);
            Console.WriteLine(status(frame));
        }
    }
}
