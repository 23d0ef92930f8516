/*
 * Loads the coin shop as level 3 on a fresh host and taps its boost buttons, which are tagged with
 * the PlayerPrefs keys they set. The tests check the price taken from "coins", the flag saved as
 * 1, the shown text and the button's text meshes. The last test takes every boost into the game
 * level and shows that a restart clears them.
 */
using UnityEngine;
using Xunit;

/// <summary>Level 3, the coin shop, and the boosts it sells.</summary>
public class ShopTests : Session
{
	[Fact]
	public void TheShopShowsTheSavedCoinsAndClearsTheBoosts()
	{
		PlayerPrefs.SetInt("coins", 30);
		PlayerPrefs.SetInt("yetiBuy", 1);
		Do("level 3", "wait 0.02");
		Assert.Equal("30", Shown("coinText"));
		Assert.Equal(0, PlayerPrefs.GetInt("yetiBuy"));
	}

	[Theory]
	[InlineData("shieldBuy", 25)]
	[InlineData("dynoBuy", 35)]
	[InlineData("yetiBuy", 100)]
	[InlineData("firstPoints", 12)]
	[InlineData("secondPoints", 22)]
	public void ABoostIsChargedOnce(string boost, int price)
	{
		// Starting with twice the price, one purchase leaves exactly the price, e.g. 50 - 25 = 25
		// for the shield; a second charge would leave 0.
		PlayerPrefs.SetInt("coins", 2 * price);
		Do("level 3", "wait 0.02", "tap " + boost);
		Assert.Equal(price, PlayerPrefs.GetInt("coins"));
		Assert.Equal(price.ToString(), Shown("coinText"));
		Assert.Equal(1, PlayerPrefs.GetInt(boost));
		Transform button = Tagged(boost).transform;
		// A bought button moves TextMesh1 back to z 5 and TextMesh3 forward to z -1.
		Assert.Equal(new[] { 5f, -1 }, new[] { button.Find("TextMesh1").localPosition.z, button.Find("TextMesh3").localPosition.z });
		Assert.Contains("sound click", Said());
		Do("tap " + boost);
		Assert.Equal(price, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void TooFewCoinsBuyNothing()
	{
		// 24 coins is one short of the shield's price of 25.
		PlayerPrefs.SetInt("coins", 24);
		Do("level 3", "wait 0.02", "tap shieldBuy");
		Assert.Contains("sound noCoins", Said());
		Assert.Equal(24, PlayerPrefs.GetInt("coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("shieldBuy"));
	}

	[Fact]
	public void DraggingScrollsTheShopBetweenTopAndBottom()
	{
		// Dragging by 1 scrolls the camera down to about y -5, and -1 scrolls it back to 0; each
		// wait gives the scroll 6 seconds to settle.
		Do("level 3", "wait 0.02", "drag drag 1", "wait 6");
		Assert.InRange(At("Main Camera").y, -5.03f, -5);
		Do("drag drag -1", "wait 6");
		Assert.InRange(At("Main Camera").y, 0, 0.03f);
	}

	[Fact]
	public void EscapeGoesToTheMenuAndLplayStartsTheGame()
	{
		Do("level 3", "wait 0.02", "key escape");
		Assert.Equal(1, Application.loadedLevel);
		Do("level 3", "tap lplay");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void BoughtBoostsApplyInTheNextRunOnly()
	{
		PlayerPrefs.SetInt("coins", 200);
		// The five boosts cost 25 + 35 + 100 + 12 + 22 = 194, so 200 coins cover them all.
		Do("level 3", "wait 0.02", "tap shieldBuy", "tap dynoBuy", "tap yetiBuy", "tap firstPoints", "tap secondPoints", "tap lplay", "wait 1");
		Assert.True(coinCollisionScript.hasShield);
		Assert.True(Named("shield").renderer.enabled);
		Assert.Equal(3.5f, At("dynoButton").y);
		Assert.True(Named("yeti").activeInHierarchy);
		Assert.InRange(Game.points, 1, 100);
		Do("wait 10");
		Assert.InRange(Game.points, 450, 520);
		// After two crystal hits, a wait and Restart, the next run starts without the shield or
		// yeti, the dyno button is back at y 30 and points start small again.
		Do("hit crystals Player", "hit crystals Player", "wait 3.1", "tap Restart", "wait 1");
		Assert.False(coinCollisionScript.hasShield);
		Assert.Equal(30, At("dynoButton").y);
		Assert.False(Named("yeti").activeInHierarchy);
		Assert.InRange(Game.points, 1, 10);
	}
}
