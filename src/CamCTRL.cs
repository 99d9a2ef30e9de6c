/*
 * Slides the camera horizontally toward the player in FixedUpdate, using the background sprite's x
 * bounds as limits. Limit reads those bounds once in Start. Move then picks a target x and steps
 * toward it at a speed that grows with the square of the distance plus half the Doll's speed.
 */
using UnityEngine;

public class CamCTRL : MonoBehaviour
{
    private int speedFactor = 1;

    private float limitLeft;
    private float limitRight;

    private Vector3 target;

    public GameObject player;
    public GameObject bgMain;

    void Start() {
        Limit();
    }
    void FixedUpdate() {
        Move();
    }
    void Update() {
        
    }

    void Limit() {
        limitLeft = bgMain.GetComponent<SpriteRenderer>().sprite.bounds.min.x;
        limitRight = bgMain.GetComponent<SpriteRenderer>().sprite.bounds.max.x;
    }
    void Move() {
        float dis = player.transform.position.x - transform.position.x;
        float speed = player.GetComponent<DollCTRL>().speed;
        // Example: a distance of 2 and a Doll speed of 4 give (4 + 2) * 1 = 6 units per second.
        float speedSum = (dis * dis + speed / 2) * speedFactor;

        // The target follows the player whenever either the player or the camera is inside the
        // bounds. It is clamped to an edge only when both are outside.
        if (player.transform.position.x > limitLeft && player.transform.position.x < limitRight || transform.position.x > limitLeft && transform.position.x < limitRight) {
            target.x = player.transform.position.x;
        }
        else if (player.transform.position.x <= limitLeft) {
            target.x = limitLeft;
        }
        else if (player.transform.position.x >= limitRight) {
            target.x = limitRight;
        }

        if (transform.position.x != target.x) {
            target = new Vector3(target.x, transform.position.y, transform.position.z);
        
            float move = speedSum * Time.fixedDeltaTime;

            transform.position = Vector3.MoveTowards(transform.position, target, move);
        }
        else {
            // Snaps exactly onto the target once the positions match.
            transform.position = new Vector3(target.x, transform.position.y, transform.position.z);
            speedSum = 0.0f;
        }
    }
}
