/*
 * Serializable record of a ball's name, index, price and unlocked flag.
 */
using UnityEngine;

[System.Serializable]
public class BallBlueprint
{
    public string Name;
    public int Index;
    public int Price;
    public bool IsUnlocked;


}
