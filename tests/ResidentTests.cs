/*
 * Checks the City's residents: a bullet turns one into a corpse and scores, the first kill wakes
 * the others and the spawner, idle and angry behaviour, the wall, the player's death and the
 * palette colours. Some behaviour is started by setting EnemyController's private fields through
 * reflection, and timings are read by waiting in steps.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ResidentTests : Play
{
    /// <summary>
    /// A resident keeps its EnemyController on its child named Body, and the clothes and skin
    /// renderers are children of that Body.
    /// </summary>
    static EnemyController Enemy(GameObject resident)
    {
        return Part<EnemyController>(resident, "Body");
    }

    static Color Colour(GameObject owner, string part)
    {
        return Part<SpriteRenderer>(owner, part).color;
    }

    [Fact]
    public void ABulletMakesAResidentHappy()
    {
        Load("City");
        GameObject resident = Resident(4f), body = Enemy(resident).gameObject;
        Color clothes = Colour(body, "Clothes"), skin = Colour(body, "Skin");
        Aim(4f, 0f);
        Fire();
        GameObject bullet = Find("Bullet");
        Until(() => Text("Points") != "0", 1f);

        Assert.Equal("1", Text("Points"));
        Assert.DoesNotContain(resident, Application.objects);
        GameObject corpse = Find("Corpse");
        Assert.Equal(4f, corpse.transform.position.x, 3);
        Assert.Equal(clothes, Colour(corpse, "Clothes"));
        Assert.Equal(skin, Colour(corpse, "Skin"));
        Assert.NotNull(Find("Splatter"));
        // A non-zero extraPos on the camera follower shows that the kill moved the camera.
        Assert.NotEqual(new Vector3(), (Vector3)Field(CameraFollow.cameraFollow, "extraPos"));

        // Each pair of waits below brackets a lifetime from this point: the bullet goes between
        // 0.28 and 0.34 seconds, the splatter between 0.34 and 0.64, and the corpse between 4.94
        // and 5.04.
        Wait(0.28f);
        Assert.Contains(bullet, Application.objects);
        Wait(0.06f);
        Assert.DoesNotContain(bullet, Application.objects);
        Assert.NotNull(Find("Splatter"));
        Wait(0.3f);
        Assert.Null(Find("Splatter"));
        Wait(4.3f);
        Assert.NotNull(Find("Corpse"));
        Wait(0.1f);
        Assert.Null(Find("Corpse"));
    }

    [Fact]
    public void OneBulletMakesOneResidentHappy()
    {
        Load("City");
        // Moving the second resident onto the first puts both in the bullet's path, and only one
        // may be turned.
        Resident(-4f).transform.position = new Vector3(4f, 0f, 0f);
        Aim(4f, 0f);
        Fire();
        Wait(1f);
        Assert.Equal("1", Text("Points"));
        // The x < 6 filter leaves out residents the spawner adds farther right, which the next
        // test finds between 10 and 12.
        Assert.Single(Application.objects, o => o.name == "Resident" && o.transform.position.x < 6f);
    }

    [Fact]
    public void TheFirstKillWakesTheOtherResidentAndTheSpawner()
    {
        Load("City");
        EnemyController other = Enemy(Resident(-4f));
        Assert.False((bool)Field(other, "active"));
        Aim(4f, 0f);
        Fire();
        Wait(1f);
        Assert.True((bool)Field(other, "active"));

        // The spawned resident is the last one in the object list, and it starts already active.
        Until(() => Count("Resident") > 1, 5f);
        Wait(0.02f);
        GameObject spawned = Application.objects.Last(o => o.name == "Resident");
        Assert.InRange(spawned.transform.position.x, 10f, 12f);
        Assert.True((bool)Field(Enemy(spawned), "active"));
    }

    [Fact]
    public void AnIdleResidentWalksAboutNowAndThen()
    {
        Load("City");
        GameObject resident = Resident(4f);
        // A zero timer starts the idle walk at once, and the animator's moving flag is cleared
        // again within 0.8 seconds.
        Set(Enemy(resident), "timer", 0f);
        Wait(0.1f);

        Assert.NotEqual(new Vector3(4f, 0f, 0f), resident.transform.position);
        Assert.True(Enemy(resident).GetComponent<Animator>().GetBool("moving"));
        Wait(0.8f);
        Assert.False(Enemy(resident).GetComponent<Animator>().GetBool("moving"));
    }

    [Fact]
    public void AnAngryResidentChasesAndHurtsThePlayer()
    {
        Load("City");
        GameObject resident = Resident(4f);
        Set(Enemy(resident), "active", true);
        Set(Enemy(resident), "aggressive", true);
        // The first hit lands with the resident between x = 0 and 0.6, and the next comes 0.4 to
        // 0.8 seconds later.
        Until(() => Text("Health") != "100 / 100", 5f);

        Assert.Equal("90 / 100", Text("Health"));
        Assert.InRange(resident.transform.position.x, 0f, 0.6f);
        Wait(0.4f);
        Assert.Equal("90 / 100", Text("Health"));
        Wait(0.4f);
        Assert.Equal("80 / 100", Text("Health"));
    }

    [Fact]
    public void TheWallStopsAChaserAndABulletWithoutScoring()
    {
        Load("City");
        GameObject resident = Resident(4f);
        // From (0, 4.5) the chaser stops between y = 3.5 and 3.8, and the upward shot neither
        // scores nor removes it.
        resident.transform.position = new Vector3(0f, 4.5f, 0f);
        Set(Enemy(resident), "active", true);
        Set(Enemy(resident), "aggressive", true);
        Aim(0f, 3f);
        Fire();
        Wait(2f);

        Assert.InRange(resident.transform.position.y, 3.5f, 3.8f);
        Assert.Equal("100 / 100", Text("Health"));
        Assert.Equal("0", Text("Points"));
        Assert.Contains(resident, Application.objects);
    }

    [Fact]
    public void AtNoHealthTheScoreIsSavedAndTheDeathScreenShowsIt()
    {
        Load("City");
        EnemyController other = Enemy(Resident(4f));
        // Turning the resident at -4 scores one point; the one left at 4 is then made angry and
        // hurts the player until the death screen loads.
        Aim(-4f, 0f);
        Fire();
        Wait(1f);
        Set(other, "aggressive", true);
        Until(() => Application.loadedLevelName == "DeathScreen", 20f);

        Assert.Equal(1, ((ScoreData)Saved("score.dat")).score);
        Wait(0.02f);
        Assert.Contains("make 1 people's day", Text("Story"));
    }

    [Fact]
    public void ResidentsWearThePalettesColours()
    {
        Load("City");
        Palette palette = Find("Palette").GetComponent<Palette>();
        var skins = (List<Color>)Field(palette, "skinColours");
        var bodies = (List<Color>)Field(palette, "bodyColours");
        foreach (float x in new[] { 4f, -4f })
        {
            GameObject body = Enemy(Resident(x)).gameObject;
            Assert.Contains(Colour(body, "Skin"), skins);
            Assert.Contains(Colour(body, "Clothes"), bodies);
        }

        // Every colour of the lists is picked, and nothing else.
        Assert.Equal(skins.OrderBy(c => c.r), Enumerable.Range(0, 100).Select(i => palette.GetSkin()).Distinct().OrderBy(c => c.r));
        // As with the skins, Play's fixed seed makes the 100 draws repeat, and the distinct
        // colours drawn, sorted by red, must match the whole list sorted the same way.
        Assert.Equal(bodies.OrderBy(c => c.r), Enumerable.Range(0, 100).Select(i => palette.GetBody()).Distinct().OrderBy(c => c.r));
    }
}
