/*
 * Builds each scene as plain objects and wires their scripts by setting public fields directly.
 * Register maps each scene name to its builder, and Host.Load clears the old objects before
 * calling one of them. Every builder therefore starts on an empty scene, and each new GameObject
 * joins it at once. Layers, collider radii and masks set here must agree with each other; for
 * example, the doll sits on layer 8 and the doors and the Wander heart look for it with the mask 1
 * << 8.
 */
using UnityEngine;

/// <summary>
/// The scenes, built in code as the engine's scene files would build them. Art is a blank
/// placeholder sprite; sounds are named clips.
/// </summary>
public static class Scenes
{
    public static void Register() {
        // These keys are the names that SceneManager.LoadScene and the console host pass in, so a
        // title's nextSceneName must match one of them.
        Host.scenes["ToSTART"] = ToStart;
        Host.scenes["Level"] = Level;
        Host.scenes["ToEND"] = ToEnd;
        Host.scenes["Wander"] = Wander;
    }

    static void ToStart() {
        // The start title is given Space to move on and 0 seconds. The ending below gets no Space
        // and 10 seconds, which at 60 frames a second is 600 frames.
        Title("Title", "Level", true, 0);
        new GameObject("Esc").AddComponent<Esc>();
        GameObject cam = MainCamera();
        cam.AddComponent<CamRECT>();
        cam.AddComponent<FrameSET>();
    }

    static void ToEnd() {
        Title("Ending", "ToSTART", false, 10);
        new GameObject("Quit").AddComponent<Quit>();
    }

    static void Level() {
        // Made first so that it reads the light before Space puts it out.
        GameObject monster = Make("Monster", -6, -10.5f);
        // Layer 16 is the bit tested by the shadow's mask 1 << 16 below, because
        // Physics2D.OverlapCircle only finds colliders whose layer bit is set in the mask.
        monster.layer = 16;
        Circle(monster, 0.3f);

        GameObject doll = Make("Doll", 0, 0);
        doll.layer = 8;
        // The host moves each Rigidbody2D by its velocity times 0.02 on every fixed step.
        doll.AddComponent<Rigidbody2D>();
        Circle(doll, 0.1f);
        AudioSource fx = Source("FX", "Darkness");
        AudioSource lullaby = Source("Lullaby", "Lullaby");
        lullaby.volume = 0.5f;
        lullaby.Play();
        DollCTRL dollCtrl = doll.AddComponent<DollCTRL>();
        dollCtrl.fx = fx;
        dollCtrl.fxKey = Clip("Key");
        dollCtrl.shadow = Make("DollShadow", -0.25f, -0.5f);

        GameObject heart = Make("Heart", 0, 4);
        // DarkLight is a child of the heart, so setting the heart's position moves it by the same
        // offset; it gives the heart a circle of radius 5.
        Circle(Make("DarkLight", 0, 4, heart.transform), 5);
        HeartCTRL heartCtrl = heart.AddComponent<HeartCTRL>();
        heartCtrl.player = doll;
        heartCtrl.shadow = Make("HeartShadow", 0, 4);
        heartCtrl.darkLight = new[] { new Sprite { name = "Dark" }, new Sprite { name = "Light" } };
        heartCtrl.lullaby = lullaby;
        heartCtrl.fx = fx;
        heartCtrl.fxScream = Clip("Scream");
        heartCtrl.fxCharge = Clip("Charge");
        // Host.Prefab takes HeartBreak out of the scene so that it serves only as a template for
        // Instantiate; Angel and Arrow below are handled the same way.
        heartCtrl.heartBreak = Host.Prefab(Make("HeartBreak", 0, 0));

        Shadow shadow = dollCtrl.shadow.AddComponent<Shadow>();
        // The shadow checks around its own position with radius 0.5, and only against colliders on
        // layer 16.
        shadow.monsterCheck = shadow.transform;
        shadow.checkRadius = 0.5f;
        shadow.whatIsMonster = 1 << 16;
        shadow.dollCtrl = dollCtrl;
        shadow.heartCtrl = heartCtrl;

        Monster monsterCtrl = monster.AddComponent<Monster>();
        monsterCtrl.player = doll.transform;
        monsterCtrl.heartCtrl = heartCtrl;
        monsterCtrl.fx = fx;
        monsterCtrl.fxMonster = Clip("Monster");

        GameObject angel = Host.Prefab(Make("Angel", 0, 0));
        angel.AddComponent<Angel>();
        // Key n and Cage n share the number n. Key1 at x 2 goes with Cage1 at x 8 and Key2 at 4
        // with Cage2 at 6, while the last two pairs lie left of the doll's start at 0.
        float[] keyX = { 2, 4, -2, -6 };
        float[] cageX = { 8, 6, -4, -8 };
        for (int n = 1; n <= 4; n++) {
            GameObject key = Make("Key" + n, keyX[n - 1], 0);
            Circle(key, 0.5f);
            Key keyCtrl = key.AddComponent<Key>();
            keyCtrl.cageLock = n;
            keyCtrl.player = doll;

            GameObject cage = Make("Cage" + n, cageX[n - 1], 0);
            Make("Child", cageX[n - 1], 0, cage.transform);
            Make("Lock", cageX[n - 1], -0.5f, cage.transform);
            Circle(cage, 0.5f);
            Cage cageCtrl = cage.AddComponent<Cage>();
            cageCtrl.cageLock = n;
            cageCtrl.player = doll;
            cageCtrl.angel = angel;
            cageCtrl.fx = fx;
            cageCtrl.fxCage = Clip("Cage");
        }

        GameObject background = Make("Background", 0, 0);
        // The background is 20 wide and 30 tall about the origin, so its bounds run from -10 to 10
        // across and from -15 to 15 up.
        background.GetComponent<SpriteRenderer>().sprite.bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(20, 30, 0));

