using UnityEngine;

public class rot : MonoBehaviour
{
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns speed degrees per second about its own down axis, independent of frame rate.
        transform.Rotate(Vector3.down * speed * Time.deltaTime);
    }
}
