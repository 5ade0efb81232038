/*
 * Checks the ammo crate and the resident spawner in the City level by driving input through the
 * Play helpers and reading the HUD text, the crate's renderer and how many objects are named
 * Resident.
 */
using UnityEngine;
using Xunit;

public class CrateAndSpawnerTests : Play
{
    [Fact]
    public void TheCrateRefillsEveryGunOnceUntilItIsBack()
    {
        Load("City");
        SpriteRenderer crate = Find("AmmoCrate").GetComponent<SpriteRenderer>();
        Aim(0f, 3f);
        Fire();
        Key(KeyCode.Alpha2);
        Fire();
        Assert.Equal("9 / 10", Text("Ammo"));

        // A resident moved to (0, -2) leaves the crate shown and the ammo as it was.
        Resident(4f).transform.position = new Vector3(0f, -2f, 0f);
        Wait(0.04f);
        Assert.True(crate.enabled);
        Assert.Equal("9 / 10", Text("Ammo"));

        // Walking down onto the crate hides it and refills every gun, so the Love Cannon shows 10
        // / 10 and the first gun 20 / 20.
        Hold("Vertical", -1f, 0.8f);
        float pickedUp = Time.time;
        Assert.False(crate.enabled);
        Assert.Equal("10 / 10", Text("Ammo"));
        Key(KeyCode.Alpha1);
        Assert.Equal("20 / 20", Text("Ammo"));

        Fire();
        // Leaving and returning while the crate is hidden gives no ammo, so the shot stays spent.
        Hold("Vertical", 1f, 1f);
        Hold("Vertical", -1f, 1f);
        Assert.Equal("19 / 20", Text("Ammo"));

        // The crate comes back between about 30 and 60 seconds after the pickup.
        Until(() => crate.enabled, 61f);
        Assert.InRange(Time.time - pickedUp, 29.5f, 60.1f);
    }

    [Fact]
    public void TheSpawnerSpawnsOnlyOnceActiveAndWhileThePlayerIsFar()
    {
        Load("City");
        Wait(6f);
        Assert.Equal(2, Count("Resident"));

        Hold("Horizontal", 1f, 1.2f);
        // Once active, the spawner still adds nobody while the player stands near it.
        Find("SpawnPoint").GetComponent<SpawnPoint>().Activate();
        Wait(6f);
        Assert.Equal(2, Count("Resident"));

        Hold("Horizontal", -1f, 0.8f);
        Until(() => Count("Resident") > 2, 3f);
        Assert.True(Count("Resident") > 2);
    }
}
