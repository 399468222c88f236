/*
 * When the player enters the trigger, copies progress into the persistent CheckpointController and
 * saves it. The saved position is this checkpoint's position, or a fixed position for a level
 * exit. The player's melee level, ranged level and current spec are saved with it. A level-exit
 * checkpoint then loads the next scene by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Checkpoint : MonoBehaviour
{
    [SerializeField]
    public bool nextLevel;

    private CheckpointController chc;

    void Start()
    {
        chc = GameObject.FindGameObjectWithTag("ChC").GetComponent<CheckpointController>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("Game saving");
            if (nextLevel)
            {
                // A fixed spawn point is stored instead of this checkpoint's own position.
                chc.lastCheckpointPos.x = -54;
                chc.lastCheckpointPos.y = 20;
                chc.lastCheckpointPos.z = -20;
            }
            else
                chc.lastCheckpointPos = transform.position;
            chc.meleeLevel = other.GetComponent<CharacterStats>().GetMeleeLevel();
            chc.rangedLevel = other.GetComponent<CharacterStats>().GetRangedLevel();
            chc.currentSpec = other.GetComponent<PlayerCombat>().GetSpec();
            chc.Save();

            if (nextLevel)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                chc.Load();
            }
        }
    }
}
