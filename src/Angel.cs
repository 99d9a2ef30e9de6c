/*
 * Bobs the object a quarter unit above and below its starting height until the Doll reports four
 * keys. After that it drifts slowly up toward height 16. Each motion lerps between two stored
 * heights, and the bob swaps its two ends whenever its progress passes 1.
 */
using UnityEngine;

public class Angel : MonoBehaviour
{
    private float minimum;
    private float maximum;
    private float t;

    private float minimum0;
    private float maximum0;
    private float t0;
    private float speed0;

    private int keyNumber;

    private GameObject player;

    void Start() {
        minimum = transform.position.y;
        maximum = minimum + 0.25f;

        minimum0 = transform.position.y;
        maximum0 = 16.0f;

        speed0 = Random.Range(0.015f, 0.025f);

        player = GameObject.Find("Doll");
    }

    void Update() {
        keyNumber = player.GetComponent<DollCTRL>().keyNumber;

        if (keyNumber < 4) {
            transform.position = new Vector3(transform.position.x, Mathf.Lerp(minimum, maximum, t), transform.position.z);

            t += 1.5f * Time.deltaTime;

            if (t > 1.0f) {
                float temp = maximum;
                maximum = minimum;
                minimum = temp;

                t = 0.0f;
            }
        }
        else {
            transform.position = new Vector3(transform.position.x, Mathf.Lerp(minimum0, maximum0, t0), transform.position.z);

            // t0 is never reset, so Lerp clamps once t0 passes 1 and the object stays at 16. At
            // the random speed of 0.015 to 0.025 per second, that takes about 40 to 67 seconds.
            t0 += speed0 * Time.deltaTime;
        }
    }
}
