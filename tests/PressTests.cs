/*
 * Tests the ODSScene5Press press. A message sent to the Scene object picks item n, which sets the
 * PressItem sprite to PressItem n and centres it. PowerBtn then runs one pressing, which breaks
 * the item, drops five coins under CoinSet, and pays 100. PowerBtn does nothing before an item is
 * chosen. A second click while a press is running does not start another press. Item 5 is glass:
 * it breaks just after four seconds with its own sound and a temporary extra object.
 */
using Xunit;

public class PressTests : SceneTest
{
    public PressTests() : base("ODSScene5Press")
    {
    }

    [Fact]
    public void ThePressCrushesTheChosenItemAndPays()
    {
        Run("wait 1", "send Scene PressingitemSelection 2", "wait 1");
        Assert.Equal("PressItem2", Sprite("PressItem"));
        Assert.Equal(0, Find("PressItem").transform.localPosition.x, 3);
        // 8.2 seconds lets the whole press finish. At that point the five coins are still children
        // of CoinSet and PanelBtn is hidden.
        Run("click PowerBtn", "wait 8.2");
        Assert.Equal("PressItemBreak2", Sprite("PressItem"));
        Assert.Equal(5, Children("CoinSet"));
        Assert.Equal(100, CoinSystem.GetCoin());
        Assert.Null(Find("PanelBtn"));
        // Three more seconds take the coins away, move Back to y -1 and bring the counter text up
        // to 100.
        Run("wait 3");
        Assert.Equal(0, Children("CoinSet"));
        Assert.Equal(-1, Find("Back").transform.localPosition.y, 3);
        Assert.Equal("100", Counter);
        Assert.True(Printed("sound Coin2") > 0);
    }

    [Fact]
    public void PowerDoesNothingBeforeAChoiceAndOnlyOnceAfterIt()
    {
        Run("click PowerBtn", "wait 9");
        Assert.Equal(0, Printed("sound PressStart"));
        Assert.Equal(0, CoinSystem.GetCoin());

        // The second PowerBtn click one second into the press must not start another one, so
        // PressStart is printed once and the pay stays at 100.
        Run("send Scene PressingitemSelection 1", "click PowerBtn", "wait 1", "click PowerBtn", "wait 12");
        Assert.Equal(1, Printed("sound PressStart"));
        Assert.Equal("PowerBtn2", Sprite("PowerBtn"));
        Assert.Equal(100, CoinSystem.GetCoin());
    }

    [Fact]
    public void TheGlassItemBreaksHigherWithItsOwnSound()
    {
        // 3.9 seconds and then 0.2 more put the glass break between 3.9 and 4.1 seconds after the
        // power click.
        Run("send Scene PressingitemSelection 5", "click PowerBtn", "wait 3.9");
        Assert.Equal(0, Printed("sound GlassBreak"));
        Run("wait 0.2");
        Assert.Equal(1, Printed("sound GlassBreak"));
        Assert.NotNull(Find("New Game Object"));
        Assert.False(Find("PShadow").GetComponent<UnityEngine.SpriteRenderer>().enabled);
        Assert.Equal("PressItemBreak5", Sprite("PressItem"));
        Assert.Equal(100, CoinSystem.GetCoin());
        Run("wait 4");
        Assert.Null(Find("New Game Object"));
        Assert.Equal(0, Find("Hydrolic").transform.localPosition.y, 3);
    }
}
