// Stand-in for Photon's cloud: an in-process server that both clients share (its assembly is loaded once,
// outside the clients' load contexts). Rooms of at most MaxPlayers, the first player as master, and a
// queue of plain-valued messages for each client, which the client's message pump reads in its frame.
using System.Collections.Generic;

namespace PunServer
{
    public class Server
    {
        class Peer
        {
            public int Actor;
            public string Nick = "";
            public Room Room;
            public readonly Queue<object[]> Inbox = new Queue<object[]>();
        }

        class Room
        {
            public int MaxPlayers;
            public bool IsOpen = true;
            public readonly List<Peer> Players = new List<Peer>();
        }

        readonly Dictionary<int, Peer> peers = new Dictionary<int, Peer>();
        readonly List<Room> rooms = new List<Room>();

        public int Connect(string nick)
        {
            // Actor numbers here count every connect to the server and stay with the client from
            // room to room, whereas Photon numbers the actors of each room from 1.
            Peer peer = new Peer { Actor = peers.Count + 1, Nick = nick ?? "" };
            peers[peer.Actor] = peer;
            Post(peer, "connected");
            return peer.Actor;
        }

        public void SetNick(int actor, string nick)
        {
            peers[actor].Nick = nick ?? "";
        }

        public string Nick(int actor)
        {
            return peers[actor].Nick;
        }

        public void JoinLobby(int actor)
        {
            Post(peers[actor], "lobby");
        }

        public void JoinRandom(int actor)
        {
            Room room = rooms.Find(r => r.IsOpen && r.Players.Count < r.MaxPlayers);
            if (room == null)
            {
                Post(peers[actor], "randomfailed");
            }
            else
            {
                Join(peers[actor], room);
            }
        }

        public void CreateRoom(int actor, int maxPlayers)
        {
            // A MaxPlayers of 0 means no limit in Photon, but here JoinRandom never finds such a
            // room, since its player count is never below 0.
            Room room = new Room { MaxPlayers = maxPlayers };
            rooms.Add(room);
            Join(peers[actor], room);
        }

        void Join(Peer peer, Room room)
        {
            foreach (Peer other in room.Players)
            {
                Post(other, "entered", peer.Actor);
            }
            room.Players.Add(peer);
            peer.Room = room;
            Post(peer, "joined");
        }

        // The one left becomes master; the leaver is back on the master server.
        public void Leave(int actor)
        {
            Peer peer = peers[actor];
            Room room = peer.Room;
            if (room == null)
            {
                return;
            }
            room.Players.Remove(peer);
            peer.Room = null;
            if (room.Players.Count == 0)
            {
                rooms.Remove(room);
            }
            foreach (Peer other in room.Players)
            {
                Post(other, "left", actor);
            }
            Post(peer, "leftroom");
            Post(peer, "connected");
        }

        public bool InRoom(int actor)
        {
            return peers.TryGetValue(actor, out Peer peer) && peer.Room != null;
        }

        public int[] Players(int actor)
        {
            return peers[actor].Room.Players.ConvertAll(p => p.Actor).ToArray();
        }

        public bool IsOpen(int actor)
        {
            return peers[actor].Room.IsOpen;
        }

        public void SetOpen(int actor, bool open)
        {
            peers[actor].Room.IsOpen = open;
        }

        // To the other players of the sender's room.
        public void Send(int actor, params object[] message)
        {
            Room room = peers[actor].Room;
            if (room == null)
            {
                return;
            }
            foreach (Peer other in room.Players)
            {
                if (other.Actor != actor)
                {
                    other.Inbox.Enqueue(message);
                }
            }
        }

        public object[] Receive(int actor)
        {
            Queue<object[]> inbox = peers[actor].Inbox;
            return inbox.Count > 0 ? inbox.Dequeue() : null;
        }

        void Post(Peer peer, params object[] message)
        {
            peer.Inbox.Enqueue(message);
        }
    }
}
