// The host's scene: the game's objects with their components and the references between them, built
// in code in their plainest working form from what the scripts read. Objects are named after the field
// that first holds them, OWNER.FIELD or OWNER.FIELD.INDEX; an object no field holds is named under its
// owner. Missing art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class gameScene {

	public GameObject ui, game, ios, sfx, cameraObject, ads, fgl, record;
	public GameObject[] stageBtns = new GameObject[15];
	public GameObject[] ballBtns = new GameObject[32];
	public GameObject[] levels = new GameObject[15];

	//fields that point at the main objects, by name
	Dictionary<string, GameObject> shared;
	List<MonoBehaviour> scripts = new List<MonoBehaviour>();

	//sizes of the arrays the scripts index
	static Dictionary<string, int> arraySizes = new Dictionary<string, int> {
		{ "ballSprites", 32 }, { "unlockBallSprite", 32 }, { "stageSprites", 15 }, { "unlockStageSprite", 15 },
		{ "previewStageContainer", 15 }, { "uiStageContainers", 15 }, { "pageIcons", 15 }, { "sprites", 15 },
		{ "uiBallContainers", 2 }, { "ballPageIcons", 2 }, { "swipePanels", 2 }, { "selectBallSprites", 2 },
		{ "unlockContainers", 2 }, { "powerupSprites", 7 }, { "pointSprites", 4 }, { "priceTexts", 17 },
	};

	/// <summary>aspect: the screen's width over its height; under 0.65 the game takes its phone layout.</summary>
	public gameScene(float aspect) {
		ui = new GameObject("ui");
		game = new GameObject("game");
		ios = new GameObject("ios");
		sfx = new GameObject("sfx");
		cameraObject = new GameObject("camera");
		ads = new GameObject("ads");
		fgl = new GameObject("fgl");
		record = new GameObject("record");
		shared = new Dictionary<string, GameObject> {
			{ "sfx", sfx }, { "gameControllerObj", game }, { "gameControllerObject", game }, { "uiController", ui },
			{ "uiControllerObject", ui }, { "iosHelper", ios }, { "adsController", ads }, { "fglController", fgl },
			{ "recordObj", record }, { "cameraObject", cameraObject },
		};

		//services first, so their Starts run before the menus read them
		var helper = add<iosHelper>(ios);
		var sound = add<soundManager>(sfx);
		sound.audioLib = Enumerable.Range(0, 20).Select(i => new AudioClip { name = "sfx.audioLib." + i, length = 0.5f }).ToArray();
		add<recordController>(record);
		add<adsController>(ads);
		add<fglController>(fgl);
		cameraObject.AddComponent<Camera>().aspect = aspect;
		add<RandomShake>(cameraObject);

		//stages, named and numbered as iosHelper.setStage knows them
		for(int n = 0; n < 15; n++){
			helper.setStage(n + 1);
			var stage = add<stageUIcontroller>(stageBtns[n] = new GameObject("ui.stageBtns." + n));
			stage.stageNmb = n + 1;
			stage.stageName = helper.stageName;
			stage.leaderboardId = helper.leaderboardId;
			stage.achievementId = "ach_stage" + (n + 1) + "_unlock";
			stage.unlockScore = 10 * n;
		}
		helper.setStage(1);
		helper.stageBtns = stageBtns.Skip(1).ToArray();

		//balls: buttons, preview balls and game balls
		var previews = new GameObject[32];
		var gameBalls = new GameObject[32];
		for(int n = 0; n < 32; n++){
			var button = add<ballUIcontroller>(ballBtns[n] = new GameObject("ui.ballBtns." + n));
			button.ball_id = n;
			button.ballName = n == 0 ? "Default Ball" : "Ball " + n;
			button.unlockprice = 100 * n;
			add<previewBallController>(previews[n] = body("ui.previewBallContainer." + n));
			add<ballController>(gameBalls[n] = body("ui.gameBallContainer." + n));
			gameBalls[n].tag = "Player";
			previews[n].SetActive(false);
			gameBalls[n].SetActive(false);
		}

		//one level per stage
		for(int n = 0; n < 15; n++) addLevel(n);
		var bar = add<changeRotation>(new GameObject("game.speedBarImage"));
		bar.levelContainer = levels;

		//game and menus last, so that the stages' saved scores are read before the home screen shows
		var control = add<gameController>(game);
		control.LevelContainer = levels;
		control.speedBarImage = bar.gameObject;
		control.playerObject = gameBalls[0];
		control.bckClrArray = themes(0.2f);
		control.blob1Array = themes(0.5f);
		control.blob2Array = themes(0.8f);
		control.pointContainers = Enumerable.Range(0, 5).Select(i => placeholder("game.pointContainers." + i)).ToArray();
		control.pointContainersAnim = control.pointContainers.Select(p => p.GetComponent<Animator>()).ToArray();
		control.pointSpriteContainer = control.pointContainers.Select(p => p.AddComponent<SpriteRenderer>()).ToArray();
		var menus = add<uiManager>(ui);
		menus.maxStages = 15;
		menus.stageBtns = stageBtns;
		menus.ballBtns = ballBtns;
		menus.defaultBallBtn = ballBtns[0];
		menus.previewBallContainer = previews;
		menus.gameBallContainer = gameBalls;
		menus.previewBall = previews[0];

		//every other reference a script reads gets its own plain object
		foreach(var script in scripts) fill(script);
		//the popups the game shows only from its buttons start hidden
		foreach(var popup in new[] { menus.settingsContainer, menus.unlockPopup, menus.promoPopup }) popup.SetActive(false);
	}

	void addLevel(int n){
		string name = "game.LevelContainer." + n;
		var level = add<levelManager>(levels[n] = new GameObject(name));
		level.enemyContainer = new GameObject[5];
		level.enemyActive = new bool[5];
		for(int e = 0; e < 5; e++){
			var enemy = level.enemyContainer[e] = new GameObject(name + ".enemyContainer." + e);
			enemy.tag = "enemy";
			enemy.AddComponent<Collider>();
			add<enemyController>(enemy).enemyAnimation = enemy.AddComponent<Animation>();
			var contact = add<enemyCollider>(enemy);
			contact.enemyNumber = e;
			contact.levelController = levels[n];
			enemy.SetActive(false);
		}
		level.pointObjects = new GameObject[3];
		level.pointActive = new bool[3];
		for(int p = 0; p < 3; p++){
			var point = level.pointObjects[p] = new GameObject(name + ".pointObjects." + p);
			point.AddComponent<Collider>();
			point.AddComponent<Animator>();
			point.AddComponent<ParticleSystem>();
			var collect = add<bpCollider>(point);
			collect.bp_nmb = p;
			collect.levelController = levels[n];
			point.SetActive(false);
		}
		level.pointObjectAnim = level.pointObjects.Select(p => p.GetComponent<Animator>()).ToArray();
		level.startPos = new GameObject(name + ".startPos").transform;
		level.startPos.position = new Vector3(n, 3, 0);
		add<finishController>(trigger(name + ".finish")).levelController = levels[n];
		add<spawnCollider>(trigger(name + ".spawn")).levelController = levels[n];
		if(n == 5) add<sweepCollider>(trigger(name + ".sweep"));
		levels[n].SetActive(false);
	}

	//a ball: a body with a collider that is not a box
	static GameObject body(string name){
		var ball = new GameObject(name);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<ParticleSystem>();
		ball.AddComponent<Collider>();
		return ball;
	}

	static GameObject trigger(string name){
		var area = new GameObject(name);
		area.AddComponent<BoxCollider>();
		return area;
	}

	T add<T>(GameObject gameObject) where T : MonoBehaviour {
		var script = gameObject.AddComponent<T>();
		scripts.Add(script);
		return script;
	}

	//eight colour themes
	static Color[] themes(float shade) => Enumerable.Range(0, 8).Select(i => new Color(i / 8f, shade, 1 - i / 8f, 1)).ToArray();

	//a blank UI object with what the scripts ask of such objects
	static GameObject placeholder(string name){
		var o = new GameObject(name);
		o.AddComponent<RectTransform>();
		o.AddComponent<Animator>();
		o.AddComponent<Image>();
		o.AddComponent<ParticleSystem>();
		return o;
	}

	static object plain(Type type, string name){
		if(type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)){
			var asset = (UnityEngine.Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
		var o = placeholder(name);
		if(type == typeof(GameObject)) return o;
		return o.GetComponent(type) ?? o.AddComponent(type);
	}

	void fill(MonoBehaviour owner){
		foreach(var field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)){
			var type = field.FieldType;
			if(type.IsValueType || field.GetValue(owner) != null) continue;
			string name = owner.gameObject.name + "." + field.Name;
			if(shared.TryGetValue(field.Name, out var main))
				field.SetValue(owner, type == typeof(GameObject) ? main : main.GetComponent(type));
			else if(type.IsArray && arraySizes.TryGetValue(field.Name, out int size)){
				var array = Array.CreateInstance(type.GetElementType(), size);
				for(int i = 0; i < size; i++) array.SetValue(plain(type.GetElementType(), name + "." + i), i);
				field.SetValue(owner, array);
			}else if(!type.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(type))
				field.SetValue(owner, plain(type, name));
		}
	}
}
