/*
 * End-to-end xUnit tests that play the game the way a player would, through the GameTest base.
 * Each test passes step strings to Do: waits, clicks, touches, stick moves, hits and network
 * switches. It then checks screens with Active and Text, logged calls in Output and the server
 * balance with Balance. ToGarage, ToStageSelection and ToFlight bring the game to a starting point
 * for a player with 200 coins. The later figures follow from that start: a rewarded video adds 100
 * coins, a collected coin adds 50 and a hit of 10 costs one of three lives.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game's, driven as a player drives it.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Privacy_prompt_is_accepted_and_the_main_scene_loads()
    {
        // The wait lets the prompt appear. The link goes through OpenURL, which is logged to
        // Output, and no GameController exists until the prompt is accepted.
        Do("wait 1.5", "click linkButton");
        Assert.Contains("OpenURL: http://publisher.example/privacy.html", Output.ToString());
        Assert.Null(GameController);

        // Accepting stores the consent and lets the main scene load within half a second.
        Do("click acceptButton", "wait 0.5");
        Assert.NotNull(GameController);
        Assert.True(GDPRService.GetPrivacyAccepted());
    }

    [Fact]
    public void Without_a_connection_the_no_connection_screen_offers_to_try_again()
    {
        // When the player is offline before login, the path to the garage ends on the
        // no-connection screen. Back online, one retry reaches drone selection.
        Do("offline");
        ToGarage();
        Assert.True(Active("noConnectionScreen"));

        Do("online", "click tryAgainButton", "wait 1");
        Assert.True(Active("droneSelectionScreen"));
    }

    [Fact]
    public void Login_loads_the_data_and_gives_a_new_player_the_free_drone()
    {
        ToGarage();
        Assert.Equal(new[] { "Quadcopter", "Hexacopter", "Octocopter" }, Game.catalog.drones.Select(drone => drone.id));
        Assert.Equal("Drone Games", Game.publisherData.company);
        // The controller keeps a rules object that is distinct from Config.rulesData. The loaded
        // settings are the very object held in Config.settingsData.
        Assert.NotSame(GameController.configData.rulesData, Config.rulesData);
        Assert.Equal(3, Game.contentData.tips.Count);
        Assert.Same(Game.player.playerData.settingsData, Config.settingsData);
        Assert.NotNull(Game.player.inventory.GetDroneByType(DroneType.Quadcopter));
        // A first login counts one session on the server.
        Assert.Equal(1, Await(PlayerDataService.GetPlayerData()).analyticsData.totalSessions);
        Assert.Equal("200", Text("coinsText"));
    }

    [Fact]
    public void Garage_browses_unlocks_with_coins_and_selects_drones()
    {
        ToGarage();
        // Left from the first drone wraps to the last. Two clicks right then go from Octocopter to
        // Quadcopter to Hexacopter.
        Do("click leftButton");
        Assert.Equal("OCTOCOPTER", Text("droneTypeText"));
        Do("click rightButton", "click rightButton");
        Assert.Equal("HEXACOPTER", Text("droneTypeText"));

        // With 200 coins the 500-coin Hexacopter can't be bought, so no unlock panel opens.
        Do("click buyButton", "wait 0.3");
        Assert.False(Active("droneUnlockedPanel"));

        // Three videos bring the balance from 200 to 500, exactly the price, so the purchase
        // leaves 0.
        for (int i = 0; i < 3; i++) Do("click rewardedVideoButton", "wait 0.2", "click closeButton");
        Assert.Equal(500, Balance());
        Do("click buyButton", "wait 0.3");
        Assert.Equal("HEXACOPTER UNLOCKED!", Text("messageText"));
        Assert.Equal(0, Balance());

        // Selecting the unlocked drone stores its type in the level and opens stage selection.
        Do("click closeButton", "click selectButton");
        Assert.Equal(DroneType.Hexacopter, Game.level.droneType);
        Assert.True(Active("stageSelectionScreen"));
    }

    [Fact]
    public void Garage_links_open_the_store_page_and_more_games()
    {
        ToGarage();
        // Both the rate button and a more-games title open their store page through OpenURL.
        Do("click rateUsButton", "click Sky Pilot");
        Assert.Contains("OpenURL: https://publisher.example/store/drones", Output.ToString());
        Assert.Contains("OpenURL: https://publisher.example/store/sky", Output.ToString());
    }

    [Fact]
    public void First_stage_click_asks_for_the_input_mode_then_loads_the_level()
    {
        ToStageSelection();
        Do("click returnButton");
        Assert.True(Active("droneSelectionScreen"));

        // The first stage click asks for the input mode, and the chosen mode is saved on the
        // server.
        Do("click selectButton", "click Warehouse");
        Assert.True(Active("inputModeSelectionPanel"));
        Do("click Mode_03", "wait 0.2");
        Assert.True(Active("levelLoadScreen"));
        Assert.Equal(InputMode.Mode_03, Await(PlayerDataService.GetPlayerData()).settingsData.inputMode);
    }

    [Fact]
    public void Store_refuses_an_unpaid_purchase_and_credits_a_paid_one()
    {
        ToGarage();
        Do("click iapMarketButton", "wait 0.2");
        // The pack button text joins the pack name, its coins and its price.
        Assert.Equal("BAG OF COINS  1000 COINS  0.99", Host.Find<Button>("CoinPackSmall").GetComponentInChildren<Text>().text);

        // While UnityPurchasing.StorePays is not set, the purchase is refused: no pop-up appears
        // and the balance stays 200.
        Do("click CoinPackSmall", "wait 0.3");
        Assert.False(Active("popUp"));
        Assert.Equal(200, Balance());

        // Once the store pays, the 1000-coin pack gives 200 + 1000 = 1200, both in the game and on
        // the server.
        UnityPurchasing.StorePays = true;
        Do("click CoinPackSmall", "wait 0.3");
        Assert.Equal("Bag of coins", Text("titleText"));
        Assert.Equal(1200, Game.player.coins.value);
        Assert.Equal(1200, Balance());

        Do("click returnButton");
        Assert.True(Active("droneSelectionScreen"));
        // Leaving the store logs no interstitial.
        Assert.DoesNotContain("interstitial shown", Output.ToString());
    }

    [Fact]
    public void Level_load_shows_a_tip_and_thumbnails_and_waits_for_skip()
    {
        ToStageSelection();
        Do("click Warehouse", "click Mode_01");
        // The tip, stage name and drone thumbnail appear at once. Skip stays hidden until the
        // stage controller exists, two seconds later.
        Assert.StartsWith(">> ", Text("tipText"));
        Assert.Equal("WAREHOUSE", Text("stageTypeText"));
        Assert.NotNull(Host.Find<RawImage>("droneThumbImage").texture);
        Assert.False(Active("skipButton"));

        Do("wait 2");
        Assert.NotNull(LevelController.Instance.CurrentStageController);
        Assert.True(Active("levelLoadScreen"));
        Do("click skipButton");
        Assert.True(Active("countdownPanel"));
    }

    [Fact]
    public void Countdown_counts_down_then_starts_the_flight()
    {
        ToStageSelection();
        Do("click Warehouse", "click Mode_01", "wait 0.5", "click skipButton");
        // The countdown reads 2 right after skip and 1 about a second later. After two more
        // seconds the panel hides, the joysticks appear and the drone is active.
        Assert.Equal("2", Text("countdownText"));
        Assert.False(Active("leftJoystick"));

        Do("wait 1.1");
        Assert.Equal("1", Text("countdownText"));
        Do("wait 2");
        Assert.False(Active("countdownPanel"));
        Assert.True(Active("leftJoystick"));
        Assert.IsType<DroneStates.ActiveState>(CurrentState(Drone));
    }

    [Fact]
    public void Flight_follows_the_sticks_drains_the_battery_and_collects_items()
    {
        ToFlight();
        // Three seconds of full forward stick move the drone past z = 5, drain the battery below
        // 100 and run the play clock to at least 2.
        Do("stick leftJoystick 0 1", "wait 3");
        Assert.True(Drone.transform.position.z > 5);
        Assert.True(Play.battery.value < 100);
        Assert.NotEqual("0.0", Text("horizontalSpeedValueText"));
        Assert.True(Play.time >= 2);

        // One coin shows 50, and a battery pickup raises the charge.
        Do("release leftJoystick", "touch Coin1", "wait 0.5");
        Assert.Equal("50", Text("coinsText"));
        float battery = Play.battery.value;
        Do("touch Battery1", "wait 0.5");
        Assert.True(Play.battery.value > battery);

        // A hit of 10 costs a life and makes the drone invulnerable.
        Do("hit 10");
        Assert.Equal(2, Play.lives.value);
        Assert.IsType<DroneStates.InvulnerableState>(CurrentState(Drone));
    }

    [Fact]
    public void Pause_continues_changes_input_mode_and_exits_with_the_coins()
    {
        ToFlight();
        Do("touch Coin1", "wait 0.5", "click pauseButton");
        Assert.True(Active("pauseScreen"));

        // An input mode chosen from the pause menu is saved on the server at once.
        Do("click inputModeButton", "click Mode_02", "wait 0.2");
        Assert.Equal(InputMode.Mode_02, Await(PlayerDataService.GetPlayerData()).settingsData.inputMode);

        Do("click continueButton");
        Assert.True(Active("countdownPanel"));
        Do("wait 3.2");
        Assert.IsType<DroneStates.ActiveState>(CurrentState(Drone));

        // Exiting mid-flight still credits the collected coin: 200 + 50 = 250.
        Do("click pauseButton", "click exitButton", "wait 0.2");
        Assert.True(Active("droneSelectionScreen"));
        Assert.Equal(250, Balance());
    }

    [Fact]
    public void Collecting_every_coin_completes_the_level_and_credits_the_coins()
    {
        ToFlight();
        // Two of the three coins don't end the level. The third does, for 200 + 3 × 50 = 350.
        Do("touch Coin1", "touch Coin2", "wait 0.5");
        Assert.False(Active("levelCompleteScreen"));
        Do("touch Coin3", "wait 0.5");
        Assert.True(Active("levelCompleteScreen"));
        Assert.Equal("350", Text("coinsValueText"));
        Assert.Equal(350, Balance());

        // Play again resets the play's coins to 0, brings the coins back and counts a second play
        // in the session.
        Do("click playAgainButton");
        Assert.True(Active("countdownPanel"));
        Assert.True(Active("Coin1"));
        Assert.Equal(0, Play.coins.value);
        Assert.Equal(2, Game.level.session.totalPlays);
    }

    [Fact]
    public void Losing_every_life_shows_the_no_life_screen_and_a_video_continues()
    {
        ToFlight();
        // The 3.5-second waits let each invulnerable spell end, so every hit costs a life.
        Do("hit 10", "wait 3.5", "hit 10", "wait 3.5", "hit 10");
        Assert.True(Active("noLifeScreen"));

        // The video continue restarts with one life and a countdown.
        Do("click videoButton", "wait 0.2");
        Assert.True(Active("countdownPanel"));
        Assert.Equal(1, Play.lives.value);
        Do("wait 3.2");
        Assert.IsType<DroneStates.ActiveState>(CurrentState(Drone));

        // The rate prompt opens the store and saves hasRatedUs on the server.
        Do("click pauseButton", "click exitButton", "wait 0.2", "click rateButton", "wait 0.2");
        Assert.Contains("OpenURL: https://publisher.example/store/drones", Output.ToString());
        Assert.True(Await(PlayerDataService.GetPlayerData()).analyticsData.hasRatedUs);
    }

    [Fact]
    public void Running_out_of_battery_shows_the_no_battery_screen_and_a_video_refills_it()
    {
        ToFlight();
        // At full forward stick, the extra-battery offer is up by 45 seconds and the battery is
        // empty by 60.
        Do("stick leftJoystick 0 1", "wait 45");
        Assert.True(Active("extraBatteryRewardedVideoButton"));
        Do("wait 15");
        Assert.True(Active("noBatteryScreen"));

        Do("click rewardedVideoButton", "wait 0.2");
        Assert.True(Play.battery.value > 99);
        Assert.True(Active("countdownPanel"));
    }

    [Fact]
    public void Settings_switch_music_effects_and_camera_and_are_saved()
    {
        ToGarage();
        Do("click settingsButton");
        // The camera defaults to first person. Each button flips one setting, and all three are
        // saved, so the saved camera applies in the next level.
        Assert.Equal("CAMERA FIRSTPERSON", Text("cameraText"));
        Do("click musicButton", "click sfxsButton", "click cameraButton", "wait 0.2");
        Assert.True(AudioSystem.Instance.musicAudioSourceController.IsMuted);
        Assert.True(AudioSystem.Instance.sfxAudioSourceControllers.All(source => source.IsMuted));
        var saved = Await(PlayerDataService.GetPlayerData()).settingsData;
        Assert.Equal((AudioMode.Off, AudioMode.Off, CameraMode.ThirdPerson), (saved.musicMode, saved.sfxsMode, saved.cameraMode));

        Do("click closeButton", "click selectButton", "click Warehouse", "click Mode_01", "wait 0.5", "click skipButton");
        Assert.Equal(CameraMode.ThirdPerson, CameraController.Instance.mode);
    }

    [Fact]
    public void Backend_calls_without_a_caller_in_the_game_answer_from_the_server()
    {
        // These calls are made straight from the test: Hexacopter costs 500, an unknown id throws,
        // a user is found by its id, and 50 coins off 200 leaves 150.
        ToGarage();
        Assert.Equal(500, Await(CatalogService.GetCatalogItem("Hexacopter")).price.value);
        Assert.ThrowsAny<Exception>(() => Await(CatalogService.GetCatalogItem("Submarine")));
        Assert.Equal(Game.player.user.id, Await(UserService.GetUser(Game.player.user.id)).id);
        Assert.Equal(150, Await(CurrencyService.SubstractCurrency(CurrencyCode.CO, 50)).value);

        // Restoring purchases logs that it isn't supported on this platform.
        IAPSystem.Instance.RestorePurchases();
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", Output.ToString());
    }
}

/// <summary>
/// Turns TestLaunchMode on, so the game flies the Warehouse within four seconds with no login and
/// no session analytics logged. A coin still counts 50 in the play.
/// </summary>
public class TestLaunchModeTests : GameTest
{
    protected override bool TestLaunchMode => true;

    [Fact]
    public void Test_launch_mode_flies_the_warehouse_without_login()
    {
        Do("wait 4");
        Assert.True(Active("leftJoystick"));
        Assert.Equal(StageType.Warehouse, Game.level.stageType);
        Assert.DoesNotContain("total_sessions", Output.ToString());

        Do("touch Coin1", "wait 0.5");
        Assert.Equal(50, Play.coins.value);
    }
}
