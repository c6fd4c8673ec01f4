/*
 * Checks how MapManager groups blocks and dead zones, how it changes their layers by range and by
 * divider, and its inRange test, around a player at -6. Layers are read straight from the game
 * objects after each call.
 */
using UnityEngine;
using Xunit;
using static Level;

public class MapTests : SceneTest
{
    [Fact]
    public void BlocksMovingBlocksAndDeadZonesRegisterInTheirGroupsAndAGroupPastGnIsSwitchedOff()
    {
        PlayerMove p = playerAt(-6, sounds());
        // This zone comes before the map manager in the scene, so it starts first.
        DeadZone first = deadZone(null, true, -9.5f);
        MapManager mm = mapFor(p);
        first.mm = mm;
        BlockData left = block(mm, true, -5, 0, 0);
        BlockData right = block(mm, false, -5, 0, 1);
        BlockData refused = block(mm, true, -4, 0, 2);
        BlockData moving = block(mm, true, -3, 0, 0, "stone", obj("platform", -23, 0));
        BlockData movingR = block(mm, false, -3, 0, 0, "stone", obj("platformR", 22.5f, 0));
        deadZone(mm, false, -9.5f);
        GameObject[] zones = System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "deadZone");
        // One frame registers everything: blocks in groups 0 and 1 stay active and group 2 is
        // switched off. The two moving blocks take PositionX -2.75 and 2.75 from platforms at -23
        // and 22.5.
        run(1);
        Assert.True(left.gameObject.activeSelf);
        Assert.True(moving.gameObject.activeSelf);
        Assert.False(refused.gameObject.activeSelf);
        Assert.Equal(new[] { -2.75f, 2.75f }, new[] { moving.PositionX, movingR.PositionX });

        mm.changeRange(0, 20, true);
        // The expected layers show each changeRange call moving the true blocks between 10 and 11
        // and the false one between 13 and 12. The two zones swap between 21 and 22.
        Assert.Equal(new[] { 10, 13, 10, 21, 22 }, new[] { left.gameObject.layer, right.gameObject.layer, moving.gameObject.layer, zones[0].layer, zones[1].layer });
        mm.changeRange(20, 20, true);
        Assert.Equal(new[] { 11, 12, 11, 22, 21 }, new[] { left.gameObject.layer, right.gameObject.layer, moving.gameObject.layer, zones[0].layer, zones[1].layer });
    }

    [Fact]
    public void TheDividerShowsOneSideOfPxAndHidesTheOtherInBothDirectionsAndOnlyOnAChange()
    {
        PlayerMove p = playerAt(-6, sounds());
        MapManager mm = mapFor(p);
        BlockData[] b = { block(mm, true, -4, 0, 0), block(mm, true, 4, 0, 0), block(mm, false, -4, 0, 0), block(mm, false, 4, 0, 0), block(mm, true, 0, 0, 0) };
        run(1);
        mm.changePx(0, true, true, false);
        Assert.Equal(new[] { 11, 10, 13, 12 }, new[] { b[0].gameObject.layer, b[1].gameObject.layer, b[2].gameObject.layer, b[3].gameObject.layer });
        Assert.False(p.miroPlayerList[0].isShow);
        mm.changePx(0, false, true, false);
        Assert.Equal(new[] { 10, 11, 12, 13 }, new[] { b[0].gameObject.layer, b[1].gameObject.layer, b[2].gameObject.layer, b[3].gameObject.layer });
        Assert.True(p.miroPlayerList[0].isShow);
        // Called again with the same arguments, changePx changes nothing, so the layer set by hand
        // to 0 is left alone.
        b[0].gameObject.layer = 0;
        mm.changePx(0, false, true, false);
        Assert.Equal(0, b[0].gameObject.layer);

        // Column 21 lies between px * 2 and px * 2 + 1 here, so dirV decides it.
        mm.changePx(0.25f, true, true, false);
        Assert.Equal(11, b[4].gameObject.layer);
        mm.changePx(0.25f, true, false, false);
        Assert.Equal(10, b[4].gameObject.layer);
    }

    [Fact]
    public void InRangeTakesItsEndsInEitherOrderAndInnerIsTheHalfOpenInside()
    {
        // With inner true, the span from 1 to 5 holds 1 but not 5 whichever end comes first. With
        // inner false it holds 0 and 5 but not 3.
        Assert.True(MapManager.inRange(5, 1, true, 1));
        Assert.False(MapManager.inRange(5, 1, true, 5));
        Assert.True(MapManager.inRange(5, 1, false, 5));
        Assert.False(MapManager.inRange(1, 5, false, 3));
        Assert.True(MapManager.inRange(1, 5, false, 0));
    }
}
