/*
 * Checks the rules that the jobs rest on: the 0.8 s guards, level order and spawn delays, the kept
 * best score, the ad counter, pool reuse and events raised with no listeners. Tests drive the game
 * through the base class commands or raise events directly. They then read the controller,
 * spawner, pool and ad component together with the printed log.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests : Game
{
	[Fact]
	public void Buttons_ignore_a_second_press_within_0_8_s_and_pause_presses_during_the_countdown()
	{
		Play();
		// The countdown press comes 0.5 s after the pause press, inside the 0.8 s guard, so it is
		// ignored and no count sound plays.
		Enter("wait 1", "click btnPauseSmall", "wait 0.5", "click btnPauseBig", "wait 3");
		Assert.True(Controller.isGamePaused);
		Assert.DoesNotContain("SFX_Count", Said);
		// The first of these two presses starts the countdown. The second, 1 s later, falls during
		// the countdown and is dropped, so four count sounds mark a single countdown.
		Enter("click btnPauseBig", "wait 1", "click btnPauseBig", "wait 3");
		Assert.Equal(4, Count("sound SFX_Count"));
		Assert.False(Controller.isGamePaused);
	}

	[Fact]
	public void A_second_end_within_0_8_s_is_dropped()
	{
		Play();
		Ram();
		// A second end event within 0.8 s of the crash logs the spam message instead of playing
		// the result music again.
		TwoCarEvent.OnGame_End();
		Assert.Contains("Dont Spam", Said);
		Assert.Equal(1, Count("music BGM_Result"));
	}

	[Fact]
	public void Levels_come_in_order_with_their_spawn_delays_stop_at_3_and_a_new_game_spawns_singly()
	{
		var levels = new List<int>();
		// The handler records every level raised, starting with level 0 at Play.
		TwoCarEvent.BaseIntEventHandler record = levels.Add;
		TwoCarEvent.OnGame_LevelUpE += record;
		Play();
		var spawner = GameObject.Find("EnemySpawner").GetComponent<TwoCar_EnemySpawner>();
		Assert.Equal(1, spawner.SpawningDelay);
		// A score of 28 reaches level 1 within a second (delay 0.8) and level 2 a second later
		// (0.7). A score of 200 then reaches level 3 (0.6), after which no further level is
		// raised.
		Controller.currentScore = 28;
		Enter("wait 1");
		Assert.Equal(new[] { 0, 1 }, levels);
		Assert.Equal(0.8f, spawner.SpawningDelay);
		Enter("wait 1");
		Assert.Equal(0.7f, spawner.SpawningDelay);
		Controller.currentScore = 200;
		Enter("wait 1");
		Assert.Equal(new[] { 0, 1, 2, 3 }, levels);
		Assert.Equal(0.6f, spawner.SpawningDelay);
		Enter("wait 2");
		Assert.Equal(4, levels.Count);
		Assert.Equal(30, Controller.moveSpeed);
		Ram();
		Enter("wait 1", "click btnRestart", "wait 1", "click btnStart");
		// The handler is removed so that the event no longer adds to this list.
		TwoCarEvent.OnGame_LevelUpE -= record;
		Assert.False(spawner.isCanSpawnTwo);
		Assert.Equal(1, spawner.SpawningDelay);
	}

	[Fact]
	public void The_best_score_is_replaced_only_by_a_higher_one_pulses_then_and_outlasts_the_program()
	{
		Play();
		Enter("wait 2");
		Ram();
		Assert.Equal("4", Program.ui.result_highscore.text);
		// Crashing 3.5 s in gives a new best of 4, shown pulsing, so its scale is not 1.
		Assert.NotEqual(1, Program.ui.result_highscore.transform.localScale.x);
		// Restarting the program keeps the same best-score file, so the best of 4 survives. A
		// lower score of 2 neither replaces it nor makes it pulse.
		Program.Start();
		Play();
		Ram();
		Enter("wait 0.5");
		Assert.Equal("2", Program.ui.result_score.text);
		Assert.Equal("4", Program.ui.result_highscore.text);
		Assert.Equal(1, Program.ui.result_highscore.transform.localScale.x);
	}

	[Fact]
	public void Ads_wait_for_the_third_reset_and_a_ready_ad_and_only_a_failed_one_keeps_the_count()
	{
		Enter("wait 5");
		var ads = GameObject.Find("Ads").GetComponent<TwoCar_Ads>();
		TwoCarEvent.OnGame_Reset();
		TwoCarEvent.OnGame_Reset();
		Advertisement.ready = false;
		// This third reset shows nothing because no ad is ready. The next reset, with a ready but
		// failing ad, shows one and leaves the count at 4.
		TwoCarEvent.OnGame_Reset();
		Assert.Equal(0, Count("ad shown"));
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Failed;
		TwoCarEvent.OnGame_Reset();
		Assert.Equal(1, Count("ad shown"));
		Assert.Equal(4, ads.gameCount);
		Advertisement.result = ShowResult.Skipped;
		// A skipped result resets the count to 0, just as a finished one does after the next three
		// resets.
		TwoCarEvent.OnGame_Reset();
		Assert.Equal(0, ads.gameCount);
		Advertisement.result = ShowResult.Finished;
		TwoCarEvent.OnGame_Reset();
		TwoCarEvent.OnGame_Reset();
		TwoCarEvent.OnGame_Reset();
		Assert.Equal(3, Count("ad shown"));
		Assert.Equal(0, ads.gameCount);
	}

	[Fact]
	public void A_pool_reuses_an_inactive_item_first_and_grows_only_when_none_is_free()
	{
		Enter("wait 5");
		GamePool pool = Controller.Pool_ParticleHit;
		GameObject first = pool.PoolList[0];
		// The first item is inactive, so it is handed out first. With it active, the next call
		// must add a new item.
		Assert.Same(first, pool.GetItem(Vector3.zero));
		GameObject second = pool.GetItem(Vector3.zero);
		Assert.NotSame(first, second);
		second.SetActive(false);
		// The freed second item is reused and moved to the given position, leaving two items in
		// the pool.
		Assert.Same(second, pool.GetItem(Vector3.one));
		Assert.Equal(2, pool.PoolList.Count);
		Assert.Equal(1, second.transform.position.z);
	}

	[Fact]
	public void Raising_an_event_that_has_no_listeners_does_nothing()
	{
		// Nothing in the splash scene listens.
		TwoCarEvent.OnGame_Start();
		TwoCarEvent.OnGame_Pause();
		TwoCarEvent.OnGame_End();
		TwoCarEvent.OnGame_Reset();
		TwoCarEvent.OnGame_LevelUp(1);
		TwoCarEvent.OnUI_Score(1);
		TwoCarEvent.PlayMusic(BGM_STATE.BGM_Menu);
		TwoCarEvent.PlaySfx(SFX_STATE.SFX_Hit);
		// Those calls must not throw or carry over. The game scene still loads, and no gameplay
		// music follows.
		Enter("wait 5");
		Assert.Contains("scene 1: game", Said);
		Assert.DoesNotContain("music BGM_Gameplay", Said);
	}
}
