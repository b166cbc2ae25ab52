/*
 * Checks the scripts against the stubbed host, one behaviour per test, by building only the
 * objects a test needs and stepping frames. xUnit makes a new instance for each test, so the
 * constructor's Host.Clear gives each test an empty scene with no keys held and no level
 * requested, though the frame count carries on. The helpers hold the same axes and keys on every
 * frame of a run, so a key counts as newly pressed only on its first frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// One scene at a time: each test clears the last one and plays frames of 0.02 s.
public class GameTests
{
	public GameTests() => Host.Clear();

	static Dictionary<string, float> Axis(string name, float value) => new Dictionary<string, float> { [name] = value };

	static void Steps(int frames, Dictionary<string, float> axes = null, params KeyCode[] keys)
	{
		for (int i = 0; i < frames; i++)
		{
			Host.Step(axes, keys);
		}
	}

	static Vector3 At(float x, float z) => new Vector3(x, Scenes.Ground, z);

	/// <summary>
	/// This sets the flag directly, so the player dies without losing life.
	/// </summary>
	static void Kill(Player player) => player.GetComponent<Animator>().SetBool("Dead", true);

	[Fact]
	public void PlayersWalkOnTheirOwnAxesUntilDead()
	{
		Player one = Scenes.Player(1, 0, 0), two = Scenes.Player(2, 0, 3);
		// Horizontal1 moves only player one, 0.1 on x in one frame at veloc 10, while player two
		// stays put.
		Host.Step(Axis("Horizontal1", 1));
		Assert.Equal(At(0.1f, 0), one.transform.position);
		Assert.Equal(Quaternion.LookRotation(new Vector3(1, 0, 0)), one.transform.rotation);
		Assert.Equal(500, one.GetComponent<Animator>().GetFloat("Speed"), 2);
		Assert.Equal(At(0, 3), two.transform.position);
		Kill(two);
		Host.Step(Axis("Vertical2", 1));
		Assert.Equal(At(0, 3), two.transform.position);
	}

	[Fact]
	public void PlayerFourPunchesWithItsOwnButton()
	{
		Animator animator = Scenes.Player(4, 0, 0).GetComponent<Animator>();
		Host.Step(null, KeyCode.Joystick3Button1);
		Assert.False(animator.GetBool("Punch1"));
		Host.Step(null, KeyCode.Joystick4Button1);
		Assert.True(animator.GetBool("Punch1"));
	}

	[Fact]
	public void NoVelocWalksOneAStep()
	{
		Player one = Scenes.Player(1, 0, 0);
		one.veloc = 0;
		Host.Step(Axis("Vertical1", -1));
		Assert.Equal(At(0, -1), one.transform.position);
	}

	[Fact]
	public void ComboStagesEachHitTheEnemyOnce()
	{
		Player one = Scenes.Player(1, 0, 0);
		ScriptLifeBar bar = Scenes.Enemy(1, 0, one).lifeBar.GetComponent<ScriptLifeBar>();
		string[] stages = { "Punch1", "Punch2", "Kick" };
		for (int i = 0; i < stages.Length; i++)
		{
			// An empty frame releases the button, so the first of the next three frames counts as
			// a new press. The enemy is 1 away, inside the 2 the two colliders reach, and each
			// stage lowers the bar by 0.1: 0.9, 0.8, 0.7.
			Host.Step();
			Steps(3, null, KeyCode.Joystick1Button1);
			Assert.True(one.GetComponent<Animator>().GetBool(stages[i]));
			Assert.Equal(0.9f - 0.1f * i, bar.life, 4);
		}
	}

	[Fact]
	public void EnemyChasesTheNearestPlayerAndPunchesOncePerDelay()
	{
		Player one = Scenes.Player(1, 7, 0), two = Scenes.Player(2, 0, 0);
		EnemyScript enemy = Scenes.Enemy(4, 0, one, two);
		Host.Step();
		// Player one, 3 away, is nearer than player two, 4 away, so the first frame moves the
		// enemy 3 × 0.02 = 0.06 toward +x.
		Assert.Equal(4 + enemy.speed * Time.deltaTime, enemy.transform.position.x, 4);
		for (int i = 0; i < 60 && one.lifeBarPlayer.value == 100; i++)
		{
			Host.Step();
		}
		// Struck as it punches, the enemy holds the punch a step longer and still hits once.
		enemy.GetHit();
		Steps(5);
		Assert.Equal(95, one.lifeBarPlayer.value);
		Assert.Equal(100, two.lifeBarPlayer.value);
		Steps(30);
		// An attack delay of 0.5 s is 25 frames, so within 30 frames the next punch lands and
		// takes another 5.
		Assert.Equal(90, one.lifeBarPlayer.value);
	}

	[Fact]
	public void EnemyIgnoresADeadPlayerAndDropsADeadTarget()
	{
		Player one = Scenes.Player(1, -3, 0), two = Scenes.Player(2, 4, 0);
		EnemyScript enemy = Scenes.Enemy(0, 0, one, two);
		// The dead player one is nearer (3 against 4), yet the test expects the enemy to move
		// toward +x and player two.
		Kill(one);
		Host.Step();
		Vector3 at = enemy.transform.position;
		Assert.True(at.x > 0);
		Kill(two);
		Steps(5);
		Assert.Equal(at, enemy.transform.position);
	}

	[Fact]
	public void AttackRangeBelowTheFloorIsRaised()
	{
		EnemyScript near = Scenes.Enemy(0, 0), far = Scenes.Enemy(10, 0);
		near.minDistanceBeforeAttack = 1.3f;
		far.minDistanceBeforeAttack = 1.35f;
		Host.Step();
		Assert.Equal(1.4f, near.minDistanceBeforeAttack);
		Assert.Equal(1.35f, far.minDistanceBeforeAttack);
	}

	[Fact]
	public void PlayerAtTheSlidersMinimumDiesAndStops()
	{
		Player one = Scenes.Player(1, 0, 0);
		// At distance 2 the colliders do not yet overlap, since that needs less than 2, so the
		// enemy must close in first. The slider's minimum of 0 stops the life falling below 0 from
		// 3.
		Scenes.Enemy(2, 0, one);
		one.lifeBarPlayer.value = 3;
		Steps(40);
		Assert.Equal(0, one.lifeBarPlayer.value);
		Assert.True(one.GetComponent<Animator>().GetBool("Dead"));
		Steps(5, Axis("Horizontal1", 1));
		Assert.Equal(At(0, 0), one.transform.position);
	}

	[Fact]
	public void EnemyDiesAfterTenHitsAndComesBackThreeSecondsLater()
	{
		Player one = Scenes.Player(1, 24, 0);
		EnemyScript enemy = Scenes.Enemy(0, 0, one);
		Animator animator = enemy.GetComponent<Animator>();
		Host.Step();
		for (int i = 0; i < 10; i++)
		{
			enemy.GetHit();
		}
		// After the hits, 145 frames are 2.9 s and the enemy is still dead where it stood. After 7
		// more frames, 3.04 s in all, it is back at x 20 with a full bar and then walks toward the
		// player at 24.
		Steps(145);
		Assert.True(animator.GetBool("Dead"));
		Assert.Equal(At(0, 0), enemy.transform.position);
		Steps(7);
		Assert.False(animator.GetBool("Dead"));
		Assert.Equal(new Vector3(20, 1.19f, 0), enemy.transform.position);
		Assert.Equal(1, enemy.lifeBar.GetComponent<ScriptLifeBar>().life);
		Steps(3);
		Assert.True(enemy.transform.position.x > 20);
	}

	[Fact]
	public void CameraFollowsThePlayersMidpointOrTheSurvivor()
	{
		Player one = Scenes.Player(1, 10, 0), two = Scenes.Player(2, 20, 0);
		CameraView view = Scenes.Camera(0, -10, one, two);
		Host.Step();
		// The midpoint of x 10 and 20 is 15, and z keeps the camera's start of -10.
		Assert.Equal(At(15, -10), view.transform.position);
		Kill(one);
		Host.Step();
		Assert.Equal(At(20, -10), view.transform.position);
	}

	[Fact]
	public void SideTriggersWalkEveryoneUntilTheCameraArrives()
	{
		Player one = Scenes.Player(1, 20, 0), two = Scenes.Player(2, 18, 0);
		Transform camera = Scenes.Object("Camera", "MainCamera", 78, 10).transform, scenario = Scenes.Object("Scenario", "Untagged", 0, 0).transform;
		// Only player one stands in Side1, because player two's centre is 2 away, beyond the 1.5
		// the trigger and controller reach together.
		Scenes.Side("Side1", 20, 0, camera, scenario, one, two);
		Scenes.Side("Side2", 40, 40, camera, scenario, one, two);
		Steps(20);
		Assert.True(camera.position.z >= 12.5f);
		Assert.Equal(new Vector3(78, Scenes.Ground, 35), scenario.position);
		Assert.True(two.transform.position.z > 2);
		Assert.Equal(one.transform.position.z, two.transform.position.z);
		one.transform.position = At(40, 40);
		Steps(20);
		Assert.True(camera.position.x >= 81);
		Assert.Equal(new Vector3(92.3f, Scenes.Ground, 5.4f), scenario.position);
		Assert.True(two.transform.position.x > 20);
	}

	[Fact]
	public void MarkersShowWhileAPlayerStandsInTheTrigger()
	{
		Player one = Scenes.Player(1, 12, 0);
		// The player starts at the trigger's own point. The second frame puts it 12 away, outside
		// the trigger, and the test expects both markers at x 300000.
		DesicionScript decision = Scenes.Decision(12, 0);
		Host.Step();
		Assert.Equal(59.3539f, decision.target1.position.x);
		Assert.Equal(8.6f, decision.target2.position.z);
		one.transform.position = At(0, 0);
		Host.Step();
		Assert.Equal(300000, decision.target1.position.x);
		Assert.Equal(300000, decision.target2.position.x);
	}

	[Fact]
	public void LampFlickersEveryFifthOfASecondWithinItsLimits()
	{
		PosteScript lamp = Scenes.Lamp(0.5f, 2), off = Scenes.Lamp(0, 2);
		int changes = 0;
		for (int i = 0; i < 50; i++)
		{
			float before = lamp.posteLight.intensity;
			Host.Step();
			changes += before != lamp.posteLight.intensity ? 1 : 0;
			Assert.InRange(lamp.posteLight.intensity, 0.5f, 2);
		}
		// The test allows four or five changed frames in 50, which is one second. The lamp with a
		// minimum of 0 keeps its starting intensity of 1.
		Assert.InRange(changes, 4, 5);
		Assert.Equal(1, off.posteLight.intensity);
	}

	[Fact]
	public void GameOverWaitsUntilEveryoneHasBeenDeadFiveSeconds()
	{
		Player one = Scenes.Player(1, 0, 0), two = Scenes.Player(2, 0, 3);
		Scenes.Controller(one, two);
		Host.Step();
		Kill(one);
		// 300 frames are 6 s with only player one dead. After player two dies, 245 frames (4.9 s)
		// still request nothing, and 10 more pass 5 s.
		Steps(300);
		Assert.Null(Application.requestedLevel);
		Kill(two);
		Steps(245);
		Assert.Null(Application.requestedLevel);
		Steps(10);
		Assert.Equal("GameOVer", Application.requestedLevel);
	}

	[Fact]
	public void EscapeGoesBackToTheMenu()
	{
		new GameObject("Exit").AddComponent<Saia>();
		Host.Step(null, KeyCode.Escape);
		Assert.Equal("MainMenu", Application.requestedLevel);
		// Clearing resets the requested level, so the second check sees only the controller's own
		// answer to Escape.
		Host.Clear();
		Scenes.Controller(Scenes.Player(1, 0, 0));
		Host.Step(null, KeyCode.Escape);
		Assert.Equal("MainMenu", Application.requestedLevel);
	}

	[Fact]
	public void MenuButtonsLoadTheirLevelsOrQuit()
	{
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<MenuLogic>();
		string[,] buttons = { { "StartGame", "first" }, { "StartCredits", "Credits" }, { "GoToMenu", "MainMenu" } };
		// No clear comes between buttons, so each check sees the request that the latest message
		// overwrote.
		for (int i = 0; i < buttons.GetLength(0); i++)
		{
			menu.SendMessage(buttons[i, 0]);
			Assert.Equal(buttons[i, 1], Application.requestedLevel);
		}
		menu.SendMessage("ExitGame");
		Assert.True(Application.quitRequested);
	}
}
