/*
 * Plays the hurdle race on client A. It reads the runner's z position from the printed screen and
 * turns distances into waits at 12 units per second. The answer to the question before each hurdle
 * decides whether a later Space press clears it. A timeout closes the panel, and Retry returns the
 * runner to the start or to the last checkpoint passed.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

public class HurdleRaceTests
{
    static Game Race()
    {
        Game game = new Game();
        game.Do("A click Hurdle Race\nwait 2.1");
        return game;
    }

    static float RunnerZ(Game game)
    {
        // The first greedy group runs up to the last comma, so group 1 holds only the z value. For
        // "A Runner at (0.0, 1.0, 25.5)" it yields 25.5, parsed with the invariant culture to
        // match the dot in the output.
        Match at = Regex.Match(game.Do("A show"), @"A Runner at \(.*, (.*)\)");
        return float.Parse(at.Groups[1].Value, CultureInfo.InvariantCulture);
    }

    // Waits until the runner is four units short of the hurdle, running at full speed, then jumps.
    static void JumpAt(Game game, float hurdle)
    {
        // Example: with the hurdle at 40 and the runner at z 10, it waits (40 - 4 - 10) / 12,
        // about 2.17 seconds, before pressing Space.
        game.Do("wait " + ((hurdle - 4 - RunnerZ(game)) / 12).ToString(CultureInfo.InvariantCulture) + "\nA key Space");
    }

    // Runs on at full speed until the runner has entered the question trigger at z.
    static void RunTo(Game game, float z)
    {
        game.Do("wait " + ((z - RunnerZ(game)) / 12).ToString(CultureInfo.InvariantCulture) + "\nwait 0.1");
    }

    [Fact]
    public void RunnerReachesAQuestionAndTheTimerCountsDown()
    {
        string screen = Race().Do("A show");
        Assert.Contains("A       Text \"5 + 5 = ?\"", screen);
        Assert.Contains("A   Timer \"14.60\"", screen);
    }

    [Fact]
    public void RightAnswerLetsTheRunnerJumpTheHurdle()
    {
        Game game = Race();
        game.Do("A click 10\nwait 0.1");
        Assert.DoesNotContain("Question Panel", game.Do("A show"));
        JumpAt(game, 40);
        game.Do("wait 1");
        Assert.DoesNotContain("Lose Panel", game.Do("A show"));
        Assert.True(RunnerZ(game) > 45);
    }

    [Fact]
    public void ARightAnswerAtTheEndOfTheWindowStillLetsTheRunnerJump()
    {
        Game game = Race();
        // Race leaves the timer at 14.60, so 14.4 more seconds leaves about 0.2 seconds to answer.
        game.Do("wait 14.4\nA click 10\nwait 0.1");
        JumpAt(game, 40);
        game.Do("wait 1");
        Assert.DoesNotContain("Lose Panel", game.Do("A show"));
    }

    [Fact]
    public void WrongAnswerHitsTheHurdleAndRetryGoesBackToTheStart()
    {
        Game game = Race();
        game.Do("A click 55\nwait 0.1");
        JumpAt(game, 40);
        game.Do("wait 1");
        Assert.Contains("A   Lose Panel", game.Do("A show"));
        game.Do("A click Retry\nwait 0.02");
        // In 0.02 seconds at 12 units per second the runner moves about 0.24, so it must be just
        // past z 0.
        Assert.InRange(RunnerZ(game), 0, 0.5f);
        string screen = game.Do("wait 0.5\nA show");
        Assert.DoesNotContain("Lose Panel", screen);
        Assert.Contains("A   Timer \"14.", screen);
    }

    [Fact]
    public void NoAnswerIn15SecondsClosesThePanelAndTheRunnerCantJump()
    {
        Game game = Race();
        // 15 seconds outlasts the 14.60 left on the timer.
        game.Do("wait 15");
        Assert.DoesNotContain("Question Panel", game.Do("A show"));
        JumpAt(game, 40);
        game.Do("wait 1");
        Assert.Contains("A   Lose Panel", game.Do("A show"));
    }

    [Fact]
    public void ReachingTheFinishWins()
    {
        Game game = Race();
        foreach (float question in new[] { 1.5f, 1900, 3540 })
        {
            RunTo(game, question - 0.5f);
            // Each question sits 38.5 units before its hurdle, so the first hurdle is at 1.5 +
            // 38.5 = 40. The right answers are 10, Cold and 7 in turn.
            game.Do("A click " + (question < 2 ? "10" : question < 3000 ? "Cold" : "7") + "\nwait 0.1");
            JumpAt(game, question + 38.5f);
        }
        game.Do("wait 7");
        string screen = game.Do("A show");
        Assert.Contains("A   Win Panel", screen);
        Assert.DoesNotContain("Lose Panel", screen);
    }

    [Fact]
    public void RetryGoesBackToTheLastCheckpointPassed()
    {
        Game game = Race();
        game.Do("A click 10\nwait 0.1");
        JumpAt(game, 40);
        RunTo(game, 1899.5f);
        // No jump is made. In 4 seconds at 12 units per second the runner covers the 38.5 units to
        // the hurdle, so Retry is clicked after it has reached the hurdle.
        game.Do("A click Warm\nwait 4\nA click Retry\nwait 0.02");
        Assert.InRange(RunnerZ(game), 1850, 1850.5f);

        RunTo(game, 1899.5f);
        game.Do("A click 7\nwait 0.1");
        JumpAt(game, 1938.5f);
        RunTo(game, 3539.5f);
        game.Do("A click 5\nwait 4\nA click Retry\nwait 0.02");
        Assert.InRange(RunnerZ(game), 3530, 3530.5f);
    }
}
