/*
 * Ends the run when a monster-layer collider enters the check circle. It switches the heart light
 * off, sets the door flag so the light can't come back, freezes the Doll and destroys the object
 * named Monster. It then drives the heart's death fade every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Shadow : MonoBehaviour
{
    private bool isMonster;
    public Transform monsterCheck;
    public float checkRadius;
    public LayerMask whatIsMonster;

    private bool death;

    public DollCTRL dollCtrl;
    public HeartCTRL heartCtrl;

    void Start() {
        
    }

    void FixedUpdate() {
        isMonster = Physics2D.OverlapCircle(monsterCheck.position, checkRadius, whatIsMonster);
    }

    void Update() {
        if (isMonster) {
            death = true;
            heartCtrl.lightOn = false;
            heartCtrl.door = true;
            dollCtrl.movement = false;
            Destroy(GameObject.Find("Monster"));
        }

        if (death) {
            // HeartCTRL also calls PlayerDeath(1) while the light is off, so alpha falls 0.1 *
            // (2.5 + 1) = 0.35 per second and reaches zero in about 2.9 seconds.
            heartCtrl.PlayerDeath(2.5f);
        }
    }
}
