/*
 * Covers the smaller scene scripts one by one: camera height bands, background parallax and tile
 * rolling, the SoundManager, BlockSpriteManager sprite cutting, sliceData lookups, animator
 * speeds, coB, the BossShow fade and MaskManager clamping. Each test builds only what its script
 * needs and advances with run in 0.02 s frames.
 */
using System;
using UnityEngine;
using Xunit;
using static Level;

public class SceneryTests : SceneTest
{
    [Fact]
    public void TheCameraEasesToThePlayersHeightClampedToTheCurrentBand()
    {
        PlayerMove p = playerAt(0, sounds());
        GameObject cam = obj("camera", 0, 0);
        CameraManager cm = cam.AddComponent<CameraManager>();
        cm.player = p;
        cm.speed = 0.1f;
        cm.cd = new classData[] { new classData { stH = 0, hRange = 5 }, new classData { stH = 60, hRange = 10 } };
        float[] heights = { 3, 20, 58, 75 };
        float[] seen = new float[4];
        for (int i = 0; i < 4; i++)
        {
            p.transform.position = new Vector3(0, heights[i], 0);
            run(3);
            Assert.NotEqual(seen[Math.Max(i - 1, 0)], cam.transform.position.y);
            run(80);
            seen[i] = cam.transform.position.y;
        }
        // The settled heights fit bands of 0 to 5 and 60 to 70: 3 is kept, 20 clamps to 5, 58
        // lifts to 60 and 75 clamps to 70.
        Assert.Equal(new[] { 3f, 5f, 60f, 70f }, seen);
    }

    [Fact]
    public void BackgroundsFollowTheCameraByParallaxAndRollTheirTilesAroundIt()
    {
        GameObject cam = obj("camera", 0, 23);
        RollManager roll = obj("background", 0, 0).AddComponent<RollManager>();
        roll.carmera = cam;
        roll.height = 10;
        roll.g1 = new[] { obj("tileA", 0, 0, 0, roll.gameObject) };
        roll.g2 = new[] { obj("tileB", 0, 0, 0, roll.gameObject) };
        diffMove far = obj("far", 0, 0).AddComponent<diffMove>();
        far.k = 0.5f;
        far.ccamera = cam;
        far.cur = new Vector3(1, 2, 0);
        run(1);
        Assert.Equal(new[] { 15f, 25f }, new[] { roll.g1[0].transform.position.y, roll.g2[0].transform.position.y });
        // The expected position fits cur plus k times the camera position: y is 2 + 0.5 × 23 =
        // 13.5 and x stays 1.
        Assert.Equal(new Vector3(1, 13.5f, 0), far.transform.position);
        cam.transform.position = new Vector3(0, -3, 0);
        run(1);
        // With height 10 the two tile rows stay 10 apart: at 15 and 25 for camera y 23, and at -15
        // and -5 for camera y -3.
        Assert.Equal(new[] { -15f, -5f }, new[] { roll.g1[0].transform.position.y, roll.g2[0].transform.position.y });
    }

    [Fact]
    public void SoundsPlayByNameAndTheMusicEasesToItsTargetsUntilEnddSilencesAll()
    {
        SoundManager s = sounds();
        s.playSound("war");
        s.playSound("nothing");
        Assert.Equal("sound: war\n", output.ToString());
        run(1);
        // One frame moves b2's volume to 0.03 and 40 frames to 0.3. With speed 30, a single frame
        // reaches each level that swBGM(2) set.
        Assert.Equal(0.03f, s.b2.volume, 4);
        run(40);
        Assert.Equal(0.3f, s.b2.volume);
        s.swBGM(0);
        Assert.Equal(new[] { 0.8f, 0f, 0f }, new[] { s.bd1, s.bd2, s.bd3 });
        s.swBGM(2);
        Assert.Equal(new[] { 0f, 0f, 0.8f }, new[] { s.bd1, s.bd2, s.bd3 });
        s.speed = 30;
        run(1);
        Assert.Equal(new[] { 0f, 0f, 0.8f }, new[] { s.b1.volume, s.b2.volume, s.b3.volume });
        s.endd = true;
        s.swBGM(0);
        Assert.Equal(new[] { 0f, 0f, 0f }, new[] { s.bd1, s.bd2, s.bd3 });
    }

