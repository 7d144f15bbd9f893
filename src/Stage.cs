/*
 * Holds the save data: one unlock flag per stage, with thirty slots that start null.
 */
using UnityEngine;

[System.Serializable()]
public class Stage
{
    public bool isUnlocked;
}

[System.Serializable()]
public class StageArray
{
    public Stage[] stages = new Stage[30];
}
