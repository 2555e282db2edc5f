/*
 * Serializable entry that pairs a scene name with an ad type and an integer use flag.
 */
using UnityEngine;

[System.Serializable]
public class SelectiveAdSequence
{
    public int useIt;
    public string sceneName;
    public AdTypes adType;
}
