/*
 * Checks that a hub button loads its game only on the client that clicked it, while the other
 * client stays in the main menu and can still quit.
 */
using Xunit;

public class HubTests
{
    [Fact]
    public void HubButtonsOpenTheirGameOnThatClientAlone()
    {
        Game game = new Game();
        Assert.Contains("A   Memory Game [button]", game.Do("A show"));
        game.Do("A click Memory Game\nwait 0.5");
        Assert.Contains("A -- MemoryGame (scene 7)", game.Do("A show"));
        Assert.Contains("B -- MainMenu (scene 0)", game.Do("B show"));
        Assert.Contains("B quit", game.Do("B click Exit"));
        Assert.Contains("B has quit", game.Do("B show"));
    }
}
