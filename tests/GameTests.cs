/*
 * Checks the game scripts in the start's scene, which the constructor builds fresh through Layout,
 * by feeding text lines through Frame as Main does, one 0.02 s frame per line. Assertions read the
 * static references that Example shares and count objects with With. Frame counts become time
 * through the fixed step, so 100 frames are 2 s.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using static Example;

// Each test lays the start's scene out and plays frames as a player types them, one line a frame.
public class GameTests
{
    public GameTests() => Layout();

    static void Play(params string[] lines)
    {
        foreach (var line in lines) Frame(line);
    }

    static void Play(string line, int frames) => Play(Enumerable.Repeat(line, frames).ToArray());

    static Vector3 At => player.transform.position;
    static Vector3 Velocity => player.GetComponent<Rigidbody>().linearVelocity;
    static Health VirusHealth => virus.GetComponent<Health>();

    [Fact]
    public void LookTurnsTiltsWithinClampsAndLocksCursor()
    {
        // A culture with a decimal comma checks that Frame parses "4.5" invariantly.
        CultureInfo.CurrentCulture = new("de-DE");
        Play("Mouse X=4.5", "");
        // 0.707 is sin 45°, and 0.906 and 0.985 below are sin 65° and sin 80°: the turn and tilts
        // expected from these Mouse inputs.
        Assert.Equal(0.707, cam.forward.x, 3);
        Play("Mouse Y=100", "");
        Assert.Equal(0.906, cam.forward.y, 3);
        Play("Mouse Y=-100", "");
        Assert.Equal(-0.985, cam.forward.y, 3);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void MoveAlongViewSprintTwiceAsFastAndFallBack()
    {
        Play("Mouse X=9,Mouse Y=-100");
        Play("Vertical=1", 100);
        var walk = Velocity;
        // After Mouse X=9, the walk must end more than 3 units along x with no drift along z, even
        // with the view tilted down.
        Assert.True(At.x > 3 && Math.Abs(At.z) < 0.01);
        Play("Vertical=1,LeftShift", 2);
        Assert.Equal(2 * walk.x, Velocity.x, 2);
        // Below the ground, the player must be back at its start within one frame.
        player.transform.position = new Vector3(0, -11, 0);
        Play("");
        Assert.Equal(new Vector3(0, 1, 0), At);
    }

    [Fact]
    public void JumpTwiceThenOnlyAfterLanding()
    {
        // Space on the third line jumps from the ground; the next Space in mid-air must give a
        // second jump, the one after must not, and after 100 frames back down a jump works again.
        Play("", "", "Space");
        Play("", 10);
        Assert.True(At.y > 1.5f);
        Play("Space", "");
        Assert.True(Velocity.y > 5);
        Play("", 10);
        Play("Space", "");
        Assert.True(Velocity.y < 4);
        Play("", 100);
        Play("Space", "");
        Assert.True(Velocity.y > 5);
    }

    [Fact]
    public void ShootFromSpawnPointAlongViewInEachFireMode()
    {
        Play("Vertical=1", 30);
        Play("Fire1");
        var bullet = With<Projectile>().Single().transform;
        // The spawn is one unit ahead of the camera, and the bullet flies at 20 units a second
        // along the unturned view.
        Assert.InRange(bullet.position.z - At.z, 0.8, 1);
        Assert.Equal(new Vector3(0, 0, 20), bullet.GetComponent<Rigidbody>().linearVelocity);
        Assert.Equal(Color.red, shoot.cdIndicator.color);
        Play("", "Fire1", "");
        Assert.Equal(Color.green, shoot.cdIndicator.color);

        // A second Layout resets the scene within this test; three presses of Y must bring the
        // fire mode back to Semi.
        Layout();
        Play("Y");
        Play("Fire1", 5);
        Play("Y");
        Play("Fire1", 11);
        Assert.Equal(5, With<Projectile>().Count());
        Play("Y");
        Assert.Equal(FireMode.Semi, shoot.fireMode);
    }

    [Fact]
    public void ProjectileHurtsVirusStopsOnGroundAndExpires()
    {
        Play("", "", "Fire1");
        // At 20 units a second, 30 frames carry a bullet 12 units, past the virus 10 units ahead,
        // so it has hit and is gone.
        Play("", 30);
        Assert.Equal(95, VirusHealth.cHealth);
        Assert.Empty(With<Projectile>());
        Play("Mouse Y=-100", "Fire1");
        Play("", 5);
        Assert.Equal(Vector3.zero, With<Projectile>().Single().GetComponent<Rigidbody>().linearVelocity);
        // 760 frames are 15.2 s, within which the grounded bullet must expire.
        Play("", 760);
        Assert.Empty(With<Projectile>());
    }

    [Fact]
    public void HealthDestroysEnemyAtZero()
    {
        var enemy = new GameObject("Enemy");
        var health = enemy.AddComponent<Health>();
        Play("");
        health.TakeDamage(100);
        // Removal from Engine.objects happens only at the end of a frame, so one more frame is
        // needed.
        Play("");
        Assert.DoesNotContain(enemy, Engine.objects);
    }

    [Fact]
    public void VirusEscapesNearbyWithFullHealthAtTenPercent()
    {
        Play("");
        VirusHealth.TakeDamage(85);
        Play("");
        Assert.Same(virus, With<DummyVirus>().Single());
        VirusHealth.TakeDamage(5);
        Play("", "");
        var escaped = With<DummyVirus>().Single();
        var moved = escaped.transform.position - new Vector3(0, 1, 10);
        Assert.Equal(100, escaped.GetComponent<Health>().cHealth);
        Assert.True(Math.Abs(moved.x) <= 5 && moved.y == 0 && Math.Abs(moved.z) <= 5);
    }

    [Fact]
    public void HealthBarStartsFullAndFollowsHits()
    {
        Play("");
        Assert.Equal(100, bar.value);
        VirusHealth.TakeDamage(5);
        Play("");
        Assert.Equal(95, bar.value);
    }

    [Fact]
    public void InitTagGivesPartsTheVirusTag()
    {
        Play("");
        Assert.All(virus.transform.Cast<Transform>(), part => Assert.Equal("Enemy", part.tag));
    }

    [Fact]
    public void InventoryToggledAndStartUIClosed()
    {
        Play("");
        Assert.False(inventory.gameObject.activeSelf);
        Play("Inventory");
        Assert.True(inventory.gameObject.activeSelf);
        Play("", "Inventory", "Cancel");
        Assert.False(inventory.gameObject.activeSelf);
        Assert.False(startUI.gameObject.activeSelf);
    }
}
