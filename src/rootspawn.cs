/*
 * A self-spreading root segment. At start, if its rootMax is below managerRoot.maxTotal - 1 and
 * rootLimit is positive, it waits 0.1 seconds and then spawns the next OBJprefab at point with a
 * random turn, spending one rootLimit. Each bullet hit refunds one rootLimit and costs one rootHP,
 * and at zero or below the segment is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class rootspawn : MonoBehaviour
{

    public managerRoot managerRootCounter;

    public int rootMax;
    public int rootHP;

    public GameObject OBJprefab;
    public Transform point;

    public AudioSource sfx;

    // Start is called before the first frame update
    void Start()
    {
        managerRootCounter = FindObjectOfType<managerRoot>();

        if(rootMax < managerRootCounter.maxTotal - 1 && managerRootCounter.rootLimit > 0) {
            rootMax ++;
            StartCoroutine(rootTimer());
        }

        
    }

    // Update is called once per frame
    void Update()
    {
        if(rootHP <= 0) {
            boxDestroy();
        }
    }

    IEnumerator rootTimer() {

        yield return new WaitForSeconds(.1f);
        // rootLimit is checked again because other segments and the player's right-click spend it
        // during the 0.1 second wait.
        if(managerRootCounter.rootLimit > 0) {
            sfx.Play();
            // The random turn is added on top of point's own rotation, so each new segment
            // branches away from the direction of its parent.
            Instantiate(OBJprefab, point.transform.position, point.transform.rotation * Quaternion.Euler(new Vector3(Random.Range(-75,75),Random.Range(-30,30),Random.Range(-75,75))));
            managerRootCounter.rootLimit -= 1;
        }
    }

    void OnCollisionEnter(Collision col) {
        if(col.gameObject.tag == "bullet") {
            managerRootCounter.rootLimit += 1;
            rootHP --;
        }

    }

    public void boxDestroy() {
            Destroy(this.gameObject);
    }
}
