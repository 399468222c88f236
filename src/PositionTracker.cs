using UnityEngine;

/// <summary>
/// Publishes a world position each frame, refreshed again after animation in LateUpdate.
/// </summary>
public class PositionTracker : MonoBehaviour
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

    // Update is called once per frame
    void LateUpdate()
    {
        pos = transform.position;
    }
}
