/*
 * Checks the player in the City: its look without a readable colour save, movement against the
 * walls, turning and camera lead from the pointer, firing per gun and choosing guns with number
 * keys. Each test loads the City and acts only through the Play input helpers.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
    /// <summary>
    /// The name of the sprite on a gun's HUD image, which ends in on or off depending on whether
    /// that gun is selected.
    /// </summary>
    static string Sprite(string gun)
    {
        return Find(gun).GetComponent<UnityEngine.UI.Image>().sprite.name;
    }

    [Fact]
    public void WithoutAReadableSaveThePlayerIsHalfSeenAndTheHudShowsTheFirstGun()
    {
        Load("City");
        Assert.Equal(new Color(1f, 1f, 1f, 0.5f), Find("Body", "Character").GetComponent<SpriteRenderer>().color);
        Assert.Equal(new Color(1f, 1f, 1f, 0.5f), Find("Skin", "Character").GetComponent<SpriteRenderer>().color);
        Assert.True(Find("HUD").activeSelf);
        Assert.Equal("20 / 20", Text("Ammo"));
        Assert.Equal("Hugging Machine on", Sprite("Hugging Machine"));

        // A damaged save is ignored, and the camera still gets its target.
        string save = Application.persistentDataPath + "/colours.dat";
        // Plain text in colours.dat cannot be read as a save, so loading must fall back to the
        // half-seen white.
        File.WriteAllText(save, "not a colour save");
        Load("City");
        Assert.Equal(new Color(1f, 1f, 1f, 0.5f), Find("Skin", "Character").GetComponent<SpriteRenderer>().color);
        Assert.NotNull(Field(CameraFollow.cameraFollow, "target"));
    }

    [Fact]
    public void AxesMoveThePlayerUntilTheWall()
    {
        Load("City");
        Transform player = Find("Player").transform;
        // The player stops at x = -2.5 and stays there during the later upward walk.
        Hold("Horizontal", -1f, 1f);
        Assert.Equal(-2.5f, player.position.x, 3);
        Hold("Vertical", 1f, 2f);
        Assert.InRange(player.position.y, 2.2f, 2.3f);
        Assert.Equal(-2.5f, player.position.x, 3);
    }

    [Fact]
    public void ThePointerTurnsThePlayerAndLeadsTheCamera()
    {
        Load("City");
        // Aim(0, 3) puts the pointer at (400, 480) pixels, three units above the camera's start at
        // 60 pixels per unit.
        Aim(0f, 3f);
        Wait(0.02f);
        Assert.True(Find("Up", "Character").activeSelf);
        Assert.False(Find("Left", "Character").activeSelf);
        Assert.Equal(2.5f, Find("CameraTarget").transform.position.y, 3);

        Transform eye = Find("Main Camera").transform;
        // The camera eases toward the target: just above 0 after one short wait, at 2.5 after two
        // seconds, with z kept at -10.
        Wait(0.02f);
        Assert.InRange(eye.position.y, 0.1f, 0.5f);
        Wait(2f);
        Assert.Equal(2.5f, eye.position.y, 2);
        Assert.Equal(-10f, eye.position.z, 3);
    }

    [Fact]
    public void FiringShootsABulletPerAngleWhileThereIsAmmo()
    {
        Load("City");
        Aim(0f, 3f);
        Fire();
        Assert.Equal(1, Count("Bullet"));
        Assert.Equal("19 / 20", Text("Ammo"));

        Key(KeyCode.Alpha4);
        // The fourth gun holds three shots of five bullets each, so four presses add 3 * 5 bullets
        // and the last press finds no ammo.
        for (int i = 0; i < 4; i++)
        {
            Fire();
        }
        Assert.Equal(1 + 3 * 5, Count("Bullet"));
        Assert.Equal("0 / 3", Text("Ammo"));
    }

    [Fact]
    public void KeysSelectUnlockedGunsOnly()
    {
        Load("City");
        Key(KeyCode.Alpha2);
        Fire();
        Assert.Equal("Love Cannon on", Sprite("Love Cannon"));
        Assert.Equal("Hugging Machine off", Sprite("Hugging Machine"));
        Assert.Equal("9 / 10", Text("Ammo"));

        GunData relay = PlayerController.playerController.FindGun("Rainbow Relay");
        // While the relay is locked, key 5 changes nothing; after Unlock the same key selects it,
        // shows 10 / 10 and gives the held gun its colour.
        relay.unlocked = false;
        Key(KeyCode.Alpha5);
        Assert.Equal("Rainbow Relay off", Sprite("Rainbow Relay"));
        Assert.Equal("9 / 10", Text("Ammo"));

        relay.Unlock();
        Key(KeyCode.Alpha5);
        Assert.Equal("Rainbow Relay on", Sprite("Rainbow Relay"));
        Assert.Equal("Love Cannon off", Sprite("Love Cannon"));
        Assert.Equal("10 / 10", Text("Ammo"));
        Assert.Equal(relay.colour, Find("Gun", "Character").GetComponent<SpriteRenderer>().color);
    }
}
