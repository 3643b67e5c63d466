/*
 * Plays the single-player quiz on client A. A right answer lets the user kick at an AI keeper, and
 * a wrong one puts the user in goal against an AI kicker. The tests follow scoring from both
 * sides, the two ways a match ends, the saved ball skin, touch aiming and the way back to the hub.
 */
using Xunit;

public class SoloQuizTests
{
    /// <summary>
    /// Holds the right answer to each question in the order asked; Right[1] is Paris, for the
    /// Capital of France question that comes second.
    /// </summary>
    static readonly string[] Right = { "4", "Paris", "11", "7", "Jupiter", "9" };

    static Game Solo()
    {
        Game game = new Game();
        game.Do("A click Solo Quiz\nwait 0.1");
        return game;
    }

    // Answers question n right, kicks at the aim and waits until the question panel is back.
    static string Shoot(Game game, int n, string aim)
    {
        return game.Do("A click " + Right[n] + "\nwait 2.1\nA mouse " + aim + "\nA press\nwait 6.5");
    }

    [Fact]
    public void RightAnswerLetsMeKickAGoal()
    {
        Game game = Solo();
        game.Do("A click 4\nwait 2.1");
        string screen = game.Do("A show");
        Assert.Contains("A User Kicker", screen);
        Assert.Contains("A AI Keeper", screen);
        string kick = game.Do("A mouse 0 20\nA press\nwait 2");
        Assert.Contains("A particles: Win particles", kick);
        Assert.Contains("A sound: Cheering", kick);
        Assert.Contains("A     My Score \"1\"", game.Do("A show"));
        Assert.Contains("A       Text \"Capital of France?\"", game.Do("wait 3\nA show"));
    }

    [Fact]
    public void ASavedOrWideShotGivesTheAiOnePoint()
    {
        Game game = Solo();
        // A low central shot at (0, 3) is saved and a wide one at (40, 10) misses; each gives the
        // AI a point.
        Shoot(game, 0, "0 3");
        Assert.Contains("A     AI Score \"1\"", game.Do("A show"));
        Shoot(game, 1, "40 10");
        string screen = game.Do("A show");
        Assert.Contains("A     AI Score \"2\"", screen);
        Assert.Contains("A     My Score \"0\"", screen);
    }

    [Fact]
    public void WrongAnswerPutsMeInGoalAgainstTheAiKicker()
    {
        Game game = Solo();
        game.Do("A click 5\nwait 2.1");
        Assert.Contains("A User Keeper at (0.0, 0.0, -2.0)", game.Do("A show"));
        game.Do("wait 4.5");
        Assert.Contains("A     AI Score \"1\"", game.Do("A show"));

        // Rome is a wrong answer to the second question, so the user keeps goal again, and a save
        // scores for the user.
        Assert.Contains("A sound: Catch sound", game.Do("wait 3\nA click Rome\nwait 2.1\nA axis Horizontal -1\nwait 0.16\nA axis Horizontal 0\nwait 5")); // the AI aims at (6, 11.9)
        string screen = game.Do("A show");
        Assert.Contains("A     My Score \"1\"", screen);
        Assert.Contains("A     AI Score \"1\"", screen);
    }

    [Fact]
    public void FiveGoalsEndTheMatch()
    {
        Game game = Solo();
        for (int n = 0; n < 5; n++)
        {
            Shoot(game, n, "0 20");
        }
        string screen = game.Do("A show");
        Assert.Contains("A   Final Win Panel", screen);
        Assert.Contains("A     Final Score \"5--0\"", screen);
    }

    [Fact]
    public void TheLastQuestionEndsTheMatchByTheScore()
    {
        Game game = Solo();
        for (int n = 0; n < 5; n++)
        {
            Shoot(game, n, n < 3 ? "0 20" : "40 10");
        }
        // 8 is wrong for the sixth question, whose answer is 9, yet the match ends at once on the
        // 3 to 2 score with no kick.
        game.Do("A click 8\nwait 0.1");
        Assert.Contains("A   Final Win Panel\nA     Text \"You won the match!\"\nA     Final Score \"3--2\"", game.Do("A show"));
    }

    [Fact]
    public void BallWearsTheSavedSkin()
    {
        Game game = new Game();
        // The default skin is read from a separate Solo game, while game gets the pref set before
        // the quiz opens.
        Assert.Contains("A   Skin 0 Classic", Solo().Do("A show"));
        game.Do("A pref SelectedBall 1\nA click Solo Quiz\nwait 0.1");
        string screen = game.Do("A show");
        Assert.Contains("A   Skin 1 Gold", screen);
        Assert.DoesNotContain("Skin 0", screen);
    }

    [Fact]
    public void AFingerDragMovesTheAim()
    {
        Game game = Solo();
        // A drag of (8, 4) leaves the aim at x 2, y 1, a quarter of the drag on each axis.
        game.Do("A click 4\nwait 2.1\nA touch 8 4");
        Assert.Contains("A   Aim at (2.0, 1.0, 1.0)", game.Do("A show"));
    }

    [Fact]
    public void MenuGoesBackToTheHub()
    {
        Game game = Solo();
        game.Do("A click Menu\nwait 0.1");
        Assert.Contains("A -- MainMenu (scene 0)", game.Do("A show"));
    }
}
