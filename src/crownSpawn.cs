/*
 * On player contact, plays a sound, spawns the next crown elsewhere, adds one to managerRoot's
 * crownCounter and removes this one.
 */
using UnityEngine;

public class crownSpawn : MonoBehaviour
{
    public GameObject crown;
    public AudioSource sfx;
    public managerRoot manager;

    void Start () {
        manager = FindObjectOfType<managerRoot>();
}

    public void OnTriggerEnter(Collider col) {
        if(col.gameObject.tag == "Player") {
            sfx.Play();

            // Integer Random.Range excludes its maximum, so x and z lie in -64..63 and height in
            // 8..11.
            Vector3 crownPos = new Vector3(Random.Range(-64,64),Random.Range(8,12),Random.Range(-64,64));

            Instantiate(crown, crownPos, Quaternion.identity);

            manager.crownCounter++;

            Destroy(this.gameObject);
        }    
    }
        
}
