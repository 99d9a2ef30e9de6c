/*
 * Runs the heart that floats 4 units above the Doll, pulses in scale and owns the light, door and
 * death flags other scripts read. Space toggles the light. While the light is off, PlayerDeath
 * fades the heart each frame, and at zero alpha it breaks, screams and loads ToSTART five seconds
 * later. With four keys and the light on, the heart grows until its scale passes 3, then ToEND
 * loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HeartCTRL : MonoBehaviour
{
    private float minimum = 1.3f;
    private float maximum = 1.35f;
    private float t;

    [HideInInspector]
    public bool death;

    [HideInInspector]
    public bool door;

    private int keyNumber;

    [HideInInspector]
    public bool lightOn = true;
    private float alpha = 1.0f;

    public GameObject player;
    public GameObject shadow;
    public Sprite[] darkLight;

    public AudioSource lullaby;
    public AudioSource fx;
    public AudioClip fxScream;
    public AudioClip fxCharge;

    [HideInInspector]
    public SpriteRenderer rend;

    public GameObject heartBreak;

    void Start() {
        rend = transform.Find("DarkLight").GetComponent<SpriteRenderer>();

        fx.PlayOneShot(fxCharge);
    }
    void FixedUpdate() {
        
    }
    void Update() {
        transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 4.0f, transform.position.z);
        // The shadow uses the heart's scale from before this frame's pulse update, so it trails
        // the heart by one frame.
        shadow.transform.localScale = new Vector3(transform.localScale.x - 0.1f, transform.localScale.y - 0.1f, shadow.transform.localScale.z);

        keyNumber = player.GetComponent<DollCTRL>().keyNumber;

        transform.localScale = new Vector3(Mathf.Lerp(minimum, maximum, t), Mathf.Lerp(minimum, maximum, t), 1.0f);

        t += 2.5f * Time.deltaTime;

        // The swap waits until t passes the larger bound, 1.35, and Lerp clamps at 1, so each
        // pulse holds briefly at its end. As the bounds grow during the ending, this hold grows
        // too.
        if (t > minimum && t > maximum) {
            float temp = maximum;
            maximum = minimum;
            minimum = temp;

            t = 0.0f;
        }

        // Toggling is blocked during a door move, after death, and once four keys are held.
        if (Input.GetKeyDown(KeyCode.Space) && !door && !death && keyNumber < 4) {
            lightOn = !lightOn;

            if (lightOn) {
                rend.sprite = darkLight[1];
                GetComponent<SpriteRenderer>().sortingOrder = 5;

                // Turning the light back on resets alpha to 1, so any fade so far is undone.
                alpha = 1.0f;
                GetComponent<SpriteRenderer>().color = new Color(127.0f / 255.0f, 127.0f / 255.0f, 127.0f / 255.0f, alpha);

                lullaby.volume = 0.5f;
                lullaby.pitch = 1.0f;

                player.GetComponent<DollCTRL>().movement = true;
                transform.Find("DarkLight").GetComponent<CircleCollider2D>().enabled = true;

                fx.Stop();
                fx.PlayOneShot(fxCharge);
            }
            else {
                rend.sprite = darkLight[0];
                GetComponent<SpriteRenderer>().sortingOrder = 9;

                // Restores the default pulse range.
                minimum = 1.3f;
                maximum = 1.35f;

                player.GetComponent<DollCTRL>().movement = false;
                transform.Find("DarkLight").GetComponent<CircleCollider2D>().enabled = false;

                fx.Play();
            }
        }

        if (lightOn) {
            // With four keys both bounds rise 0.06 per second, so the scale passes 3 after roughly
            // (3 - 1.35) / 0.06 ≈ 28 seconds, while the lullaby fades.
            if (keyNumber == 4) {
                player.GetComponent<DollCTRL>().movement = false;
                minimum += 0.06f * Time.deltaTime;
                maximum += 0.06f * Time.deltaTime;

                lullaby.volume -= 0.0175f * Time.deltaTime;
            }
        }
        else {
            // Runs every frame the light is off, so the fade continues until the light returns or
            // death is reached.
            PlayerDeath(1.0f);
        }

        if (transform.localScale.x > 3.0f && keyNumber == 4) {
            SceneManager.LoadScene("ToEND");
            return;
        }

        // At speed 1 alpha falls 0.1 per second, so a light left off breaks the heart after about
        // ten seconds. The death flag makes this block run only once.
        if (alpha <= 0.0f && !death) {
            Instantiate(heartBreak, transform.position, Quaternion.identity);

            lullaby.Stop();

            death = true;

            Invoke("NextScene", 5.0f);
            fx.Stop();
            fx.PlayOneShot(fxScream);
        }
    }

    /// <summary>
    /// The speed argument scales the lullaby fade, the pitch drop and the alpha fall. The method is
    /// meant to be called every frame while dying.
    /// </summary>
    public void PlayerDeath(float speed) {
        rend.sprite = darkLight[0];
        GetComponent<SpriteRenderer>().sortingOrder = 9;
        player.GetComponent<DollCTRL>().movement = false;
        transform.Find("DarkLight").GetComponent<CircleCollider2D>().enabled = false;

        lullaby.volume -= 0.05f * speed * Time.deltaTime;
        lullaby.pitch -= 0.05f * speed * Time.deltaTime;
        alpha -= 0.1f * speed * Time.deltaTime;
        GetComponent<SpriteRenderer>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, alpha);
    }
    void NextScene() {
        SceneManager.LoadScene("ToSTART");

        CancelInvoke("NextScene");
    }
}
