/*
 * Destroys its own game object once more than two seconds have passed since Start.
 */
using UnityEngine;

public class SaveTost : MonoBehaviour 
{
    private float time;
    void Start()
    {
        time = Time.time;
    }
    void Update()
    {
        if (Time.time > time + 2)
        {
            Destroy(gameObject);
        }
    }

}
