/*
 * Drives both clients through the online lobby: entering a name, finding an opponent and being
 * matched into the main scene. Matched is the shared setup for the quiz and penalty tests.
 */
using Xunit;

public class OnlineTests
{
    public static Game Matched()
    {
        return Matched(out _);
    }

    // Both players in the lobby with their names, A with the blue flag picked before the lobby reloads
    // itself, then matched; log is what they printed meanwhile.
    public static Game Matched(out string log)
    {
        Game game = new Game();
        game.Do("A click Online\nB click Online\nwait 0.04\nA pick Flag 1\nwait 0.2\nA type Name Alice\nA click Continue\nB type Name Bob\nB click Continue");
        // Only this second call's output reaches log, because Do clears what was printed before
        // each call.
        log = game.Do("A click Find Opponent\nwait 0.2\nB click Find Opponent\nwait 3");
        return game;
    }

    [Fact]
    public void ContinueTakesANonBlankNameAndTheLobbyFillsItInAgain()
    {
        Game game = new Game();
        game.Do("A click Online\nwait 0.02");
        Assert.Contains("A       Continue [button, can't be pressed]", game.Do("A show"));
        Assert.Contains("A Continue can't be pressed", game.Do("A click Continue"));
        // Typing Name with no text empties the field again, which makes Continue unpressable once
        // more.
        game.Do("A type Name Alice\nA type Name\n");
        Assert.Contains("A       Continue [button, can't be pressed]", game.Do("A show"));
        game.Do("A type Name Alice\nA click Continue");
        Assert.Contains("A     Find Opponent Menu", game.Do("A show"));
        // After 0.2 seconds the lobby has been rebuilt with the name typed earlier filled in, so
        // Continue is enabled again.
        string lobby = game.Do("wait 0.2\nA show");
        Assert.Contains("A       Name [field \"Alice\"]", lobby);
        Assert.Contains("A       Continue [button]", lobby);
    }

    [Fact]
    public void FindOpponentCreatesARoomThatTheSecondPlayerJoins()
    {
        Game game = new Game();
        game.Do("A click Online\nwait 0.02");
        // Loading is showing 0.04 seconds after the click and gone by 0.14.
        Assert.Contains("A   Loading", game.Do("wait 0.02\nA show"));
        Assert.DoesNotContain("Loading", game.Do("wait 0.1\nA show"));
        game.Do("A click Find Opponent\nwait 0.2");
        Assert.Contains("A     Status \"waiting for opponent\"", game.Do("A show"));
        game.Do("B click Online\nwait 0.2\nB click Find Opponent\nwait 0.06");
        Assert.Contains("B     Status \"Opponent Found\"", game.Do("B show"));
        game.Do("wait 0.1");
        Assert.Contains("A -- Scene_Main (scene 4)", game.Do("A show"));
        Assert.Contains("B -- Scene_Main (scene 4)", game.Do("B show"));
    }

    [Fact]
    public void FindOpponentBeforeTheConnectionJoinsOnceConnected()
    {
        Game game = new Game();
        // Find Opponent is clicked 0.02 seconds in, while Loading is still up, yet A still ends up
        // waiting for an opponent.
        game.Do("A click Online\nwait 0.02\nA click Find Opponent\nwait 0.3");
        Assert.Contains("A     Status \"waiting for opponent\"", game.Do("A show"));
    }
}
