/*
 * Tests the menu scene by starting a fresh world, clicking and typing through Host, advancing
 * frames and reading named objects, the game's static accessors and PlayerPrefs, which this stub
 * keeps in a file. They cover the progress labels and fill built from seeded values, the default
 * and typed player name, skin cycling and its use in a round, the music toggle, reward-video
 * followers, the order of screens after Play, and the ads callbacks. Some effects land only after
 * a frame, so the tests check state both before and after Host.Frames.
 */
using System.Linq;
using PreviewLabs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Reads activeSelf, so a model counts by its own flag even when a parent is inactive.
    /// </summary>
    static int ActiveModels() => Host.Named<MenuView>("MenuView").menuMeshRenderObjs.Count(m => m.gameObject.activeSelf);

    [Fact]
    public void MenuShowsSavedProgressAndSavesARandomDefaultName()
    {
        // The setup action saves level 2, score 30 and best 20, and the labels below must echo
        // those numbers.
        World.Start("Menu", () => { Game.SetCurrentLevel(2); Game.SetScore(30); Game.SetBestNum(20); });

        Assert.Equal("BEST : 20", World.Text("txtBestScore"));
        Assert.Equal("Lv.2", World.Text("txtLevel"));
        Assert.Equal("30/66", World.Text("txtScore"));
        // The fill must match the score label as a ratio, 30/66 ≈ 0.4545, compared to four decimal
        // places.
        Assert.Equal(30f / 66, Host.Named<Image>("imgLevel").fillAmount, 4);
        string name = Host.Named<InputField>("PlayernameInputField").text;
        // With no saved name, the menu makes "Player" plus four digits and must store it at once,
        // without Play being pressed.
        Assert.Matches("^Player[0-9]{4}$", name);
        Assert.Equal(name, PlayerPrefs.GetString("STR_PLAYER_NAME"));
    }

    [Fact]
    public void NameKeepsFourteenCharactersAndIsSavedOnPlay()
    {
        World.Start();
        // Twenty characters are typed, but only the first fourteen stay in the field, and the
        // saved name does not change yet.
        Host.Type("PlayernameInputField", "ABCDEFGHIJKLMNOPQRST");

        Assert.Equal("ABCDEFGHIJKLMN", Host.Named<InputField>("PlayernameInputField").text);
        Assert.NotEqual("ABCDEFGHIJKLMN", PlayerPrefs.GetString("STR_PLAYER_NAME"));
        // The typed name is saved only when Play is clicked.
        Host.Click("btnPlay");
        Assert.Equal("ABCDEFGHIJKLMN", PlayerPrefs.GetString("STR_PLAYER_NAME"));
    }

    [Fact]
    public void SkinWrapsAtBothEndsIsSavedAndWornByThePlayersLeader()
    {
        World.Start();
        MenuMeshRenderObj[] models = Host.Named<MenuView>("MenuView").menuMeshRenderObjs;

        // From the starting skin, Previous gives id 7 and Next then gives 0, so the skin list
        // wraps at both ends.
        Host.Click("btnPreColor");
        Assert.Equal(7, Game.GetColorId());
        Assert.All(models, m => Assert.Equal("Yanghong", m.SkinnedMeshRenderer.material.name));
        Assert.Equal("Yanghong", models[0].SkinnedMeshRenderer2.material.name);
        Host.Click("btnNextColor");
        Assert.Equal(0, Game.GetColorId());
        Assert.Equal("Red", models[3].SkinnedMeshRenderer.material.name);

        // Id 7 is chosen again before Play; three frames get past the loading steps, and only the
        // player may wear that skin, never an AI player.
        Host.Click("btnPreColor");
        Host.Click("btnPlay");
        Host.Frames(3);
        GamePlay round = GamePlay.Instance;
        Assert.Equal("Yanghong", round.Player.skinnedMeshRenderer.material.name);
        Assert.DoesNotContain(round.AIPlayers, ai => ai.skinnedMeshRenderer.material.name == "Yanghong");
    }

    [Fact]
    public void MusicButtonMutesUnmutesAndSwapsItsIcon()
    {
        World.Start();
        Button music = Host.Named<Button>("btnMusic");
        // The icon is checked by sprite name; two clicks must mute and then unmute both the flag
        // and bgmSource.
        Assert.Equal("musicon", music.image.sprite.name);

        Host.Click("btnMusic");
        Assert.True(SoundManager.Instance.MusicMute);
        Assert.True(SoundManager.Instance.bgmSource.mute);
        Assert.Equal("musicoff", music.image.sprite.name);
        Host.Click("btnMusic");
        Assert.False(SoundManager.Instance.bgmSource.mute);
        Assert.Equal("musicon", music.image.sprite.name);
    }

    [Fact]
    public void RewardVideoGivesTheNextRoundFiveMoreFollowers()
    {
        World.Start();
        // The reward shows after a frame rather than at once: one active model before it, six
        // after.
        Host.Click("btnVideo");
        Assert.Equal(1, ActiveModels());
        Host.Frames(1);
        Assert.Equal(6, ActiveModels());

        Host.Click("btnPlay");
        Host.Frames(3);
        Assert.Equal(5, GamePlay.Instance.Player.Size);
    }

    [Fact]
    public void PlayShowsTheLoadingScreenThenTheInterstitialThenTheRound()
    {
        World.Start();
        // Play swaps the menu for LoadImg at once; after one frame there is still no round, and
        // after the second the round exists and LoadImg is gone.
        Host.Click("btnPlay");
        Assert.NotNull(GameObject.Find("LoadImg"));
        Assert.Null(GameObject.Find("MenuView"));

        Host.Frames(1);
        Assert.False(GamePlay.Instance);
        Host.Frames(1);
        Assert.True(GamePlay.Instance);
        Assert.Null(GameObject.Find("LoadImg"));
    }

    [Fact]
    public void AdsBridgeRunsEachStoredActionOnce()
    {
        World.Start();
        AdsManager ads = AdsManager.Instance;
        Assert.Equal("com.crowded.city.slink", MyApplication.packageName);
        int rewards = 0, loads = 0, overs = 0;

        // GameOver runs its action at once, while GameLoad and the video reward wait for the next
        // frame.
        ads.GameOver(() => overs++);
        Assert.Equal(1, overs);
        ads.GameLoad(() => loads++);
        ads.WatchVideo_Freecoins(() => rewards++);
        Assert.Equal(0, loads + rewards);
        Host.Frames(1);
        Assert.Equal(1, loads);
        Assert.Equal(1, rewards);

        // Calling these click handlers with null must not run any stored action again, so both
        // counts stay at 1 after another frame.
        ads.OnADRewardClick((GameObject)null);
        ads.OnADOutsideClick((GameObject)null);
        ads.OnADWelcomeClick((GameObject)null);
        ads.OnADBannerClick((GameObject)null);
        ads.OnADNativeClick((GameObject)null);
        Host.Frames(1);
        Assert.Equal(1, rewards);
        Assert.Equal(1, loads);
    }
}
