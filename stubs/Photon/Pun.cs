// Stand-in for Photon PUN's client (Photon.Pun): PhotonNetwork, PhotonView, the callbacks and RPCs, over
// the in-process server of PunServer. Callbacks come from the message pump at the start of a frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon.Pun
{
    /// <summary>
    /// Only All and AllBuffered exist here, while PUN also has Others, MasterClient and their
    /// buffered and via-server forms.
    /// </summary>
    public enum RpcTarget { All, AllBuffered }

    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute
    {
    }

    public class ServerSettings
    {
        public AppSettings AppSettings = new AppSettings();
    }

    public class PhotonView : MonoBehaviour
    {
        public int ViewID;
        internal int ownerActor;

        public Player Owner
        {
            get { return ownerActor == 0 ? PhotonNetwork.MasterClient : PhotonNetwork.PlayerOf(ownerActor); }
        }

        // Scene views belong to the master client, instantiated ones to the player who made them.
        public bool IsMine
        {
            get { return ownerActor == 0 ? PhotonNetwork.IsMasterClient : ownerActor == PhotonNetwork.LocalActor; }
        }

        /// <summary>
        /// The target is ignored: every call runs locally and goes to whoever is in the room at
        /// that moment, so AllBuffered keeps nothing for players who join later, unlike PUN.
        /// </summary>
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            if (!PhotonNetwork.InRoom)
            {
                Debug.LogError("RPC " + methodName + " can't be sent outside a room (view " + ViewID + ")");
                return;
            }
            // Sent before it runs here, so that the RPCs it sends in turn arrive after it.
            if (Methods(methodName).Count > 0)
            {
                PhotonNetwork.Cloud.Send(PhotonNetwork.LocalActor, "rpc", ViewID, methodName, parameters);
            }
            Run(methodName, parameters);
        }

        List<KeyValuePair<MethodInfo, Component>> Methods(string methodName)
        {
            List<KeyValuePair<MethodInfo, Component>> found = new List<KeyValuePair<MethodInfo, Component>>();
            foreach (Component c in gameObject.GetComponents<MonoBehaviour>())
            {
                for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == methodName && m.IsDefined(typeof(PunRPC)))
                        {
                            found.Add(new KeyValuePair<MethodInfo, Component>(m, c));
                        }
                    }
                }
            }
            return found;
        }

        internal void Run(string methodName, object[] parameters)
        {
            List<KeyValuePair<MethodInfo, Component>> found = Methods(methodName);
            if (found.Count == 0)
            {
                Debug.LogError("RPC method " + methodName + " not found on view " + ViewID);
            }
            foreach (KeyValuePair<MethodInfo, Component> call in found)
            {
                Host.Invoke(call.Key, call.Value, parameters.Length == 0 ? null : parameters);
            }
        }
    }

    public class MonoBehaviourPun : MonoBehaviour
    {
        public PhotonView photonView
        {
            get { return GetComponent<PhotonView>(); }
        }
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviourPun
    {
        public virtual void OnEnable()
        {
            PhotonNetwork.callbacks.Add(this);
        }

        public virtual void OnDisable()
        {
            PhotonNetwork.callbacks.Remove(this);
        }

        public virtual void OnConnectedToMaster() { }
        public virtual void OnDisconnected(DisconnectCause cause) { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnJoinRandomFailed(short returnCode, string message) { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnLeftRoom() { }
        public virtual void OnPlayerEnteredRoom(Player newPlayer) { }
        /// <summary>
        /// Only these eight callbacks exist here; PUN also calls OnCreatedRoom before OnJoinedRoom,
        /// OnMasterClientSwitched when the master leaves, and others, none of which fire here.
        /// </summary>
        public virtual void OnPlayerLeftRoom(Player otherPlayer) { }
    }

    public static class PhotonNetwork
    {
        public static PunServer.Server Cloud;
        public static bool AutomaticallySyncScene;
        public static string GameVersion;
        public static ServerSettings PhotonServerSettings = new ServerSettings();
        internal static readonly List<MonoBehaviourPunCallbacks> callbacks = new List<MonoBehaviourPunCallbacks>();
        internal static int LocalActor;
        static string nickName = "";
        static int lastView;
        static readonly Dictionary<int, Player> players = new Dictionary<int, Player>();
        static readonly Dictionary<int, Vector3> sent = new Dictionary<int, Vector3>();

        public static bool IsConnected { get; private set; }

        public static bool InRoom
        {
            get { return LocalActor != 0 && Cloud.InRoom(LocalActor); }
        }

        public static string NickName
        {
            get { return nickName; }
            set
            {
                nickName = value;
                if (LocalActor != 0)
                {
                    Cloud.SetNick(LocalActor, value);
                }
            }
        }

        public static Player[] PlayerList
        {
            get { return InRoom ? Array.ConvertAll(Cloud.Players(LocalActor), PlayerOf) : new Player[0]; }
        }

        public static Player[] PlayerListOthers
        {
            get { return Array.FindAll(PlayerList, p => p.ActorNumber != LocalActor); }
        }

        public static Player MasterClient
        {
            get { return InRoom ? PlayerOf(Cloud.Players(LocalActor)[0]) : null; }
        }

        public static bool IsMasterClient
        {
            get { return InRoom && Cloud.Players(LocalActor)[0] == LocalActor; }
        }

        public static Room CurrentRoom
        {
            get { return InRoom ? new Room() : null; }
        }

        internal static Player PlayerOf(int actor)
        {
            if (!players.TryGetValue(actor, out Player player))
            {
                player = players[actor] = new Player { ActorNumber = actor };
            }
            player.NickName = Cloud.Nick(actor);
            return player;
        }

        public static bool ConnectUsingSettings()
        {
            if (LocalActor == 0)
            {
                LocalActor = Cloud.Connect(nickName);
            }
            return true;
        }

        public static bool JoinLobby()
        {
            Cloud.JoinLobby(LocalActor);
            return true;
        }

        public static bool JoinRandomRoom()
        {
            Cloud.JoinRandom(LocalActor);
            return true;
        }

        /// <summary>
        /// The room name is ignored here, and a null roomOptions throws, whereas PUN accepts a null
        /// name or null options.
        /// </summary>
        public static bool CreateRoom(string roomName, RoomOptions roomOptions)
        {
            Cloud.CreateRoom(LocalActor, roomOptions.MaxPlayers);
            return true;
        }

        public static bool LeaveRoom()
        {
            Cloud.Leave(LocalActor);
            return true;
        }

        // From the master in a room with AutomaticallySyncScene, the other client loads the same scene.
        public static void LoadLevel(int levelNumber)
        {
            if (AutomaticallySyncScene && IsMasterClient)
            {
                Cloud.Send(LocalActor, "load", levelNumber);
            }
            SceneManager.LoadScene(levelNumber);
        }

        public static void LoadLevel(string levelName)
        {
            LoadLevel(Host.SceneIndex(levelName));
        }

        /// <summary>
        /// Unlike PUN, the group is ignored, remote copies get Quaternion.identity instead of the
        /// given rotation, and the instantiation is not kept for players who join later.
        /// </summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0)
        {
            if (!InRoom)
            {
                Debug.LogError("Can't instantiate " + prefabName + " outside a room");
                return null;
            }
            int id = LocalActor * 1000 + ++lastView;
            Cloud.Send(LocalActor, "inst", prefabName, id, LocalActor, position.x, position.y, position.z);
            return Make(prefabName, id, LocalActor, position, rotation);
        }

        static GameObject Make(string prefabName, int id, int owner, Vector3 position, Quaternion rotation)
        {
            GameObject go = Host.Clone(Host.Prefabs[prefabName], null, position, false);
            go.transform.rotation = rotation;
            PhotonView view = go.GetComponent<PhotonView>();
            view.ViewID = id;
            view.ownerActor = owner;
            if (go.activeInHierarchy)
            {
                Host.Activate(go);
            }
            return go;
        }

        static PhotonView Find(int id)
        {
            foreach (GameObject go in Host.ActiveObjects())
            {
                PhotonView view = go.GetComponent<PhotonView>();
                if (view != null && view.ViewID == id)
                {
                    return view;
                }
            }
            return null;
        }

        // The message pump: stops while a scene load is pending, so later messages meet the new scene.
        internal static void Pump()
        {
            object[] m;
            while (LocalActor != 0 && Host.pendingLoad < 0 && (m = Cloud.Receive(LocalActor)) != null)
            {
                switch ((string)m[0])
                {
                    case "connected":
                        IsConnected = true;
                        Callback(c => c.OnConnectedToMaster());
                        break;
                    case "lobby":
                        Callback(c => c.OnJoinedLobby());
                        break;
                    case "randomfailed":
                        Callback(c => c.OnJoinRandomFailed(32760, "No match found"));
                        break;
                    case "joined":
                        Callback(c => c.OnJoinedRoom());
                        break;
                    case "leftroom":
                        Callback(c => c.OnLeftRoom());
                        break;
                    case "entered":
                        Callback(c => c.OnPlayerEnteredRoom(PlayerOf((int)m[1])));
                        break;
                    case "left":
                        Callback(c => c.OnPlayerLeftRoom(PlayerOf((int)m[1])));
                        break;
                    case "load":
                        if (AutomaticallySyncScene)
                        {
                            SceneManager.LoadScene((int)m[1]);
                        }
                        break;
                    case "inst":
                        Make((string)m[1], (int)m[2], (int)m[3], new Vector3((float)m[4], (float)m[5], (float)m[6]), Quaternion.identity);
                        break;
                    case "rpc":
                        PhotonView target = Find((int)m[1]);
                        if (target == null)
                        {
                            Debug.LogError("RPC " + m[2] + " for missing view " + m[1]);
                        }
                        else
                        {
                            target.Run((string)m[2], (object[])m[3]);
                        }
                        break;
                    case "pos":
                        PhotonView moved = Find((int)m[1]);
                        if (moved != null)
                        {
                            moved.transform.position = new Vector3((float)m[2], (float)m[3], (float)m[4]);
                        }
                        break;
                }
            }
        }

        static void Callback(Action<MonoBehaviourPunCallbacks> call)
        {
            foreach (MonoBehaviourPunCallbacks target in callbacks.ToArray())
            {
                if (!target.destroyed)
                {
                    try
                    {
                        call(target);
                    }
                    catch (Exception e)
                    {
                        Host.Report(e, target.GetType().Name);
                    }
                }
            }
        }

        // What a transform view does: the owner's position goes to the other copies.
        internal static void SyncPositions()
        {
            if (!InRoom)
            {
                return;
            }
            foreach (GameObject go in Host.ActiveObjects())
            {
                PhotonView view = go.GetComponent<PhotonView>();
                // Every PhotonView's position is sent on each frame that it moved, and is snapped
                // into place on arrival; PUN syncs only through an observed component such as
                // PhotonTransformView, at its send rate, and can also sync rotation and scale.
                if (view != null && view.ownerActor == LocalActor && (!sent.TryGetValue(view.ViewID, out Vector3 last) || (last - go.transform.position).magnitude > 1e-4f))
                {
                    sent[view.ViewID] = go.transform.position;
                    Cloud.Send(LocalActor, "pos", view.ViewID, go.transform.position.x, go.transform.position.y, go.transform.position.z);
                }
            }
        }
    }
}
