/*
 * Drives the game through the commands and events of the Game base class, with a fresh program, a
 * temporary best-score file and a fixed random seed for each test. Each test advances the clock
 * with wait, presses buttons or keys, and then checks the printed log, the objects on screen, the
 * pools and the depths of the road and posts. Log times are matched through At, because the engine
 * clock keeps running from one test to the next.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, in its order, and one for each mend.
/// </summary>
public class JobTests : Game
{
	[Fact]
	public void Splash_shows_the_logo_its_sound_and_the_splash_then_loads_the_game()
	{
		// The expected lines are built with At, so the clock value depends on when this test
		// started. The trailing newline pins the exact set of objects on screen at each moment.
		Enter("wait 5");
		Assert.Contains(At(1) + " on screen: LogoPanel" + Environment.NewLine, Said);
		Assert.Contains(At(1.2f) + " on screen: LogoPanel LogoSound" + Environment.NewLine, Said);
		Assert.Contains(At(3.2f) + " on screen: LogoSound" + Environment.NewLine, Said);
		Assert.Contains(At(3.7f) + " on screen: LogoSound SplashPanel" + Environment.NewLine, Said);
		Assert.Contains(At(4.7f) + " scene 1: game" + Environment.NewLine, Said);
	}

	[Fact]
	public void Menu_shows_with_its_music_a_third_of_a_second_after_the_road_starts_scrolling()
	{
		// Stopping just short of 5 s shows that the menu is still hidden, while the road positions
		// read here show that the road is already moving.
		Enter("wait 4.9");
		Assert.False(On("MenuPanel"));
		float[] road = Z(Program.road.EnvironmentList.Select(e => e.transform));
		Enter("wait 0.1");
		Assert.Contains(At(5) + " music BGM_Menu", Said);
		Assert.True(On("btnStart"));
		Assert.True(road[0] < 0);
		// Assert.All hands each value its index in the skipped sequence, so road[i] is the segment
		// before z. For example, z = road[1] is compared with road[0], and each gap must be 30.
		Assert.All(road.Skip(1), (z, i) => Assert.Equal(30, z - road[i], 3));
	}

	[Fact]
	public void Start_swaps_the_music_and_panels_clears_old_enemies_and_starts_scoring_spawns_and_posts()
	{
		Enter("wait 5");
		// An enemy activated before Start, at x 1.5 and z 100, has to be cleared by Start. After
		// that, only the single enemy the spawner sends is active.
		GameObject leftover = Controller.Pool_EnemyCar.GetItem(new Vector3(1.5f, 0, 100));
		leftover.GetComponent<TwoCar_EnemyCar>().SetEnemy();
		// Post 1's depth is read before Start so that the later check can tell the posts began
		// moving.
		float post = Program.posts.ItemList[1].localPosition.z;
		Enter("click btnStart", "wait 0.5");
		Assert.Contains("sound SFX_Button", Said);
		Assert.Contains("music BGM_Gameplay", Said);
		Assert.False(On("MenuPanel"));
		Assert.True(On("GamePanel"));
		Assert.False(leftover.activeSelf);
		Assert.Single(Enemies());
		// Half a second in, the score already reads 1, so the first point is counted at the start.
		Assert.Equal("1", Program.ui.game_score.text);
		Assert.True(Program.posts.ItemList[1].localPosition.z < post);
	}

	[Fact]
	public void Steering_takes_each_car_to_its_other_post_with_a_tilt_and_a_level_out()
	{
		Play();
		// Two inputs are sent and two turn sounds are expected, with each car moving to another
		// post.
		Enter("press btnLeft", "key D", "wait 0.2");
		Assert.True(Program.player._LeftCar.rotation.eulerAngles.y > 20);
		Assert.True(Program.player._RightCar.rotation.eulerAngles.y < -20);
		Enter("wait 0.4");
		// After 0.6 s in all, each car sits exactly on its new post and the tilt has levelled out
		// to zero.
		Assert.Equal(Program.player.CarPosts[1].position.x, Program.player._LeftCar.position.x);
		Assert.Equal(Program.player.CarPosts[2].position.x, Program.player._RightCar.position.x);
		Assert.Equal(0, Program.player._LeftCar.rotation.eulerAngles.y, 3);
		Assert.Equal(2, Count("sound SFX_Turn"));
	}

	[Fact]
	public void Score_counts_a_point_a_second_and_level_1_at_5_speeds_the_road_up_at_once()
	{
		Play();
		// Play's own wait ends at the round's start, so this is 4.5 s into the round.
		Enter("wait 4.5");
		Assert.Equal("5", Program.ui.game_score.text);
		Assert.Equal(1, Controller.currentLevel);
		Assert.Equal(22, Controller.moveSpeed);
		// The furthest road segment is tracked over 0.25 s. At 22 units a second it should move
		// 5.5 units, checked to one decimal place, which shows the new speed applies at once.
		Transform far = Program.road.EnvironmentList.Select(e => e.transform).OrderBy(t => t.localPosition.z).Last();
		float z = far.localPosition.z;
		Enter("wait 0.25");
		Assert.Equal(22 * 0.25f, z - far.localPosition.z, 1);
		// Ending and restarting through the events must restart the score. After 1.9 s of the new
		// round it reads 2, from points at 0 s and 1 s.
		TwoCarEvent.OnGame_End();
		Enter("wait 0.1");
		TwoCarEvent.OnGame_Start();
		Enter("wait 1.9");
		Assert.Equal(2, Controller.currentScore);
	}

	[Fact]
	public void Enemies_come_from_the_pools_drive_to_zero_and_go_back()
	{
		Play();
		// Right after Play only one enemy is active, spawned at z 200 in lane -1.5 or 1.5, with a
		// mesh from the mesh pool parented to it.
		GameObject enemy = Enemies().Single();
		GameObject mesh = enemy.GetComponent<TwoCar_EnemyCar>().carMesh;
		Assert.Contains(enemy.transform.position.x, new[] { -1.5f, 1.5f });
		Assert.Equal(200, enemy.transform.position.z);
		Assert.Contains(mesh, Controller.Pool_EnemyMesh.PoolList);
		Assert.Same(enemy.transform, mesh.transform.parent);
		// After 1 s it is at about 180, so at the start it closes 20 units a second.
		Enter("wait 1");
		Assert.Equal(180, enemy.transform.position.z, 0);
		Enter("wait 5");
		Assert.Contains(Enemies(), e => e.GetComponent<TwoCar_EnemyCar>().moveSpeed == 23.5f);
		// 200 units at about 20 a second takes roughly 10 s, so by 10.1 s the enemy and its mesh
		// are inactive and the mesh is parented back under the mesh pool.
		Enter("wait 4.1");
		Assert.False(enemy.activeSelf);
		Assert.False(mesh.activeSelf);
		Assert.Same(Controller.Pool_EnemyMesh.transform, mesh.transform.parent);
	}

	[Fact]
	public void A_crash_knocks_the_enemy_back_stops_the_game_and_shows_the_score_and_best()
	{
		Play();
		TwoCar_EnemyCar enemy = Ram();
		Assert.Contains("sound SFX_Hit", Said);
		Assert.Single(Controller.Pool_ParticleHit.PoolList, p => p.activeSelf);
		// A positive z velocity means the enemy was pushed away from the car.
		Assert.True(enemy.mRigid.velocity.z > 0);
		Assert.True(On("ResultPanel"));
		Assert.False(On("GamePanel"));
		// The crash comes 1.5 s into the round, so the score and the new best both read 2, and the
		// best is saved under HiScore.
		Assert.Equal("2", Program.ui.result_score.text);
		Assert.Equal("2", Program.ui.result_highscore.text);
		Assert.Equal(2, PlayerPrefs.GetInt("HiScore"));
		// The other enemies' depths are kept as strings so the comparison is exact. Neither they
		// nor the road may move once the game has ended.
		string[] others = Enemies().Where(e => e != enemy.gameObject).Select(e => e.transform.position.z.ToString()).ToArray();
		float[] road = Z(Program.road.EnvironmentList.Select(e => e.transform));
		Enter("wait 1");
		Assert.False(enemy.gameObject.activeSelf);
		Assert.Equal(others, Enemies().Select(e => e.transform.position.z.ToString()));
		Assert.Equal(road, Z(Program.road.EnvironmentList.Select(e => e.transform)));
		Assert.Equal(2, Controller.currentScore);
	}

	[Fact]
	public void Pause_stops_everything_and_the_second_press_counts_down_then_resumes()
	{
		Play();
		Enter("wait 1.5", "click btnPauseSmall");
		string paused = Show();
		// Snapshots taken 3 s apart, with a steering key pressed in between, must match, so
		// nothing moves or steers while paused.
		Enter("key A", "wait 3");
		Assert.True(On("PausePanel"));
		Assert.Equal(paused, Show());
		// The countdown steps 3, 2, 1 at 0.6 s intervals, and four count sounds are expected in
		// all.
		Enter("click btnPauseBig");
		Assert.Equal("3", Program.ui.pause_Count.text);
		Enter("wait 0.6");
		Assert.Equal("2", Program.ui.pause_Count.text);
		Enter("wait 0.6");
		Assert.Equal("1", Program.ui.pause_Count.text);
		Enter("wait 0.6");
		Assert.Equal(4, Count("sound SFX_Count"));
		Assert.False(On("PausePanel"));
		Enter("wait 0.5");
		// With the pause panel removed from the paused snapshot, the scene half a second after
		// resuming must differ from it. The key pressed while paused must never have produced a
		// turn sound.
		Assert.NotEqual(paused.Replace("PausePanel", "").Trim(), Show().Trim());
		Assert.DoesNotContain("SFX_Turn", Said);
	}

	[Fact]
	public void Restart_goes_back_to_the_menu_with_the_road_laid_out_again_straight_and_clear()
	{
		Play();
		// Key 1 bends the road, so the final check shows that the restart straightens it.
		Enter("key 1", "wait 1");
		Ram();
		Enter("wait 1", "click btnRestart");
		// Menu music is counted twice: once at the first load and once on restart.
		Assert.Equal(2, Count("music BGM_Menu"));
		Assert.True(On("MenuPanel"));
		Assert.False(On("ResultPanel"));
		Assert.Empty(Enemies());
		// The first segment is laid back at z 0 and starts scrolling toward negative z within 1.1
		// s.
		Assert.Equal(0, Program.road.EnvironmentList[0].transform.localPosition.z);
		Enter("wait 1.1");
		Assert.True(Program.road.EnvironmentList[0].transform.localPosition.z < 0);
		Assert.Equal(0, Program.curve._V_CW_Y_Bend_Size_GLOBAL);
	}

	[Fact]
	public void An_ad_is_shown_on_the_third_restart()
	{
		Play();
		for (int round = 1; round <= 3; round++)
		{
			Ram();
			// Each wait of 1 s clears the 0.8 s button guard. The ad line must stay absent until
			// the third restart.
			Enter("wait 1", "click btnRestart", "wait 1");
			Assert.Equal(round == 3 ? 1 : 0, Count("ad shown"));
			Enter("click btnStart");
		}
	}

	[Fact]
	public void Every_music_and_sound_reaches_the_audio_controller_under_its_name()
	{
		Enter("wait 5");
		foreach (BGM_STATE music in Enum.GetValues(typeof(BGM_STATE)))
		{
			TwoCarEvent.PlayMusic(music);
			// Each value must be the last line printed, so every name reaches the log unchanged.
			Assert.EndsWith("music " + music + Environment.NewLine, Said);
		}
		foreach (SFX_STATE sound in Enum.GetValues(typeof(SFX_STATE)))
		{
			TwoCarEvent.PlaySfx(sound);
			Assert.EndsWith("sound " + sound + Environment.NewLine, Said);
		}
	}

	[Fact]
	public void The_road_bends_by_key_and_from_level_2_on_its_own()
	{
		Play();
		// Key 1 bends the road by 0.5 to 2.5 in either direction, and key 2 brings it back to 0.
		Enter("key 1", "wait 1.1");
		Assert.InRange(Math.Abs(Program.curve._V_CW_Y_Bend_Size_GLOBAL), 0.5f, 2.5f);
		Enter("key 2", "wait 1.1");
		Assert.Equal(0, Program.curve._V_CW_Y_Bend_Size_GLOBAL);
		// A score of 29 lets the next points carry the game into level 2, where the road bends by
		// itself and is straight again 15.5 s later.
		Controller.currentScore = 29;
		Enter("wait 2.1");
		Assert.Equal(2, Controller.currentLevel);
		Assert.NotEqual(0, Program.curve._V_CW_Y_Bend_Size_GLOBAL);
		Enter("wait 15.5");
		Assert.Equal(0, Program.curve._V_CW_Y_Bend_Size_GLOBAL);
	}

	[Fact]
	public void Background_posts_step_a_slot_at_a_time_in_a_loop_and_stop_at_game_over()
	{
		Play();
		float[] laid = Z(Program.posts.ItemList);
		Enter("wait 2.05");
		// After 2.05 s, every post but the first should be 41 units nearer than it was laid. The
		// first should have wrapped to one unit short of where the last post was laid. Depths are
		// rounded before comparing.
		Assert.Equal(laid.Skip(1).Append(laid.Last() + 40).Select(z => z - 41), Z(Program.posts.ItemList).Skip(1).Append(Z(Program.posts.ItemList)[0]).Select(z => (float)Math.Round(z)));
		Ram();
		float[] stopped = Z(Program.posts.ItemList);
		Enter("wait 1");
		Assert.Equal(stopped, Z(Program.posts.ItemList));
	}

	[Fact]
	public void A_new_game_starts_again_at_the_default_speed()
	{
		Play();
		// A score of 80 brings the speed to 30 within a second, and a restart followed by a new
		// start must return it to 20.
		Controller.currentScore = 80;
		Enter("wait 1");
		Assert.Equal(30, Controller.moveSpeed);
		Ram();
		Enter("wait 1", "click btnRestart", "wait 1", "click btnStart");
		Assert.Equal(20, Controller.moveSpeed);
	}

	[Fact]
	public void Every_road_segment_and_background_post_keeps_a_slot_of_its_own()
	{
		Play();
		Enter("wait 7");
		// After 7 s of wrapping, the rounded depths must still give 8 distinct road depths and 6
		// post depths.
		Assert.Equal(8, Z(Program.road.EnvironmentList.Select(e => e.transform)).Select(z => Math.Round(z)).Distinct().Count());
		Assert.Equal(6, Z(Program.posts.ItemList).Select(z => Math.Round(z)).Distinct().Count());
	}
}
