/*
 * Loads the ToSTART scene when Escape is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Quit : MonoBehaviour
{
    void Start() {
        
    }
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            SceneManager.LoadScene("ToSTART");
        }
    }
}
