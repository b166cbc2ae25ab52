/*
 * Builds each level from plain objects and scripts, and every positioned object sits at the Ground
 * height. Load clears the previous scene first, so the old Level's objects are no longer stepped.
 * Menu levels get a single object with menu scripts. The game level wires two players to the
 * enemy, camera, side triggers and controller. Objects are created in the order Load lists them,
 * and the host steps them in that same order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The objects of the level on show that the host clicks and prints.
public class Level
{
	public string name;
	public GameObject menu;
	public Player[] players;
	public EnemyScript enemy;
	public CameraView view;
	public Transform scenario;
	public DesicionScript decision;
	public PosteScript lamp;
}

// Builds the levels' objects and wires the scripts to them as the scenes do.
public static class Scenes
{
	public const float Ground = 1.19f;

	// Leaves the scene on show and builds the named level: "first" is the game, any other a menu.
	public static Level Load(string name)
	{
		Host.Clear();
		Level level = new Level { name = name };
		if (name != "first")
		{
			level.menu = new GameObject("Menu");
			level.menu.AddComponent<MenuLogic>();
			if (name != "MainMenu")
			{
				level.menu.AddComponent<Saia>();
			}
			return level;
		}
		// Player one starts at the origin and player two two units behind it on z. Every list
		// below takes them in this order.
		Player one = Player(1, 0, 0), two = Player(2, 0, -2);
		level.players = new[] { one, two };
		level.enemy = Enemy(8, 0, one, two);
		level.view = Camera(0, -10, one, two);
		level.scenario = Object("Scenario", "Untagged", 0, 0).transform;
		Controller(one, two);
		Side("Side1", 20, 0, level.view.transform, level.scenario, one, two);
		Side("Side2", 30, 22, level.view.transform, level.scenario, one, two);
		level.decision = Decision(14, 0);
		level.lamp = Lamp(0.5f, 2);
		return level;
	}

	public static GameObject Object(string name, string tag, float x, float z)
	{
		GameObject thing = new GameObject(name) { tag = tag };
		thing.transform.position = new Vector3(x, Ground, z);
		return thing;
	}

	public static T Trigger<T>(string tag, float x, float z, float radius) where T : MonoBehaviour, new()
	{
		// The host reports an overlap while the centres are nearer than the two radii together.
		// For example, a trigger of radius 1.5 meets a player's 0.5 controller below a distance of
		// 2.
		GameObject area = Object(tag, tag, x, z);
		Collider collider = area.AddComponent<Collider>();
		collider.radius = radius;
		collider.isTrigger = true;
		return area.AddComponent<T>();
	}

	// Walks 0.1 a step, with a life of 100.
	public static Player Player(int n, float x, float z)
	{
		GameObject body = Object("Player " + n, "Player", x, z);
		body.AddComponent<CharacterController>().radius = 0.5f;
		body.AddComponent<Animator>();
		Slider life = body.AddComponent<Slider>();
		// The maximum is set before the value because the value setter clamps to the range, whose
		// default maximum is 1. In the other order the life would be 1, not 100.
		life.maxValue = 100;
		life.value = 100;
		Player player = body.AddComponent<Player>();
		player.player = n;
		player.veloc = 10;
		player.lifeBarPlayer = life;
		return player;
	}

	// Its trigger reaches a player at its attack distance.
	public static EnemyScript Enemy(float x, float z, params Player[] players)
	{
		EnemyScript enemy = Trigger<EnemyScript>("Enemy", x, z, 1.5f);
		enemy.gameObject.AddComponent<CharacterController>().radius = 0.5f;
		enemy.gameObject.AddComponent<Animator>();
		// The enemy gets only the players passed in, and a call with none leaves the list empty.
		enemy.players = players.Select(p => p.gameObject).ToList();
		enemy.speed = 3;
		enemy.attackDelay = 0.5f;
		enemy.minDistanceBeforeAttack = 1.5f;
		// The life bar is its own object, made without Object, so it sits at the origin rather
		// than on the ground. Its bar transform is that object's own.
		enemy.lifeBar = new GameObject("Enemy life");
		enemy.lifeBar.AddComponent<ScriptLifeBar>().greenBar = enemy.lifeBar.transform;
		return enemy;
	}

	public static CameraView Camera(float x, float z, Player one, Player two)
	{
		GameObject camera = Object("Camera", "MainCamera", x, z);
		// Adding Camera lets Component.camera find it on this object.
		camera.AddComponent<Camera>();
		CameraView view = camera.AddComponent<CameraView>();
		view.target = one.transform;
		view.target2 = two.transform;
		return view;
	}

	public static CollisionGo Side(string tag, float x, float z, Transform camera, Transform scenario, params Player[] players)
	{
		// Both sides share the same camera and scenario transforms, and only the tag tells Side1
		// from Side2.
		CollisionGo side = Trigger<CollisionGo>(tag, x, z, 1);
		side.camera = camera;
		side.scenario = scenario;
		side.players = players.Select(p => p.gameObject).ToList();
		return side;
	}

	public static DesicionScript Decision(float x, float z)
	{
		DesicionScript decision = Trigger<DesicionScript>("Decision", x, z, 1);
		// The markers start at the origin, not on the ground.
		decision.target1 = new GameObject("Marker 1").transform;
		decision.target2 = new GameObject("Marker 2").transform;
		return decision;
	}

	public static PosteScript Lamp(float min, float max)
	{
		GameObject lamp = new GameObject("Lamp");
		PosteScript poste = lamp.AddComponent<PosteScript>();
		// The light starts at intensity 1.
		poste.posteLight = lamp.AddComponent<Light>();
		poste.min = min;
		poste.max = max;
		return poste;
	}

	public static GameController Controller(params Player[] players)
	{
		GameController controller = new GameObject("Game controller").AddComponent<GameController>();
		controller.players = players.Select(p => p.gameObject).ToList();
		return controller;
	}
}
