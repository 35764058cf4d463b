/*
 * Tests the ODSScene2 shop. Coins added through CoinSystem make the Counter text count up over
 * about half a second instead of jumping. Buying Item1 for 100 spends the coins, plays the
 * CoinDrop particles, stores Purchased under the item's key in PlayerPrefs, and hides Item1Lock.
 * With too few coins, a buy opens the GoldDailouge dialog, which Cancel closes. A purchase
 * survives the scene loading again.
 */
using UnityEngine;
using Xunit;

public class ShopTests : SceneTest
{
    public ShopTests() : base("ODSScene2")
    {
    }

    [Fact]
    public void EarnedCoinsBuyAnItemAndTooFewShowTheDialog()
    {
        Assert.Equal("100", Find("Item1Price").GetComponent<TextMesh>().text);
        CoinSystem.IncreaseCoin(100);
        Run("wait 0.05");
        // After 0.05 seconds the display is partway, somewhere from 1 to 99, and it reaches 100
        // within another half second.
        int counting = int.Parse(Counter);
        Assert.InRange(counting, 1, 99);
        Run("wait 0.5");
        Assert.Equal("100", Counter);
        Run("wait 2");
        Assert.Equal("100", Counter);

        Run("send Item1 BuyingItemClick");
        Assert.Equal(0, CoinSystem.GetCoin());
        Assert.Equal("0", Counter);
        Assert.True(Find("CoinDrop").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("Purchased", PlayerPrefs.GetString("Item1", ""));
        Assert.Null(Find("Item1Lock"));
        Assert.NotNull(Find("Item2Lock"));

        // With 0 coins left, Item2 cannot be bought, so the gold dialog opens and no coins are
        // taken.
        Run("send Item2 BuyingItemClick");
        Assert.NotNull(Find("GoldDailouge(Clone)"));
        Run("click Cancel");
        Assert.Null(Find("GoldDailouge(Clone)"));
        Run("send Item2 BuyingItemClick");
        Assert.NotNull(Find("GoldDailouge(Clone)"));
        Assert.Equal(0, CoinSystem.GetCoin());
    }

    [Fact]
    public void ABoughtItemStaysBoughtWhenTheSceneLoadsAgain()
    {
        CoinSystem.IncreaseCoin(150);
        // The coins are 150, and the 100 price leaves 50, which the reloaded scene shows at once,
        // along with Item1 still unlocked.
        Run("send Item1 BuyingItemClick", "scene ODSScene2");
        Assert.Null(Find("Item1Lock"));
        Assert.NotNull(Find("Item2Lock"));
        Assert.Equal("50", Counter);
    }
}
