// The host's input: one command a line, as a player and the device would give them (buttons, waits,
// keys, taps, swipes, contacts, the rate dialog's answer, the app leaving and coming back), and `show`
// to read the scene. See the README for the list.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class hostCommands {

	gameScene scene;

	//the methods the game's buttons call, with their object
	static Dictionary<string, string> buttons = new Dictionary<string, string>();

	static hostCommands(){
		foreach(var method in ("playGame replayGame goBack showStageSelect showBallSelect showHelp openSettings closeSettings changeAudio "
			+ "changeParticles showShop hideUnlock openLeaderBoard selectStage goToStage selectBall selectDefaultBall goToBallStage "
			+ "watchContinueAd spendCoinsAd closeContinue pauseGame showPromoPopup hidePromoPopup openDaltaVoSite resetBallPoints").Split(' '))
			buttons[method] = "ui";
		foreach(var method in "buyItem restorePurchases showAchievements challengeFriends shareGame rateGameStore".Split(' '))
			buttons[method] = "ios";
	}

	public hostCommands(gameScene scene){
		this.scene = scene;
	}

	public void run(string line){
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) return;
		string arg = words.Length > 1 ? words[1] : null;
		switch(words[0]){
			case "press": press(arg, words.Length > 2 ? words[2] : null); break;
			case "wait": for(int i = (int)Math.Round(float.Parse(arg) * 60); i > 0 && !EngineHost.quit; i--) EngineHost.Step(); break;
			case "key": EngineHost.Press(arg); break;
			case "tap": EngineHost.Tap(); break;
			case "swipe": EngineHost.Drag(float.Parse(arg)); break;
			case "hit": EngineHost.Collide(find(arg), find(words[2])); break;
			case "enter": EngineHost.Trigger("OnTriggerEnter", find(arg), find(words[2])); break;
			case "exit": EngineHost.Trigger("OnTriggerExit", find(arg), find(words[2])); break;
			case "answer":
				IOSRateUsPopUp.Answer(Enum.Parse<IOSDialogResult>(arg.ToUpperInvariant()));
				AndroidRateUsPopUp.Answer(Enum.Parse<AndroidDialogResult>(arg.ToUpperInvariant()));
				break;
			case "background":
				EngineHost.Broadcast("OnApplicationPause", true);
				IOSNativeAppEvents.Instance.Leave();
				break;
			case "foreground":
				EngineHost.Broadcast("OnApplicationPause", false);
				IOSNativeAppEvents.Instance.Return();
				break;
			case "show": foreach(var o in EngineHost.objects.Where(o => o.name.StartsWith(arg))) Console.WriteLine(describe(o)); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	//a click on one of the game's buttons; a stage's or ball's panel answers only while it shows
	void press(string method, string arg){
		if(method == "unlockBall"){
			var ball = scene.ballBtns[int.Parse(arg)].GetComponent<ballUIcontroller>();
			if(ball.lockedInfo.activeSelf) ball.gameObject.SendMessage(method);
			return;
		}
		if(method == null || !buttons.TryGetValue(method, out var owner)){
			Console.WriteLine("no button calls " + method);
			return;
		}
		if(method == "selectStage" && !scene.stageBtns[int.Parse(arg)].GetComponent<stageUIcontroller>().activeInfo.activeSelf) return;
		if(method == "selectBall" && !scene.ballBtns[int.Parse(arg)].GetComponent<ballUIcontroller>().activeInfo.activeSelf) return;
		if(method == "buyItem" && arg.StartsWith("js_iap_unlock_stage")
			&& !scene.stageBtns[int.Parse(arg.Substring(19)) - 1].GetComponent<stageUIcontroller>().lockedInfo.activeSelf) return;
		var target = owner == "ui" ? scene.ui : scene.ios;
		if(arg == null) target.SendMessage(method);
		else if(int.TryParse(arg, out int number)) target.SendMessage(method, number);
		else target.SendMessage(method, arg);
	}

	static GameObject find(string name){
		var found = EngineHost.objects.FirstOrDefault(o => o.name == name);
		if(found == null) throw new ArgumentException("no object named " + name);
		return found;
	}

	//active or not, its text, and the state its animator or animation last played
	static string describe(GameObject o){
		string text = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMesh>()?.text;
		string state = o.GetComponent<Animator>()?.state ?? o.GetComponent<Animation>()?.state;
		return o.name + (o.activeSelf ? " active" : " inactive") + (text != null ? " \"" + text + "\"" : "") + (state != null ? " " + state : "");
	}
}
