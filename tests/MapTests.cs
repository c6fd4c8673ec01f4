using UnityEngine;
using Xunit;

public class MapTests : SceneTest
{
    [Fact]
    public void BlocksRegisterInTheirGroupsAndAGroupPastGnIsSwitchedOff()
    {
        MapManager mm = map();
        BlockData left = block(mm, true, -25, 0, 0);
        BlockData right = block(mm, false, 15, 0, 1);
        BlockData refused = block(mm, true, -25, 1, 2);
        run(1);
        Assert.True(left.gameObject.activeSelf);
        Assert.False(refused.gameObject.activeSelf);

        mm.changeRange(0, 20, true);
        Assert.Equal(10, left.gameObject.layer);
        Assert.Equal(13, right.gameObject.layer);
        mm.changeRange(20, 20, true);
        Assert.Equal(11, left.gameObject.layer);
        Assert.Equal(12, right.gameObject.layer);
    }
}
