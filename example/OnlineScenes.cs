// Build index 5, Scene_MainMenu: the lobby with the matchmaking menu and the player's data kept across
// the online scenes.
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void LobbyScene()
    {
        MainMenu menu = Obj("Main Menu").Add<MainMenu>();
        menu.Set("i_Loading", Panel("Loading", menu.gameObject, true, "Connecting..."));
        GameObject find = Obj("Find Opponent Panel", menu.gameObject);
        menu.Set("findOpponentPannel", find);
        Button("Find Opponent", find, menu.FindOpponent);
        GameObject waiting = Obj("Waiting Panel", menu.gameObject, false);
        menu.Set("WaitingStatusPannel", waiting);
        menu.Set("WaitingStatusText", Label("Status", waiting, ""));
        menu.Set("OpponentLeftPannel", Panel("Opponent Left Panel", menu.gameObject, false, "Your opponent left"));

        GameObject data = Obj("Player DataBase");
        data.Add<PhotonView>().ViewID = 1;
        PlayerDataBase dataBase = data.Add<PlayerDataBase>();
        dataBase.maxScoreToWin = 2;
        GameObject canvas = Obj("Menu Canvas", data);
        GameObject connect = Obj("Connect Menu", canvas);
        GameObject findMenu = Panel("Find Opponent Menu", canvas, false, "Hello! Find an opponent to play");
        PlayerInput input = connect.Add<PlayerInput>();
        TMP_InputField field = Obj("Name", connect).Add<TMP_InputField>();
        field.onValueChanged.AddListener(input.SetPlayerName);
        Button next = Button("Continue", connect, input.SavePlayerName);
        next.interactable = false;
        next.onClick.AddListener(() => connect.SetActive(false));
        next.onClick.AddListener(() => findMenu.SetActive(true));
        TMP_Dropdown flags = Obj("Flag", connect).Add<TMP_Dropdown>();
        flags.options.AddRange(new[] { "Red", "Blue" });
        input.Set("PlayerNameInputField", field).Set("ContinueButton", next).Set("dropdown1", flags);
        dataBase.Set("MainMenuCanves", canvas).Set("ConnectMenu", connect).Set("FindOpponentMenu", findMenu);
        dataBase.Set("waitingPanel", Panel("Waiting", canvas, false, "Waiting...")).Set("findOpponentPanel", Panel("Finding", canvas, false, "Finding..."));
        dataBase.Set("PlayerLeftCanvas", Panel("Player Left", data, false, "Your opponent left the game"));
    }

    static GameObject Panel(string name, GameObject parent, bool active, string text)
    {
        GameObject panel = Obj(name, parent, active);
        Label("Text", panel, text);
        return panel;
    }
}

public static partial class Scenes
{
    static readonly string[] Statements = { "The sun is a star", "Football is played with 15 players a side", "Water boils at 100 C at sea level", "A goal counts two points" };

    // Build indices 2 and 4, Scene_Quiz and Scene_Main: the two-player quiz.
    static void QuizScene()
    {
        Brain brain = Obj("Brain").Add<Brain>();
        GameObject board = Obj("Questions", brain.gameObject);
        GameObject[] questions = new GameObject[Statements.Length];
        for (int i = 0; i < questions.Length; i++)
        {
            questions[i] = Obj("Question " + (i + 1), board, false);
            Label("Text", questions[i], Statements[i] + ": true or false?");
            Button("True", questions[i], () => brain.SetAnswer(true));
            Button("False", questions[i], () => brain.SetAnswer(false));
        }
        brain.Set("questions", new System.Collections.Generic.List<GameObject>(questions)).Set("staticQuestions", questions);
        GameObject result = Obj("Result Panel", brain.gameObject, false);
        brain.tm_Result = Label("Result", result, "");
        brain.Set("i_Result", result).Set("tm_Finished", Label("Finished", brain.gameObject, "Your opponent has answered", false));
        brain.Set("ray_Blocker", Obj("Ray Blocker", brain.gameObject)).Set("QuestionLoadingPanel", Panel("Loading Question", brain.gameObject, true, "Loading question..."));
        brain.Set("b_Proceed", Button("Proceed", brain.gameObject, brain.ProceedForResults, false).gameObject);
        brain.playerNames = new[] { Obj("Name Slot 0", brain.gameObject).transform, Obj("Name Slot 1", brain.gameObject).transform };
        brain.FlagPositions = new[] { Obj("Flag Slot 0", brain.gameObject).transform, Obj("Flag Slot 1", brain.gameObject).transform };
        brain.questionPosition = Obj("Question Position", brain.gameObject).transform;
    }

    // The networked quiz player, with its flags and name label.
    static void PlayerPrefab()
    {
        GameObject[] flags = { Host.Prefab(Obj("Red Flag")), Host.Prefab(Obj("Blue Flag")) };
        GameObject label = Obj("Name Label");
        label.Add<PlayerName>().tm_Name = label.Add<TextMeshProUGUI>();
        Host.Prefab(label);
        GameObject player = Obj("Player");
        player.tag = "Player";
        player.Add<PhotonView>();
        player.Add<PlayerData>();
        player.Add<QuizeHandler>();
        player.Add<PlayerHandler>().Set("CountryFlags", flags).Set("tm_PlayerName", label);
        player.Add<QuizManager>();
        Host.Prefab(player);
    }
}
