/*
 * Patrols a monster along its row once the player is within one unit vertically and heartCtrl.door
 * is false, while pulsing its size. It walks between its start x and the mirror of that x across
 * zero, turning at each end. Space while heartCtrl.lightOn is true, with the monster not facing
 * the player, reverses it. Once the player leaves the row, it snaps back to its start position.
 */
using UnityEngine;

public class Monster : MonoBehaviour
{
    public Transform player;
    public HeartCTRL heartCtrl;
    bool lightOn;
    bool isActive;

    Vector3 startPos;
    Vector3 startScale;

    //position
    float minimum;
    float maximum;
    float t = 0f;

    //scale
    float minimum0;
    float maximum0;
    float t0 = 0f;

    int direction = 1;
    public AudioSource fx;
    public AudioClip fxMonster;

    void Start()
    {
        minimum = transform.position.x;
        maximum = minimum * -1f;
        minimum0 = transform.localScale.y;
        maximum0 = minimum0 + 0.1f;
        startPos = transform.position;
        startScale = transform.localScale;
    }

    void Update()
    {
        lightOn = heartCtrl.lightOn;

        var distX = player.position.x - transform.position.x;
        var distY = player.position.y - transform.position.y;

        // A vertical distance of exactly 1 matches neither branch and keeps the current state.
        if ( Mathf.Abs(distY) < 1f && isActive == false && heartCtrl.door == false )
        {
            isActive = true;
            transform.localScale = new Vector3( Mathf.Sign(distX) * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            fx.PlayOneShot(fxMonster);
        }
        else if ( Mathf.Abs(distY) > 1f && isActive == true )
        {
            isActive = false;
        }

        if ( isActive == true )
        {
            transform.position = new Vector3( Mathf.Lerp( minimum, maximum, t ), transform.position.y, transform.position.z);
            // At 0.07 per second one full pass takes about 14.3 s; direction flips the sign of the
            // step.
            t += 0.07f * Time.deltaTime * direction;

            // Leaving 0..1 swaps the ends and mirrors t, so t 1.004 becomes -0.004 against the
            // swapped ends: clamped to 0 it holds the end just reached, and the same direction
            // then walks it back.
            if (t > 1f || t < 0f)
            {
                var temp = maximum;
                maximum = minimum;
                minimum = temp;
                t = 1f - t;
                transform.localScale = new Vector3(Mathf.Sign(distX) * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            }

            if( Input.GetKeyDown( KeyCode.Space ) && lightOn == true && Mathf.Sign(transform.localScale.x) != Mathf.Sign(distX) )
            {
                direction *= -1;
                transform.localScale = new Vector3(Mathf.Sign(distX) * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            }

        }
        else
        {
            transform.position = startPos;
            transform.localScale = startScale;

            minimum = transform.position.x;
            maximum = minimum * -1f;
            t = 0f;
        }

        // Rewrites the scale every frame, keeping only the x sign set above; the size swings
        // between its start y and 0.1 more, one way about every 0.67 s.
        transform.localScale = new Vector3(Mathf.Lerp(minimum0, maximum0, t0) * Mathf.Sign(transform.localScale.x), Mathf.Lerp(minimum0, maximum0, t0), 1f);
        t0 += 1.5f * Time.deltaTime;

        if ( t0 > 1f )
        {
            var temp = maximum0;
            maximum0 = minimum0;
            minimum0 = temp;
            t0 = 0f;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Entering any trigger sets layer 17 and sorting order 0; leaving any trigger restores 16
        // and 9.
        gameObject.layer = 17;
        GetComponent<SpriteRenderer>().sortingOrder = 0;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        gameObject.layer = 16;
        GetComponent<SpriteRenderer>().sortingOrder = 9;
    }
}
