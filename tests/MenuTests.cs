/*
 * Drives the menu level and the levels its buttons load through the host's text commands, then
 * checks object positions, shown text, printed lines, the loaded level and the saved coins. Each
 * test starts from a fresh host with cleared PlayerPrefs and reset statics. The banking tests
 * compare the saved "coins" value with the round's coinCollisionScript.coinCount.
 */
using UnityEngine;
using Xunit;

/// <summary>Level 1, the menu, and the levels that its buttons open.</summary>
public class MenuTests : Session
{
	[Fact]
	public void MenuShowsTheSavedCoinsThenBringsInTheTitleAndButtonsWhileThePenguinPatrols()
	{
		// The value is saved before the first wait, so the menu reads 7 when it first shows its
		// coin text.
		PlayerPrefs.SetInt("coins", 7);
		Do("wait 0.02");
		Assert.Equal("7", Shown("coinText"));
		// At start the loading text sits below at -100 and its holder at 0; tapping Play swaps
		// them to 100 and 0.
		Assert.Equal(-100, At("loadText").y);
		Assert.Equal(0, At("loadHolder").y);
		// After 0.02 seconds the title is still travelling; by 0.5 it rests at y 3.
		Assert.NotEqual(3, At("title").y);
		Do("wait 0.5");
		Assert.Equal(3, At("title").y);
		Assert.Equal(1, Count(Said(), "sound bam"));
		Do("wait 1");
		Assert.Equal(new[] { 0.75f, -2.75f, -4.5f, -1 }, new[] { At("Play").y, At("buyStuff").y, At("b2").y, At("moreGames").y });
		// Said clears the output, so this counts only the new lines: exactly one more bam in the
		// following second.
		Assert.Equal(1, Count(Said(), "sound bam"));
		// The bounds start inverted (8 and 4), so both checks pass only if the penguin really
		// reaches both ends within 400 frames.
		float lowest = 8, highest = 4;
		for (int frame = 0; frame < 400; frame++)
		{
			Engine.Frame();
			lowest = System.Math.Min(lowest, At("penguin").x);
			highest = System.Math.Max(highest, At("penguin").x);
		}
		Assert.InRange(lowest, 3.95f, 4.01f);
		Assert.InRange(highest, 7.99f, 8.05f);
	}

	[Fact]
	public void EscapeOnTheMenuQuits()
	{
		Do("wait 0.1", "key escape");
		Assert.True(Engine.quit);
		Assert.Contains("Application.Quit", Said());
	}

	[Fact]
	public void PlayRemovesTheAdShowsTheLoadingOverlayAndLoadsTheGame()
	{
		Do("wait 0.1");
		Transform holder = Named("loadHolder").transform, text = Named("loadText").transform;
		Do("tap Play");
		Assert.Equal(new[] { 100f, 0f }, new[] { holder.position.y, text.position.y });
		Assert.Contains("ad removed", Said());
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void HowToPlayQuitsToTheMenuWithoutBankingAndItsPlayStartsTheGame()
	{
		// After quitting How To Play, the saved coins stay 0 and the round count stays 3: nothing
		// is banked or cleared.
		coinCollisionScript.coinCount = 3;
		Do("tap htp");
		Assert.Equal(4, Application.loadedLevel);
		Do("tap Quit");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));
		Assert.Equal(3, coinCollisionScript.coinCount);
		Do("tap htp", "tap lplay");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void OptionsQuitBanksTheRoundsCoinsAndGoesToTheMenu()
	{
		PlayerPrefs.SetInt("coins", 10);
		coinCollisionScript.coinCount = 3;
		Do("tap options");
		Assert.Equal(5, Application.loadedLevel);
		Do("tap Quit");
		Assert.Equal(1, Application.loadedLevel);
		// Options Quit banks 10 + 3 = 13 and zeroes the round count.
		Assert.Equal(13, PlayerPrefs.GetInt("coins"));
		Assert.Equal(0, coinCollisionScript.coinCount);
	}

	[Fact]
	public void MoreGamesRemovesTheAdAndAsksForContent()
	{
		Do("tap moreGames");
		string said = Said();
		Assert.Contains("ad removed", said);
		Assert.Contains("PlayHaven content requested", said);
	}

	[Fact]
	public void UpgradeOpensThePremiumPageWithASound()
	{
		Do("tap upgrade");
		string said = Said();
		Assert.Contains("sound click", said);
		Assert.Contains("OpenURL market://details?id=com.cyberen.penguinpremium", said);
	}

	[Fact]
	public void QuitMQuitsAndGmcPlaysItsSound()
	{
		Do("tap options", "tap gmc");
		Assert.Contains("sound click", Said());
		Assert.False(Engine.quit);
		// The options level's gmc button only clicks; the menu is reloaded before QuitM ends the
		// program.
		Do("level 1", "tap QuitM");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void GoingToTheShopClearsBoostsAndBanksTheRoundsCoinsOnce()
	{
		PlayerPrefs.SetInt("coins", 10);
		PlayerPrefs.SetInt("dynoBuy", 1);
		coinCollisionScript.coinCount = 3;
		Do("tap buyStuff");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Contains("ad removed", Said());
		Assert.Equal(0, PlayerPrefs.GetInt("dynoBuy"));
		Do("key escape", "tap buyStuff");
		// A second shop visit leaves 13, not 16, so the round's 3 coins are banked once.
		Assert.Equal(13, PlayerPrefs.GetInt("coins"));
	}
}
