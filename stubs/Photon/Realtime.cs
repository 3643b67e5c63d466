// Stand-in for Photon's client library types (Photon.Realtime, Photon.Chat): players, rooms, the room
// options, and the app settings that the chat demo reads.
using System;
using Photon.Pun;

namespace Photon.Realtime
{
    public enum DisconnectCause { None, DisconnectByClientLogic }

    public enum ConnectionProtocol { Udp, Tcp, WebSocket, WebSocketSecure }

    public enum DebugLevel { OFF, ERROR, WARNING, INFO, ALL }

    public class Player
    {
        public int ActorNumber { get; internal set; }
        public string NickName { get; internal set; }

        public bool IsMasterClient
        {
            get { return PhotonNetwork.MasterClient == this; }
        }
    }

    /// <summary>
    /// Room has only PlayerCount and IsOpen here, with no Name, MaxPlayers or custom properties as
    /// PUN's Room has.
    /// </summary>
    public class Room
    {
        public int PlayerCount
        {
            get { return PhotonNetwork.PlayerList.Length; }
        }

        public bool IsOpen
        {
            get { return PhotonNetwork.Cloud.IsOpen(PhotonNetwork.LocalActor); }
            set { PhotonNetwork.Cloud.SetOpen(PhotonNetwork.LocalActor, value); }
        }
    }

    public class RoomOptions
    {
        public int MaxPlayers;
    }

    // What Photon's settings asset holds; the chat app id comes from the CHAT_APP_ID setting of a run.
    public class AppSettings
    {
        public string AppIdChat = Environment.GetEnvironmentVariable("CHAT_APP_ID") ?? "";
        public string AppVersion = "";
        public string FixedRegion;
        public string Server;
        public int Port;
        public ConnectionProtocol Protocol = ConnectionProtocol.Udp;
        public bool EnableProtocolFallback = true;
        public DebugLevel NetworkLogging = DebugLevel.ERROR;

        public bool IsBestRegion
        {
            get { return string.IsNullOrEmpty(FixedRegion); }
        }

        public bool IsDefaultNameServer
        {
            get { return string.IsNullOrEmpty(Server); }
        }
    }
}

namespace Photon.Chat
{
    using Photon.Realtime;

    public class ChatAppSettings
    {
        public string AppIdChat;
        public string AppVersion;
        public string FixedRegion;
        public string Server;
        public ushort Port;
        public ConnectionProtocol Protocol;
        public bool EnableProtocolFallback;
        public DebugLevel NetworkLogging;
    }
}
