/*
 * Plays penalty rounds between the two matched online clients, where a split quiz answer picks the
 * kicker and the other client keeps goal. The tests check each side's camera and positions, and
 * how goals and saves are scored and shown. They also cover the match ending at two points and
 * quitting back to the lobby.
 */
using Xunit;

public class PenaltyTests
{
    // A quiz round whose split answers make the named client the kicker; both end up in the penalty scene.
    static void SplitRound(Game game, string kicker)
    {
        string keeper = kicker == "A" ? "B" : "A";
        // The client answering True becomes the kicker. The quiz tests show both clients switch to
        // the penalty scene between 4.9 and 5.2 seconds after split answers, so 5.2 seconds is
        // enough.
        game.Do(kicker + " click True\n" + keeper + " click False\nwait 5.2");
    }

    static Game Penalty(string kicker)
    {
        Game game = OnlineTests.Matched();
        SplitRound(game, kicker);
        return game;
    }

    [Fact]
    public void QuizWinnerKicksAndEachSeesThroughItsOwnCamera()
    {
        Game game = Penalty("A");
        string a = game.Do("A show"), b = game.Do("B show");
        Assert.Contains("A Player Pennelty Kicker(Clone) at (5.0, 0.0, -72.0)\nA   Kicker Camera", a);
        Assert.Contains("A Goal Keeper(Clone) at (0.0, 0.0, -2.0)\nA   Hands", a);
        Assert.Contains("B Goal Keeper(Clone) at (0.0, 0.0, -2.0)\nB   Keeper Camera", b);
        Assert.Contains("B Player Pennelty Kicker(Clone) at (5.0, 0.0, -72.0)\nB   Ball Spot", b);
        Assert.Contains("A HighFootball(Clone)", a);
        Assert.Contains("B HighFootball(Clone)", b);
        string names = game.Do("wait 3\nA show\nB show");
        Assert.Contains("A     My Name \"Alice\"\nA     Opponent Name \"Bob\"", names);
        Assert.Contains("B     My Name \"Bob\"\nB     Opponent Name \"Alice\"", names);
    }

    [Fact]
    public void AGoalScoresForTheKickerOnBothClientsAndANewRoundFollows()
    {
        Game game = Penalty("A");
        // Holding Horizontal at 1 for 0.5 seconds moves B's keeper from x 0 to x -20, so the shot
        // aimed at (0, 20) gets past it.
        game.Do("B axis Horizontal 1\nwait 0.5\nB axis Horizontal 0\nwait 0.1");
        Assert.Contains("A Goal Keeper(Clone) at (-20.0, 0.0, -2.0)", game.Do("A show"));
        string kick = game.Do("A mouse 0 20\nA press\nwait 2");
        Assert.Contains("A particles: Win particles", kick);
        Assert.Contains("B sound: Cheering", kick);
        // Each client lists its own points first, so the same goal reads 1 - 0 for A and 0 - 1 for
        // B.
        Assert.Contains("A   Score \"1 - 0\"", game.Do("A show"));
        Assert.Contains("B   Score \"0 - 1\"", game.Do("B show"));
        Assert.Contains("B   Game Over", game.Do("wait 2\nB show"));
        game.Do("wait 5");
        Assert.Contains("A -- Scene_Quiz (scene 2)", game.Do("A show"));
        Assert.Contains("B -- Scene_Quiz (scene 2)", game.Do("B show"));
    }

    [Fact]
    public void ABlockedShotGivesTheKeeperOnePoint()
    {
        Game game = Penalty("A");
        // The keeper stays at the centre, so a shot aimed at (0, 5) is caught and the point goes
        // to the keeper.
        Assert.Contains("B sound: Catch sound", game.Do("A mouse 0 5\nA press\nwait 1.5"));
        game.Do("wait 2.5");
        string b = game.Do("B show");
        Assert.Contains("B   Missed", b);
        Assert.Contains("B   Score \"1 - 0\"", b);
        game.Do("wait 3.5");
        Assert.Contains("A   Score \"0 - 1\"", game.Do("A show"));
        Assert.Contains("B   Score \"1 - 0\"", game.Do("B show"));
    }

    // B, who is not the master, wins two rounds as the kicker.
    static Game Ended()
    {
        Game game = Penalty("B");
        // 10.5 seconds covers the goal and the return to the quiz, which took about 2 + 2 + 5 = 9
        // seconds in the goal test.
        game.Do("B mouse 0 20\nB press\nwait 10.5");
        SplitRound(game, "B");
        game.Do("B mouse 0 20\nB press\nwait 4");
        return game;
    }

    [Fact]
    public void TheFirstToTwoEndsTheMatchUnderTheWinnersName()
    {
        Game game = Ended();
        Assert.Contains("A   Game End Panel\nA     Winner \"Bob\"\nA     Header \"You - Opponent\"\nA     Your Score \"0\"\nA     Opponent Score \"2\"", game.Do("A show"));
        Assert.Contains("B   Game End Panel\nB     Winner \"Bob\"\nB     Header \"You - Opponent\"\nB     Your Score \"2\"\nB     Opponent Score \"0\"", game.Do("B show"));
        // After 8 more seconds A is still in the penalty scene. After a single goal, by contrast,
        // both were back in the quiz within 9 seconds.
        game.Do("wait 8");
        Assert.Contains("A -- Scene_Penalty (scene 3)", game.Do("A show"));
    }

    [Fact]
    public void QuitGoesBackToTheLobbyAndTheOpponentIsToldBeforeFollowing()
    {
        Game game = Ended();
        game.Do("B click Quit\nwait 0.2");
        string b = game.Do("B show");
        Assert.Contains("B -- Scene_MainMenu (scene 5)", b);
        Assert.Contains("B       Name [field \"Bob\"]", b);
        Assert.Contains("A   Player Left\nA     Text \"Your opponent left the game\"", game.Do("A show"));
        game.Do("wait 5.2");
        Assert.Contains("A -- Scene_MainMenu (scene 5)", game.Do("A show"));
    }

    [Fact]
    public void KeyRClearsTheSavedPrefs()
    {
        Game game = Ended();
        // R is pressed before quitting, so the lobby's name field comes back empty instead of
        // holding Alice.
        game.Do("A key R\nA click Quit\nwait 0.2");
        Assert.Contains("A       Name [field \"\"]", game.Do("A show"));
    }
}
