/*
 * Trigger zone that acts on its first contact with any collider. It either destroys objectToPach,
 * or swaps one material slot of that object's MeshRenderer for materialToFix and sets its collider
 * state. It then destroys itself, so it fires once.
 */
using UnityEngine;

public class PatchUnlockScript : MonoBehaviour
{
    Renderer rend;
    public GameObject objectToPach;
    public bool meshColliderEnabled;
    public Material materialToFix;
    public int index;
    public bool disableObject;
    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
        rend.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Entered the Patch");
        if (this.disableObject)
        {
            // Only the target is destroyed here; the trigger object itself is destroyed below in
            // both branches.
            Destroy(this.objectToPach);
        }
        else
        {
            rend.enabled = false;
            Collider objCollider = objectToPach.GetComponent<Collider>();        
        
            MeshRenderer objMeshRenderer = objectToPach.GetComponent<MeshRenderer>();
            // Renderer.materials hands back an array copy, so a full new array is built and
            // assigned back. Slot index gets materialToFix and every other slot keeps its
            // material.
            Material[] mats = new Material[objMeshRenderer.materials.Length];
            for(int i = 0; i < objMeshRenderer.materials.Length; i++)
            {
                if(i == this.index)
                    mats[i] = materialToFix;
                else
                    mats[i] = objMeshRenderer.materials[i];
            }
            objMeshRenderer.materials = mats;

            // A true meshColliderEnabled turns the target's collider off; false turns it on.
            if (this.meshColliderEnabled)
            {
                objCollider.enabled = false;
            }
            else
            {
                objCollider.enabled = true;
            }
        }
        Destroy(this.gameObject);
    }
}
