/*
 * Drives PlayerMove with keys on the ground helper in 0.02 s frames, reading Rigidbody2D velocity,
 * animation state and sprite names. The stub physics has no gravity, so vertical velocity changes
 * only where the player code sets it, and the jump test relies on that.
 */
using UnityEngine;
using Xunit;
using static Level;

public class PlayerTests : SceneTest
{
    [Fact]
    public void RunKeysMoveThePlayerToItsMaxSpeedThenToRestAndTheCopiesFollow()
    {
        PlayerMove p = playerAt(-6, sounds());
        ground();
        Rigidbody2D rb = p.GetComponent<Rigidbody2D>();
        SpriteRenderer sr = p.GetComponent<SpriteRenderer>();
        run(20, KeyCode.D);
        Assert.Equal(5, rb.velocity.x);
        Assert.Equal(1, p.animeState);
        Assert.StartsWith("move", sr.sprite.name);
        Assert.False(sr.flipX);

        run(20);
        Assert.Equal(0, rb.velocity.x);
        Assert.Equal(0, p.animeState);
        float x = p.transform.position.x;
        // The first copy sits at -x and the second at x - 20. Both that copy and otherSprite share
        // the player's Sprite object.
        Assert.Equal(-x, p.miroPlayerList[0].transform.position.x, 4);
        Assert.Equal(x - 20, p.miroPlayerList[1].transform.position.x, 4);
        Assert.Same(sr.sprite, p.miroPlayerList[0].GetComponent<SpriteRenderer>().sprite);
        Assert.Same(sr.sprite, p.otherSprite.sprite);
        run(20, KeyCode.LeftArrow);
        Assert.Equal(-5, rb.velocity.x);
        Assert.True(sr.flipX);
        Assert.True(p.miroPlayerList[1].GetComponent<SpriteRenderer>().flipX);
        // Opposite keys pressed together cancel: 40 frames of RightArrow with A bring velocity.x
        // to 0.
        run(40, KeyCode.RightArrow, KeyCode.A);
        Assert.Equal(0, rb.velocity.x);
        run(40, KeyCode.RightArrow);
        Assert.Equal(5, rb.velocity.x);
    }

    [Fact]
    public void JumpsUpToJumpTimesWithTheirSpeedsAndSoundsAndTheFrameFollowsTheFall()
    {
        PlayerMove p = playerAt(0, sounds());
        ground();
        Rigidbody2D rb = p.GetComponent<Rigidbody2D>();
        SpriteRenderer sr = p.GetComponent<SpriteRenderer>();
        run(2);
        run(1, KeyCode.W);
        Assert.Equal(6, rb.velocity.y);
        Assert.Equal(1, played("j1"));
        run(10);
        Assert.Equal(2, p.animeState);
        Assert.Equal("jump0", sr.sprite.name);
        run(1, KeyCode.UpArrow);
        Assert.Equal(5, rb.velocity.y);
        Assert.Equal(1, played("j2"));
        run(1);
        // A third W does not jump: velocity.y stays at the second jump's 5 and jumpCount stays at
        // 2.
        run(1, KeyCode.W);
        Assert.Equal(5, rb.velocity.y);
        Assert.Equal(2, p.jumpCount);

        // jumpSpeed[2] / 2 / 2 = 1.25 a frame: 1 shows the falling half's first, -2 its last.
        rb.velocity = new Vector2(0, 1);
        run(1);
        Assert.Equal("jump2", sr.sprite.name);
        rb.velocity = new Vector2(0, -2);
        run(1);
        Assert.Equal("jump3", sr.sprite.name);
        // A steeper fall, -20, still shows jump3, the last frame.
        rb.velocity = new Vector2(0, -20);
        run(1);
        Assert.Equal("jump3", sr.sprite.name);

        // Placing the player at rest on the ground resets jumpCount and shows ground0 with
        // curState 4. Fifteen frames later the stay sprites show.
        rb.velocity = new Vector2(0, 0);
        p.transform.position = new Vector3(0, 0, 0);
        run(1);
        Assert.Equal(0, p.jumpCount);
        Assert.Equal("ground0", sr.sprite.name);
        Assert.Equal(4, p.curState);
        run(15);
        Assert.StartsWith("stay", sr.sprite.name);
    }

    [Fact]
    public void AWallShowsThePushStateAfterItsLeadInAndTheMirrorTakesNoForce()
    {
        PlayerMove p = playerAt(0, sounds());
        ground();
        GameObject wall = obj("wall", 0.5f, 0.5f, 12);
        box(wall, 0.5f, 1);
        p.moveAcc = 0.25f;
        SpriteRenderer sr = p.GetComponent<SpriteRenderer>();
        Rigidbody2D rb = p.GetComponent<Rigidbody2D>();
        run(1, KeyCode.D);
        Assert.Equal(3, p.animeState);
        Assert.Equal("wall0", sr.sprite.name);
        run(12, KeyCode.D);
        Assert.StartsWith("push", sr.sprite.name);
        Assert.Equal(1.3f, rb.velocity.x, 4);

        wall.SetActive(false);
        run(40);
        // At x -0.25 the first copy is at 0.25, by the mirroring seen in the first test, so the
        // player meets it on the right. onWallR is set and coRes2[0] is on layer 18, yet
        // velocity.x keeps the value it had two frames in.
        p.transform.position = new Vector3(-0.25f, 0, 0);
        run(2, KeyCode.D);
        float v = rb.velocity.x;
        run(10, KeyCode.D);
        Assert.True(p.onWallR);
        Assert.Equal(18, p.coRes2[0].gameObject.layer);
        Assert.Equal(v, rb.velocity.x);
        Assert.Equal(3, p.animeState);
    }
}
