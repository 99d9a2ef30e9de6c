/*
 * Pulses the object's x and y scale between 1 and 1.05, one leg per second. The two ends swap
 * whenever progress passes 1.
 */
using UnityEngine;

public class Furniture : MonoBehaviour
{
    private float minimum = 1.0f;
    private float maximum = 1.05f;
    private float t;

    void Start() {}

    void Update() {
        transform.localScale = new Vector3(Mathf.Lerp(minimum, maximum, t), Mathf.Lerp(minimum, maximum, t), 1.0f);

        t += 1.0f * Time.deltaTime;

        if (t > 1.0f) {
            float temp = maximum;
            maximum = minimum;
            minimum = temp;

            t = 0.0f;
        }
    }
}
