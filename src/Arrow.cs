/*
 * Bobs the object between its starting height and 0.2 units above it. Progress rises 1.5 per
 * second, so each leg takes about two thirds of a second before the ends swap.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    private float minimum;
    private float maximum;
    private float t;

    void Start() {
        minimum = transform.position.y;
        maximum = minimum + 0.2f;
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
    }
}
