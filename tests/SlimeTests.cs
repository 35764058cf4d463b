/*
 * Tests tapping the ODDScreen7 slime. The Scene object picks a colour, and the tap that lands sets
 * each splat's sprite. Taps count only after NextActive turns tapping on, and each one adds 0.02
 * to the InnerBar fill. The 51st tap bursts the slime into five pieces, pays 100 once, and hides
 * the bar. Bowl and Hand1 clicks prepare the mix, and a tap low on the screen uses the front-box
 * sprite. RestBtn regrows the slime and shows one ad; Rate opens the store page and Escape goes to
 * SlimeSelection.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SlimeTests : SceneTest
{
    public SlimeTests() : base("ODDScreen7")
    {
    }

    static float Fill
    {
        get { return Find("InnerBar").GetComponent<Image>().fillAmount; }
    }

    [Fact]
    public void FiftyTapsAndOneMoreBurstTheSlimeAndPay()
    {
        Assert.Null(Find("ProgressBar"));
        Run("send Scene SlimeColorSeletion 2", "wait 1", "click NextActive", "repeat 25 touch Began 0 0", "wait 1");
        // 25 taps give a fill of 0.5, so each tap adds 0.02 and 50 taps fill the bar.
        Assert.Equal(0.5f, Fill, 3);
        Assert.Equal("ColorSpriteClick2", Find("Splat(Clone)").GetComponent<SpriteRenderer>().sprite.name);
        // The 51st tap, at x 2, bursts the slime: the splats under JelClickSet are gone and five
        // pieces sit under JelSet.
        Run("repeat 25 touch Began -2 0", "touch Began 2 0", "wait 0.1");
        Assert.Equal(0, Children("JelClickSet"));
        Assert.Equal(5, Children("JelSet"));
        Assert.Equal("SlimeBigLayer2", Find("Piece(Clone)").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(100, CoinSystem.GetCoin());
        Assert.Equal(1, Printed("sound SlimeBreak"));
        Assert.Null(Find("ProgressBar"));
        // A tap after the burst pays nothing more, and four seconds later the pieces are gone and
        // Back has moved to y -1.
        Run("touch Began 0 0", "wait 4");
        Assert.Equal(0, Children("JelSet"));
        Assert.Equal(100, CoinSystem.GetCoin());
        Assert.Equal(-1, Find("Back").transform.localPosition.y, 3);
    }

    [Fact]
    public void TapsCountOnlyOnceTappingIsOnAndTheFrontBoxLeavesTheFrontSprite()
    {
        Run("send Scene SlimeColorSeletion 1", "touch Began 0 0", "wait 1");
        Assert.Equal(0, Children("JelClickSet"));

        // Two Bowl clicks 0.3 seconds apart tip the bowl to 295 degrees and raise MBMix2's sorting
        // order to 23.
        Run("click Bowl", "wait 0.3", "click Bowl", "wait 3");
        Assert.Equal(23, Find("MBMix2").GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(295, Find("Bowl").transform.rotation.eulerAngles.z, 1);
        // A tap at y -1.5 lands on the front box, so its splat takes the front sprite and still
        // counts as one 0.02 step.
        Run("click Hand1", "touch Began 0 -1.5", "wait 1");
        Assert.False(Find("SlimeMixing").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("FrontColorSpriteClick1", Find("Splat(Clone)").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0.02f, Fill, 3);
    }

    [Fact]
    public void RestRegrowsTheSlimeAndShowsTheAdOnce()
    {
        // RestBtn is clicked twice, yet only one ad is printed. The fill is back to 0 and MBMix3
        // is back to full scale.
        Run("send Scene SlimeColorSeletion 1", "click RestBtn", "wait 1", "click RestBtn", "wait 1");
        Assert.Equal(1, Printed("ad shown"));
        Assert.Equal(0, Fill);
        Assert.Equal(1, Find("MBMix3").transform.localScale.x, 3);
        Run("click Rate", "key Escape");
        Assert.Equal(1, Printed("url https://play.google.com/store/apps/details?id=" + Application.identifier));
        Assert.Equal(1, Printed("scene SlimeSelection"));
    }
}
