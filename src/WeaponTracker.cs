using UnityEngine;

/// <summary>
/// Gives the boss's weapon position, used as the bullet spawn point.
/// </summary>
public class WeaponTracker : MonoBehaviour
{
    public Vector3 pos;
    // Start is called before the first frame update
    void Start()
    {
        pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        pos = transform.position;
    }
}
