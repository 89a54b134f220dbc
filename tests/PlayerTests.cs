/*
 * Places a Player-tagged object with PlayerStats beside a MENU_GameHUD in play mode and checks how
 * the player's components work with the HUD and with each other. Movement applies an input value
 * on every frame until that value is zero. Unlocking an ability sets a PlayerStats flag and turns
 * the matching HUD icon white. Damage updates the HUD health and reloads the scene at zero. Masks
 * go on only once unlocked, and a door opens only for a player who holds its ability.
 */
using System.Linq;
using UnityEditor;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The player, a HUD and a door, as the gameplay scene holds them.
/// </summary>
public class PlayerTests : EditorTest
{
    private readonly GameObject player;
    private readonly PlayerStats stats;

    public PlayerTests()
    {
        EditorApplication.isPlaying = true;
        new GameObject("HUD").AddComponent<MENU_GameHUD>();
        player = new GameObject("Player") { tag = "Player" };
        stats = player.AddComponent<PlayerStats>();
    }

    [Fact]
    public void MoveMovesThePlayerEachFrameUntilItsValueIsZero()
    {
        var movement = player.AddComponent<PlayerMovement>();
        // The player moves along (1, -0.5), so after ten frames y should be -0.5 times x, to four
        // decimal places.
        movement.Move(new InputAction.CallbackContext(new Vector2(1f, -0.5f)));
        Frames(10);
        Vector3 moved = player.transform.position;

        Assert.True(moved.x > 0f);
        Assert.Equal(-0.5f * moved.x, moved.y, 4);
        // A zero value stops movement: after ten more frames the position equals the recorded one.
        movement.Move(new InputAction.CallbackContext(Vector2.zero));
        Frames(10);
        Assert.Equal(moved, player.transform.position);
    }

    [Fact]
    public void UnlockingAnAbilitySetsItsFlagAndHudIconAndOtherIdsDoNothing()
    {
        Color locked = MENU_GameHUD.GetMaskIconImage(0).color;
        // Ids 1 to 4 map to flags 1 to 4 and to HUD icons 0 to 3, so id 3 sets ability3_unlocked
        // and turns icon 2 white; ids 0 and 5 are out of range and change nothing.
        stats.UnlockPlayerAbility(0);
        stats.UnlockPlayerAbility(5);
        stats.UnlockPlayerAbility(3);

        Assert.Equal(new[] { false, false, true, false },
            new[] { stats.ability1_unlocked, stats.ability2_unlocked, stats.ability3_unlocked, stats.ability4_unlocked });
        Assert.Equal(new[] { locked, locked, Color.white, locked },
            Enumerable.Range(0, 4).Select(i => MENU_GameHUD.GetMaskIconImage(i).color));
    }

    [Fact]
    public void DamageShowsOnTheHudAndLethalDamageReloadsTheScene()
    {
        Scene scene = SceneManager.GetActiveScene();
        stats.ApplyHealthDamage(30);
        // 30 damage shows as 0.7 on the HUD, a fraction of a 100 maximum, and the scene stays; 70
        // more brings health to 0.
        Assert.Equal(0.7f, MENU_GameHUD.StaticHudHealth, 4);
        Assert.Same(scene, SceneManager.GetActiveScene());

        stats.ApplyHealthDamage(70);
        Assert.Equal(0f, MENU_GameHUD.StaticHudHealth);
        // Lethal damage loads a fresh instance of the same scene, so the Scene value differs while
        // its name matches; the old player is destroyed, which Unity's == null override reports.
        Assert.NotSame(scene, SceneManager.GetActiveScene());
        Assert.Equal(scene.name, SceneManager.GetActiveScene().name);
        Assert.True(player == null);
    }

    [Fact]
    public void OnlyAnUnlockedMaskGoesOnAndTheOthersComeOff()
    {
        var mask1 = player.AddComponent<Mask1_Script>();
        var mask2 = player.AddComponent<Mask2_Script>();
        var mask3 = player.AddComponent<Mask3_Script>();
        var mask4 = player.AddComponent<Mask4_Script>();
        bool[] Worn() => new[] { mask1.isEnabledAbility, mask2.isEnabledAbility, mask3.isEnabledAbility, mask4.isEnabledAbility };

        // Activating mask 1 before its ability is unlocked puts nothing on.
        stats.ActivateMask(1);
        Assert.Equal(new[] { false, false, false, false }, Worn());
        stats.UnlockPlayerAbility(1);
        stats.UnlockPlayerAbility(4);
        stats.ActivateMask(1);
        Assert.Equal(new[] { true, false, false, false }, Worn());
        // Putting on mask 4 takes mask 1 off, so at most one mask is worn; asking for locked mask
        // 2 leaves mask 4 on.
        stats.ActivateMask(4);
        Assert.Equal(new[] { false, false, false, true }, Worn());
        stats.ActivateMask(2);
        Assert.Equal(new[] { false, false, false, true }, Worn());
    }

    [Fact]
    public void DoorOpensOnlyWithItsAbilityAndItsColliderFollowsTheAnimationsEnd()
    {
        var door = new GameObject("Door").AddComponent<OneTileDoor>();
        door.doorAbilityRequirement = 2;
        door.gameObject.AddComponent<Animator>();
        var doorCollider = door.gameObject.AddComponent<Collider2D>();
        // Touch sends a collision from the player, then the animation-end callback with the
        // argument "finished".
        void Touch()
        {
            door.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = player });
            door.gameObject.SendMessage("FinishedDoorOpening", "finished");
        }

        stats.UnlockPlayerAbility(1);
        // With only ability 1, the door that requires ability 2 stays shut and keeps its collider
        // enabled.
        Touch();
        Assert.True(doorCollider.enabled);
        stats.UnlockPlayerAbility(2);
        Touch();
        Assert.False(doorCollider.enabled);
        // OpenDoor(false) followed by the end callback enables the collider again.
        door.OpenDoor(false);
        door.FinishedDoorOpening("finished");
        Assert.True(doorCollider.enabled);
    }
}
