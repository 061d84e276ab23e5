/*
 * Runs the shop scene that sits between the menu and a level. Characters are browsed one at a
 * time, each with its own skins, saved as PlayerNSkinM flags, and skins are bought with coins or
 * coins are earned from a video. Results are read from the shown skin, its price text, whether
 * play or buy is offered, saved ints and coins. It also covers saved-data rules applied on
 * opening, such as the reset after a finished game and the quest unlock. The last tests follow
 * play through the Loading scene into gameplay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ShopTests
{
    /// <summary>
    /// An owned skin offers play and hides buy, and an unowned skin does the reverse.
    /// </summary>
    static void AssertSkin(string skin, string price, bool owned)
    {
        Assert.True(Shown(skin));
        Assert.Equal(price, Text("Playerprice"));
        Assert.Equal(owned, Shown("playbtn"));
        Assert.Equal(!owned, Shown("buyy"));
    }

    [Fact]
    public void ShopStartsOnTheFirstCharacterWithPlay()
    {
        Open("inaap");
        Assert.True(Shown("PlayerSet0") && Shown("TexturePnl0") && Shown("Player0Skin0"));
        Assert.True(Shown("playbtn"));
        Assert.False(Shown("buyy") || Shown("back") || Shown("PlayerSet1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Player0Skin0"));
    }

    [Fact]
    public void BrowsingMovesBetweenTheCharacters()
    {
        Open("inaap");
        // Each browse needs a frame. The back and forward arrows hide at the first and last
        // characters, with three characters in all.
        Do("shop nexttextures", "frames 1");
        AssertSkin("Player1Skin0", "1000", false);
        Assert.False(Shown("Player0Skin0"));
        Assert.True(Shown("back") && Shown("forward"));
        Do("shop nexttextures", "frames 1");
        AssertSkin("Player2Skin0", "2000", false);
        Assert.False(Shown("forward"));
        Do("shop bcktextures", "frames 1", "shop bcktextures", "frames 1");
        AssertSkin("Player0Skin0", "0", true);
        Assert.False(Shown("back"));
    }

    [Fact]
    public void ChoosingASkinShowsItsPriceAndButton()
    {
        Open("inaap");
        // Choosing a skin shows it, hides the previous one and updates the price.
        Do("shop ChooseTexture 1");
        Assert.False(Shown("Player0Skin0"));
        AssertSkin("Player0Skin1", "500", false);
        Do("shop ChooseTexture 0");
        AssertSkin("Player0Skin0", "0", true);
    }

    [Fact]
    public void BuyingWithEnoughCoinsUnlocksTheSkin()
    {
        Open("inaap");
        // 600 coins against the 500 price leaves 100 after buying, and the purchase is saved as a
        // flag set to 1.
        SIS.DBManager.IncreaseFunds("coins", 600);
        Do("frames 1", "shop ChooseTexture 1", "shop openBuyPnl");
        Assert.True(Shown("BuyPnl"));
        Do("shop openbuyy");
        Assert.Equal(1, PlayerPrefs.GetInt("Player0Skin1"));
        Assert.Equal(100, Coins);
        Assert.False(Shown("BuyPnl"));
        AssertSkin("Player0Skin1", "500", true);
    }

    [Fact]
    public void BuyingWithTooFewCoinsOffersAVideo()
    {
        Open("inaap");
        // With 0 coins the buy is not made and the video offer replaces the buy panel.
        Do("shop ChooseTexture 1", "shop openBuyPnl", "shop openbuyy");
        Assert.True(Shown("watchVideoPanel"));
        Assert.False(Shown("BuyPnl"));
        Assert.Equal(0, PlayerPrefs.GetInt("Player0Skin1"));
        Do("shop openBuyPnl", "shop BuyLater");
        Assert.False(Shown("BuyPnl"));
    }

    [Fact]
    public void AWatchedVideoPays500AndLoadsTheNext()
    {
        Open("inaap");
        Do("shop getCoins");
        Assert.True(Shown("watchVideoPanel"));
        // The reward is credited a frame later. It logs the completed video and then the next ad
        // load, in that order.
        Do("shop watchVideo");
        Assert.Equal(0, Coins);
        Do("frames 1");
        Assert.Equal(500, Coins);
        Assert.False(Shown("watchVideoPanel"));
        Assert.Contains("GameAnalytics: Complete Video / reward500\nConsoliAds: LoadRewarded 3", Log);
        AssertSkin("Player0Skin0", "0", true);
        Do("shop getCoins", "shop close");
        Assert.False(Shown("watchVideoPanel"));
        AssertSkin("Player0Skin0", "0", true);
        // Declining the video keeps the chosen skin, still unowned.
        Do("shop ChooseTexture 1", "shop getCoins", "shop NoWatchVideo");
        Assert.False(Shown("watchVideoPanel"));
        AssertSkin("Player0Skin1", "500", false);
    }

    [Fact]
    public void AShopOpenedTwicePaysAVideoOnce()
    {
        Open("inaap");
        // The shop is left and opened again before the video. The reward is still paid only once,
        // so coins end at 500 rather than 1000.
        Do("shop GotoHome", "frames 2", "menu PlayGame", "frames 2", "shop watchVideo", "frames 2");
        Assert.Equal(500, Coins);
    }

    [Fact]
    public void AFinishedGameLocksTheSkinsAgain()
    {
        // gameEnd 1 relocks every skin except the first and zeroes both currentQuest and gameEnd.
        Open("inaap", ("gameEnd", 1), ("currentQuest", 20), ("Player0Skin0", 1), ("Player0Skin1", 1), ("Player2Skin2", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("Player0Skin1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Player2Skin2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Player0Skin0"));
        Assert.Equal(0, PlayerPrefs.GetInt("currentQuest"));
        Assert.Equal(0, PlayerPrefs.GetInt("gameEnd"));
    }

    [Fact]
    public void Quest13UnlocksTheSecondSkin()
    {
        // Quest 13 unlocks the second skin of the first character, and quest 12 does not.
        Open("inaap", ("currentQuest", 13));
        Assert.Equal(1, PlayerPrefs.GetInt("Player0Skin1"));
        Open("inaap", ("currentQuest", 12));
        Assert.Equal(0, PlayerPrefs.GetInt("Player0Skin1"));
    }

    [Fact]
    public void PlayTakesTheChosenSnakeToTheLevel()
    {
        Open("inaap");
        // After browsing to the second character, Player is saved as 1 and the chosen skin as
        // setTexture 2.
        Do("shop nexttextures", "shop ChooseTexture 2", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Player"));
        Assert.Equal(2, PlayerPrefs.GetInt("setTexture"));
        // Play goes through Loading first, then reaches gameplay 2 frames later with the matching
        // snake shown.
        Do("shop play", "frames 1");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Do("frames 2");
        Assert.Equal("gameplay", SceneManager.GetActiveScene().name);
        Assert.True(Shown("Snake1"));
        Assert.False(Shown("Snake0"));
    }

    [Fact]
    public void HomeGoesBackToTheMenu()
    {
        Open("inaap");
        Do("shop GotoHome", "frames 1");
        Assert.Equal("mainmenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoadingFillsItsBarAndMovesOnToTheLevel()
    {
        Build("Loading");
        Do("loading Start");
        // Clearing the engine's pending scene after Start keeps these checks on the Loading scene.
        // Opening Loading normally, as at the end, ends in gameplay.
        Engine.pendingScene = null;
        Assert.False(Shown("tapbtn") || Shown("taptxt"));
        // After 490 updates the fill is 0.98, which is 0.002 per update. It reaches 1 at 500
        // updates, and by then the tap prompt shows and the loading text is hidden.
        for (int n = 0; n < 490; n++)
        {
            Do("loading Update");
        }
        Assert.Equal(0.98f, Get<Image>("im").fillAmount, 3);
        Assert.False(Shown("tapbtn"));
        for (int n = 0; n < 10; n++)
        {
            Do("loading Update");
        }
        Assert.True(Shown("tapbtn") && Shown("taptxt"));
        Assert.False(Shown("loadingtxt"));
        Do("loading runscene", "frames 1");
        Assert.Equal("gameplay", SceneManager.GetActiveScene().name);
        // Opening with its first frame run moves straight on to gameplay, with no tap needed.
        Open("Loading");
        Assert.Equal("gameplay", SceneManager.GetActiveScene().name);
    }
}
