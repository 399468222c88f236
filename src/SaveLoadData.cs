/*
 * Serializable snapshot of a CheckpointController. It holds the last checkpoint position split
 * into x, y and z in a three-element array, plus the ranged and melee levels and the current spec.
 */
using UnityEngine;

[System.Serializable]
public class SaveLoadData
{
    public float[] position;
    public int rangedLevel;
    public int meleeLevel;
    public int currentSpec;

    public SaveLoadData(CheckpointController chc)
    {
        position = new float[3];
        position[0] = chc.lastCheckpointPos.x;
        position[1] = chc.lastCheckpointPos.y;
        position[2] = chc.lastCheckpointPos.z;
        
        rangedLevel = chc.rangedLevel;
        meleeLevel = chc.meleeLevel;
        currentSpec = chc.currentSpec;
    }
}
