// One client, loaded in its own context: the Unity player's part for it. It builds the scenes, runs the
// frames, takes the typed commands as input and prints the screen for `show`.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Client
{
    public static Func<string, bool> Start(string letter, TextWriter output, PunServer.Server server, float step)
    {
        Host.Client = letter;
        Host.Output = output;
        Host.Step = step;
        PhotonNetwork.Cloud = server;
        Scenes.Build();
        Host.Load(0);
        return Command;
    }

    static bool Command(string line)
    {
        if (line == "frame")
        {
            Host.Frame();
            return false;
        }
        if (Host.Quit)
        {
            Host.Print("has quit");
            return false;
        }
        string[] words = line.Split(' ');
        string rest = line.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "click":
                Click(rest);
                return false;
            case "type":
                Find<TMP_InputField>(words[1], f => f.text = line.Substring(line.IndexOf(words[1], 5) + words[1].Length).Trim());
                return false;
            case "pick":
                Find<TMP_Dropdown>(rest.Substring(0, rest.LastIndexOf(' ')), d => d.value = int.Parse(words[words.Length - 1]));
                return false;
            case "key":
                if (Enum.TryParse(rest, out KeyCode key))
                {
                    Input.KeysDown.Add(key);
                    return true;
                }
                break;
            case "axis":
                Input.Axes[words[1]] = Number(words[2]);
                return false;
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                return false;
            case "press":
                Input.MouseDown = true;
                return true;
            case "touch":
                Input.Finger = new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(words[1]), Number(words[2])) };
                return true;
            case "pref":
                if (int.TryParse(words[2], out int number))
                {
                    PlayerPrefs.SetInt(words[1], number);
                }
                else
                {
                    PlayerPrefs.SetString(words[1], rest.Substring(words[1].Length).Trim());
                }
                return false;
            case "load":
                int index = int.TryParse(rest, out int i) ? i : Host.SceneIndex(rest);
                if (index >= 0 && index < Host.Scenes.Count)
                {
                    Host.Load(index);
                    return false;
                }
                break;
            case "show":
                Host.Print("-- " + Host.ActiveScene.name + " (scene " + Host.ActiveScene.buildIndex + ")");
                foreach (GameObject root in Host.Roots())
                {
                    Show(root, 0);
                }
                return false;
        }
        Host.Print("? " + line);
        return false;
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Click(string name)
    {
        GameObject go = FindActive(name);
        Button button = go?.GetComponent<Button>();
        IPointerClickHandler handler = go?.GetComponent<IPointerClickHandler>();
        if (button != null && button.interactable)
        {
            button.onClick.Invoke();
        }
        else if (handler != null)
        {
            handler.OnPointerClick(new PointerEventData());
        }
        else
        {
            Host.Print(button != null ? name + " can't be pressed" : "no button " + name + " on the screen");
        }
    }

    static void Find<T>(string name, Action<T> use) where T : Component
    {
        T found = FindActive(name)?.GetComponent<T>();
        if (found == null)
        {
            Host.Print("no " + typeof(T).Name + " " + name + " on the screen");
            return;
        }
        use(found);
    }

    static GameObject FindActive(string name)
    {
        foreach (GameObject root in Host.Roots())
        {
            GameObject found = FindIn(root, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    static GameObject FindIn(GameObject go, string name)
    {
        if (go.name == name)
        {
            return go;
        }
        foreach (Transform child in go.transform)
        {
            GameObject found = child.gameObject.activeSelf ? FindIn(child.gameObject, name) : null;
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    static void Show(GameObject go, int depth)
    {
        StringBuilder line = new StringBuilder(new string(' ', depth * 2) + go.name);
        foreach (Component c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case TMP_Text t:
                    line.Append(" \"" + t.text.Replace("\n", " / ") + "\"");
                    break;
                case Text t:
                    line.Append(" \"" + t.text.Replace("\n", " / ") + "\"");
                    break;
                case Button b:
                    line.Append(b.interactable ? " [button]" : " [button, can't be pressed]");
                    break;
                case TMP_InputField f:
                    line.Append(" [field \"" + f.text + "\"]");
                    break;
                case TMP_Dropdown d:
                    line.Append(" [dropdown " + d.value + ": " + d.options[d.value] + "]");
                    break;
                case IPointerClickHandler _:
                    line.Append(" [clickable]");
                    break;
            }
        }
        if (go.GetComponent<Rigidbody>() != null || go.GetComponent<CharacterController>() != null || go.transform.localPosition.magnitude > 0)
        {
            line.Append(" at " + go.transform.position);
        }
        Host.Print(line.ToString());
        foreach (Transform child in go.transform)
        {
            if (child.gameObject.activeSelf)
            {
                Show(child.gameObject, depth + 1);
            }
        }
    }
}
