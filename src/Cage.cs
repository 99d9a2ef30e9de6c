/*
 * Rocks the cage about the z axis between -1.5 and 1.5 degrees, starting at a random phase. Once
 * cageLock drops to zero it fades the cage, Child and Lock sprites and holds the Doll still. When
 * the fade is nearly done it spawns the angel at Child's position, frees the Doll, plays the cage
 * sound and destroys itself.
 */
using UnityEngine;

public class Cage : MonoBehaviour
{
    public int cageLock;

    private float minimum = -1.5f;
    private float maximum = 1.5f;
    private float t;

    private float alpha = 1.0f;

    public GameObject player;
    public GameObject angel;

    public AudioSource fx;
    public AudioClip fxCage;

    void Start() {
        t = Random.Range(0.0f, 2.0f);
    }

    void Update() {
        transform.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(minimum, maximum, t));

        t += 1.5f * Time.deltaTime;

        // The swap waits until t exceeds the larger bound, 1.5, rather than 1. Lerp clamps t at 1,
        // so the cage holds each extreme for about a third of a second. A random start above 1.5
        // swaps on the first frame.
        if (t > minimum && t > maximum) {
            float temp = maximum;
            maximum = minimum;
            minimum = temp;

            t = 0.0f;
        }

        if (cageLock == 0) {
            alpha -= 0.25f * Time.deltaTime;
        
            GetComponent<SpriteRenderer>().color = new Color(14.0f / 255.0f, 14.0f / 255.0f, 14.0f / 255.0f, alpha);
            transform.Find("Child").GetComponent<SpriteRenderer>().color = new Color(170.0f / 255.0f, 170.0f / 255.0f, 170.0f / 255.0f, alpha);
            transform.Find("Lock").GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, alpha);
            player.GetComponent<DollCTRL>().movement = false;

            // Alpha falls 0.25 per second from 1, so it goes below 0.25 after about three seconds.
            if (alpha < 0.25f) {
                Instantiate(angel, transform.Find("Child").transform.position, Quaternion.identity);
                player.GetComponent<DollCTRL>().movement = true;
                fx.PlayOneShot(fxCage);

                Destroy(gameObject);
            }
        }
    }
}
