/*
 * Pulses the object's scale between inspector-set bounds at the given speed. When isSpace is set,
 * Space loads nextSceneName. A non-zero secToNext schedules that same load after that many
 * seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleLerp : MonoBehaviour
{
    public float minimum;
    public float maximum;
    public float t;
    public float speed;

    public bool isSpace;

    public float secToNext;

    public string nextSceneName;

    void Start() {
        
    }

    void Update() {
        transform.localScale = new Vector3(Mathf.Lerp(minimum, maximum, t), Mathf.Lerp(minimum, maximum, t), 1.0f);

        t += speed * Time.deltaTime;

        if (t > 1.0f) {
            float temp = maximum;
            maximum = minimum;
            minimum = temp;

            t = 0.0f;
        }

        if (isSpace && Input.GetKeyDown(KeyCode.Space)) {
            SceneManager.LoadScene(nextSceneName);
        }

        // Zeroing secToNext after scheduling makes Invoke run once instead of every frame. Setting
        // it to a non-zero value later schedules another load.
        if (secToNext != 0.0f) {
            Invoke("SecToNext", secToNext);
            secToNext = 0.0f;
        }
    }
    void SecToNext() {
        SceneManager.LoadScene(nextSceneName);

        // Also cancels any other pending SecToNext calls on this object.
        CancelInvoke("SecToNext");
    }
}
