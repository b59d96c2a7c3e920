// The start: it does the host's part of the engine. It lays out the level "space", then plays each
// typed line "KEYS FRAMES" and prints what the game shows.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Each frame advances game time by a thirtieth of a second, so "W 30" plays one second.
	/// </summary>
	const float m_frameTime = 1 / 30f;

	public static void Main() {
		Open();
		string line;
		while((line = Console.ReadLine()) != null) {
			Console.Write(Play(line));
		}
	}

	public static void Open() {
		Application.levels["space"] = Space;
		Application.LoadLevel("space");
		// LoadLevel only records the name, so this zero-length frame is what builds space, without
		// moving Time.time.
		Application.Frame(0);
	}

	public static void Space() {
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		GameObject background = new GameObject("background");
		background.AddComponent<Renderer>();
		background.AddComponent<backgroundScript>();
		GameObject player = new GameObject("player");
		player.AddComponent<playerScript>();
		new GameObject("blackHole").transform.parent = player.transform;
		GameObject rival = new GameObject("sMBH");
		rival.transform.position = new Vector3(60, 40, 0);
		rival.transform.localScale = new Vector3(8, 8, 8);
		rival.AddComponent<sMBHScript>();
		for(int i = 0; i < 10; i++) {
			GameObject sun = new GameObject("sun");
			// Ten suns 36 degrees apart on a circle of radius 1.5 about (0, 6); i = 0 gives (1.5,
			// 6).
			sun.transform.position = new Vector3(1.5f * MathF.Cos(i * MathF.PI / 5), 6 + 1.5f * MathF.Sin(i * MathF.PI / 5), 0);
			sun.AddComponent<Light>().range = 10;
			sun.AddComponent<sunScript>();
		}
	}

	// Holds the keys for the frames, then tells the status and the texts of the last frame.
	public static string Play(string line) {
		string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		HashSet<KeyCode> keys = new HashSet<KeyCode>();
		uint frames = 0;
		// A line needs exactly two words with a non-negative whole frame count; "-" stands for no
		// keys.
		bool readable = parts.Length == 2 && uint.TryParse(parts[1], out frames);
		if(readable && parts[0] != "-") {
			foreach(string key in parts[0].Split('+')) {
				// Names match case-sensitively, so "W+Q 30" and "w 30" are both refused and no
				// frame is played.
				readable &= Enum.IsDefined(typeof(KeyCode), key);
				if(readable) keys.Add(Enum.Parse<KeyCode>(key));
			}
		}
		if(!readable) {
			return "Type KEYS FRAMES, as W+D 30 or - 90\n";
		}
		// The keys replace those of the last line and stay held for every frame of this one.
		Input.held.Clear();
		Input.held.UnionWith(keys);
		for(uint i = 0; i < frames; i++) {
			Application.Frame(m_frameTime);
		}
		string status = $"time {Time.time:0.00}: {Describe("blackHole")}, {Describe("sMBH")}, stars left {UnityEngine.Object.FindObjectsOfType<sunScript>().Length}\n";
		// GUI.shown is refilled each frame, so only the last frame's texts are printed; "- 0"
		// reprints the previous ones.
		return status + string.Concat(GUI.shown.ConvertAll(text => text + "\n"));
	}

	static string Describe(string name) {
		GameObject found = GameObject.Find(name);
		// The bool conversion is false for a destroyed object as well as for null, so both print
		// as gone.
		if(!found) return name + " gone";
		Transform transform = found.transform;
		return $"{name} at ({transform.position.x:0.0}, {transform.position.y:0.0}) scale {transform.localScale.x:0.00}";
	}
}
