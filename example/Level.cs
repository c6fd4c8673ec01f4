/*
 * Level.build creates the whole scene in one call and fills the static fields that Program reads
 * for its status line. The sound manager comes first because the player, mask, boss and life
 * manager all take it. Next come the player, the map and its blocks, the mask, the boss, the
 * platforms, the life manager, and last the camera and background objects. Each placeholder sprite
 * is an 8x8 cut of one shared texture, so sprites differ only by name. Left-world objects stand 20
 * units left of the middle, right-world blocks stand mirrored to the right, and colliders are
 * offset back into the middle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

/// <summary>
/// Builds the small level that the scene would hold, with blank placeholder sprites named after
/// what they show.
/// </summary>
public static class Level
{
    /// <summary>
    /// Every sprite made by sprite() cuts the same 8x8 corner of this one texture. The block sprite
    /// manager in build gets separate textures of its own.
    /// </summary>
    public static Texture2D tex = new Texture2D(64, 64);
    public static PlayerMove player;
    public static Rigidbody2D rb;
    public static lifeManager life;
    public static MaskManager mask;
    public static loader checkpoint;
    public static move1[] platforms;
    public static BossMove boss;
    public static SoundManager sound;
    public static GameObject cam;
    /// <summary>
    /// Every block made by block() is appended here in creation order. Its length before each add
    /// sets that block's info value, and Program counts the shown blocks per side from it.
    /// </summary>
    public static List<BlockData> blocks = new List<BlockData>();

    /// <summary>
    /// Position is set after parenting, so x and y are world coordinates even under a scaled
    /// parent. For example, a child placed at world x = 2 under mirrorWorld (scale -1) ends up with
    /// local x = -2.
    /// </summary>
    public static GameObject obj(string name, float x, float y, int layer = 0, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        g.layer = layer;
        if (parent != null) g.transform.SetParent(parent.transform);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    public static Sprite sprite(string name)
    {
        // A pivot of (0, 0) puts the sprite's bottom-left corner on the object, and 8 pixels at 16
        // per unit make every placeholder 0.5 units square.
        Sprite s = Sprite.Create(tex, new Rect(0, 0, 8, 8), new Vector2(0, 0), 16);
        s.name = name;
        return s;
    }

    public static Sprite[] frames(string name, int n)
    {
        Sprite[] list = new Sprite[n];
        // Names are the base plus the index: frames("move", 4) gives move0 to move3, and n = 0
        // gives an empty array.
        for (int i = 0; i < n; i++) list[i] = sprite(name + i);
        return list;
    }

    public static SpriteRenderer renderer(GameObject g, string spriteName)
    {
        SpriteRenderer r = g.AddComponent<SpriteRenderer>();
        r.sprite = sprite(spriteName);
        return r;
    }

    public static BoxCollider2D box(GameObject g, float w, float h, float ox = 0, float oy = 0)
    {
        BoxCollider2D b = g.AddComponent<BoxCollider2D>();
        // Size and offset are local to the object, and the box's centre is at position + offset.
        // For example, box(p, 0.5f, 1, 0, 0.5f) gives a box 1 tall whose bottom sits on the
        // object's y.
        b.size = new Vector2(w, h);
        b.offset = new Vector2(ox, oy);
        return b;
    }

    public static AudioSource audio(string name, GameObject parent)
    {
        // Each source gets its own child object named after it, at world (0, 0).
        return obj(name, 0, 0, 0, parent).AddComponent<AudioSource>();
    }

    /// <summary>
    /// A block whose collider covers the middle cell from m to m + 0.5: a left block stands 20
    /// units left with its offset set here, a right block stands mirrored to the right and sets
    /// its own offset.
    /// </summary>
    public static BlockData block(MapManager mm, bool isL, float m, float y, int group, string type = "grass", GameObject parent = null)
    {
        // Left blocks use layer 10 and right blocks layer 12; both bits are in the player's
        // groundLayer and wallLayer. For m = -8, the left block stands at x = -28, and its 20.25
        // offset puts the collider's centre at -7.75, so it covers -8 to -7.5. The right block
        // stands at 19.5 - (-8) = 27.5.
        GameObject g = obj(isL ? "blockL" : "blockR", isL ? m - 20 : 19.5f - m, y, isL ? 10 : 12, parent);
        g.tag = "block";
        renderer(g, "block");
        box(g, 0.5f, 0.5f, 20.25f, 0.25f);
        BlockSpriteData d = g.AddComponent<BlockSpriteData>();
        d.blockType = type;
        d.dri = 'w';
        // Cycles 0, 1, 2, 3 by the count before this block is added, so the first and fifth blocks
        // both get 0.
        d.info = blocks.Count % 4;
        BlockData b = g.AddComponent<BlockData>();
        b.isL = isL;
        b.mm = mm;
        b.groupNum = group;
        // isMove is set exactly when the block is given a parent; build does this only for the
        // block that rides the first platform.
        b.isMove = parent != null;
        blocks.Add(b);
        return b;
    }

    public static DeadZone deadZone(MapManager mm, bool isL, float x)
    {
        // Layer 21 is the bit the life manager tests (1 << 21) and the layer bullets use. The 0.5
        // by 2 box runs from y = 0 to y = 2 above x.
        GameObject g = obj("deadZone", x, 0, 21);
        box(g, 0.5f, 2, 0, 1);
        DeadZone d = g.AddComponent<DeadZone>();
        d.isL = isL;
        d.mm = mm;
        return d;
    }

    public static move1 platform(string name, float m, float delay, float dy, BossMove boss = null)
    {
        // A platform stands at m - 20 like a left block, with a sprite but no collider. It is
        // final only when a boss is passed in.
        GameObject g = obj(name, m - 20, 0);
        renderer(g, "platform");
        move1 p = g.AddComponent<move1>();
        p.delay = delay;
        p.speed = 0.1f;
        p.dy = dy;
        p.bbmm = boss;
        p.isFinal = boss != null;
        return p;
    }

    /// <summary>
    /// Prefabs sit under an inactive holder, so they run only once instantiated.
    /// </summary>
    public static GameObject prefabHolder()
    {
        GameObject g = obj("prefabs", 0, 0);
        g.SetActive(false);
        return g;
    }

    public static GameObject bullet(string name, bool isL, buData bd, GameObject holder)
    {
        // Layer 21 and the "bullet" tag are what the life manager and Program's bullet count look
        // for. While the holder stays inactive, these templates are skipped by
        // FindGameObjectsWithTag.
        GameObject g = obj(name, 0, 0, 21, holder);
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

    public static buTrigger[] script(params int[] typeInfoGap)
    {
        // Numbers are read as (type, info, time) triples, and integer division drops any leftover
        // one or two. For example, script(0, 0, 1, 1, 1, 2) gives {0, 0, 1} and {1, 1, 2}.
        buTrigger[] list = new buTrigger[typeInfoGap.Length / 3];
        for (int i = 0; i < list.Length; i++)
        {
            list[i] = new buTrigger { type = typeInfoGap[3 * i], info = typeInfoGap[3 * i + 1], time = typeInfoGap[3 * i + 2] };
        }
        return list;
    }

    public static sign signBoard(string name, float x, bool ifShow)
    {
        // The board, its sprite child and its mask child all stand at (x, 68).
        GameObject g = obj(name, x, 68);
        sign s = g.AddComponent<sign>();
        s.spL = frames("sign", 8);
        s.sp = obj(name + "Sprite", x, 68, 0, g);
        renderer(s.sp, "sign0");
        s.mask = obj(name + "Mask", x, 68, 0, g);
        s.ifShow = ifShow;
        return s;
    }

    public static FrameData bossFrames(int state)
    {
        FrameData f = new FrameData();
        // Each of the four direction lists has two frames, named like "boss2FL0" and "boss2FL1";
        // all four lists share one frame time.
        f.SpriteListFL = frames("boss" + state + "FL", 2);
        f.SpriteListBL = frames("boss" + state + "BL", 2);
        f.SpriteListFR = frames("boss" + state + "FR", 2);
        f.SpriteListBR = frames("boss" + state + "BR", 2);
        f.time = 0.2f;
        return f;
    }

    /// <summary>
    /// The sound manager with the named sounds and three music sources as children.
    /// </summary>
    public static SoundManager sounds()
    {
        GameObject soundObj = obj("sound", 0, 0);
        SoundManager sound = soundObj.AddComponent<SoundManager>();
        // soundList keeps this order, and each entry pairs a name with its own source child.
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
        return sound;
    }

    /// <summary>
    /// The player at x on the ground line y = 0, with its body on layer 8 and its checkers, its
    /// two mirror copies and its other-world sprite.
    /// </summary>
    public static PlayerMove playerAt(float x, SoundManager sound)
    {
        // Layer 8 is the bit that the checkpoint, the trigger and the life manager test for the
        // player.
        GameObject p = obj("player", x, 0, 8);
        renderer(p, "stay0");
        p.AddComponent<Rigidbody2D>();
        box(p, 0.5f, 1, 0, 0.5f);
        PlayerMove player = p.AddComponent<PlayerMove>();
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
        // The checkers are children of the player, so they move with it: the ground checker sits
        // at its feet, and the wall checkers sit 0.3 to each side at half its height.
        player.groundChecker = box(obj("groundChecker", x, 0, 8, p), 0.4f, 0.1f);
        player.wallCheckerL = box(obj("wallCheckerL", x - 0.3f, 0.5f, 8, p), 0.1f, 0.6f);
        player.wallCheckerR = box(obj("wallCheckerR", x + 0.3f, 0.5f, 8, p), 0.1f, 0.6f);
        // Bits 10 and 12 are the left and right block layers, and bit 20 is the deadGround box in
        // build.
        player.groundLayer = (1 << 10) | (1 << 12) | (1 << 20);
        // Bit 18 is the layer of the two player copies, so the mirrored copy's collider counts as
        // a wall.
        player.wallLayer = (1 << 10) | (1 << 12) | (1 << 18);
        player.coRes = new Collider2D[4];
        player.coRes1 = new Collider2D[4];
        player.coRes2 = new Collider2D[4];
        player.soundM = sound;
        // Its copies: one mirrored across x = 0 that the player meets in the middle, one in the
        // other world; and the sprite the other world shows for it.
        GameObject mirrorWorld = obj("mirrorWorld", 0, 0);
        // The -1 scale flips children across x = 0: a child at local x = 3 shows at world x = -3.
        mirrorWorld.transform.localScale = new Vector3(-1, 1, 1);
        PlayerMirror[] copies = new PlayerMirror[2];
        // otherWorld is unscaled and stands at x = -20, so its copy sits 20 units left of its
        // local position, the same shift the left-world objects use.
        GameObject[] worlds = { mirrorWorld, obj("otherWorld", -20, 0) };
        for (int i = 0; i < 2; i++)
        {
            GameObject c = obj("copy" + i, 0, 0, 18, worlds[i]);
            renderer(c, "stay0");
            // Only the mirrored copy gets a body box, so only that copy can be met as a wall.
            if (i == 0) box(c, 0.5f, 1, 0, 0.5f);
            copies[i] = c.AddComponent<PlayerMirror>();
            copies[i].ifCopy = true;
            copies[i].oriPlayer = player;
            copies[i].sp2 = renderer(obj("copyOther" + i, 0, 0, 0, c), "stay0");
        }
        // Index 0 is the mirrored copy; mapFor reads it, so playerAt must run before mapFor.
        player.miroPlayerList = copies;
        player.otherSprite = renderer(obj("playerOther", x, 0, 0, p), "stay0");
        return player;
    }

    /// <summary>
    /// The checkpoint stands in the left world at m - 20, its collider set back into the middle.
    /// </summary>
    public static loader checkpointAt(float m, Vector2 life, PlayerMove p)
    {
        GameObject altar = obj("checkpoint", m - 20, 0);
        renderer(altar, "altar0");
        // The offset of 20 undoes the -20 shift. For m = 2, the altar stands at x = -18 while its
        // 1 by 1 collider is centred at (2, 0.5).
        box(altar, 1, 1, 20, 0.5f);
        loader c = altar.AddComponent<loader>();
        c.altarFrame = frames("altar", 4);
        c.altarTime = 0.1f;
        // The light sits one unit above the altar and starts with an outer radius of 0.
        c.pt = obj("altarLight", m - 20, 1, 0, altar).AddComponent<Light2D>();
        c.pt.pointLightOuterRadius = 0;
        // Bit 8 matches the layer playerAt gives the player's body and checkers.
        c.player = 1 << 8;
        c.coRes = new Collider2D[4];
        c.life = life;
        c.playerr = p;
        return c;
    }

    public static MapManager mapFor(PlayerMove p, params loader[] loaders)
    {
        MapManager mm = obj("map", 0, 0).AddComponent<MapManager>();
        mm.gn = 2;
        // Only the left loader list is filled; the right list is empty.
        mm.miroPlayer = p.miroPlayerList[0];
        mm.oriPlayer = p;
        mm.loaderListL = loaders;
        mm.loaderListR = new loader[0];
        return mm;
    }

    /// <summary>
    /// The mask manager with its masks, lasers and the bullets' range; the mask starts on the left
    /// half.
    /// </summary>
    public static MaskManager maskFor(MapManager mm, PlayerMove p, SoundManager sound)
    {
        GameObject maskObj = obj("mask", 0, 0);
        MaskManager mask = maskObj.AddComponent<MaskManager>();
        mask.mm = mm;
        // The three fields start at -11, which Program prints as px1.
        mask.px1 = mask.dpx1 = mask.pxx1 = -11;
        mask.speed = 0.1f;
        mask.speed2 = 0.05f;
        mask.oriPlayer = p;
        mask.maskL = obj("maskL", 0, 0, 0, maskObj);
        mask.maskR = obj("maskR", 0, 0, 0, maskObj);
        mask.maskC = obj("maskC", 0, 0, 0, maskObj);
        mask.laser1l = obj("laser1l", 0, 0, 0, maskObj);
        mask.laser1r = obj("laser1r", 0, 0, 0, maskObj);
        mask.laser2l = obj("laser2l", 0, 0, 0, maskObj);
        mask.laser2r = obj("laser2r", 0, 0, 0, maskObj);
        mask.soundM = sound;
        // This buData is created on the mask object, and build hands the same instance to bossFor,
        // so the boss's bullets share it.
        mask.buD = maskObj.AddComponent<buData>();
        // The player gets a link back to its mask manager here; playerAt does not set it.
        p.MaskMana = mask;
        return mask;
    }

    public static createBoom booms()
    {
        // The explosion template gets its own inactive holder, and the createBoom object keeps it
        // as boomPreset.
        GameObject explosion = obj("explosion", 0, 0, 0, prefabHolder());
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
        return cBoom;
    }

    /// <summary>
    /// The boss with its two monsters, signs and sprite, and the bullet creator with its three
    /// scripts.
    /// </summary>
    public static BossMove bossFor(SoundManager sound, createBoom cBoom, buData bd)
    {
        GameObject bossObj = obj("boss", 0, 66);
        BossMove b = bossObj.AddComponent<BossMove>();
        // The boss gets four frame sets, built from states 0 to 3.
        b.frameList = new FrameData[] { bossFrames(0), bossFrames(1), bossFrames(2), bossFrames(3) };
        b.signL = signBoard("signL", -5, true);
        b.signR = signBoard("signR", 5, false);
        b.soundM = sound;
        b.bb = audio("bossMusic", sound.gameObject);
        // The monsters are children of the boss at x = -14 and x = -4, height 66, and each holds
        // two renderers at its own point.
        b.LMonster = obj("monsterL", -14, 66, 0, bossObj);
        b.RMonster = obj("monsterR", -4, 66, 0, bossObj);
        b.LL = renderer(obj("LL", -14, 66, 0, b.LMonster), "boss0FL0");
        b.LR = renderer(obj("LR", -14, 66, 0, b.LMonster), "boss0FR0");
        b.RL = renderer(obj("RL", -4, 66, 0, b.RMonster), "boss0BL0");
        b.RR = renderer(obj("RR", -4, 66, 0, b.RMonster), "boss0BR0");
        b.cBoom = cBoom;
        BossShow show = obj("bossSprite", 0, 66).AddComponent<BossShow>();
        show.sr = renderer(show.gameObject, "bossShadow");

        // This is a second holder, separate from the explosion's, for the two bullet templates.
        GameObject holder = prefabHolder();
        buCreater bc = obj("bullets", 0, 0).AddComponent<buCreater>();
        bc.bl = bullet("bulletL", true, bd, holder);
        bc.br = bullet("bulletR", false, bd, holder);
        bc.bd = bd;
        bc.soundM = sound;
        // The twelve numbers give four triggers; each of the next two lists has nine numbers and
        // gives three.
        bc.buList = script(0, 0, 1, 1, 1, 2, 0, -1, 3, 2, -2, 3);
        bc.buList2 = script(2, 1, 1, 0, -1, 3, 1, -3, 3);
        bc.buList3 = script(1, 2, 1, 2, -1, 3, 0, 0, 3);
        b.butC = bc;
        return b;
    }

    public static trigger1 triggerAt(float x, move1 m, move1 m2)
    {
        GameObject trig = obj("trigger", x, 0);
        // A 1 by 1 box sitting on y = 0, spanning x - 0.5 to x + 0.5.
        box(trig, 1, 1, 0, 0.5f);
        trigger1 t = trig.AddComponent<trigger1>();
        // The trigger tests bit 8, the player's layer.
        t.player = 1 << 8;
        t.coRes = new Collider2D[4];
        t.M = m;
        t.M2 = m2;
        return t;
    }

    /// <summary>
    /// The life manager watching the player's body for dead zones and bullets on layer 21.
    /// </summary>
    public static lifeManager lifeFor(PlayerMove p, createBoom cBoom, SoundManager sound, BossMove b, move1[] allMove)
    {
        lifeManager l = obj("life", 0, 0).AddComponent<lifeManager>();
        l.Player = p.gameObject;
        l.ppp = p;
        l.cBoom = cBoom;
        l.soundM = sound;
        l.bossM = b;
        l.allMove = allMove;
        // The first BoxCollider2D on the player object is the body box from playerAt; the
        // checkers' boxes are on child objects.
        l.cker = p.GetComponent<BoxCollider2D>();
        l.deadZone = 1 << 21;
        l.coRes = new Collider2D[4];
        // The player gets a link back to its life manager here; playerAt does not set it.
        p.life = l;
        return l;
    }

    public static void build()
    {
        // Sound comes first because the player, mask, boss and life manager are all handed this
        // instance.
        sound = sounds();
        player = playerAt(-6, sound);
        rb = player.GetComponent<Rigidbody2D>();
        // This box is on layer 20, which is in groundLayer. It spans x = 8.5 to 9.5 and y = -0.5
        // to 0, level with the floor's top.
        box(obj("deadGround", 9, -0.5f, 20), 1, 0.5f, 0, 0.25f);

        // The map, the checkpoint it shows, the blocks and the dead zones.
        checkpoint = checkpointAt(2, new Vector2(2, 0), player);
        MapManager mm = mapFor(player, checkpoint);
        // m runs from -8 to 7.5 in 32 exact steps of 0.5 (halves are exact in float), which gives
        // 64 floor blocks at y = -0.5, one per side.
        for (float m = -8; m < 8; m += 0.5f)
        {
            block(mm, true, m, -0.5f, 0);
            block(mm, false, m, -0.5f, 0);
        }
        // y takes the values 0, 0.5 and 1, so each side gets three stacked blocks at m = -8.5. The
        // lowest right block has type "lava", and the two above it get an empty type.
        for (float y = 0; y < 1.5f; y += 0.5f)
        {
            block(mm, true, -8.5f, y, 1, "brick");
            block(mm, false, -8.5f, y, 1, y == 0 ? "lava" : "");
        }
        // One left-only block at height 5 in group 2; with the floor, the walls and the moving
        // block, blocks ends up holding 72 entries.
        block(mm, true, 0, 5, 2);
        deadZone(mm, true, -9.5f);
        deadZone(mm, false, -9.5f);
        mask = maskFor(mm, player, sound);

        // The boss, the trigger and its two platforms, the last of which starts the boss, and the
        // moving block that rides the first.
        createBoom cBoom = booms();
        boss = bossFor(sound, cBoom, mask.buD);
        // platform1 stands at x = -16 with no delay, and platform2 at x = -13 with a 0.5 delay.
        // Only platform2 is given the boss, so only it is final.
        platforms = new move1[] { platform("platform1", 4, 0, 3), platform("platform2", 7, 0.5f, 4, boss) };
        // This block is a child of platform1 and is placed at world x = -16, so it moves with that
        // platform and gets isMove.
        block(mm, true, 4, 0, 0, "stone", platforms[0].gameObject);
        // The trigger at x = 6 is linked to both platforms, first platform1 and then platform2.
        triggerAt(6, platforms[0], platforms[1]);
        life = lifeFor(player, cBoom, sound, boss, platforms);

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
            // Each type gets its own texture, and mod is the type's index in this list.
            bsm.blockDataList[i] = new blockData { tex = new Texture2D(64, 64), mod = i, name = types[i] };
        }
    }
}
