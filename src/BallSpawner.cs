/*
 * Spawns a networked ball at the spawn point, on the owning client only, and gives the player's
 * Animator and PlayerAccess to the ball's ScoreSystem and Ball_movement components.
 */
using UnityEngine;
using Photon.Pun;

public class BallSpawner: MonoBehaviour
{
    PhotonView pv;
    GameObject Ball;
    [SerializeField] Animator player_Anim;
    [SerializeField] Transform bl_SpawnPoint;

    void Awake()
    {
        pv = GetComponent<PhotonView>();
    }
    void Start()
    {
        // Only the owner spawns, because PhotonNetwork.Instantiate already creates the ball on
        // every client in the room.
        if(pv.IsMine)
        SpawnBall();
    }

    void SpawnBall(){
        Ball = PhotonNetwork.Instantiate("HighFootball",bl_SpawnPoint.position, 
        Quaternion.identity,0);
        ScoreSystem scoreSystem = Ball.GetComponent<ScoreSystem>();
        scoreSystem.animator = player_Anim;
        scoreSystem.playerAccess = GetComponent<PlayerAccess>();
        scoreSystem.GK_Anim = player_Anim;

        Ball.GetComponent<Ball_movement>().animator = player_Anim;
    }
}
