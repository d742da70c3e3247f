/*
 * Pushes a spawned projectile along the main camera's view and removes it after DestroyTime
 * seconds, or at once on hitting an object tagged enemy.
 */
using System.Collections;
using UnityEngine;

public class bullet : MonoBehaviour
{
    
    public int DestroyTime = 2;

    private Rigidbody rb;

    public Camera cam;

  

    void Start()
    {

        rb = GetComponent<Rigidbody>();
        // One impulse of 20 sets the launch velocity, so the speed gained is 20 divided by the
        // body's mass.
        rb.AddForce(Camera.main.transform.forward * 20, ForceMode.Impulse);
        Destroy(this.gameObject, DestroyTime);
    }

    private void OnCollisionEnter(Collision col) {
        if(col.gameObject.tag == "enemy") {
            Destroy(this.gameObject);
        }
    }


    IEnumerator rootTimer() {
        yield return new WaitForSeconds(2);
    }

}
