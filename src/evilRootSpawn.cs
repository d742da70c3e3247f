/*
 * An enemy that, if rootCount is below rootMax at start, spawns one OBJprefab at point after
 * rootTime seconds with a random tilt. Each bullet hit costs one rootHP, and at zero or below it
 * counts itself in managerRoot.evilCounter, spins and is destroyed after DestroyTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class evilrootspawn : MonoBehaviour
{
    public SC_FPSController player;
    public managerRoot manager;



    public int rootCount;
    public int rootMax;
    public int rootTime;
    public int rootHP;
    public int forceMagnitude;

    public float DestroyTime = 0.5f;

    public GameObject OBJprefab;
    public Transform point;

    public Collider col;
    

    public Animator anim;

    public AudioSource sfx;
    public AudioSource sfx_death;
    public AudioSource sfx_hit;

    private Rigidbody rb;

    private bool isDying;

    void Start () {
        manager = FindObjectOfType<managerRoot>();
        rb = GetComponent<Rigidbody>();

        // rootCount and rootMax are values on this object alone, so the check runs once per enemy;
        // with rootCount 0 and rootMax 1 it passes and the spawn is scheduled.
        if(rootCount < rootMax) {
            rootCount++;
            StartCoroutine(rootTimer());
        }


        
    }

    void Update() {
        if(rootHP <= 0 && !isDying) {
            boxDestroy();
        }

    }


    IEnumerator rootTimer() {
        yield return new WaitForSeconds(rootTime);
        sfx.Play();

        Vector3 force = new Vector3(Random.Range(-2,2), Random.Range(-2,2), Random.Range(-2,2));

        // The angles are in degrees: pitch -60..60 and roll -90..90 as floats, and yaw -120..119
        // because the integer overload excludes 120.
        Instantiate(OBJprefab, point.transform.position, Quaternion.Euler(new Vector3(Random.Range(-60f, 60f),Random.Range(-120,120),Random.Range(-90f,90f))));
    }

    public void OnCollisionEnter(Collision col) {
        if(col.gameObject.tag == "bullet") {
            rootHP--;
            sfx_hit.Play();
            anim.Play("rootHit");
        }

    }

    public void boxDestroy() {
            // isDying is set first because Update still sees rootHP at or below zero during the
            // DestroyTime delay, so evilCounter is raised only once per death.
            isDying = true;
            manager.evilCounter++;
            sfx_death.Play();
            rb.AddTorque(Random.onUnitSphere * 20f);
            Destroy(this.gameObject, DestroyTime);
    }

    public void OnTriggerEnter(Collider col) {
        if(col.gameObject.tag == "bullet") {
            rootHP--;
            anim.Play("rootHit");
        }
        if(col.gameObject.tag == "Player") {
            Debug.Log("HIT PLAYER");
            
        }

    }   

    
}   
