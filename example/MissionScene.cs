/*
 * Builds a mission scene in code and runs it as a console program. Build picks the controller from
 * the scene name, opens the scene through Engine, adds the controller, then reads its public
 * fields by reflection and fills each one by type with a fresh object. Wire and TextOn record what
 * they make in the shared wired and texts lists, which each Build clears. Main needs those lists
 * filled, so it calls Build first and snapshots them. It then steps frames of 1/30 s and prints
 * every change in activity or text, stopping at a load or after 30 s.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// Does the engine's part for a mission scene: builds in code what the scene would wire in the
// inspector, runs its frames and prints what changes.
public static class MissionScene {

	// What the controllers switch on starts inactive.
	static readonly string[] inactive = { "missionFailedPanel", "missionClearPanel", "pausedPanel", "helpGameObject", "sensitivityGO",
		"PauseSensitivitySettingGO", "RewardedVideoDialogueGO", "mission3CompleterGO", "mission5CompleterGO", "level5MC_GO", "bombs",
		"PlayerChildMine", "ActiveAfter2Secs", "level2AfterKeyColActivations", "HintForPlayerMissionCompletion", "ObjectInstantiator",
		"gamePlayMusic", "missionCompleteMusic", "missionCompleteSound", "FollowSoundGO", "StampSoundGO", "loadingRotator", "standBtnGO" };

	// The wired objects and texts, for the run to watch.
	static readonly List<GameObject> wired = new List<GameObject> ();
	static readonly List<Text> texts = new List<Text> ();

	// Opens the scene and builds it, the player distance units from the destination; null for a
	// scene that neither controller runs.
	public static MonoBehaviour Build (string scene, float distance) {
		// \d matches one digit, so "Level3_TLC" picks the first controller, "Level_TLC_3" picks
		// the second, and "Level10_TLC" matches neither and gives null.
		if (Regex.IsMatch (scene, @"^Level\d_TLC$"))
			return Build<GameController_TLC2> (scene, distance);
		if (Regex.IsMatch (scene, @"^Level_TLC_\d$"))
			return Build<MissionManager> (scene, distance);
		return null;
	}

	static T Build<T> (string scene, float distance) where T : MonoBehaviour, new() {
		// Open must come first: it clears Engine's object list, and every GameObject made below
		// adds itself to that list, so objects made earlier would not run.
		Engine.Open (scene);
		// Cleared so that a second Build in one process watches only the new scene's objects.
		wired.Clear ();
		texts.Clear ();
		GameObject go = new GameObject ("GameController");
		go.AddComponent<AudioSource> ();
		T controller = go.AddComponent<T> ();
		// Only public instance fields are filled; fields of any type not handled below keep their
		// default.
		foreach (FieldInfo field in typeof (T).GetFields (BindingFlags.Instance | BindingFlags.Public)) {
			// Array fields get two elements named after the field plus "0" and "1", e.g. bombs0
			// and bombs1, which callers index as [0] and [1].
			if (field.FieldType == typeof (GameObject))
				field.SetValue (controller, Wire (field.Name, "", distance));
			else if (field.FieldType == typeof (GameObject[]))
				field.SetValue (controller, new GameObject[] { Wire (field.Name, "0", distance), Wire (field.Name, "1", distance) });
			else if (field.FieldType == typeof (Text))
				field.SetValue (controller, TextOn (new GameObject (field.Name)));
			else if (field.FieldType == typeof (AudioClip))
				field.SetValue (controller, new AudioClip ());
			else if (field.FieldType == typeof (PlayerWeapons)) {
				// The weapons object holds two weapons, each with a WeaponBehavior, and
				// currentWeapon starts at 0, the first of them.
				PlayerWeapons weapons = new GameObject (field.Name).AddComponent<PlayerWeapons> ();
				weapons.weaponOrder = new GameObject[] { new GameObject ("weapon0"), new GameObject ("weapon1") };
				foreach (GameObject weapon in weapons.weaponOrder)
					weapon.AddComponent<WeaponBehavior> ();
				field.SetValue (controller, weapons);
			}
		}
		return controller;
	}

	static GameObject Wire (string field, string index, float distance) {
		GameObject o = new GameObject (field + index);
		// The lookup uses the bare field name, so both elements of an array share the setting;
		// bombs0 and bombs1 both start inactive.
		o.SetActive (Array.IndexOf (inactive, field) < 0);
		wired.Add (o);
		switch (field) {
		case "FPSPlayerGO":
		case "FPSPlayerGO_VR":
			// Every other wired object stays at the origin, so the player starts distance units
			// along x from each of them, the destination included.
			o.transform.position = new Vector3 (distance, 0, 0);
			o.AddComponent<FPSPlayer> ();
			o.AddComponent<AudioSource> ();
			o.AddComponent<InputControl> ();
			break;
		case "healthBarFG":
		case "healthBarFG_VR":
			o.AddComponent<Image> ();
			break;
		case "BombTimer":
			// The timer's text sits on a child, reached as GetChild(0); only its text is watched,
			// through texts, not the child's activity.
			GameObject child = new GameObject ("BombTimerText");
			child.transform.parent = o.transform;
			TextOn (child);
			break;
		case "colorChangingGOs":
			o.AddComponent<Renderer> ();
			break;
		case "gamePlayMusic":
		case "missionCompleteSound":
			o.AddComponent<AudioSource> ();
			break;
		case "EventSystemGO":
			o.AddComponent<VRInputModule> ();
			o.AddComponent<TouchInputModule> ();
			o.AddComponent<StandaloneInputModule> ();
			break;
		}
		return o;
	}

	static Text TextOn (GameObject o) {
		Text text = o.AddComponent<Text> ();
		texts.Add (text);
		return text;
	}

	// Runs the scene for up to 30 s, printing each change with the scene's time, until a load.
	static int Main (string[] args) {
		// With no second argument the distance is 20; float.Parse throws on text that is not a
		// number. A scene that Build does not handle returns null here and ends the program with
		// exit code 2.
		if (args.Length == 0 || Build (args [0], args.Length > 1 ? float.Parse (args [1]) : 20) == null) {
			Console.WriteLine ("usage: dotnet run --project example -- <LevelN_TLC | Level_TLC_N> [distance]");
			return 2;
		}
		// The snapshot is taken before the first frame, so changes made while that frame starts
		// the scripts are printed too.
		bool[] shown = wired.ConvertAll (o => o.activeSelf).ToArray ();
		string[] said = texts.ConvertAll (t => t.text).ToArray ();
		// 900 frames of 1/30 s make 30 s.
		for (int frame = 1; frame <= 900; frame++) {
			string loaded = Engine.Step (1 / 30f);
			// The time comes from the frame count, not Time.timeScale, so it keeps counting while
			// the game is paused; frame 45 prints "1.50s ".
			string time = (frame / 30f).ToString ("0.00") + "s ";
			for (int i = 0; i < wired.Count; i++)
				if (wired [i].activeSelf != shown [i]) {
					shown [i] = wired [i].activeSelf;
					Console.WriteLine (time + wired [i].name + (shown [i] ? " on" : " off"));
				}
			for (int i = 0; i < texts.Count; i++)
				if (texts [i].text != said [i]) {
					said [i] = texts [i].text;
					Console.WriteLine (time + texts [i].gameObject.name + " \"" + said [i] + "\"");
				}
			// The frame's changes are printed before the load, so the last frame's output is not
			// lost.
			if (loaded != null) {
				Console.WriteLine (time + "loaded " + loaded);
				return 0;
			}
		}
		return 0;
	}
}
