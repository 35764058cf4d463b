/*
 * Tests cutting the squish ball in ODSScene6Squish. After choosing a ball and NextActive, holding
 * Ball1 for 1.2 seconds shows CuttingText. A moving touch near the top while a second touch is
 * held drags the scissors. Holding through the cut and then releasing flattens the ball to half
 * height, sends the scissors to (-10, 0), and pays 100. The scissors rest at (-1, 3, -2). Before
 * NextActive touches leave them there, and a drag that ends outside the zone brings them back
 * there.
 */
using UnityEngine;
using Xunit;

public class SquishTests : SceneTest
{
    public SquishTests() : base("ODSScene6Squish")
    {
    }

    /// <summary>
    /// Picks ball 2 and turns it on, then holds Ball1 for 1.2 seconds, which is long enough for
    /// CuttingText to appear.
    /// </summary>
    void ChooseAndHold()
    {
        Run("send Scene SquishBallSelection 2", "wait 1", "click NextActive", "wait 1", "press Ball1", "wait 1.2");
    }

    [Fact]
    public void TheSquishedBallIsCutAndPays()
    {
        ChooseAndHold();
        Assert.Equal("Ball2", Sprite("Ball1"));
        Assert.NotNull(Find("CuttingText"));
        // The moving touch at (0, 3.7) with a held touch at (-2, -1) starts the cut. The
        // 3.5-second wait lets it finish before Ball1 is released.
        Run("touch Moved 0 3.7 Stationary -2 -1", "wait 3.5", "release Ball1");
        Assert.Null(Find("CuttingText"));
        Assert.Equal(new Vector3(-10, 0), Find("Scissor").transform.localPosition);
        Assert.Equal(0.5f, Find("Ball1").transform.localScale.y, 3);
        Assert.Equal(-1, Find("Back").transform.localPosition.y, 3);
        Assert.Equal(100, CoinSystem.GetCoin());
    }

    [Fact]
    public void ReleasingEarlyKeepsTheCuttingTextHidden()
    {
        // Releasing after only half a second keeps CuttingText hidden and leaves Ball2 fully
        // transparent.
        Run("send Scene SquishBallSelection 1", "wait 1", "click NextActive", "press Ball1", "wait 0.5", "release Ball1", "wait 1");
        Assert.Null(Find("CuttingText"));
        Assert.Equal(0, Find("Ball2").GetComponent<SpriteRenderer>().color.a, 3);
    }

    [Fact]
    public void TouchesDoNothingBeforeNextAndADragOutsideTheZoneReturnsTheScissors()
    {
        Run("send Scene SquishBallSelection 1", "wait 1", "touch Moved -1 3 Stationary -2 -1", "wait 2");
        Assert.Equal(new Vector3(-1, 3, -2), Find("Scissor").transform.position);

        Run("click NextActive", "wait 1", "press Ball1", "wait 1.2", "touch Moved 0 3.7 Stationary 3 1");
        Assert.Equal(new Vector3(3, 1, -2), Find("Scissor").transform.position);
        // Ending the touch at (3, 1), outside the cutting zone, returns the scissors to their rest
        // spot within three seconds and pays nothing.
        Run("touch Ended 3 1 Stationary 3 1", "wait 3");
        Assert.Equal(new Vector3(-1, 3, -2), Find("Scissor").transform.position);
        Assert.Equal(0, CoinSystem.GetCoin());
    }
}
