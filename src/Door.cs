/*
 * Lets the Doll use a door when it stands inside a check circle, the heart light is on and the
 * player is not dead. It shows an arrow prompt while these hold. A Vertical press moves the player
 * and the camera rig to nextDoor when cageLock is zero, or to teleport otherwise if one is set.
 * During the move it raises the Rect Camera, sets the heart's door flag and freezes the Doll.
 * LightOn undoes these 1.5 seconds later.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    private bool isDoll;
    public Transform dollCheck;
    public float checkRadius;
    public LayerMask whatIsDoll;

    private int cageLock;

    public Transform nextDoor;
    public Transform teleport;
    public Transform player;
    public Transform cameras;

    private HeartCTRL heartCtrl;

    public GameObject arrow;
    private GameObject arrowPref;

    void Start() {
        heartCtrl = GameObject.Find("Heart").GetComponent<HeartCTRL>();
    }

    void FixedUpdate() {
        // The overlap test runs in the physics step, and Update reads the stored result.
        isDoll = Physics2D.OverlapCircle(dollCheck.position, checkRadius, whatIsDoll);
    }

    void Update() {
        cageLock = player.gameObject.GetComponent<DollCTRL>().cageLock;

        if (isDoll && heartCtrl.lightOn && !heartCtrl.death) {
            // cageLock is read from the Doll each frame. Zero sends the player to nextDoor, and
            // any other value sends it to teleport, which is skipped if teleport is unassigned.
            if (cageLock == 0) {
                if (Input.GetButtonDown("Vertical")) {
                    // Depth 0 makes the Rect Camera render after cameras with lower depth during
                    // the move. LightOn sets it back to -3.
                    cameras.Find("Rect Camera").GetComponent<Camera>().depth = 0;

                    player.position = nextDoor.position;
                    // The camera rig is placed 4.75 units above the destination and keeps its own
                    // z.
                    cameras.position = new Vector3(nextDoor.position.x, nextDoor.position.y + 4.75f, cameras.position.z);

                    // While the door flag is set, HeartCTRL ignores Space, so the light can't be
                    // toggled mid-transition.
                    heartCtrl.door = true;
                    player.gameObject.GetComponent<DollCTRL>().movement = false;

                    if (arrowPref != null) {
                        Destroy(arrowPref);
                    }

                    Invoke("LightOn", 1.5f);
                }

                // The arrow is created once and kept while the conditions hold. It sits 1.1 units
                // below the check point and is destroyed when the Doll leaves or the light goes
                // out.
                if (arrowPref == null) {
                    arrowPref = Instantiate(arrow, new Vector3(dollCheck.position.x, dollCheck.position.y - 1.1f, arrow.transform.position.z), Quaternion.identity);
                }
            }
            else if (teleport != null) {
                if (Input.GetButtonDown("Vertical")) {
                    cameras.Find("Rect Camera").GetComponent<Camera>().depth = 0;

                    player.position = teleport.position;
                    cameras.position = new Vector3(teleport.position.x, teleport.position.y + 4.75f, cameras.position.z);

                    heartCtrl.door = true;
                    player.gameObject.GetComponent<DollCTRL>().movement = false;

                    if (arrowPref != null) {
                        Destroy(arrowPref);
                    }
                    Invoke("LightOn", 1.5f);
                }

                if (arrowPref == null) {
                    arrowPref = Instantiate(arrow, new Vector3(dollCheck.position.x, dollCheck.position.y - 1.1f, arrow.transform.position.z), Quaternion.identity);
                }
            }
        }
        else {
            if (arrowPref != null) {
                Destroy(arrowPref);
            }
        }
    }

    void LightOn() {
        cameras.Find("Rect Camera").GetComponent<Camera>().depth = -3;
        heartCtrl.door = false;
        player.gameObject.GetComponent<DollCTRL>().movement = true;

        // Also cancels any other pending LightOn calls on this object.
        CancelInvoke("LightOn");
    }
}
