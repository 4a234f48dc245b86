/*
 * Reads standard input until it ends and plays each line as a run of frames. Play takes an
 * optional leading frame count, sets the axes for the whole run, and presses the named keys on the
 * first frame only. It then steps the engine once per frame and prints Show's one-line summary of
 * the level after each step. Input.axes is cleared on every line, so an axis the line does not
 * name reads 0. keysDown is filled just before the first step, and the engine empties it at the
 * end of each step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the level from standard input, one line a frame, and prints what a player would see after
/// each frame.
/// </summary>
public static class Program
{
    /// <summary>
    /// Counts printed lines over the whole process and is never reset, so it keeps rising across
    /// lines and across levels.
    /// </summary>
    static int frame;

    static void Main()
    {
        // Fixes the decimal point, so a position prints as "(1.00,0.33)" whatever the machine's
        // culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var level = new Level();
        for (string line; (line = Console.ReadLine()) != null;) Play(level, line);
    }

    /// <summary>Plays a line "[frames] Horizontal=x Vertical=y Key ...": the axes held each frame, the
    /// keys pressed on the first; prints a line after each frame.</summary>
    public static void Play(Level level, string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int frames = 1;
        // A line "3" plays three frames with no input, while an empty line plays one; a count of 0
        // or below plays no frame, so nothing is printed and the keys are never pressed.
        if (words.Count > 0 && int.TryParse(words[0], out var count))
        {
            frames = count;
            words.RemoveAt(0);
        }
        Input.axes.Clear();
        var keys = new List<KeyCode>();
        var unknown = "";
        foreach (var word in words)
        {
            var axis = word.Split('=');
            // "Horizontal=-1" sets that axis to -1; "Jump=1" fails this test, is then tried as a
            // key name, and ends up listed as unknown.
            if (axis.Length == 2 && (axis[0] == "Horizontal" || axis[0] == "Vertical")
                && float.TryParse(axis[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                Input.axes[axis[0]] = value;
            else if (Enum.TryParse(word, out KeyCode key) && Enum.IsDefined(key)) keys.Add(key);
            else unknown += " | unknown: " + word;
        }
        for (int i = 0; i < frames; i++)
        {
            // UnionWith runs before the first step only, and the engine clears keysDown at the end
            // of that step, so later frames see no key.
            if (i == 0) Input.keysDown.UnionWith(keys);
            Engine.Step(Level.DeltaTime);
            // Unknown words are reported once, on the first frame's line only.
            Console.WriteLine(Show(level) + (i == 0 ? unknown : ""));
        }
    }

    static string Show(Level level)
    {
        string At(Vector3 p) => $"({p.x:0.00},{p.y:0.00})";
        // An empty list prints "-" so that every field keeps a value.
        string List(IEnumerable<string> items) => items.Any() ? string.Join(" ", items) : "-";
        string All(string name) => List(Engine.scene.Where(o => o.name == name).Select(o => At(o.transform.position)));
        string Tint(GameObject o)
        {
            var color = o.GetComponent<Renderer>().material.color;
            // Any colour other than exact Red or Green is reported as "white".
            return color.Equals(Level.Red) ? "red" : color.Equals(Level.Green) ? "green" : "white";
        }
        var hero = level.hero.transform;
        // The component is fetched even after the spider is destroyed, but it is read only when
        // level.spider still tests true.
        var spider = level.spider.GetComponent<SpiderScript>();
        // hero.right is (1,0) turned by the hero's rotation, so a half turn gives it a negative x
        // and prints "left".
        return $"{++frame,4}: hero {At(hero.position)} facing {(hero.right.x < 0 ? "left" : "right")}"
            + $" height {level.hero.GetComponent<BoxCollider2D>().size.y:0.00} {Tint(level.hero)}"
            + $" | lives {List(level.lives.Where(o => o.activeSelf).Select(o => o.name))}"
            + $" | seeds {All("FlowerSeedBullet")} | boosted {All("BoostedBullet")} | spider bullets {All("SpiderBullet")}"
            + $" | spider {(level.spider ? $"{spider.health} {Tint(level.spider)}" : "gone")}"
            + $" | spike {(level.spike.GetComponent<BoxCollider2D>().enabled ? "on" : "off")} {Tint(level.spike)}"
            + $" | doors {List(level.doors.Where(d => d).Select(d => d.name))}"
            + $" | scene {SceneManager.requested ?? "-"}";
    }
}
