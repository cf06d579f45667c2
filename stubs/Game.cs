// Stand-in for the game's own classes: only the state that the plug-in reads, set by the host.
// No game logic runs here.
using System.Runtime.CompilerServices;
using UnityEngine;

public sealed class HeroControllerStates {
    public bool isSprinting, onGround, downAttacking, isBinding, facingRight, dashing;
}
public sealed class HeroController : MonoBehaviour {
    public HeroControllerStates cState = new();
    public Rigidbody2D? rb2d;
    public float RUN_SPEED, DASH_SPEED;
    public bool IsSprintMasterActive, IsUsingQuickening;
    /// <summary>
    /// Does none of the game's movement: it is there to be patched and run each physics step.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void FixedUpdate() { }
}
public sealed class PlayerData {
    public static PlayerData? instance;
    public bool hasDash;
}
public sealed class ToolCrest {
    public bool IsEquipped;
}
public static class GlobalSettings {
    public static class Gameplay {
        public static ToolCrest? HunterCrest, HunterCrest2, HunterCrest3;
    }
}
public sealed class GameManager : MonoBehaviour {
    public static GameManager instance = null!;
    public bool isPaused;
    public bool IsGamePaused() => isPaused;
}
public sealed class GameCameras : MonoBehaviour {
    public static GameCameras instance = null!;
    public Camera? hudCamera;
}
