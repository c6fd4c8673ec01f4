/*
 * Drives MaskManager with keys over 0.02 s frames. F and RightShift move the edges px1 and px2,
 * releasing them plays unswitch, and the levels bd1 to bd3 follow. The second test reads how the
 * mask range moves layers, dis values, shown flags, lasers, mask pieces and buD for the blocks,
 * zones, checkpoint and players.
 */
using UnityEngine;
using Xunit;
using static Level;

public class MaskTests : SceneTest
{
    [Fact]
    public void MaskKeysCallTheSkillAndItsReleaseAndTheEdgesSlideToTheLimitAndBack()
    {
        SoundManager s = sounds();
        PlayerMove p = playerAt(-6, s);
        MaskManager mask = maskFor(mapFor(p), p, s);
        run(2);
        // Thirty frames of F bring both edges to -11 with one switch sound. One frame after
        // release unswitch plays, and thirty more return px2 to 0.
        run(30, KeyCode.F);
        Assert.Equal(new[] { -11f, -11f }, new[] { mask.px1, mask.px2 });
        Assert.Equal(1, played("switch"));
        Assert.Equal(0.8f, s.bd3);
        run(1);
        Assert.Equal(1, played("unswitch"));
        Assert.Equal(0.3f, s.bd2);
        run(30);
        Assert.Equal(new[] { -11f, 0f }, new[] { mask.px1, mask.px2 });

        run(30, KeyCode.RightShift);
        Assert.Equal(11, mask.px2);
        Assert.Equal(0.8f, s.bd1);
        // Adding F while RightShift is held counts as a release, with dpx2 dropping to 0. Going
        // back to RightShift alone switches again, with dpx2 at 11.
        run(1, KeyCode.RightShift, KeyCode.F);
        Assert.Equal(2, played("unswitch"));
        Assert.Equal(0, mask.dpx2);
        run(1, KeyCode.RightShift);
        Assert.Equal(3, played("switch"));
        Assert.Equal(11, mask.dpx2);

        // Released on the right half, the mask flips: the left edge moves from then on.
        p.transform.position = new Vector3(3, 0, 0);
        run(30);
        Assert.True(mask.isFlip);
        Assert.Equal(new[] { 0f, 11f }, new[] { mask.px1, mask.px2 });
        run(30, KeyCode.F);
        Assert.Equal(new[] { 11f, 11f }, new[] { mask.px1, mask.px2 });
        run(1);
        Assert.Equal(0, mask.dpx1);
    }

    [Fact]
    public void TheMaskRangeShowsOneWorldAndHidesTheOtherWithItsZonesCheckpointMovingBlocksAndPlayers()
    {
        SoundManager s = sounds();
        PlayerMove p = playerAt(-6, s);
        loader c = checkpointAt(2, new Vector2(2, 0), p);
        MapManager mm = mapFor(p, c);
        BlockData l = block(mm, true, -4, 0, 0);
        BlockData r = block(mm, false, -4, 0, 0);
        BlockData moving = block(mm, true, -3, 0, 0, "stone", obj("platform", -23, 0));
        DeadZone dl = deadZone(mm, true, -4);
        DeadZone dr = deadZone(mm, false, -4);
        MaskManager mask = maskFor(mm, p, s);
        GameObject[] shown = { l.gameObject, r.gameObject, moving.gameObject, dl.gameObject, dr.gameObject };
        SpriteRenderer lr = l.GetComponent<SpriteRenderer>(), rr = r.GetComponent<SpriteRenderer>();

        run(10);
        Assert.Equal(new[] { 10, 12, 10, 21, 21 }, System.Array.ConvertAll(shown, g => g.layer));
        Assert.False(c.isShow);
        Assert.True(p.isShow);
        Assert.True(p.miroPlayerList[0].isShow);

        // Sixty frames of RightShift open the range from -11 to 11. r and dr move to layers 13 and
        // 22, the checkpoint shows, and the first player copy hides on layer 19.
        run(60, KeyCode.RightShift);
        Assert.Equal(new[] { 10, 13, 10, 21, 22 }, System.Array.ConvertAll(shown, g => g.layer));
        Assert.Equal(0, dis(rr));
        Assert.True(c.isShow);
        Assert.False(p.miroPlayerList[0].isShow);
        Assert.Equal(19, p.miroPlayerList[0].gameObject.layer);
        Assert.Equal(new[] { -11f, 11f, -11f, 11f }, new[] { mask.laser1l.transform.position.x, mask.laser1r.transform.position.x, mask.laser2l.transform.position.x, mask.laser2r.transform.position.x });
        Assert.Equal(new[] { -11f, 22f, -31f, 9f }, new[] { mask.maskC.transform.position.x, mask.maskC.transform.localScale.x, mask.maskL.transform.position.x, mask.maskR.transform.position.x });
        Assert.Equal(new[] { -11f, 11f }, new[] { mask.buD.x1, mask.buD.x2 });

        run(60);
        // After a rest and sixty frames of F, both edges sit at -11 and every layer flips the
        // other way. The player hides while the first copy shows.
        run(60, KeyCode.F);
        Assert.Equal(new[] { 11, 12, 11, 22, 21 }, System.Array.ConvertAll(shown, g => g.layer));
        Assert.Equal(0, dis(lr));
        Assert.Equal(1, dis(rr));
        Assert.False(c.isShow);
        Assert.False(p.isShow);
        Assert.Equal(1, dis(p.otherSprite));
        Assert.True(p.miroPlayerList[0].isShow);
        Assert.Equal(new[] { -11f, -11f }, new[] { mask.buD.x1, mask.buD.x2 });
    }
}
