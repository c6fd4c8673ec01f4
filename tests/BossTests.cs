/*
 * Drives the boss stage in scenes built fresh for each test and advanced by run in 0.02 s frames.
 * The tests cover a trigger that starts two platforms and then the boss, the boss timeline read by
 * its totalT clock, and the bullets from buCreater and their layers. They also cover the signs and
 * the one-shot timed triggers. Sounds are counted from the lines the AudioSource stub prints.
 */
using System;
using UnityEngine;
using Xunit;
using static Level;

public class BossTests : SceneTest
{
    /// <summary>
    /// Each call makes a new buData on its own object, so a test that keeps the instance can change
    /// x1 or x2 later and every holder of that reference sees it.
    /// </summary>
    static buData range(float x1, float x2)
    {
        buData bd = obj("range", 0, 0).AddComponent<buData>();
        bd.x1 = x1;
        bd.x2 = x2;
        return bd;
    }

    static oneBu[] bullets(bool isL)
    {
        GameObject[] all = GameObject.FindGameObjectsWithTag("bullet");
        return Array.FindAll(Array.ConvertAll(all, g => g.GetComponent<oneBu>()), b => b.isL == isL);
    }

    [Fact]
    public void TheTriggerStartsBothPlatformsOnceAnEntryTheyStopAtDyAndTheFinalOneStartsTheBoss()
    {
        SoundManager s = sounds();
        PlayerMove p = playerAt(-6, s);
        BossMove boss = bossFor(s, booms(), range(-11, 0));
        move1 a = platform("p1", 4, 0, 3), b = platform("p2", 7, 0.5f, 4, boss);
        triggerAt(6, a, b);
        run(5);
        Assert.False(a.onMove);
        p.transform.position = new Vector3(6, 0, 0);
        // Eleven frames (0.22 s) after the player reaches the trigger, the first platform is at 1
        // of its rise of 3 while the second still reads 0.
        run(11);
        Assert.Equal(1, a.transform.position.y, 4);
        Assert.Equal(0, b.transform.position.y);
        run(30);
        Assert.False(a.onMove);
        Assert.Equal(3, a.transform.position.y);
        // rePlace puts the platform straight back to 0, and two frames with the player still on
        // the trigger do not restart it. A start needs the player to leave (x 0) and enter again,
        // one frame each.
        a.rePlace();
        Assert.Equal(0, a.transform.position.y);
        run(2);
        Assert.False(a.onMove);
        p.transform.position = new Vector3(0, 0, 0);
        run(1);
        p.transform.position = new Vector3(6, 0, 0);
        run(1);
        Assert.True(a.onMove);
        // The boss waits for the second platform: startB is false right after the new entry and
        // true once that platform has reached 4.
        Assert.False(boss.startB);
        run(30);
        Assert.Equal(4, b.transform.position.y);
        Assert.True(boss.startB);
    }

    [Fact]
    public void TheBossTimelineSwitchesTheMusicGlidesSignsFlipsShootsMovesAndExplodesAt83()
    {
        SoundManager s = sounds();
        BossMove boss = bossFor(s, booms(), range(-11, 0));
        // Runs whole frames until totalT reaches t, so each check below lands on the first frame
        // at or past its time, up to one frame late.
        Action<float> until = t => { while (boss.totalT < t) run(1); };
        run(5);
        Assert.Equal(0, boss.totalT);
        boss.startB = true;
        run(1);
        Assert.True(s.endd);
        Assert.Equal(1, played("bossMusic"));
        Assert.Equal(new[] { 0f, 0f, 0f }, new[] { s.bd1, s.bd2, s.bd3 });
        until(3.5f);
        Assert.Equal(2, boss.animeState);
        // With precision 1, Assert.Equal rounds both sides to one decimal place, so the monsters
        // only need to be near -11.25 and -1.25 at 3.5 s.
        Assert.Equal(-11.25f, boss.LMonster.transform.position.x, 1);
        Assert.Equal(-1.25f, boss.RMonster.transform.position.x, 1);
        until(5.1f);
        Assert.Equal(0, boss.animeState);
        Assert.True(boss.signL.OnAnime && boss.signR.OnAnime);
        Assert.Equal(1, played("war"));
        until(8);
        Assert.True(boss.butC.st1);
        Assert.False(boss.butC.st2);
        until(25);
        Assert.Equal(-4.3f, boss.LMonster.transform.position.x, 1);
        until(29.6f);
        Assert.Equal(3, boss.animeState);
        Assert.True(boss.butC.st2);
        Assert.False(boss.ifFilp);
        until(30.5f);
        Assert.Equal(0, boss.animeState);
        Assert.True(boss.ifFilp);
        Assert.False(boss.signL.ifShow);
        Assert.True(boss.signR.ifShow);
        Assert.StartsWith("boss0BL", boss.LL.sprite.name);
        until(53);
        Assert.True(boss.butC.st3);
        until(57);
        Assert.Equal(-5f, boss.LMonster.transform.position.x, 1);
        // At 83.05 s the dead sound has played once and two explosion objects exist; by 83.2 s the
        // boss sits at (100, -100).
        until(83.05f);
        Assert.Equal(1, played("dead"));
        Assert.Equal(2, explosions().Length);
        until(83.2f);
        Assert.Equal(new Vector2(100, -100), (Vector2)boss.transform.position);
    }

