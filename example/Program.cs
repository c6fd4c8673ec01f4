/*
 * Level.build runs once, and then each valid input line advances the scene by N calls to
 * Host.Frame. frame keeps counting across lines, so the printed time is cumulative. A rejected
 * line runs no frames and only prints the usage text.
 */
using System;
using UnityEngine;
using static Level;

/// <summary>
/// Plays the host's part: builds the small level a scene would hold, then runs the frame loop on
/// the commands read from standard input, "N [KEY ...]" a line, and prints a status line after
/// each.
/// </summary>
public class Program
{
    /// <summary>
    /// A block counts as shown only when its isShow is set, and it is counted under the side its
    /// isL gives. t is the frame count times 0.02: for example, frame 150 prints t=1.50.
    /// </summary>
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

    /// <summary>
    /// The count must be a non-negative integer. Left, Right, Up and Down become the arrow key
    /// names. The IsDefined check rejects numeric names such as "99", which Enum.TryParse would
    /// accept. For example, "10 A Up" gives n = 10 and keys {A, UpArrow}.
    /// </summary>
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
            // The same keys are held for all n frames, and one status line follows. n = 0 prints
            // the status without advancing.
            for (int i = 0; i < n; i++, frame++) Host.Frame(0.02f, keys);
            Console.WriteLine(status(frame));
        }
    }
}
