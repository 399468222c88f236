/*
 * Keeps one checkpoint-progress holder alive across scene loads. Awake keeps the first instance,
 * and disables and destroys any later one. Save writes three position floats, then the ranged
 * level, melee level and spec as ints, to save.save under the persistent data path. Load reads
 * them back in that same order.
 */
using UnityEngine;
using System.IO;


public class CheckpointController : MonoBehaviour
{
    private static CheckpointController instance;

    public Vector3 lastCheckpointPos;
    public int rangedLevel = 0;
    public int meleeLevel = 0;
    public int currentSpec = 0;

    public bool load = false;

    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(instance);
        }
        else
        {
            // Inactive, FindGameObjectWithTag("ChC") can't find the duplicate before its destroy at
            // the end of the frame.
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }

    public void Save()
    {
        using (BinaryWriter writer = new BinaryWriter(File.Create(Application.persistentDataPath + "/save.save")))
        {
            // The data is built from the kept static instance, not from this.
            SaveLoadData data = new SaveLoadData(instance);

            writer.Write(data.position[0]);
            writer.Write(data.position[1]);
            writer.Write(data.position[2]);
            writer.Write(data.rangedLevel);
            writer.Write(data.meleeLevel);
            writer.Write(data.currentSpec);
        }
    }

    public void Load()
    {
        string path = Application.persistentDataPath + "/save.save";

        // With no save file, the fields keep their current values; the levels and spec default to
        // 0.
        if (File.Exists(path))
        {
            // Values are read into locals first, so a file that ends early returns before any
            // field is changed.
            float x, y, z;
            int savedRangedLevel, savedMeleeLevel, savedSpec;

            using (BinaryReader reader = new BinaryReader(File.Open(path, FileMode.Open)))
            {
                try
                {
                    x = reader.ReadSingle();
                    y = reader.ReadSingle();
                    z = reader.ReadSingle();
                    savedRangedLevel = reader.ReadInt32();
                    savedMeleeLevel = reader.ReadInt32();
                    savedSpec = reader.ReadInt32();
                }
                catch (EndOfStreamException)
                {
                    return;
                }
            }

            lastCheckpointPos.x = x;
            lastCheckpointPos.y = y;
            lastCheckpointPos.z = z;
            rangedLevel = savedRangedLevel;
            meleeLevel = savedMeleeLevel;
            currentSpec = savedSpec;
        }
    }

    
}
