/*
 * Reloads the current scene whenever this object's CharacterController runs into an object tagged
 * killer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class killer : MonoBehaviour
{

    void OnControllerColliderHit(ControllerColliderHit hit) {

        if (hit.gameObject.tag == "killer") {
            Debug.Log("deja la vaina");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

        }
    }
}
