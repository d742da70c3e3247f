using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Shared counters other scripts reach with FindObjectOfType; Update copies them into the UI texts
/// every frame.
/// </summary>
public class managerRoot : MonoBehaviour
{
    public int max;
    public int maxTotal;
    public int rootLimit;
    public int rootLimitMax;

    public int crownCounter;

    public int evilCounter;

    public Text rootValue;
    public Text crownValue;
    public Text evilValue;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        rootValue.text = rootLimit.ToString();
        crownValue.text = crownCounter.ToString();
        evilValue.text = evilCounter.ToString();
    }
}
