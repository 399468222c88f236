/*
 * Removes the medkit when the player touches it, but only if PickUpPotion returns true.
 */
using UnityEngine;

public class MedkitPickup : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;

        if(GameObject.Find("Player").GetComponent<CharacterStats>().PickUpPotion() == true)
            Destroy(this.gameObject);
    }

 
}
