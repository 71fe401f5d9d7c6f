/*
 * Drives the start menu through Play's commands, checking its coin label against PlayerPrefs, the
 * ad and link calls it prints, and where the start, exit, no and more-game buttons lead.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void MenuShowsSavedCoinsAsksForAdsAndKeepsOneAudioManager()
	{
		Assert.Contains("label coins: 1000", Run("wait 0.2", "show"));
		Assert.Contains("Adunion4Unity.showBannerAd(7)", Printed);
		Assert.Contains("Adunion4Unity.showInterstitialAd(gamestart)", Printed);
		PlayerPrefs.SetInt("jinqian", 250);
		Assert.Contains("label coins: 250", Run("wait 0.2", "show"));
		Run("click start", "wait 0.2");
		// Single throws on zero or several matches, so after the menu has been shown and the game
		// started, exactly one AudioManager clone must exist, and it must be playing.
		GameObject music = Engine.Live.Single(g => g.name == "AudioManager(Clone)");
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void StartLoadsTheGame()
	{
		Run("click start");
		Assert.Null(Obj("MainUI"));
		Assert.NotNull(Obj("ZombieManager"));
	}

	[Fact]
	public void ExitShowsTheBoxNoHidesItQuitEnds()
	{
		Run("click exit");
		Assert.Contains("Adunion4Unity.showInterstitialAd(gameexit)", Printed);
		Assert.NotNull(Obj("smallexit"));
		Run("click no");
		Assert.Null(Obj("smallexit"));
		Run("click exit", "click quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MoreGameAndGiftLink()
	{
		string shown = Run("click moregame", "click gift");
		Assert.Contains("Adunion4Unity.linkTo(moregame)", shown);
		Assert.Contains("Adunion4Unity.linkTo(gamescore)", shown);
	}
}
