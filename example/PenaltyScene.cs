// Build index 3, Scene_Penalty, and the prefabs it spawns over the network: the kicker, the keeper
// and the ball.
using Photon.Pun;
using UnityEngine;

public static partial class Scenes
{
    static void PenaltyScene()
    {
        GameObject canvas = Obj("Canvas");
        GameBrain brain = Obj("GameBrain").Add<GameBrain>();
        brain.kicker_Pos = Obj("Kicker Spot", brain.gameObject, new Vector3(5, 0, -72)).transform;
        brain.keeper_Pos = Obj("Keeper Spot", brain.gameObject, new Vector3(0, 0, -2)).transform;
        brain.Set("scoreText", new TMPro.TMP_Text[] { Label("Score", canvas, "") }).Set("tm_MiniQTimer", Label("Timer", canvas, ""));
        brain.Set("tm_YourScore", Label("Your Score", canvas, "")).Set("tm_OpponentScore", Label("Opponent Score", canvas, ""));
        brain.MissedScreen = Panel("Missed", canvas, false, "Missed!");
        brain.MissedScreen.Add<Animator>();
        brain.GameOverPannel = Panel("Game Over", canvas, false, "Round over");
        brain.Set("winParticles", Obj("Win particles", brain.gameObject).Add<ParticleSystem>());
        GameObject end = Obj("Game End Panel", canvas, false);
        brain.Set("GameEndPanel", end).Set("tm_WinnerName", Label("Winner", end, "")).Set("tm_MyScoreOrYourScoreHeader", Label("Header", end, "You - Opponent"));
        brain.Set("tm_YourScoreEnd", Label("Your Score", end, "")).Set("tm_OpponenetScoreEnd", Label("Opponent Score", end, ""));
        Button("Quit", end, brain.QuiteRoom);

        Box("Finish", null, new Vector3(0, 12, 2), new Vector3(44, 24, 2), true, "Finish");
        Box("Net", null, new Vector3(0, 12, 5), new Vector3(44, 24, 1), true, "NetSteel");
        Box("Stands", null, new Vector3(0, 0, 12), new Vector3(400, 200, 2), false);

        GameObject names = Obj("Names", canvas);
        PhotonView view = names.Add<PhotonView>();
        view.ViewID = 2;
        PlayerNameAndTeam team = names.Add<PlayerNameAndTeam>();
        team.MyNameText = Label("My Name", names, "");
        team.OpponentNameText = Label("Opponent Name", names, "");
    }

    static void PenaltyPrefabs()
    {
        GameObject kicker = Obj("Player Pennelty Kicker");
        kicker.Add<PhotonView>();
        PlayerCamera(kicker.Add<PlayerAccess>(), "Kicker Camera");
        kicker.Add<BallSpawner>().Set("player_Anim", kicker.Add<Animator>()).Set("bl_SpawnPoint", Obj("Ball Spot", kicker, new Vector3(0, 6.84f, 4.11f)).transform);
        Host.Prefab(kicker);

        GameObject keeper = Obj("Goal Keeper");
        keeper.Add<PhotonView>();
        PlayerAccess access = keeper.Add<PlayerAccess>();
        access.isGoalKeeper = true;
        PlayerCamera(access, "Keeper Camera");
        keeper.Add<KeeperMovement>().Set("keeperSpeed", 40f);
        CharacterController body = keeper.Add<CharacterController>();
        body.center = new Vector3(0, 6, 0);
        body.radius = 3;
        body.height = 12;
        Box("Hands", keeper, new Vector3(0, 6, -3.5f), new Vector3(7, 13, 1), true, "GoalKeeper");
        Host.Prefab(keeper);

        GameObject ball = Obj("HighFootball");
        ball.Add<PhotonView>();
        ScoreSystem score = ball.Add<ScoreSystem>();
        Ball_movement movement = ball.Add<Ball_movement>();
        movement.ball = ball;
        movement.target = Obj("Aim", ball).transform;
        movement.ballSpeed = 1;
        movement.ballKick = Sound("Kick sound", ball);
        score.RB = ball.Add<Rigidbody>();
        ball.Add<SphereCollider>().radius = 1;
        score.Set("football", ball).Set("ball_Movement", movement);
        score.chearing = Sound("Cheering", ball);
        score.ballCatch = Sound("Catch sound", ball);
        score.BallCollideWithNetSteel = Sound("Net sound", ball);
        score.BallBounce = Sound("Bounce sound", ball);
        Host.Prefab(ball);
    }

    static void PlayerCamera(PlayerAccess access, string name)
    {
        GameObject camera = Obj(name, access.gameObject);
        camera.Add<Camera>();
        camera.tag = "MainCamera";
        access.Set("cam", camera);
    }
}
