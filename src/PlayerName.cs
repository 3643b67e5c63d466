/*
 * Holds the text component that PlayerHandler fills with a player's nickname.
 */
using UnityEngine;
using TMPro;

public class PlayerName : MonoBehaviour
{
    public TMP_Text tm_Name;

    
}
