/*
 * Moves the player freely in two dimensions and pulses its scale. While no doll lies within
 * checkRadius of dollCheck, it slowly lowers the Dithering gamma, shrinks the pulse and lowers the
 * lullaby, reloading the scene once the pitch falls below 0.8.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerCTRL : MonoBehaviour
{
    public float speed = 2;
    private Vector2 moveInput;

    float minimum = 1.2f;
    float maximum = 1.25f;
    private float t = 0f;

    private bool isDoll;
    public Transform dollCheck;
    public float checkRadius;
    public LayerMask whatIsDoll;

    private Rigidbody2D rb;
    public Dithering ditheringScript;
    public AudioSource lullaby;


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        isDoll = Physics2D.OverlapCircle(dollCheck.position, checkRadius, whatIsDoll);

        moveInput.x = Input.GetAxisRaw("Horizontal");
        moveInput.y = Input.GetAxisRaw("Vertical");

        rb.velocity = new Vector2(moveInput.x * speed, moveInput.y * speed);
    }

    void Update()
    {

        transform.localScale = new Vector3(Mathf.Lerp(minimum, maximum, t), Mathf.Lerp(minimum, maximum, t), 1f);

        t += 2.5f * Time.deltaTime;
        // Passes once t exceeds the larger bound, 1.25 at first, about 0.5 s at 2.5 per second.
        if (t > minimum && t > maximum)
        {
            var temp = maximum;
            maximum = minimum;
            minimum = temp;
            t = 0f;
        }

        if( isDoll == false )
        {
            ditheringScript.gamma -= 0.01f * Time.deltaTime;

            minimum -= 0.01f * Time.deltaTime;
            maximum -= 0.01f * Time.deltaTime;

            lullaby.volume -= 0.01f * Time.deltaTime;
            lullaby.pitch -= 0.01f * Time.deltaTime;

            // Pitch drops 0.01 per second, so starting from 1 the reload comes after 20 s away
            // from the doll.
            if (lullaby.pitch < 0.8f)
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        }
        else
        {
            ditheringScript.gamma = 1f;
            // Checked before pitch is reset to 1, so the pulse bounds are restored only after time
            // spent away from the doll.
            if( lullaby.pitch < 1f )
            {
                minimum = 1.2f;
                maximum = 1.25f;
            }
            lullaby.volume = 0.25f;
            lullaby.pitch = 1f;
        }

    }
}
