/*
 * Bobs the key half a unit above its starting height. Once isCheck is set and cageLock is zero,
 * the key trails the player horizontally at a speed that grows with the square of the distance,
 * and keeps its bob near the player's height.
 */
using UnityEngine;

public class Key : MonoBehaviour
{
    private int speedFactor = 1;

    public int cageLock;

    private float minimum;
    private float maximum;
    private float t;

    private Vector3 target;

    [HideInInspector]
    public bool isCheck;

    public GameObject player;

    void Start() {
        minimum = transform.position.y;
        maximum = minimum + 0.5f;
    }
    void Update() {
        transform.position = new Vector3(transform.position.x, Mathf.Lerp(minimum, maximum, t), transform.position.z);

        t += 1.5f * Time.deltaTime;

        if (t > 1.0f) {
            float temp = maximum;
            maximum = minimum;
            minimum = temp;

            t = 0.0f;
        }

        if (isCheck && cageLock == 0) {
            float dis = player.transform.position.x - transform.position.x;
            float speed = player.GetComponent<DollCTRL>().speed;
            // Example: a distance of 3 and a player speed of 2 give 9 + 1 = 10 units per second.
            float speedSum = (dis * dis + speed / 2) * speedFactor;

            // The offset is one unit times the player's x scale. A scale of 1 puts the key 1 unit
            // left of the player, and -1 puts it 1 unit right.
            target.x = player.transform.position.x - 1.0f * player.transform.localScale.x;

            if (transform.position.x != target.x) {
                target = new Vector3(target.x, transform.position.y, transform.position.z);

                float move = speedSum * Time.deltaTime;

                transform.position = Vector3.MoveTowards(transform.position, target, move);
            } else {
                transform.position = new Vector3(target.x, transform.position.y, transform.position.z);
                speedSum = 0.0f;
            }

            // Example: with the player at y 0 and the key at y 3, the gap from y 1 is 2. The bob
            // range becomes 1 to 1.5, and the key jumps into it on the next frame.
            if (Mathf.Abs(transform.position.y - (player.transform.position.y + 1.0f)) > 1.0f) {
                minimum = player.transform.position.y + 1.0f;
                maximum = minimum + 0.5f;
            }
        }
    }

    public void SelfDestroy() {
        Destroy(gameObject);
    }
}
