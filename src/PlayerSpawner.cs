/*
 * Component with an Inspector slot for a player prefab and empty Start and Update callbacks.
 */
using UnityEngine;
using Photon.Pun;

public class PlayerSpawner : MonoBehaviourPun
{
    [SerializeField]
    GameObject playerPrefab;
    void Start()
    {
    }

    void Update()
    {
    }
}
