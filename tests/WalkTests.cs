/*
 * Runs the whole program once, then checks that America_2 is unlocked and coins total 600.
 */
using Xunit;

public class WalkTests : Fresh
{
    [Fact]
    public void TheExampleWalksToAWonMatchThatUnlocksTheNextCountry()
    {
        Program.Main();
        Assert.True(GameConstants.isItemUnlocked("America_2"));
        Assert.Equal(600, GameConstants.getCoins());
    }
}