        GameObject cameras = new GameObject("Cameras");
        // Both cameras are made children of Cameras, so moving that one parent moves them
        // together.
        cameras.transform.position = new Vector3(0, 4.75f, -10);
        GameObject rectCamera = new GameObject("Rect Camera");
        rectCamera.transform.position = cameras.transform.position;
        rectCamera.transform.parent = cameras.transform;
        rectCamera.AddComponent<Camera>().depth = -3;
        GameObject cam = MainCamera();
        cam.transform.position = cameras.transform.position;
        cam.transform.parent = cameras.transform;
        // The host sends OnRenderImage to the enabled scripts of each enabled camera in the order
        // they were added, so the effects below run in this order.
        CamCTRL camCtrl = cam.AddComponent<CamCTRL>();
        camCtrl.player = doll;
        camCtrl.bgMain = background;
        cam.AddComponent<CamRECT>();
        cam.AddComponent<FrameSET>();
        cam.AddComponent<Dithering>();
        cam.AddComponent<Chromatic>();
        cam.AddComponent<Glitch>();
        cam.AddComponent<Doodle>();
        cam.AddComponent<Outline>();
        cam.AddComponent<Scanlines>();

        GameObject arrow = Host.Prefab(Make("Arrow", 0, 0));
        arrow.AddComponent<Arrow>();
        // DoorA at the origin and DoorB at y -10 each name the other as next door; only DoorA also
        // gets a teleport target, at (-7, 0).
        Door doorA = MakeDoor("DoorA", 0, 0, doll, cameras, arrow);
        Door doorB = MakeDoor("DoorB", 0, -10, doll, cameras, arrow);
        doorA.nextDoor = doorB.transform;
        doorA.teleport = new GameObject("Teleport").transform;
        doorA.teleport.position = new Vector3(-7, 0, 0);
        doorB.nextDoor = doorA.transform;

        Make("Furniture", 3, 0.5f).AddComponent<Furniture>();
        new GameObject("Esc").AddComponent<Esc>();
    }

    static void Wander() {
        GameObject doll = Make("Doll", 0, 0);
        doll.layer = 8;
        Circle(doll, 0.5f);
        GameObject heart = Make("Heart", 0, 0);
        heart.AddComponent<Rigidbody2D>();
        AudioSource lullaby = Source("Lullaby", "Lullaby");
        lullaby.volume = 0.25f;
        lullaby.Play();
        PlayerCTRL playerCtrl = heart.AddComponent<PlayerCTRL>();
        playerCtrl.dollCheck = heart.transform;
        playerCtrl.checkRadius = 0.5f;
        playerCtrl.whatIsDoll = 1 << 8;
        playerCtrl.ditheringScript = MainCamera().AddComponent<Dithering>();
        playerCtrl.lullaby = lullaby;
    }

    static GameObject Make(string name, float x, float y, Transform parent = null) {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        g.transform.parent = parent;
        g.AddComponent<SpriteRenderer>().sprite = new Sprite();
        return g;
    }

    static void Circle(GameObject g, float radius) {
        g.AddComponent<CircleCollider2D>().radius = radius;
    }

    static AudioClip Clip(string name) {
        return new AudioClip { name = name };
    }

    static AudioSource Source(string name, string clip) {
        AudioSource source = new GameObject(name).AddComponent<AudioSource>();
        source.clip = Clip(clip);
        return source;
    }

    static GameObject MainCamera() {
        GameObject cam = new GameObject("Main Camera");
        // Camera.main is a plain static here, so the last camera made wins; Host.Load resets it to
        // null before building.
        Camera.main = cam.AddComponent<Camera>();
        return cam;
    }

    static void Title(string name, string next, bool isSpace, float secToNext) {
        TitleLerp title = Make(name, 0, 0).AddComponent<TitleLerp>();
        title.minimum = 1.0f;
        title.maximum = 1.1f;
        title.speed = 1.0f;
        title.isSpace = isSpace;
        title.secToNext = secToNext;
        title.nextSceneName = next;
    }

    static Door MakeDoor(string name, float x, float y, GameObject doll, GameObject cameras, GameObject arrow) {
        Door door = Make(name, x, y).AddComponent<Door>();
        door.dollCheck = door.transform;
        door.checkRadius = 0.5f;
        door.whatIsDoll = 1 << 8;
        door.player = doll.transform;
        door.cameras = cameras.transform;
        door.arrow = arrow;
        return door;
    }
}
