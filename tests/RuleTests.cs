/*
 * Plays each of the five levels through Drive.Play and checks what the level's mode sets up at
 * start: owned and held weapons, shown controls, camera range, health and spawned objects. It also
 * checks how saved progress moves when a level is completed. Play wipes PlayerPrefs and then runs
 * the optional settings, so purchases or progress are seeded before the game scene reads them.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Drive;

// The rules that the jobs rest on: each level mode, owned weapons, progress at the last level.
public class RuleTests
{
    [Fact]
    public void Sniper_mode_and_low_health()
    {
        // Level 02 hides the joystick and gives and holds the sniper. It sets both cameras' far
        // clip to 200 and starts at 10 health with the health-pack button and regeneration on.
        var gm = Play("02");
        Assert.False(gm.joystick.activeSelf);
        Assert.True(gm.fireButton.activeSelf);
        Assert.False(gm.gunReloadButton.activeSelf);
        Assert.Same(Weapon(gm.sniper), Slots.CurrentWeaponBehaviorComponent);
        Assert.True(Weapon(gm.sniper).haveWeapon);
        Assert.Equal(200, gm.cam.GetComponent<Camera>().farClipPlane);
        Assert.Equal(200, gm.camWeapon.GetComponent<Camera>().farClipPlane);
        Assert.False(Fps.autoFire);
        Assert.Equal(10, Fps.hitPoints);
        Assert.True(gm.healthPackButton.activeSelf);
        Assert.True(Fps.regenerateHealth);
    }

    [Fact]
    public void Premium_weapon_mode_gives_one_of_three_and_escape_mode_spawns_the_escape_point()
    {
        var gm = Play("03");
        Assert.False(Weapon(gm.m4).haveWeapon);
        // Level 03 grants exactly one of shotgun, MP5 or AK47, so the test checks the count rather
        // than which one.
        var premium = new[] { gm.shootGun, gm.mp5, gm.ak47 }.Where(w => Weapon(w).haveWeapon).ToArray();
        Assert.Single(premium);
        Assert.Same(Weapon(premium[0]), Slots.CurrentWeaponBehaviorComponent);
        Assert.Equal(1, Clones("EscapePoint"));
    }

    [Fact]
    public void Grenade_mode_gives_100_grenades_and_no_m4()
    {
        var gm = Play("04");
        Assert.False(Weapon(gm.m4).haveWeapon);
        Assert.False(Fps.autoFire);
        Assert.Equal(100, Weapon(gm.grenade).ammo);
    }

    [Fact]
    public void No_weapons_mode_starts_empty_handed()
    {
        var gm = Play("05");
        Assert.False(Weapon(gm.m4).haveWeapon);
        // firstWeapon 0 makes the first child under FPS Weapons the held slot.
        Assert.Equal(0, Slots.firstWeapon);
        Assert.Same(Weapon(gm.player.transform.Find("FPS Weapons").GetChild(0).gameObject), Slots.CurrentWeaponBehaviorComponent);
    }

    [Fact]
    public void Owned_weapons_come_from_the_product_flags_and_show_the_reload_button()
    {
        var gm = Play("01", () => PlayerPrefs.SetInt(StaticKey.Product_MP5, 1));
        // Only the MP5 flag is seeded, so only the MP5 is owned, and owning it shows the reload
        // button.
        Assert.Equal(new[] { false, true, false }, new[] { gm.shootGun, gm.mp5, gm.ak47 }.Select(w => Weapon(w).haveWeapon));
        Assert.True(gm.gunReloadButton.activeSelf);
    }

    [Fact]
    public void Replaying_an_earlier_level_keeps_later_progress()
    {
        var gm = Play("03", () => PlayerPrefs.SetInt(StaticKey.LevelCompleteByUser, 4));
        Do("touch FPS Player EscapePoint(Clone)");
        Do("wait 2.1");
        Assert.True(gm.levelCompleteScreen.activeSelf);
        // Completing 03 with saved progress 4 leaves 4, so progress only rises.
        Assert.Equal(4, PlayerPrefs.GetInt(StaticKey.LevelCompleteByUser));
    }

    [Fact]
    public void Last_level_saves_no_progress_and_replays_on_next()
    {
        var gm = Play("05");
        Do("wait 1");
        Do("touch FPS Player EscapePoint(Clone)");
        Do("wait 2.1");
        Assert.True(gm.levelCompleteScreen.activeSelf);
        // On the fifth level, progress stays 0 and NextLevel keeps "05".
        Assert.Equal(0, PlayerPrefs.GetInt(StaticKey.LevelCompleteByUser));
        Do("GameManager NextLevel");
        Assert.Equal("05", PlayerPrefs.GetString(StaticKey.LevelToPlay));
    }
}
