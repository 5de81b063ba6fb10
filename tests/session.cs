// Starts the game as the example does: a fresh process (every static field back to its first value), an
// empty store of saved values unless one is given, the example's scene and its first frame. Commands run
// through the example's own command reader; a command whose run prints an exception fails the test.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class session {

	public gameScene scene;
	hostCommands host;
	StringWriter output = new StringWriter();

	public session(string prefs = null, float aspect = 9f / 16, Action before = null){
		fresh(typeof(uiManager).Assembly);
		fresh(typeof(EngineHost).Assembly);
		PlayerPrefs.path = prefs ?? newPrefs();
		Console.SetOut(output);
		before?.Invoke();
		scene = new gameScene(aspect);
		host = new hostCommands(scene);
		EngineHost.Step();
		Assert.DoesNotContain("Exception", output.ToString());
	}

	public static string newPrefs() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	//as a new process would have them: the static initializers' code runs again
	static unsafe void fresh(Assembly assembly){
		foreach(var type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters)){
			var fields = type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral).ToArray();
			if(fields.Any(f => f.IsInitOnly)) continue;
			foreach(var field in fields) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			if(type.TypeInitializer != null) ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
		}
	}

	/// <summary>Runs commands separated by ';' and returns what they printed.</summary>
	public string run(string commands){
		int start = output.GetStringBuilder().Length;
		foreach(var line in commands.Split(';')) host.run(line.Trim());
		string printed = output.ToString().Substring(start);
		Assert.DoesNotContain("Exception", printed);
		return printed;
	}

	public string printed => output.ToString();

	public GameObject find(string name) => EngineHost.objects.First(o => o.name == name);

	public T get<T>(string name) where T : Component => find(name).GetComponent<T>();

	public string text(string name) => get<Text>(name).text;

	public string state(string name) => get<Animator>(name).state;

	public uiManager ui => scene.ui.GetComponent<uiManager>();

	public gameController game => scene.game.GetComponent<gameController>();

	public levelManager level => scene.levels[game.gameLevel].GetComponent<levelManager>();

	public string ball => game.playerObject.name;

	public GameObject activeEnemy => level.enemyContainer.First(e => e.activeSelf);

	/// <summary>Starts a round on the selected stage and runs until its first enemy and point are out.</summary>
	public void play() => run("press playGame; wait 4.5");

	/// <summary>The ball collects a point that is out, and the next one comes.</summary>
	public void collect(int times = 1){
		for(int i = 0; i < times; i++){
			var point = level.pointObjects.First(p => p.activeSelf && p.GetComponent<bpCollider>().spawned);
			run("enter " + point.name + " " + ball + "; wait 1");
		}
	}

	/// <summary>An enemy hits the ball.</summary>
	public void hit() => run("hit " + activeEnemy.name + " " + ball);

	/// <summary>A round that ends with the given score, on the game-over screen.</summary>
	public void gameOver(int score){
		play();
		collect(score);
		hit();
		run("wait 5.3; wait 1.6");
	}

	/// <summary>How many effects were started from the given clips of the sound library and still sound.</summary>
	public int sounds(params int[] clips){
		var library = scene.sfx.GetComponent<soundManager>().audioLib;
		return EngineHost.objects.Count(o => o.name == "TempAudio" && clips.Any(c => o.GetComponent<AudioSource>().clip == library[c]));
	}
}
