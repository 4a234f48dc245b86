/*
 * Plays the level through Program.Play exactly as typed lines would, then checks the hero, the
 * lives icons, colours, doors, bullets and the requested scene. xUnit builds a new instance for
 * each test, so each test gets a fresh Level, whose constructor clears the static scene, its
 * invokes and the requested scene. The tests share one class so that they run one after another
 * rather than side by side on that static state. Lives turns the icons Live1 to Live4 into a
 * string of "1" for shown and "0" for hidden, and All lists the positions of scene objects with a
 * given name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test a job, then the rules they rest on: each builds the example's level and plays typed
/// lines through the example's program, one frame step at a time. One class, so they run in turn on
/// the one static scene.
/// </summary>
public class JobTests
{
    readonly Level level = new Level();

    void Play(params string[] lines)
    {
        foreach (var line in lines) Program.Play(level, line);
    }

    Vector3 Hero => level.hero.transform.position;
    string Lives => string.Concat(level.lives.Select(icon => icon.activeSelf ? "1" : "0"));
    Color Tint(GameObject o) => o.GetComponent<Renderer>().material.color;
    List<Vector3> All(string name) => Engine.scene.Where(o => o.name == name).Select(o => o.transform.position).ToList();

    [Fact]
    public void RunningMovesTheHeroAndTurnsItTheWayItRuns()
    {
        // 8 frames × speed 4 / 16 = 2 units to the right; 4 frames back at -1 give 2 - 1 = 1, and
        // the empty line after them leaves the hero there.
        Play("8 Horizontal=1");
        Assert.Equal(2, Hero.x, 3);
        Assert.True(level.hero.transform.right.x > 0);
        Play("4 Horizontal=-1", "");
        Assert.Equal(1, Hero.x, 3);
        Assert.True(level.hero.transform.right.x < 0);
    }

    [Fact]
    public void JumpingFromTheGroundRisesAtJumpForceAndOnceMoreInMidAir()
    {
        var body = level.hero.GetComponent<Rigidbody2D>();
        level.hero.transform.position = new Vector3(0, 3);
        // Placed in the air at y = 3 before any frame on the ground, Space leaves the vertical
        // velocity at 0.
        Play("Space");
        Assert.Equal(0, body.velocity.y);
        level.hero.transform.position = new Vector3(0, 0.33f);
        Play("Space", "3");
        // The Space frame and the three that follow each rise 6 / 16; with no gravity in this
        // engine the speed stays at 6, so y = 0.33 + 1.5 = 1.83.
        Assert.Equal(0.33f + 4 * 6 * Level.DeltaTime, Hero.y, 3);
        body.velocity = new Vector2(0, -1);
        Play("Space");
        Assert.Equal(6, body.velocity.y);
        body.velocity = new Vector2(0, -1);
        Play("Space");
        // A second Space in mid-air changes nothing: only one extra jump is granted.
        Assert.Equal(-1, body.velocity.y);
    }

    [Fact]
    public void CrouchingHalvesTheColliderHeight()
    {
        var box = level.hero.GetComponent<BoxCollider2D>();
        Play("Vertical=-1");
        Assert.Equal(0.33f, box.size.y);
        Play("");
        Assert.Equal(0.66f, box.size.y);
    }

    [Fact]
    public void SeedsFlyTheWayTheHeroFacesOrUp()
    {
        // The first seed moves 13 frames at bulletSpeed 10 from x = 1, reaching 1 + 8.125 = 9.125.
        // The seed shot with Vertical=1 rises 4 frames, reaching 0.33 + 2.5 = 2.83.
        Play("Mouse0", "8", "Vertical=1 Joystick1Button1", "4");
        var seeds = All("FlowerSeedBullet");
        Assert.Equal(1 + 13 * 10 * Level.DeltaTime, seeds[0].x, 3);
        Assert.Equal(0.33f, seeds[0].y, 3);
        Assert.Equal(1, seeds[1].x, 3);
        Assert.Equal(0.33f + 4 * 10 * Level.DeltaTime, seeds[1].y, 3);
    }

    [Fact]
    public void OneBoostedSeedIsReadyAtStartAndABoostGivesAnother()
    {
        // After 35 frames the hero is at x = 8.75, and its right edge reaches the Boost box at 9,
        // which makes the second boosted shot possible.
        Play("Mouse1", "35 Horizontal=1", "Vertical=1 Joystick1Button3", "");
        var seeds = All("BoostedBullet");
        Assert.Equal(2, seeds.Count);
        Assert.True(seeds[1].y > seeds[0].y);
    }

    [Fact]
    public void LivesStartAtThreeHitsTakeOneAndACollectableGivesOne()
    {
        Play("");
        Assert.Equal("1110", Lives);
        // After 43 frames, x = 10.75 touches the Collectable at 11, and the fourth icon appears; 8
        // frames later, x = 12.75 touches the spike at 13.
        Play("43 Horizontal=1");
        Assert.Equal("1111", Lives);
        Play("8 Horizontal=1");
        Assert.Equal("1110", Lives);
        Assert.Equal(Level.Red, Tint(level.hero));
    }

    [Fact]
    public void EachKeyOpensItsOwnDoor()
    {
        bool[] Standing() => level.doors.Select(door => (bool)door).ToArray();
        // The hero reaches x = 2.75, then 4.75, then 6.75, and each position overlaps the next
        // key, whose width is 0.5.
        Play("11 Horizontal=1");
        Assert.Equal(new[] { false, true, true }, Standing());
        Play("8 Horizontal=1");
        Assert.Equal(new[] { false, false, true }, Standing());
        Play("8 Horizontal=1");
        Assert.Equal(new[] { false, false, false }, Standing());
    }

    [Fact]
    public void ASeedHurtsTheSpiderWhichFlashesAndABoostedSeedFinishesIt()
    {
        var spider = level.spider.GetComponent<SpiderScript>();
        Play("Mouse0", "34");
        Assert.Equal(2, spider.health);
        Assert.Equal(Level.Red, Tint(level.spider));
        Play("5");
        Assert.Equal(Level.Green, Tint(level.spider));
        Play("Mouse1", "34");
        Assert.False(level.spider);
    }

    [Fact]
    public void TheSpiderShootsEveryShootingTimeOnlyWhileTheHeroIsInRange()
    {
        Play("40");
        Assert.Empty(All("SpiderBullet"));
        // At x = 17 the hero is 5 units from the spider at 22, inside area 6; walking back out of
        // range adds no further bullets.
        Play("68 Horizontal=1", "34");
        Assert.Equal(2, All("SpiderBullet").Count);
        Play("40 Horizontal=-1", "40");
        Assert.Equal(2, All("SpiderBullet").Count);
        Assert.Equal("1000", Lives);
    }

    [Fact]
    public void TheSpikeTurnsOffWhenTouchedAndComesBackAfterDamagedTime()
    {
        var box = level.spike.GetComponent<BoxCollider2D>();
        // At x = 13 the hero overlaps the spike. The spike stays off for three more frames and is
        // back on the fourth.
        Play("52 Horizontal=1");
        Assert.False(box.enabled);
        Assert.Equal(Level.Red, Tint(level.spike));
        Play("3 Horizontal=1");
        Assert.False(box.enabled);
        Play("Horizontal=1");
        Assert.True(box.enabled);
        Assert.Equal(Level.Green, Tint(level.spike));
    }

    [Fact]
    public void ShotsWaitForTheCooldownAndBoostedShotsForABoost()
    {
        // The second Mouse0 falls within the 0.5 s cooldown, 8 frames. The second Mouse1 has no
        // boost left, since only the first boosted seed is ready at the start.
        Play("Mouse0", "Mouse0", "8", "Mouse1", "10", "Mouse1");
        Assert.Single(All("FlowerSeedBullet"));
        Assert.Single(All("BoostedBullet"));
    }

    [Fact]
    public void SeedsEndOnTouchingGroundOrAfterThreeSeconds()
    {
        Play("Horizontal=-1", "Mouse0", "5");
        Assert.Single(All("FlowerSeedBullet"));
        Play("");
        Assert.Empty(All("FlowerSeedBullet"));
        // An upward seed stays alive for 50 frames, more than 3 s, and is gone one frame later.
        Play("", "Vertical=1 Mouse0", "48");
        Assert.Single(All("FlowerSeedBullet"));
        Play("");
        Assert.Empty(All("FlowerSeedBullet"));
    }

    [Fact]
    public void TheIconsFollowEachLivesCountAndZeroAsksForTheLevel()
    {
        Play("43 Horizontal=1", "4 Horizontal=-1", "4 Horizontal=1");
        var shown = new List<string> { Lives };
        for (int frame = 0; frame < 40; frame++)
        {
            Play(frame < 8 ? "Horizontal=1" : "");
            if (shown.Last() != Lives) shown.Add(Lives);
        }
        Assert.Equal(new[] { "0000", "1111", "1110", "1100", "1000", "0000" }, shown);
        Assert.Equal("Level1", SceneManager.requested);
    }

    [Fact]
    public void TheCheatHidesTheIconsForGoodAndThePitAsksForTheLevel()
    {
        // Return hides every icon, even after the Collectable. After 108 frames, x = 27 overlaps
        // the pit, which spans 27 to 29, and Level1 is requested.
        Play("Return", "43 Horizontal=1");
        Assert.Equal("0000", Lives);
        Assert.Null(SceneManager.requested);
        Play("65 Horizontal=1");
        Assert.Equal("Level1", SceneManager.requested);
    }

    [Fact]
    public void ABoostedSeedAloneTakesAllThreeHealth()
    {
        Play("Mouse1", "34");
        // The spider's health starts at 3, so one boosted hit ends it.
        Assert.False(level.spider);
    }
}
