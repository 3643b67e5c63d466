/*
 * Checks the quiz scene that both matched clients enter. It covers each client showing its own
 * name and flag first, the opponent-answered notice, and the Proceed button that only A, the
 * master, gets. It also checks that questions aren't repeated and that split answers lead to the
 * penalty scene.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class QuizTests
{
    [Fact]
    public void EachClientShowsItsOwnNameAndFlagFirst()
    {
        Game game = OnlineTests.Matched();
        // A picked Flag 1 in Matched, which shows as the blue flag. B never picked a flag and
        // shows red.
        Assert.Contains("A   Name Slot 0\nA     Name Label(Clone) \"Alice\"\nA   Name Slot 1\nA     Name Label(Clone) \"Bob\"\nA   Flag Slot 0\nA     Blue Flag(Clone)\nA   Flag Slot 1\nA     Red Flag(Clone)", game.Do("A show"));
        Assert.Contains("B   Name Slot 0\nB     Name Label(Clone) \"Bob\"\nB   Name Slot 1\nB     Name Label(Clone) \"Alice\"\nB   Flag Slot 0\nB     Red Flag(Clone)\nB   Flag Slot 1\nB     Blue Flag(Clone)", game.Do("B show"));
    }

    [Fact]
    public void BothSeeTheQuestionAndWhenTheOpponentHasAnswered()
    {
        Game game = OnlineTests.Matched();
        Assert.Contains("A     Question 2\nA       Text \"Football is played", game.Do("A show"));
        Assert.Contains("B     Question 2\nB       Text \"Football is played", game.Do("B show"));
        game.Do("A click True\nwait 0.1");
        Assert.Contains("B   Finished \"Your opponent has answered\"", game.Do("B show"));
        Assert.DoesNotContain("Finished", game.Do("A show"));
    }

    [Fact]
    public void SameAnswersLetTheMasterProceedToTheNextQuestion()
    {
        Game game = OnlineTests.Matched();
        game.Do("A click True\nwait 0.1");
        Assert.DoesNotContain("Proceed", game.Do("A show"));
        // B answers with key F rather than a click. Proceed appears on A only after both have
        // answered.
        game.Do("B key F\nwait 0.1");
        Assert.Contains("A   Proceed [button]", game.Do("A show"));
        Assert.DoesNotContain("Proceed", game.Do("B show"));
        // After 1.5 seconds both clients show question 4, and the Finished and Proceed marks from
        // the last round are gone.
        game.Do("A click Proceed\nwait 1.5");
        string a = game.Do("A show"), b = game.Do("B show");
        Assert.Contains("A     Question 4", a);
        Assert.Contains("B     Question 4", b);
        Assert.DoesNotContain("Finished", a + b);
        Assert.DoesNotContain("Proceed", a);
        game.Do("A click False\nB click False\nwait 0.1");
        Assert.Contains("A   Proceed [button]", game.Do("A show"));
    }

    [Fact]
    public void NoQuestionIsAskedTwiceUntilEachHasBeenAsked()
    {
        Game game = OnlineTests.Matched(out string log);
        for (int round = 0; round < 3; round++)
        {
            log += game.Do("A click True\nB click True\nwait 0.1\nA click Proceed\nwait 1.5");
        }
        // Counts only A's lines of the form "A n INd", one digit each, across the matching log and
        // three rounds. The first four must all differ; the fifth is not compared.
        string[] asked = Regex.Matches(log, @"^A (\d) INd$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(5, asked.Length);
        Assert.Equal(4, asked.Take(4).Distinct().Count());
    }

    [Fact]
    public void SplitAnswersSendBothToThePenaltyScene()
    {
        Game game = OnlineTests.Matched();
        game.Do("A click True\nB click False\nwait 0.1");
        Assert.Contains("A     Result \"You Won / Ready To Kick\"", game.Do("A show"));
        Assert.Contains("B     Result \"You Lost / Ready To Block The Goal\"", game.Do("B show"));
        // 4.9 seconds after the answers the scene has not changed yet; by 5.2 seconds both clients
        // are in the penalty scene.
        game.Do("wait 4.8");
        Assert.DoesNotContain("Scene_Penalty", game.Do("A show"));
        game.Do("wait 0.3");
        Assert.Contains("A -- Scene_Penalty (scene 3)", game.Do("A show"));
        Assert.Contains("B -- Scene_Penalty (scene 3)", game.Do("B show"));
    }
}
