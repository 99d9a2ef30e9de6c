/*
 * Walks a doll left and right, tilts it back and forth while it moves, and keeps a shadow object
 * under it. It also carries one key at a time to the cage with the matching cageLock. FixedUpdate
 * sets the velocity and facing, and Update reads that velocity to choose between the tilt and an
 * upright reset.
 */
using UnityEngine;

public class DollCTRL : MonoBehaviour
{
    public float speed = 2;
    private float moveInput;
    /// <summary>
    /// When false, velocity is zeroed but moveInput keeps its last value, so the facing set below
    /// does not change.
    /// </summary>
    [HideInInspector] public bool movement = true;

    float minimum = -2.5f;
    float maximum = 2.5f;
    float t = 0.5f;

    /// <summary>
    /// Zero means no key is carried; otherwise it holds the lock number taken from the carried key.
    /// </summary>
    [HideInInspector] public int cageLock;
    public GameObject shadow;
    GameObject checkedKey;
    [HideInInspector] public int keyNumber;

    private Rigidbody2D rb;
    public AudioSource fx;
    public AudioClip fxKey;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if (movement)
        {
            moveInput = Input.GetAxisRaw("Horizontal");
            rb.velocity = new Vector2(moveInput * speed, rb.velocity.y);
        }
        else
        {
            rb.velocity = Vector2.zero;
        }

        if (moveInput != 0f) { transform.localScale = new Vector3(moveInput, 1f, 1f); }
    }

    void Update()
    {
        // The shadow sits 0.5 below the doll and 0.25 toward the side opposite its facing, and its
        // x scale takes the sign of the doll's x scale.
        shadow.transform.position = new Vector3(transform.position.x - 0.25f * transform.localScale.x, transform.position.y - 0.5f, transform.position.z);
        shadow.transform.rotation = transform.rotation;
        shadow.transform.localScale = new Vector3(Mathf.Abs(shadow.transform.localScale.x) * transform.localScale.x, shadow.transform.localScale.y, shadow.transform.localScale.z);

        if ( rb.velocity.x != 0f )
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Lerp(minimum, maximum, t)));

            // Mathf.Lerp clamps t to 0..1, so the tilt reaches its end angle once t hits 1 and
            // holds it until t passes 2.5, the larger bound; then the ends swap and t restarts at
            // 0.
            t += 5f * Time.deltaTime;
            if(t>minimum && t> maximum)
            {
                var temp = maximum;
                maximum = minimum;
                minimum = temp;
                t = 0f;
            }

        }
        else
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

            minimum = -2.5f;
            maximum = 2.5f;
            t = 0.5f;
        }
        

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only picks up a key while none is carried; the key's own cageLock is cleared and the
        // object kept so it can be destroyed at the cage.
        if ( collision.gameObject.GetComponent<Key>() && cageLock == 0 )
        {
            collision.gameObject.GetComponent<Key>().isCheck = true;
            cageLock = collision.gameObject.GetComponent<Key>().cageLock;
            collision.gameObject.GetComponent<Key>().cageLock = 0;
            checkedKey = collision.gameObject;
            fx.PlayOneShot(fxKey);
        }

        if ( collision.gameObject.GetComponent<Cage>() && cageLock != 0 )
        {
            // Only a carried lock number equal to the cage's opens it; on a mismatch the key stays
            // carried.
            if ( cageLock == collision.gameObject.GetComponent<Cage>().cageLock )
            {
                collision.gameObject.GetComponent<Cage>().cageLock = 0;
                checkedKey.GetComponent<Key>().SelfDestroy();
                cageLock = 0;
                keyNumber += 1;
            }
        }
    }
}
