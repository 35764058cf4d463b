/*
 * Tests the ODDScreen9 fidget spinner. FidgetSelection picks the sprite. NextActive shows
 * BarCanvas and lets swipes add spin to the Fidget's Rigidbody2D. A long spin fills the bar, then
 * hides it, prints the blast line once, and pays 100.
 */
using UnityEngine;
using Xunit;

public class SpinnerTests : SceneTest
{
    public SpinnerTests() : base("ODDScreen9")
    {
    }

    static float Spin
    {
        get { return Find("Fidget").GetComponent<Rigidbody2D>().angularVelocity; }
    }

    [Fact]
    public void SpinningFillsTheBarAndPaysOnce()
    {
        Assert.Null(Find("BarCanvas"));
        Run("send Scene FidgetSelection 2", "wait 1", "click NextActive");
        Assert.Equal("Fidget2", Sprite("Fidget"));
        Assert.NotNull(Find("BarCanvas"));
        Run("swipe -2 -3 2 0", "wait 1");
        Assert.True(Printed("sound FidgetFast") > 0);
        Assert.NotEqual(0, Find("Fidget").transform.rotation.eulerAngles.z);
        // Sixty more seconds let the bar fill. By then BarCanvas is hidden, the blast has happened
        // only once and Back has moved to y -1.
        Run("wait 60");
        Assert.Null(Find("BarCanvas"));
        Assert.Equal(1, Printed("Blast call"));
        Assert.Equal(100, CoinSystem.GetCoin());
        Assert.Equal(-1, Find("Back").transform.localPosition.y, 3);
    }

    [Fact]
    public void NoTorqueBeforeNextOrFromALeftwardSwipe()
    {
        // Before NextActive the same swipe that later spins the fidget leaves its angular velocity
        // at 0.
        Run("send Scene FidgetSelection 1", "wait 1", "swipe -2 -3 2 0", "wait 0.1");
        Assert.Equal(0, Spin);

        Run("click NextActive", "wait 0.5");
        float before = Spin;
        // A swipe from x 2 to -2 must not add spin, while the one that follows, from x 2 to 3,
        // must.
        Run("swipe 2 -3 -2 0", "wait 0.1");
        Assert.True(Spin <= before);
        Run("swipe 2 0 3 -3", "wait 0.1");
        Assert.True(Spin > before);
    }
}