    [Fact]
    public void RoundsAndWallsSpawnTheirBulletsWhichStartMoveEaseTakeTheirLayerAndLeave()
    {
        SoundManager s = sounds();
        buData bd = range(-11, 0);
        buCreater bc = bossFor(s, booms(), bd).butC;
        run(1);
        bc.st1 = true;
        run(52);
        Assert.Equal(8, played("bu"));
        oneBu[] rounds = bullets(true);
        Assert.Equal(8, rounds.Length);
        Assert.Equal(new Vector2(-8.5f, 66), (Vector2)rounds[0].transform.position);
        // PI / 9 is 20 degrees, so the first round's SpeedDri is about (0.342, 0.940).
        Assert.Equal(Mathf.Sin(Mathf.PI / 9), rounds[0].SpeedDri.x, 4);
        Assert.Equal(Mathf.Cos(Mathf.PI / 9), rounds[0].SpeedDri.y, 4);
        bc.st1 = false;
        // createBut(1, -1) spawns its wall at once: 24 bullets and 24 bu sounds, 32 in all. None
        // of them has y from 63.5 to 66, and each sits at x 10 with SpeedDri.x -1.
        bc.createBut(1, -1);
        Assert.Equal(32, played("bu"));
        oneBu[] wall = bullets(false);
        Assert.Equal(24, wall.Length);
        Assert.DoesNotContain(wall, b => b.transform.position.y >= 63.5f && b.transform.position.y <= 66);
        Assert.All(wall, b => Assert.Equal(new Vector2(10, -1), new Vector2(b.transform.position.x, b.SpeedDri.x)));

        run(10);
        Assert.Equal("bulletStart2", wall[0].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(10, wall[0].transform.position.x);
        Assert.Equal(-20, wall[0].box.offset.x);
        Assert.Equal(new[] { 21, 21 }, new[] { rounds[0].gameObject.layer, wall[0].gameObject.layer });
        run(12);
        Assert.True(wall[0].OnMove);
        Assert.True(wall[0].transform.position.x < 10);
        run(150);
        Assert.Equal(0.02f, rounds[0].curSpeed);
        Assert.Equal(0.05f, wall[0].curSpeed);

        // Only x2 on the shared buData changes, yet layers follow within one frame. At 11 the wall
        // bullet moves to 22; at -10 the round takes 22 and the wall returns to 21.
        bd.x2 = 11;
        run(1);
        Assert.Equal(new[] { 21, 22 }, new[] { rounds[0].gameObject.layer, wall[0].gameObject.layer });
        bd.x2 = -10;
        run(1);
        Assert.Equal(new[] { 22, 21 }, new[] { rounds[0].gameObject.layer, wall[0].gameObject.layer });
        run(400);
        Assert.Empty(bullets(false));
        run(600);
        Assert.InRange(bullets(true).Length, 1, 7);
        Assert.All(bullets(true), b => Assert.True(Mathf.Abs(b.transform.position.x) <= 15.1f && Mathf.Abs(b.transform.position.y) <= 77.6f));
    }

    [Fact]
    public void ASignGrowsBlinksHoldsAndShrinksAndAHiddenSignStaysOffScreen()
    {
        sign l = signBoard("signL", -5, true), r = signBoard("signR", 5, false);
        run(1);
        l.stAnime(3);
        r.stAnime(3);
        Assert.Equal("sign3", l.sp.GetComponent<SpriteRenderer>().sprite.name);
        float[] ys = new float[6];
        // The checks fall 5, 20, 35, 50, 70 and 75 frames after stAnime. The shown sign's sp reads
        // 0, 100, 1.5, 100, 1.5, 1.5 there, while the hidden sign's sp stays at 100.
        int[] frames = { 5, 15, 15, 15, 20, 5 };
        for (int i = 0; i < 6; i++)
        {
            run(frames[i]);
            ys[i] = l.sp.transform.localPosition.y;
            Assert.Equal(100, r.sp.transform.localPosition.y);
            if (i == 0) Assert.Equal(1, l.mask.transform.localScale.x, 4);
        }
        Assert.Equal(new[] { 0f, 100f, 1.5f, 100f, 1.5f, 1.5f }, ys);
        run(35);
        Assert.Equal(1, l.mask.transform.localScale.x, 1);
        run(10);
        Assert.Equal(0, l.mask.transform.localScale.x);
        Assert.False(l.OnAnime);
    }

    [Fact]
    public void TimedTriggersFireOnceJustAfterTheirTime()
    {
        timeOnce t = new timeOnce(1);
        buTrigger b = new buTrigger { time = 1 };
        // checkTime(1) at exactly time 1 does not fire, 1.1 does, and 2 does not fire again.
        bool[] fired = { b.checkTime(1), b.checkTime(1.1f), b.checkTime(2) };
        Assert.Equal(new[] { false, true, false }, fired);
        t.checkTime(1);
        Assert.False(t.flag);
        t.checkTime(1.1f);
        Assert.True(t.flag);
        t.checkTime(2);
        Assert.False(t.flag);
    }
}
