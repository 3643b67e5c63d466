// Build index 1, SoloQuizScene: the quiz against the AI, its kickers, keepers, ball and goal.
using UnityEngine;

public static partial class Scenes
{
    static readonly string[][] SoloQuestions =
    {
        new[] { "2 + 2 = ?", "4", "5" },
        new[] { "Capital of France?", "Paris", "Rome" },
        new[] { "Players in a football team?", "11", "9" },
        new[] { "10 - 3 = ?", "7", "6" },
        new[] { "Largest planet?", "Jupiter", "Mars" },
        new[] { "3 x 3 = ?", "9", "8" },
    };

    static void SoloQuizScene()
    {
        GameObject canvas = Obj("Canvas");
        SoloQuizManager quiz = Obj("Quiz").Add<SoloQuizManager>();
        GameObject questionPannel = Obj("Question Panel", canvas);
        quiz.questions = new GameObject[SoloQuestions.Length];
        for (int i = 0; i < SoloQuestions.Length; i++)
        {
            GameObject question = quiz.questions[i] = Obj("Question " + (i + 1), questionPannel, i == 0);
            Label("Text", question, SoloQuestions[i][0]);
            Button(SoloQuestions[i][1], question, quiz.correctAnswer);
            Button(SoloQuestions[i][2], question, quiz.wrongAnswer);
        }
        quiz.questionPannel = questionPannel;
        quiz.winPannel = Obj("Win Panel", canvas, false);
        Label("Text", quiz.winPannel, "Right! Aim with the mouse and kick");
        quiz.losePannel = Obj("Lose Panel", canvas, false);
        Label("Text", quiz.losePannel, "Wrong! Keep the goal with the Horizontal axis");
        quiz.cammera = Obj("Question Camera", null, new Vector3(0, 10, -90));
        quiz.cammera.Add<Camera>();
        quiz.cammera.tag = "MainCamera";

        GameObject ball = Obj("Ball", null, new Vector3(4f, 7.5f, -69f));
        Ball_Collisions rules = ball.Add<Ball_Collisions>();
        LoadBalls skins = ball.Add<LoadBalls>();
        skins.Balls = new[] { Obj("Skin 0 Classic", ball), Obj("Skin 1 Gold", ball) };

        quiz.kicker_User = Obj("User Kicker", null, new Vector3(4, 0, -72));
        quiz.kicker_User.SetActive(false);
        KickGoal kick = quiz.kicker_User.Add<KickGoal>();
        kick.animator = quiz.kicker_User.Add<Animator>();
        kick.ball = ball;
        kick.ballSpeed = 1;
        kick.ballKick = Sound("Kick sound", quiz.kicker_User);
        GameObject aim = Obj("Aim", quiz.kicker_User);
        aim.Add<DragFingerMove>();
        kick.target = aim.transform;
        GameObject kickerCamera = Obj("Kicker Camera", quiz.kicker_User);
        kickerCamera.Add<Camera>();
        kickerCamera.tag = "MainCamera";

        quiz.goalKeeper_User = Keeper("User Keeper", 6, 12, 6);
        quiz.goalKeeper_User.Add<GoalkeeperMovement>().Set("keeperSpeed", 40f);
        CharacterController body = quiz.goalKeeper_User.Add<CharacterController>();
        body.center = new Vector3(0, 6, 0);
        body.radius = 3;
        body.height = 12;

        quiz.kicker_AI = Obj("AI Kicker", null, new Vector3(4, 0, -72));
        quiz.kicker_AI.SetActive(false);
        Kicker_AI aiKick = quiz.kicker_AI.Add<Kicker_AI>();
        aiKick.animator = quiz.kicker_AI.Add<Animator>();
        aiKick.ball = ball;
        aiKick.ballKick = Sound("Kick sound", quiz.kicker_AI);
        aiKick.target = Obj("AI Aim", null, new Vector3(0, 10, 0)).transform;

        GameObject goal = Box("Finish", null, new Vector3(0, 12, 2), new Vector3(44, 24, 2), true, "Finish").gameObject;
        Box("Net", null, new Vector3(0, 12, 5), new Vector3(44, 24, 1), true, "NetSteel");
        Box("Stands", null, new Vector3(0, 0, 12), new Vector3(400, 200, 2), false);

        quiz.goalKeeper_AI = Keeper("AI Keeper", 4, 8, 2);
        Box("Body", quiz.goalKeeper_AI, new Vector3(0, 4, -2), new Vector3(4, 8, 2), false);
        goalKeeperMovement follow = quiz.goalKeeper_AI.Add<goalKeeperMovement>();
        follow.goalie = quiz.goalKeeper_AI;
        follow.ball = ball;
        follow.goal = goal;
        follow.player = quiz.kicker_User;

        GameObject scoreboard = Obj("Scoreboard", canvas);
        rules.kickGoalScript = kick;
        rules.kicker_AIScript = aiKick;
        rules.soloQuizManagerScript = quiz;
        rules.chearing = Sound("Cheering", ball);
        rules.BallCollideWithNetSteel = Sound("Net sound", ball);
        rules.ballCatch = Sound("Catch sound", ball);
        rules.Kicker_User = quiz.kicker_User;
        rules.Kicker_AI = quiz.kicker_AI;
        rules.goalPostBox = goal;
        rules.ball = ball;
        rules.ballRB = ball.Add<Rigidbody>();
        ball.Add<SphereCollider>().radius = 1;
        rules.winParticles = Obj("Win particles", ball).Add<ParticleSystem>();
        rules.my_score = Label("My Score", scoreboard, "0");
        rules.opponent_Score = Label("AI Score", scoreboard, "0");
        rules.scoreText = Label("Score", quiz.winPannel, "");
        rules.scoreText2 = Label("Score", quiz.losePannel, "");
        quiz.ball_Collisions = rules;
        rules.finalWinPannel = Obj("Final Win Panel", canvas, false);
        Label("Text", rules.finalWinPannel, "You won the match!");
        rules.finalScoreTextwin = Label("Final Score", rules.finalWinPannel, "");
        rules.finalLosePannel = Obj("Final Lose Panel", canvas, false);
        Label("Text", rules.finalLosePannel, "The AI won the match");
        rules.finalScoreTextlose = Label("Final Score", rules.finalLosePannel, "");

        GameManager manager = Obj("GameManager").Add<GameManager>();
        Button("Menu", canvas, manager.load_MainMenu);
    }

    // A keeper standing in the goal, with the trigger round its hands that makes the catch sound.
    static GameObject Keeper(string name, float width, float height, float depth)
    {
        GameObject keeper = Obj(name, null, new Vector3(0, 0, -2));
        keeper.SetActive(false);
        Box("Hands", keeper, new Vector3(0, height / 2, -2.5f - depth / 2), new Vector3(width + 1, height + 1, 1), true, "GoalKeeper");
        return keeper;
    }

    static AudioSource Sound(string name, GameObject parent)
    {
        return Obj(name, parent).Add<AudioSource>();
    }
}
