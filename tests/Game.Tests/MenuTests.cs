/*
 * Drives the main menu with tap, wait, key and platform commands, and checks the car board, buying
 * with coins, the speaker toggle, the store link and the level gallery. Menu.carIndex and
 * Gallery.scenIndex are read straight from their static fields. "platform WindowsPlayer" switches
 * the menu to its mouse input, which the last test checks acts once per click.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void PlayShowsCarSelectionTwoSecondsLater()
    {
        // The car choice appears between 1.9 and 2.1 s after Play is tapped.
        Start("tap Play", "wait 1.9");
        Assert.True(Heard("sound click") && Heard("anim Play.PlayButton2") && Heard("anim Settings.settings2"));
        Assert.Equal("board1", Get<Renderer>("Board").material.mainTexture.name);
        Assert.Null(Find("CarLeft"));
        Run("wait 0.2");
        Assert.NotNull(Find("CarLeft"));
        Assert.True(Heard("anim CarLeft.left") && Heard("anim CarBack.back"));
    }

    [Fact]
    public void BrowsingStepsThroughFourCarsShowingLockAndPrice()
    {
        Start("tap Play", "wait 2", "tap CarRight");
        Assert.Equal(1, Menu.carIndex);
        Assert.True(Find("Car1") != null && Find("Car0") == null);
        Assert.Equal("$1000", Text("Price"));
        Assert.Equal("buy", Texture("CarNext"));
        Assert.NotNull(Find("CarLocked"));
        // From car 1, three more taps stop at car 3, so browsing is clamped at both ends.
        Run("tap CarRight", "tap CarRight", "tap CarRight");
        Assert.Equal(3, Menu.carIndex);
        Assert.Equal("$5000", Text("Price"));
        // Owning car 2 is seen only once the board is shown again, which is why CarLeft follows.
        PlayerPrefs.SetInt("car2", 1);
        Run("tap CarLeft");
        Assert.Equal("next", Texture("CarNext"));
        Assert.Null(Find("CarLocked"));
        Run("tap CarLeft", "tap CarLeft", "tap CarLeft");
        Assert.Equal(0, Menu.carIndex);
        Assert.Equal("next", Texture("CarNext"));
        Assert.Equal("", Text("Price"));
        // On the mouse path, two taps reach car 2, which was marked owned earlier in this test, so
        // it shows no price.
        Run("platform WindowsPlayer", "tap CarRight", "tap CarRight");
        Assert.Equal("", Text("Price"));
    }

    [Fact]
    public void BuyingTakesThePriceOnlyWhenTheCoinsReachIt()
    {
        Start("tap Play", "wait 2", "tap CarRight");
        // 999 coins are one short of 1000. The warning lasts under 2 s and nothing is taken.
        // Exactly 1000 buys the car and leaves 0.
        PlayerPrefs.SetInt("coins", 999);
        Run("tap CarNext");
        Assert.NotNull(Find("NotEnoughCoins"));
        Assert.Equal(999, PlayerPrefs.GetInt("coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("car1"));
        Run("wait 2");
        Assert.Null(Find("NotEnoughCoins"));
        PlayerPrefs.SetInt("coins", 1000);
        Run("tap CarNext");
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.Equal("0", Text("TotalCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("car1"));
        Assert.Null(Find("CarLocked"));
        Assert.Equal("next", Texture("CarNext"));
        Assert.Equal("", Text("Price"));
        Run("tap CarRight");
        // The next car's price, $2500, shows once car 1 is owned.
        Assert.Equal("$2500", Text("Price"));
    }

    [Fact]
    public void BackReturnsToTheMainMenuWithCarZero()
    {
        // Back resets the choice to car 0 and board0 and greys the Back button. The main buttons
        // animate back only after a delay of up to 1 s.
        Start("tap Play", "wait 2", "tap CarRight", "tap CarRight", "tap CarBack");
        Assert.Equal(0, Menu.carIndex);
        Assert.True(Find("Car0") != null && Find("Car2") == null);
        Assert.Equal("", Text("Price"));
        Assert.Equal("board0", Get<Renderer>("Board").material.mainTexture.name);
        Assert.Equal(Color.gray, Get<GUITexture>("CarBack").color);
        Assert.True(Heard("anim CarNext.next2") && !Heard("anim Play.PlayButton"));
        Run("wait 1");
        Assert.True(Heard("anim Play.PlayButton") && Heard("anim Settings.settings"));
        // With car 0 owned, CarNext moves the camera to the gallery instead of buying.
        Run("tap Play", "wait 2", "tap CarNext");
        Assert.True(Heard("anim Camera.cameraMove"));
        Start("platform WindowsPlayer", "tap Play", "wait 2", "tap CarRight", "tap CarBack");
        Assert.Equal("board0", Get<Renderer>("Board").material.mainTexture.name);
        Assert.Equal("next", Texture("CarNext"));
    }

    [Fact]
    public void SpeakerMutesAndRestoresTheSound()
    {
        // The speaker toggles AudioListener.pause and its own texture, and unmuting restarts the
        // menu music.
        Start("tap Speaker");
        Assert.True(AudioListener.pause);
        Assert.Equal("sound_mute", Texture("Speaker"));
        Run("tap Speaker");
        Assert.False(AudioListener.pause);
        Assert.True(Heard("play menuMusic"));
        Assert.Equal("sound", Texture("Speaker"));
    }

    [Fact]
    public void SettingsOpensTheStorePage()
    {
        // Expects a url record beginning with the Google Play app-details address.
        Start("tap Settings");
        Assert.Contains(Engine.records, r => r.StartsWith("url https://play.google.com/store/apps/details?id="));
    }

    [Fact]
    public void CoinTotalIsDrawnAtHalfSize()
    {
        Start();
        // Coins set after Start show within 0.1 s, so the total is read again while the menu runs.
        PlayerPrefs.SetInt("coins", 150);
        Run("wait 0.1");
        Assert.True(Drawn("coin (860, 10, 32, 32)"));
        Assert.Equal("150", Text("TotalCoins"));
    }

    [Fact]
    public void GalleryPagesLevelsWithLocksAndBestTimes()
    {
        // The camera move starts by 1.9 s after CarNext, and the gallery's Play button appears by
        // 2 s.
        Start("tap Play", "wait 2", "tap CarNext", "wait 1.9");
        Assert.True(Heard("anim Camera.cameraMove"));
        Assert.Null(Find("GalleryPlay"));
        Run("wait 0.1");
        Assert.Equal("Best Time : 00:00", Text("BestTime"));
        // The best time for the next level is read from min2 and sec2 when the page turns: 1 and 5
        // show 01:05.
        PlayerPrefs.SetInt("min2", 1);
        PlayerPrefs.SetInt("sec2", 5);
        Run("tap Right");
        Assert.Equal("level2", Texture("LevelBoard"));
        Assert.Equal("locked", Texture("GalleryPlay"));
        Assert.NotNull(Find("Locked"));
        Assert.Equal("Best Time : 01:05", Text("BestTime"));
        Run("tap Left");
        Assert.Equal("play", Texture("GalleryPlay"));
        Assert.Null(Find("Locked"));
    }

    [Fact]
    public void GalleryStopsAtItsFirstAndLastLevels()
    {
        Start(ToGallery);
        // A level index is playable while it is no more than LevelUnlocked, so 7 opens the eighth
        // level. With the default value, the second level is locked.
        PlayerPrefs.SetInt("LevelUnlocked", 7);
        Run("tap Left");
        Assert.Equal(0, Gallery.scenIndex);
        // From index 0, eight Right taps stop at 7.
        for (int i = 0; i < 8; i++)
            Run("tap Right");
        Assert.Equal(7, Gallery.scenIndex);
        Assert.Equal("level8", Texture("LevelBoard"));
        Assert.Equal("play", Texture("GalleryPlay"));
    }

    [Fact]
    public void PlayLoadsOnlyUnlockedLevelsAndBackLeaves()
    {
        Start(ToGallery);
        // Play on a locked level leaves the menu loaded.
        Run("tap Right", "tap GalleryPlay", "wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Run("tap Left", "tap GalleryPlay");
        Assert.Equal("Level1", Application.loadedLevelName);
        Start(ToGallery);
        Run("tap GalleryBack");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Null(Find("GalleryPlay"));
        // Escape on the main menu quits.
        Run("key Escape");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void MousePathActsOncePerClick()
    {
        // A press held for 0.2 s on CarRight at (944, 380) advances only one car.
        Start("platform WindowsPlayer", "tap Play", "wait 2", "touch Began 944 380 0.02", "touch Stationary 944 380 0.2");
        Assert.Equal(1, Menu.carIndex);
        Run("tap CarLeft", "tap CarNext", "wait 2", "tap Right", "tap GalleryPlay", "wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Run("tap Left", "tap GalleryPlay");
        Assert.Equal("Level1", Application.loadedLevelName);
        Start("platform WindowsPlayer", "tap Play", "wait 2", "tap CarNext", "wait 2", "tap GalleryBack");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Null(Find("GalleryPlay"));
    }
}
