// The start: plays the host's part for the game's scripts. Builds the scene, runs the first frame (the
// Starts), then reads one command a line from standard input until its end, stepping frames at 60 a
// second of game time. The first argument may give the screen's shape as width/height (default 9/16).
using System;
using UnityEngine;

public static class Program {

	public static void Main(string[] args){
		float aspect = 9f / 16;
		if(args.Length > 0){
			var sides = args[0].Split('/');
			aspect = float.Parse(sides[0]) / float.Parse(sides[1]);
		}
		var host = new hostCommands(new gameScene(aspect));
		EngineHost.Step();
		string line;
		while(!EngineHost.quit && (line = Console.ReadLine()) != null){
			Console.WriteLine("> " + line);
			try{
				host.run(line);
			}catch(Exception e) when(e is ArgumentException || e is FormatException || e is IndexOutOfRangeException){
				Console.WriteLine("cannot run \"" + line + "\": " + e.Message);
			}
		}
	}
}