    [Fact]
    public void BlockSpritesAreCutForEachModLayerAndDirectionOnceOrEveryFrame()
    {
        BlockSpriteManager bsm = obj("blockSprites", 0, 0).AddComponent<BlockSpriteManager>();
        string[] types = { "stone", "grass", "dirt", "brick" };
        bsm.blockDataList = new blockData[4];
        for (int i = 0; i < 4; i++) bsm.blockDataList[i] = new blockData { tex = new Texture2D(64, 64), mod = i, name = types[i] };
        // Each row gives a tile's blockType, dri, layer and info, then the x and y of the 8 by 8
        // rect expected from its type's texture.
        object[,] tiles =
        {
            { "stone", 'w', 0, 0, 8f, 0f }, { "grass", 'w', 0, 2, 24f, 40f }, { "grass", 'd', 1, 5, 32f, 16f },
            { "grass", 'e', 2, 0, 24f, 24f }, { "dirt", 'q', 0, 1, 0f, 40f }, { "dirt", 'x', 1, 1, 24f, 8f },
            { "dirt", 'c', 2, 0, 24f, 16f }, { "brick", 'z', 0, 0, 0f, 0f }, { "brick", 'e', 0, 0, 8f, 8f },
            { "grass", 'z', 0, 1, 48f, 0f },
        };
        SpriteRenderer[] r = new SpriteRenderer[tiles.GetLength(0)];
        for (int i = 0; i < r.Length; i++)
        {
            GameObject g = obj("tile", 0, 0);
            g.tag = "block";
            r[i] = g.AddComponent<SpriteRenderer>();
            BlockSpriteData d = g.AddComponent<BlockSpriteData>();
            d.blockType = (string)tiles[i, 0];
            d.dri = (char)tiles[i, 1];
            d.layer = (int)tiles[i, 2];
            d.info = (int)tiles[i, 3];
        }
        foreach (string type in new[] { "lava", "" })
        {
            GameObject g = obj("tile", 0, 0);
            g.tag = "block";
            g.AddComponent<SpriteRenderer>();
            g.AddComponent<BlockSpriteData>().blockType = type;
        }
        bsm.setSprite = true;
        run(1);
        // The ten rows plus the lava and empty-typed tiles make 12 tagged tiles, of which the
        // report counts 11 set and 1 without a texture.
        Assert.Equal("11blocks have set. 1blocks not find texture\n", output.ToString());
        for (int i = 0; i < r.Length; i++)
        {
            Assert.Equal(new Rect((float)tiles[i, 4], (float)tiles[i, 5], 8, 8), r[i].sprite.rect);
            Assert.Same(Array.Find(bsm.blockDataList, b => b.name == (string)tiles[i, 0]).tex, r[i].sprite.texture);
        }
        // setSprite acts once, so a sprite cleared afterwards stays null. alwaysSetSprite restores
        // it, and two frames later the output has three lines in all.
        r[0].sprite = null;
        run(1);
        Assert.Null(r[0].sprite);
        bsm.alwaysSetSprite = true;
        run(2);
        Assert.NotNull(r[0].sprite);
        Assert.Equal(3, output.ToString().Split('\n').Length - 1);
    }

    [Fact]
    public void SliceDataFallsBackToTheFirstEntryOrToZeroAndAnEmptyDirectionThrows()
    {
        sliceData d = new sliceData();
        d.w.Add(new Vector2(1, 2));
        d.w.Add(new Vector2(3, 4));
        // Index 1 gives the second entry and index 2, past the end, falls back to the first. An
        // unknown direction gives zero, and the empty s list throws.
        Assert.Equal(new Vector2(3, 4), d.getPoint('w', 1));
        Assert.Equal(new Vector2(1, 2), d.getPoint('w', 2));
        Assert.Equal(new Vector2(0, 0), d.getPoint('k', 0));
        Assert.Throws<ArgumentOutOfRangeException>(() => d.getPoint('s', 0));
    }

    [Fact]
    public void AnimatorSpeedsAreSetAtStart()
    {
        animeManager am = obj("animations", 0, 0).AddComponent<animeManager>();
        am.aa = new[] { new animeSpeed { speed = 0.5f, a = obj("torch", 0, 0).AddComponent<Animator>() } };
        run(1);
        Assert.Equal(0.5f, am.aa[0].a.speed);
    }

    [Fact]
    public void CoBKeepsItsRightChildMirroredAcrossTheMiddle()
    {
        GameObject door = obj("door", 3, 0);
        coB cb = door.AddComponent<coB>();
        cb.bl = obj("doorL", 3, 0, 0, door);
        cb.br = obj("doorR", 3, 0, 0, door);
        // The test expects br at -3 after one frame, and at (5, 1) once the door is at (-5, 1): x
        // mirrored, y kept.
        run(1);
        Assert.Equal(-3, cb.br.transform.position.x);
        door.transform.position = new Vector3(-5, 1, 0);
        run(1);
        Assert.Equal(new Vector2(5, 1), (Vector2)cb.br.transform.position);
    }

    [Fact]
    public void BossShowFadesItsSpriteInAndOut()
    {
        BossShow show = obj("bossSprite", 0, 66).AddComponent<BossShow>();
        show.sr = renderer(show.gameObject, "bossShadow");
        run(1);
        show.show();
        run(3);
        // dis reaches 0.6 three frames after show and 1 after six, when onAnime is false. unshow
        // brings it back to 0 within six frames.
        Assert.Equal(0.6f, dis(show.sr), 4);
        run(3);
        Assert.Equal(1, dis(show.sr));
        Assert.False(show.onAnime);
        show.unshow();
        run(6);
        Assert.Equal(0, dis(show.sr));
    }

    [Fact]
    public void MaskEdgesAreClampedToEleven()
    {
        MaskManager mask = obj("mask", 0, 0).AddComponent<MaskManager>();
        mask.changePx(15, true, true);
        mask.changePx(-20, false);
        mask.changePxx(12, false, true);
        mask.changePxx(-12, true);
        // Every argument past ±11 comes back as 11 or -11 in the fields.
        Assert.Equal(new[] { -11f, 11f, 11f, -11f, 11f, 11f }, new[] { mask.px1, mask.px2, mask.pxx1, mask.pxx2, mask.dpx2, mask.dpx1 });
    }
}
