/*
 * Drives the example scenes through the host frame by frame and checks what a player would see:
 * positions, scales, flags on scripts, sounds played and scenes loaded. Every test starts with
 * Load, which registers the scenes, sets the frame rate to 60 and clears the sound and load logs,
 * so frame counts read as sixtieths of a second. The host, screen and time are static and shared
 * between tests, so a test that changes the screen mode or the quit flag puts it back. Run holds
 * its keys for every frame of the batch, and a key reads as newly pressed only on the first of
 * them. That is why some tests run an empty frame between two presses of Space.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static UnityEngine.KeyCode;

/// <summary>One test a job of the game, through the example's scenes, then the rules they rest on.</summary>
public class JobTests
{
    static void Load(string scene) {
        Scenes.Register();
        Application.targetFrameRate = 60;
        Host.Load(scene);
        Host.sounds.Clear();
        Host.loaded.Clear();
    }

    static void Run(int frames, params KeyCode[] keys) {
        Host.keys = new HashSet<KeyCode>(keys);
        for (int i = 0; i < frames; i++) {
            Host.Frame();
        }
    }

    /// <summary>
    /// GameObject.Find gives null once an object has been removed from the scene, so tests use it
    /// to check for removal; Find&lt;T&gt; on such a name would throw.
    /// </summary>
    static T Find<T>(string name) {
        return GameObject.Find(name).GetComponent<T>();
    }

    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void DollWalksSwaysAndKeepsHerShadow() {
        Load("Level");
        Transform doll = GameObject.Find("Doll").transform;
        Transform shadow = GameObject.Find("DollShadow").transform;

        Run(30, RightArrow);
        Assert.True(doll.position.x > 0.5f);
        Assert.Equal(1, doll.localScale.x);
        Assert.NotEqual(0, doll.eulerAngles.z);
        // The doll starts at x 0 and her shadow at -0.25, so this expects the shadow to keep that
        // offset as she walks.
        Assert.Equal(doll.position.x - 0.25f, shadow.position.x);
        Run(5, LeftArrow);
        Assert.Equal(-1, doll.localScale.x);
        Assert.Equal(-1, shadow.localScale.x);
        Run(1, LeftArrow);
        Assert.Equal(-1, shadow.localScale.x);

        // With movement cleared, holding Left must leave her where she is.
        Find<DollCTRL>("Doll").movement = false;
        float x = doll.position.x;
        Run(10, LeftArrow);
        Assert.Equal(x, doll.position.x);
    }

    [Fact]
    public void KeyOpensOnlyTheCageOfItsNumber() {
        Load("Level");
        DollCTRL doll = Find<DollCTRL>("Doll");

        Run(140, RightArrow);
        Assert.Equal(1, doll.cageLock);
        Assert.True(GameObject.Find("Key1").transform.position.x < doll.transform.position.x);
        Assert.False(Find<Key>("Key2").isCheck);

        Run(100, RightArrow);
        Assert.Equal(2, Find<Cage>("Cage2").cageLock);
        Assert.Equal(0, Find<Cage>("Cage1").cageLock);
        Assert.Equal(1, doll.keyNumber);
        Assert.Null(GameObject.Find("Key1"));

        Run(240);
        Assert.Null(GameObject.Find("Cage1"));
        Assert.NotNull(GameObject.Find("Angel"));
        Assert.Contains("Cage", Host.sounds);
        Assert.True(doll.movement);
    }

    [Fact]
    public void AngelsBobThenRiseOnceFourCagesAreOpen() {
        Load("Level");
        Run(240, RightArrow);
        Run(240);
        Transform angel = GameObject.Find("Angel").transform;
        float y = angel.position.y;

        Run(20);
        Assert.NotEqual(y, angel.position.y);
        Assert.True(angel.position.y <= 0.25f);
        Find<DollCTRL>("Doll").keyNumber = 4;
        Run(600);
        Assert.True(angel.position.y > 1);
    }

    [Fact]
    public void HeartLightGoesOutAndBackThenTheHeartBreaks() {
        Load("Level");
        HeartCTRL heart = Find<HeartCTRL>("Heart");
        DollCTRL doll = Find<DollCTRL>("Doll");

        Run(20);
        Assert.Equal(4, heart.transform.position.y - doll.transform.position.y);
        Assert.InRange(heart.transform.localScale.x, 1.3f, 1.35f);
        Run(1, Space);
        Assert.False(heart.lightOn);
        Assert.False(doll.movement);
        Run(1);
        Run(1, Space);
        Assert.True(heart.lightOn);
        Assert.True(doll.movement);

        Run(1);
        Run(1, Space);
        Run(620);
        Assert.True(heart.death);
        Assert.Contains("Scream", Host.sounds);
        Assert.NotNull(GameObject.Find("HeartBreak"));
        Run(1);
        Run(1, Space);
        Assert.False(heart.lightOn);
        Run(300);
        Assert.Equal("ToSTART", Scene);
    }

    [Fact]
    public void FourKeysGrowTheHeartIntoTheEnding() {
        Load("Level");
        HeartCTRL heart = Find<HeartCTRL>("Heart");
        Find<DollCTRL>("Doll").keyNumber = 4;

        Run(1, Space);
        Assert.True(heart.lightOn);
        Run(1000);
        Assert.True(heart.transform.localScale.x > 1.8f);
        Run(800);
        Assert.Contains("ToEND", Host.loaded);
    }

    [Fact]
    public void DoorSendsDollAndCamerasToTheNextDoor() {
        Load("Level");
        HeartCTRL heart = Find<HeartCTRL>("Heart");
        DollCTRL doll = Find<DollCTRL>("Doll");
        Camera rectCamera = Find<Camera>("Rect Camera");

        Run(2);
        Assert.Equal(-1.1f, GameObject.Find("Arrow").transform.position.y, 1);
        Run(1, UpArrow);
        // DoorB is at y -10 and Cameras start 4.75 above the doll, so after the jump they should
        // be at -10 + 4.75 = -5.25.
        Assert.Equal(-10, doll.transform.position.y);
        Assert.Equal(-5.25f, GameObject.Find("Cameras").transform.position.y);
        Assert.Equal(0, rectCamera.depth);
        Assert.False(doll.movement);
        Run(1, Space);
        Assert.True(heart.lightOn);

        Run(95);
        Assert.Equal(-3, rectCamera.depth);
        Assert.True(doll.movement);
    }

    [Fact]
    public void DoorsTeleportWithAKeyAndIgnoreUpWithoutOneOrInTheDark() {
        Load("Level");
        DollCTRL doll = Find<DollCTRL>("Doll");
        Transform t = doll.transform;

        Run(1, Space);
        Run(1, UpArrow);
        Assert.Equal(0, t.position.y);

        Run(1, Space);
        Run(1);
        doll.cageLock = 1;
        // Giving the doll cage lock 1 directly lets DoorA act, and its teleport point is at x -7.
        Run(1, UpArrow);
        Assert.Equal(-7, t.position.x);

        Run(100);
        t.position = GameObject.Find("DoorB").transform.position;
        Run(2);
        Run(1, UpArrow);
        Assert.Equal(-10, t.position.y);
        Assert.True(doll.movement);
    }

    [Fact]
    public void MonsterIsHarmlessInTheLightAndKillsInTheDark() {
        Load("Level");
        HeartCTRL heart = Find<HeartCTRL>("Heart");
        Run(2);
        Run(1, UpArrow);
        Run(100);
        Transform monster = GameObject.Find("Monster").transform;
        Assert.Contains("Monster", Host.sounds);
        Assert.True(monster.position.x > -6);

        Run(590);
        Assert.True(monster.position.x > 1);
        // Layer 17 is outside the shadow's mask 1 << 16, so the shadow's check no longer finds the
        // monster.
        Assert.Equal(17, monster.gameObject.layer);
        Assert.False(heart.death);

        Run(1, Space);
        Assert.True(monster.localScale.x < 0);
        Run(150);
        Assert.Null(GameObject.Find("Monster"));
        Run(450);
        Assert.True(heart.death);
        Assert.Contains("ToSTART", Host.loaded);
    }

    [Fact]
    public void CameraFollowsTheDollInsideTheBackground() {
        Load("Level");
        Transform cam = Camera.main.transform;

        Run(60, RightArrow);
        Assert.True(cam.position.x > 1);
        GameObject.Find("Doll").transform.position = new Vector3(15, 0, 0);
        Run(300);
        // The background's bounds end at x 10, and the camera is expected to stop there even
        // though the doll stands at 15.
        Assert.Equal(10, cam.position.x);
    }

    [Fact]
    public void ViewIsFitTo16By9AndTabTogglesFullScreen() {
        Screen.fullScreen = false;
        Load("ToSTART");

        Run(1);
        Rect rect = Camera.main.rect;
        // A 1024 by 768 window shown at 16:9 across its full width needs 1024 × 9/16 = 576 rows.
        // That is 0.75 of 768, leaving 0.125 above and below.
        Assert.Equal(new[] { 0, 0.125f, 1, 0.75f }, new[] { rect.x, rect.y, rect.width, rect.height }, (a, b) => Mathf.Abs(a - b) < 0.001f);
        Assert.False(Cursor.visible);
        Run(1, Tab);
        rect = Camera.main.rect;
        Assert.True(Screen.fullScreen);
        // Full screen is 2560 by 1080, and 16:9 at full height needs 1080 × 16/9 = 1920 columns.
        // That is 0.75 of 2560, leaving 0.125 on each side.
        Assert.Equal(new[] { 0.125f, 0, 0.75f, 1 }, new[] { rect.x, rect.y, rect.width, rect.height }, (a, b) => Mathf.Abs(a - b) < 0.001f);
        Screen.fullScreen = false;
    }

    [Fact]
    public void FrameRateIsSixtyWithVSyncOff() {
        Load("ToSTART");
        // Load set 60 itself, so both values are reset here. After one frame they can only be 60
        // and 0 again if a script in the scene sets them. The host computes deltaTime after
        // calling Start, so it already reads 1/60.
        Application.targetFrameRate = -1;
        QualitySettings.vSyncCount = 1;

        Run(1);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(1.0f / 60, Time.deltaTime);
    }

    [Fact]
    public void TitlePulsesAndMovesOnBySpaceOrByTime() {
        Load("ToSTART");
        Transform title = GameObject.Find("Title").transform;

        Run(30);
        Assert.True(title.localScale.x > 1);
        Run(1, Space);
        Assert.Equal("Level", Scene);

        Load("ToEND");
        // 590 frames at 60 is about 9.83 seconds, under the 10 the ending title is given; 20 more
        // frames pass it.
        Run(590);
        Assert.Equal("ToEND", Scene);
        Run(20);
        Assert.Equal("ToSTART", Scene);
    }

    [Fact]
    public void EscapeQuitsButLeavesTheEndingForTheStart() {
        Load("Level");
        Run(1, Escape);
        Assert.True(Host.quit);
        Host.quit = false;

        Load("ToEND");
        Run(1);
        Run(1, Escape);
        Assert.Equal("ToSTART", Scene);
    }

    [Fact]
    public void EffectsHandTheirValuesToTheirMaterials() {
        Load("Level");
        Run(1);
        foreach (MonoBehaviour effect in new MonoBehaviour[] { Camera.main.GetComponent<Dithering>(), Camera.main.GetComponent<Chromatic>(), Camera.main.GetComponent<Glitch>(), Camera.main.GetComponent<Doodle>(), Camera.main.GetComponent<Outline>(), Camera.main.GetComponent<Scanlines>() }) {
            Assert.Equal("Hidden/" + effect.GetType().Name, Material(effect).shader.name);
        }
        Assert.Equal(DepthTextureMode.DepthNormals, Camera.main.depthTextureMode);
        Assert.Equal(6, Material(Camera.main.GetComponent<Outline>()).values.Count);

        Glitch glitch = Camera.main.GetComponent<Glitch>();
        Run(1, Return);
        // In the next batch Return is still held from this one, so only Right is newly pressed
        // there.
        Assert.Equal(0.025f, ((Vector2)Material(glitch).values["_VerticalJump"]).x);
        Run(1, Return, RightArrow);
        Assert.Equal(0.25f, glitch.scanLineJitter);
        Assert.Equal(0, ((Vector2)Material(glitch).values["_VerticalJump"]).x);
    }

    /// <summary>
    /// Reads the private _mat field each effect keeps; this throws if an effect names its material
    /// otherwise.
    /// </summary>
    static Material Material(MonoBehaviour effect) {
        return (Material)effect.GetType().GetField("_mat", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(effect);
    }

    [Fact]
    public void WanderingHeartDarkensAwayFromTheDollAndIsRestoredBesideHer() {
        Load("Wander");
        Dithering dithering = Camera.main.GetComponent<Dithering>();
        AudioSource lullaby = Find<AudioSource>("Lullaby");

        Run(90, RightArrow);
        Run(60);
        Assert.True(dithering.gamma < 1);
        Assert.True(lullaby.pitch < 1);
        Assert.True(lullaby.volume < 0.25f);
        Run(90, LeftArrow);
        Assert.Equal(1, dithering.gamma);
        Assert.Equal(1, lullaby.pitch);
        Assert.Equal(0.25f, lullaby.volume);
    }

    [Fact]
    public void WanderingHeartRestartsOnlyWhenThePitchFallsBelowPointEight() {
        Load("Wander");
        // 1300 frames is about 21.7 seconds. Standing still must not reload the scene, while the
        // same wait after walking away must.
        Run(1300);
        Assert.Empty(Host.loaded);
        Run(90, RightArrow);
        Run(1300);
        Assert.Contains("Wander", Host.loaded);
    }

    [Fact]
    public void FurnitureBreathes() {
        Load("Level");
        Run(30);
        Assert.InRange(GameObject.Find("Furniture").transform.localScale.x, 1.01f, 1.05f);
    }
}
