/*
 * Tests of the rules behind the player journeys: stat and currency limits, battery drain,
 * cross-promotion thresholds, audio routing, backend data mapping, level-end crediting, hits,
 * rewarded videos, login timeouts and offline failures. Some tests build plain objects and call a
 * system's CanApply and Apply directly. Others reach the garage or a flight through GameTest and
 * drive it with Do steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void Stats_are_capped_at_their_maximum_and_coins_stop_at_zero()
    {
        // A stat of 100 lowered by 40 reads 60 percent. Adding 70 to 60 stops at the 100 maximum
        // rather than reaching 130.
        var battery = new Stat(StatType.Battery, 100);
        battery.DecreaseValue(40);
        Assert.Equal(60, battery.CurrentPercentage, 3);
        battery.IncreaseValue(70);
        Assert.Equal(100, battery.value);

        // Lowering a fresh currency at 0 leaves it at 0.
        var coins = new Currency(CurrencyCode.CO);
        coins.DecreaseValue();
        Assert.Equal(0, coins.value);
    }

    [Fact]
    public void Battery_drains_with_speed_up_to_sixty_and_runs_out_below_zero()
    {
        // A fresh RulesData sets the drain ratio. Full-speed drain is one frame's deltaTime times
        // that ratio.
        Config.rulesData = new RulesData();
        var play = new Play();
        play.Init();
        float drainAtFullSpeed = Time.deltaTime * Config.rulesData.batteryConsumptionRatio;

        // Speed 0 drains nothing and speed 30 drains half the full amount. Speed 120 is capped at
        // 60 and drains the full amount, so the total is 1.5 times it.
        BatteryConsumptionSystem.Apply(play, 0);
        Assert.Equal(100, play.battery.value);
        BatteryConsumptionSystem.Apply(play, 30);
        Assert.Equal(100 - drainAtFullSpeed / 2, play.battery.value, 4);
        BatteryConsumptionSystem.Apply(play, 120);
        Assert.Equal(100 - drainAtFullSpeed * 1.5f, play.battery.value, 4);

        // Just below zero the drain no longer applies, which is the out-of-battery case.
        play.battery.value = -0.01f;
        Assert.False(BatteryConsumptionSystem.CanApply(play.battery));
    }

    [Fact]
    public void Cross_promo_shows_past_either_threshold_up_to_the_prompt_limit()
    {
        ToGarage();
        var panel = UnityEngine.Object.FindObjectOfType<CrossPromoPanelController>();
        // The panel shows once sessions reach 3 or plays reach 2, with at most two prompts.
        var data = new CrossPromoPanelData { initialSession = 3, initialPlay = 2, maxSessionPrompts = 2 };
        data.titlesData.Add(new TitleData { name = "Sky Pilot", imageURL = "https://publisher.example/sky.png" });

        // The panel is hidden first so the check sees only this call. Two frames are stepped so it
        // can appear.
        bool Shows(int sessions, int plays)
        {
            panel.Hide();
            panel.Show(new AnalyticsData { totalSessions = sessions }, new Session { totalPlays = plays });
            Engine.Step(2);
            return Active("crossPromoTitlePanel");
        }

        panel.Init(data);
        // (2,1) meets neither threshold, while (3,0) meets the session one and (1,2) the play one.
        // Those use both prompts, so (5,5) is refused. With a limit of 0 it shows again.
        Assert.False(Shows(2, 1));
        Assert.True(Shows(3, 0));
        Assert.True(Shows(1, 2));
        Assert.False(Shows(5, 5));

        data.maxSessionPrompts = 0;
        Assert.True(Shows(5, 5));
    }

    [Fact]
    public void Audio_plays_each_layer_on_its_source_mutes_effects_and_keeps_the_music_going()
    {
        ToGarage();
        var audio = AudioSystem.Instance;
        // The menu music is already playing, so asking for the same clip returns no source. A UI
        // clip goes to the third effects source.
        Assert.Equal("Menu", audio.musicAudioSourceController.Clip.name);
        Assert.Null(audio.PlayAudioClip("Menu", AudioLayer.Music));
        Assert.Same(audio.sfxAudioSourceControllers[2], audio.PlayAudioClip("Countdown", AudioLayer.UI));
        Assert.True(audio.sfxAudioSourceControllers[2].IsPlaying);

        // Muting effects reaches the drone's own source but leaves the music unmuted.
        audio.MuteSFXs();
        Assert.True(Drone.audioSourceController.IsMuted);
        Assert.False(audio.musicAudioSourceController.IsMuted);
    }

    [Fact]
    public void Backend_items_map_to_the_catalog_and_inventory_by_class()
    {
        // Items are mapped by ItemClass: Drone gives a priced drone, Prize its bundled coins and
        // IAPItem one store pack. An item with no class doesn't stop the mapping.
        var catalog = CatalogService.CatalogFromPlayFabCatalog(new List<PlayFab.ClientModels.CatalogItem>
        {
            new PlayFab.ClientModels.CatalogItem { ItemId = "Quadcopter", ItemClass = "Drone", VirtualCurrencyPrices = new Dictionary<string, uint> { ["CO"] = 10 } },
            new PlayFab.ClientModels.CatalogItem { ItemId = "Prize", ItemClass = "Prize", Bundle = Coins(100) },
            new PlayFab.ClientModels.CatalogItem { ItemId = "Pack", ItemClass = "IAPItem", VirtualCurrencyPrices = new Dictionary<string, uint> { ["CO"] = 0 }, Bundle = Coins(1000) },
            new PlayFab.ClientModels.CatalogItem { ItemId = "Loose" }
        });
        Assert.Equal(10, catalog.GetDrone(DroneType.Quadcopter).price.value);
        Assert.Equal(100, catalog.GetPrizeByID("Prize").bundledCoins);
        Assert.Equal(1000, Assert.Single(catalog.iapItems).bundledCoins);

        // A drone instance counts 1, and a prize takes its count from RemainingUses.
        var inventory = InventoryService.InventoryFromPlayFabInventory(new List<ItemInstance>
        {
            new ItemInstance { ItemId = "Quadcopter", ItemClass = "Drone" },
            new ItemInstance { ItemId = "Prize", ItemClass = "Prize", RemainingUses = 2 },
            new ItemInstance { ItemId = "Loose" }
        });
        Assert.Equal(1, inventory.GetDroneByType(DroneType.Quadcopter).amount);
        Assert.Equal(2, inventory.GetPrizeById("Prize").amount);
        // The initial inventory applies only to an empty one, which is how a new player gets the
        // free drone.
        Assert.False(InitialInventorySystem.CanApply(inventory));
        Assert.True(InitialInventorySystem.CanApply(new Inventory()));
    }

    /// <summary>
    /// Builds a bundle holding the given number of CO coins.
    /// </summary>
    static CatalogItemBundleInfo Coins(uint coins) =>
        new CatalogItemBundleInfo { BundledVirtualCurrencies = new Dictionary<string, uint> { ["CO"] = coins } };

    [Fact]
    public void Player_data_is_read_back_as_it_was_saved()
    {
        var playerData = new PlayerData { noAds = true };
        playerData.analyticsData.totalSessions = 4;
        playerData.settingsData.inputMode = InputMode.Mode_03;

        // Each saved entry is wrapped as a UserDataRecord, as the backend returns it, then read
        // back.
        var records = PlayerDataService.PlayerDataToPlayFabPlayerData(playerData)
            .ToDictionary(entry => entry.Key, entry => new UserDataRecord { Value = entry.Value });
        var readBack = PlayerDataService.PlayerDataFromPlayFabPlayerData(records);

        Assert.True(readBack.noAds);
        Assert.Equal(4, readBack.analyticsData.totalSessions);
        Assert.Equal(InputMode.Mode_03, readBack.settingsData.inputMode);
    }

    [Fact]
    public void Level_end_credits_only_a_play_with_coins()
    {
        ToGarage();
        var play = new Play();
        play.Init();
        // A play with no coins isn't credited. With 70, level end moves them to the player: the
        // play goes to 0 and the player to 200 + 70 = 270, matching the server.
        Assert.False(LevelEndSystem.CanApply(play));

        play.coins.SetValue(70);
        Assert.True(LevelEndSystem.CanApply(play));
        LevelEndSystem.Apply(Game.player, play);
        Assert.Equal(0, play.coins.value);
        Assert.Equal(270, Game.player.coins.value);
        Assert.Equal(270, Balance());
    }

    [Fact]
    public void Bounds_cost_nothing_and_invulnerability_ends_back_in_flight()
    {
        ToFlight();
        // A hit of 9 costs no life. Of two quick hits of 10 only the first counts, and 3.5 seconds
        // later the drone is active with every renderer visible.
        Do("hit 9");
        Assert.Equal(3, Play.lives.value);
        Assert.IsType<DroneStates.ActiveState>(CurrentState(Drone));

        Do("hit 10", "hit 10");
        Assert.Equal(2, Play.lives.value);
        Do("wait 3.5");
        Assert.IsType<DroneStates.ActiveState>(CurrentState(Drone));
        Assert.All(Drone.renderers, renderer => Assert.True(renderer.enabled));
    }

    [Fact]
    public void Rewarded_videos_in_flight_give_a_life_and_battery()
    {
        ToFlight();
        // The extra-life offer is hidden at full lives. At one life its video brings the lives
        // back to 2.
        Assert.False(Active("extraLifeRewardedVideoButton"));
        Do("hit 10", "wait 3.5", "hit 10", "click extraLifeRewardedVideoButton", "wait 0.2");
        Assert.Equal(2, Play.lives.value);

        // Battery at 10, after one frame, brings up the battery offer, and its video adds 50 to
        // reach 60.
        Play.battery.value = 10;
        Engine.Step();
        Do("click extraBatteryRewardedVideoButton", "wait 0.2");
        Assert.Equal(60, Play.battery.value, 0);
    }

    [Fact]
    public void After_the_first_play_a_stage_click_loads_the_level_at_once()
    {
        ToFlight();
        // After a finished level, setup returns to the garage with no stage loaded. The next stage
        // click skips the input-mode panel.
        Do("touch Coin1", "touch Coin2", "touch Coin3", "wait 0.5", "click setupButton", "wait 0.2");
        Assert.True(Active("droneSelectionScreen"));
        Assert.False(LevelController.Instance.CurrentStageController);

        Do("click selectButton", "click Warehouse");
        Assert.False(Active("inputModeSelectionPanel"));
        Assert.True(Active("levelLoadScreen"));
    }

    [Fact]
    public void A_refused_login_or_a_data_load_past_ten_seconds_gives_up_and_a_retry_starts_over()
    {
        // Going offline one frame after accepting ends the login on the no-connection screen.
        Do("wait 1.5", "click acceptButton", "wait 0.0333", "offline", "wait 1");
        Assert.True(Active("noConnectionScreen"));
        Do("online", "click tryAgainButton");
        // Steps at most 60 frames until the controller is in DataInitState, so going offline hits
        // the data load.
        for (int i = 0; i < 60 && !(GameController && CurrentState(GameController) is GameStates.DataInitState); i++) Engine.Step();
        // The screen is still hidden at 9.5 seconds offline and shown by 10.5, the ten-second
        // limit.
        Do("wait 0.0333", "offline", "wait 9.5");
        Assert.False(Active("noConnectionScreen"));
        Do("wait 1");
        Assert.True(Active("noConnectionScreen"));

        // A later cut-off also gives up. A retry online then starts over, and a video takes the
        // balance from 200 to 300.
        Do("online", "click tryAgainButton", "wait 0.0667", "offline", "wait 14");
        Assert.True(Active("noConnectionScreen"));

        Do("online", "click tryAgainButton", "wait 1", "click rewardedVideoButton", "wait 0.5");
        Assert.Equal(300, Balance());
    }

    [Fact]
    public void Backend_calls_fail_before_login_and_while_offline()
    {
        // Balance throws before login and while offline, and reads 200 again once back online.
        Assert.ThrowsAny<Exception>(() => Balance());
        ToGarage();
        Do("offline");
        Assert.ThrowsAny<Exception>(() => Balance());
        Do("online");
        Assert.Equal(200, Balance());
    }
}
