/*
 * Checks the deaths and respawns that lifeManager runs, the explosion spawned through createBoom
 * and the checkpoint, each in a fresh scene advanced by run in 0.02 s frames. A death is read from
 * the dead sound, onDead and the explosion objects, and a respawn from the player's position and
 * relife.
 */
using System;
using UnityEngine;
using Xunit;
using static Level;

public class LifeTests : SceneTest
{
    [Fact]
    public void RStartsADeathThatParksThePlayerResetsLowPlatformsAndRespawnsAtTheCheckpoint()
    {
        SoundManager s = sounds();
        PlayerMove p = playerAt(-6, s);
        move1 plat = platform("platform", 4, 0, 3);
        lifeManager life = lifeFor(p, booms(), s, null, new[] { plat });
        p.relife = new Vector2(2, 1);
        plat.startMove();
        run(40);
        run(1, KeyCode.R);
        Assert.Equal(1, played("dead"));
        Assert.True(life.onDead);
        Assert.Equal(2, explosions().Length);
        run(9);
        // Ten frames after R the player is parked at (0, -50) and the platform is still at 3. The
        // platform is back at 0 by frame 153, and by frame 158 the player stands at relife with z
        // 5.
        Assert.Equal(new Vector2(0, -50), (Vector2)p.transform.position);
        Assert.Equal(3, plat.transform.position.y);
        run(143);
        Assert.Equal(0, plat.transform.position.y);
        Assert.Equal(2, explosions().Length);
        Assert.Equal(-50, p.transform.position.y);
        run(5);
        Assert.Equal(new Vector3(2, 1, 5), p.transform.position);
        // R pressed right after respawning starts no second death, and onDead has cleared 100
        // frames later.
        run(1, KeyCode.R);
        Assert.Equal(1, played("dead"));
        run(100);
        Assert.False(life.onDead);

        p.relife = new Vector2(2, 70);
        plat.startMove();
        run(20);
        // With relife at y 70, holding R for 160 frames gives only one more death, and the
        // platform is left at 3 rather than reset.
        run(160, KeyCode.R);
        Assert.Equal(2, played("dead"));
        Assert.Equal(3, plat.transform.position.y);
    }

    [Fact]
    public void AShownDeadZoneABulletOnLayer21AndDeadlyGroundEachStartADeathAndAHiddenZoneDoesNot()
    {
        Func<PlayerMove, bool>[] hazards =
        {
            p => { deadZone(mapFor(p), true, -6); return true; },
            p => { deadZone(mapFor(p), true, -6).unshow(); return false; },
            p =>
            {
                GameObject b = bullet("bullet", true, obj("range", 0, 0).AddComponent<buData>(), null);
                b.GetComponent<oneBu>().bd.x1 = -11;
                b.GetComponent<oneBu>().SpeedDri = new Vector2(1, 0);
                b.transform.position = new Vector3(-6, 0.5f, 0);
                return true;
            },
            p => { ground(20); return true; },
        };
        foreach (Func<PlayerMove, bool> hazard in hazards)
        {
            // Host.Clear empties the scene for each hazard, which is built before lifeFor. Two
            // frames then decide whether onDead matches the flag the hazard returned.
            Host.Clear();
            SoundManager s = sounds();
            PlayerMove p = playerAt(-6, s);
            bool deadly = hazard(p);
            lifeManager life = lifeFor(p, booms(), s, null, new move1[0]);
            run(2);
            Assert.Equal(deadly, life.onDead);
        }
    }

    [Fact]
    public void AnExplosionGrowsDimsItsLightAndDestroysItself()
    {
        createBoom cb = booms();
        cb.test = true;
        run(1);
        Assert.False(cb.test);
        GameObject g = explosions()[0];
        pixelBoom pb = g.GetComponent<pixelBoom>();
        Assert.Equal(new Vector3(-50, 0, 0), g.transform.position);
        Assert.Equal(new Vector3(0, 0, 12), pb.pt.transform.position);
        // At frame 11 Round is past scale 1, Mask is at 0 and intensity is 4. By frame 19
        // intensity has fallen and the outer radius has passed 3, and by frame 39 the explosion is
        // gone.
        run(10);
        Assert.True(pb.Round.transform.localScale.x > 1);
        Assert.Equal(0, pb.Mask.transform.localScale.x);
        Assert.Equal(4, pb.pt.intensity);
        run(8);
        Assert.True(pb.pt.intensity < 4);
        Assert.True(pb.pt.pointLightOuterRadius > 3);
        run(20);
        Assert.Equal(0, explosions().Length);
    }

    [Fact]
    public void TouchingAShownCheckpointSetsTheRespawnPlaysTheAltarAndGrowsTheLight()
    {
        PlayerMove p = playerAt(-6, sounds());
        loader c = checkpointAt(2, new Vector2(2, 1), p);
        run(1);
        c.unshow();
        p.transform.position = new Vector3(2, 0, 0);
        run(10);
        Assert.False(c.isActive);
        Assert.Equal(0, c.pt.intensity);
        Assert.Equal(new Vector2(0, 0), p.relife);

        c.show();
        run(1);
        Assert.True(c.isActive);
        Assert.Equal(new Vector2(2, 1), p.relife);
        // Changing life after activation does not move relife at once: it still reads (2, 1) after
        // 12 frames and takes (5, 5) only by frame 33, when onAltarFrame is 3.
        c.life = new Vector2(5, 5);
        run(12);
        Assert.Equal("altar2", c.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, c.pt.pointLightOuterRadius);
        Assert.Equal(new Vector2(2, 1), p.relife);
        run(20);
        Assert.Equal(3, c.onAltarFrame);
        Assert.Equal(1.5f, c.pt.pointLightOuterRadius);
        Assert.Equal(new Vector2(5, 5), p.relife);
    }
}
