/*
 * A pickup that, when struck by a bullet, plays a sound, spawns item at a random point (x, z in
 * -64..63, height 8..11), raises managerRoot's rootLimit by one and removes itself.
 */
using UnityEngine;

public class rootItem : MonoBehaviour
{
    public managerRoot managerRootCounter;

    public GameObject item;


    public AudioSource sfx;
    // Start is called before the first frame update
    void Start()
    {
        managerRootCounter = FindObjectOfType<managerRoot>();
    }

    public void OnCollisionEnter(Collision col) {
        if(col.gameObject.tag == "bullet") {
            sfx.Play();

            Vector3 rootPos = new Vector3(Random.Range(-64,64),Random.Range(8,12),Random.Range(-64,64));

            Instantiate(item, rootPos, Quaternion.identity);

            managerRootCounter.rootLimit++;

            Destroy(this.gameObject);
        }
    }

}
