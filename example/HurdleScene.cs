// Build index 6, HurdleRace: the runner, its questions, hurdles and finish on a long straight.
using UnityEngine;

public static partial class Scenes
{
    static readonly string[][] HurdleQuestions =
    {
        new[] { "5 + 5 = ?", "10", "55" },
        new[] { "Opposite of hot?", "Cold", "Warm" },
        new[] { "Days in a week?", "7", "5" },
    };

    static readonly float[] QuestionPlaces = { 1.5f, 1900f, 3540f };

    static void HurdleRaceScene()
    {
        GameObject canvas = Obj("Canvas");
        HurdleQuestionsManager questions = Obj("Questions").Add<HurdleQuestionsManager>();
        questions.fullQuestionPannel = Obj("Question Panel", canvas, false);
        questions.questions = new GameObject[HurdleQuestions.Length];
        for (int i = 0; i < HurdleQuestions.Length; i++)
        {
            GameObject question = questions.questions[i] = Obj("Question " + (i + 1), questions.fullQuestionPannel, false);
            Label("Text", question, HurdleQuestions[i][0]);
            Button(HurdleQuestions[i][1], question, questions.correctAnswer);
            Button(HurdleQuestions[i][2], question, questions.wrongAnswer);
            Box("Question", null, new Vector3(0, 1, QuestionPlaces[i]), new Vector3(10, 4, 1), true, "Question");
            Box("Hurdle", null, new Vector3(0, 0.03f, QuestionPlaces[i] + 38.5f), new Vector3(10, 1, 0.5f), true, "death");
        }
        Box("Finish", null, new Vector3(0, 1, 3650), new Vector3(10, 4, 1), true, "win");
        Box("Ground", null, new Vector3(0, -0.97f, 1800), new Vector3(10, 1, 4000), false).gameObject.layer = 8;

        // The ground's top is at y -0.47, where resetPLayerFromCheckpoint puts the runner.
        GameObject runner = Obj("Runner", null, new Vector3(0, -0.47f, 0));
        PlayerRunControl run = runner.Add<PlayerRunControl>();
        CharacterController body = runner.Add<CharacterController>();
        body.center = new Vector3(0, 1, 0);
        run.groundLayers = 1 << 8;
        run.playerRunning = runner.Add<Animator>();
        run.player = runner;
        run.hurdleQuestionsManager = questions;
        questions.playerRunControl = run;
        run.timerText = Label("Timer", canvas, "15.00");
        run.winPannel = Obj("Win Panel", canvas, false);
        Label("Text", run.winPannel, "You made it to the finish!");
        run.losePannel = Obj("Lose Panel", canvas, false);
        Label("Text", run.losePannel, "You hit a hurdle");
        Button("Retry", run.losePannel, run.resetPLayerFromCheckpoint);
        run.coorrectAnsAnim = Obj("Right Answer", canvas).Add<Animator>();
        run.wrongAnsAnim = Obj("Wrong Answer", canvas).Add<Animator>();

        GameManager manager = Obj("GameManager").Add<GameManager>();
        Button("Menu", canvas, manager.load_MainMenu);
    }
}
