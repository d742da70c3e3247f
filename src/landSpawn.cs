/*
 * Every 0.05 seconds, places a random prefab from myObjects at a random x, z spot at height -16
 * while landCounter is at most maxLand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class landSpawn : MonoBehaviour
{

    public GameObject[] myObjects;
    public int landCounter;
    public int maxLand;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(landLoop());
    }

    void update()
    {
        
    }

    IEnumerator landLoop() {

        // Because the test is at most rather than below, starting from 0 with maxLand 10 gives
        // eleven pieces.
        if(landCounter <= maxLand) {
            int objectIndex = Random.Range(0,myObjects.Length);

            Vector3 spawnPos = new Vector3(Random.Range(-16, 16), -16, Random.Range(-64,64));


            Instantiate(myObjects[objectIndex], spawnPos, Quaternion.identity);
            landCounter++;
        }

        yield return new WaitForSeconds(0.05f);
        // Each pass starts a new coroutine instead of looping, so the 0.05 second wait repeats on
        // every pass.
        StartCoroutine(landLoop());

    }
}
