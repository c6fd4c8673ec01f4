using UnityEngine;
using Xunit;
using static Level;

public class MapTests : SceneTest
{
    [Fact]
    public void BlocksMovingBlocksAndDeadZonesRegisterInTheirGroupsAndAGroupPastGnIsSwitchedOff()
    {
        MapManager mm = mapFor(playerAt(-6, sounds()));
        BlockData left = block(mm, true, -5, 0, 0);
        BlockData right = block(mm, false, -5, 0, 1);
        BlockData refused = block(mm, true, -4, 0, 2);
        BlockData moving = block(mm, true, -3, 0, 0, "stone", obj("platform", -23, 0));
        deadZone(mm, true, -9.5f);
        deadZone(mm, false, -9.5f);
        GameObject[] zones = System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "deadZone");
        run(1);
        Assert.True(left.gameObject.activeSelf);
        Assert.True(moving.gameObject.activeSelf);
        Assert.False(refused.gameObject.activeSelf);

        mm.changeRange(0, 20, true);
        Assert.Equal(new[] { 10, 13, 10, 21, 22 }, new[] { left.gameObject.layer, right.gameObject.layer, moving.gameObject.layer, zones[0].layer, zones[1].layer });
        mm.changeRange(20, 20, true);
        Assert.Equal(new[] { 11, 12, 11, 22, 21 }, new[] { left.gameObject.layer, right.gameObject.layer, moving.gameObject.layer, zones[0].layer, zones[1].layer });
    }
}
