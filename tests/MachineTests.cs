/*
 * Drives the Screen7 machine with Hand presses and checks which slime sprites show. A hold of 3.1
 * seconds counts as a full press, while a one-second hold changes nothing. The first full press
 * turns Frist1 into Second1. The second full press gives Third1, hides MBMix2, and later brings
 * the Home and Back buttons and exactly one ad. RestBtn starts the sequence over, and Home leads
 * to MainMenuSlim.
 */
using UnityEngine;
using Xunit;

public class MachineTests : SceneTest
{
    public MachineTests() : base("Screen7")
    {
    }

    [Fact]
    public void TwoFullPressesChangeTheSlimeAndBringTheMenu()
    {
        Run("wait 1.1");
        Assert.Equal(22, Find("MBMix2").GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal("Frist1", Sprite("MBMix1"));
        // The one-second wait after release lets both mix sprites switch before they are read.
        Run("press Hand", "wait 3.1", "release Hand", "wait 1");
        Assert.Equal("Second1", Sprite("MBMix1"));
        Assert.Equal("Second1", Sprite("MBMix2"));
        Run("press Hand", "wait 3.1");
        Assert.Equal("Third1", Sprite("MBMix1"));
        Assert.False(Find("MBMix2").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Find("Hand").transform.localPosition.x > 1.5f);
        // Five seconds after the second release the Home and Back buttons sit at x -1.5 and 1.5,
        // and the needle has gone back to zero degrees.
        Run("release Hand", "wait 5");
        Assert.Equal(new Vector3(-1.5f, 1), Find("Home").transform.localPosition);
        Assert.Equal(new Vector3(1.5f, 1), Find("Back").transform.localPosition);
        Assert.Equal(0, Find("Needle").transform.rotation.eulerAngles.z, 1);
        Assert.Equal(1, Printed("ad shown"));
    }

    [Fact]
    public void AnEarlyReleaseChangesNothingAndResetStartsOver()
    {
        Run("press Hand", "wait 1", "release Hand", "wait 3");
        Assert.Equal("Frist1", Sprite("MBMix1"));
        Assert.Equal(0, Find("Needle").transform.rotation.eulerAngles.z, 1);

        // Two full presses followed by RestBtn must put MBMix1 back to Frist1, so the next full
        // press again gives Second1 rather than Third1.
        Run("press Hand", "wait 3.1", "release Hand", "wait 1", "press Hand", "wait 3.1", "release Hand", "wait 4", "click RestBtn");
        Assert.Equal("Frist1", Sprite("MBMix1"));
        Run("press Hand", "wait 3.1", "release Hand");
        Assert.Equal("Second1", Sprite("MBMix1"));
        Run("click Home");
        Assert.Equal(1, Printed("scene MainMenuSlim"));
    }
}
