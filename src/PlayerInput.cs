/*
 * Handles the name and flag entry screen. Start fills the name field from PlayerPrefs and hooks
 * the flag dropdown. SetPlayerName enables Continue only for a non-blank name, and SavePlayerName
 * stores the name both as the Photon nickname and under "PlayerName". The dropdown choice is saved
 * as "FlagIndex", which PlayerHandler later sends to other players.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Photon.Pun;

public class PlayerInput : MonoBehaviour
{
    [SerializeField]
    private TMP_InputField PlayerNameInputField;
    [SerializeField]
    private Button ContinueButton;
    [SerializeField]
    TMP_Dropdown dropdown1;

    private const string playerPrefsNameKey = "PlayerName";
    void Start()
    {
        // Registers the listener once here; each further call to DropdownValueChange adds another
        // listener.
        DropdownValueChange();
        SetUpInputField();
    }

    void SetUpInputField()
    {
        // With no stored name the field stays empty and the Continue button keeps its Inspector
        // state.
        if (PlayerPrefs.HasKey(playerPrefsNameKey) == false)
        {
            return;
        }

        string defaultName = PlayerPrefs.GetString(playerPrefsNameKey);

        PlayerNameInputField.text = defaultName;

        SetPlayerName(defaultName);
    }
    public void SetPlayerName(string name)
    {
        // Whitespace-only text such as "   " counts as blank and disables Continue.
        ContinueButton.interactable = !string.IsNullOrWhiteSpace(name);
    }

    public void SavePlayerName()
    {
        string playerName = PlayerNameInputField.text;
        PhotonNetwork.NickName = playerName;
        PlayerPrefs.SetString(playerPrefsNameKey, playerName);
    }



    public void DropdownValueChange()
    {
        dropdown1.onValueChanged.AddListener((int value) => {             
            DropDownItemSelected(dropdown1); });
    }

    void DropDownItemSelected(TMP_Dropdown dropdown)
    {
        PlayerPrefs.SetInt("FlagIndex", dropdown.value);

        // Reads the value back with a default of 0 and copies it into the shared PlayerDataBase
        // instance.
        PlayerDataBase.instance.flagID = PlayerPrefs.GetInt("FlagIndex", 0);

        if (PlayerPrefs.HasKey("FlagIndex") == false)
        {
            PlayerDataBase.instance.flagID = 0;
            dropdown.value = 0;
        }
        Debug.Log("Index value =" + dropdown.value.ToString());
    }
}
