// The example host: plays the game's and the engine's part around the menu, as the game puts it on its player.
using System;
using System.Text;
using Fendavia;
using UnityEngine;
using UnityEngine.AI;

namespace Example
{
	public class Host
	{
		public GameControllerScript gameController;
		public ModMenuBase menu;

		// Builds the game's scene, puts the menu on the player beside its PlayerScript and calls Start.
		public Host()
		{
			Engine.NewScene();
			this.gameController = new GameObject("Game Controller").AddComponent<GameControllerScript>();
			this.gameController.baldi = Host.Character("Baldi", new Vector3(60f, 1f, 0f));
			this.gameController.playtime = Host.Character("Playtime", new Vector3(0f, 1f, 90f));
			this.gameController.principal = Host.Character("Principal", new Vector3(-30f, 1f, 0f));
			this.gameController.bully = Host.Character("Bully", new Vector3(30f, 0.5f, 40f));
			this.gameController.crafters = Host.Character("Crafters", new Vector3(0f, 1f, -120f));
			this.gameController.gottaSweep = Host.Character("Gotta Sweep", new Vector3(-60f, 1f, 60f));
			this.gameController.firstPrize = Host.Character("First Prize", new Vector3(120f, 1f, 30f));
			this.gameController.mode = "story";
			this.gameController.itemNamesPasser = new string[] { "Nothing", "Zesty Bar", "Door Lock", "Key", "Soda", "Coin", "Tape", "Alarm Clock" };
			this.gameController.item[0] = 4;
			GameObject player = new GameObject("Player");
			player.transform.position = new Vector3(0f, 1f, 0f);
			player.AddComponent<PlayerScript>().gc = this.gameController;
			this.menu = player.AddComponent<ModMenuBase>();
			for (int i = 0; i < 4; i++) new GameObject("Exit " + (i + 1)).AddComponent<ExitTriggerScript>().transform.position = new Vector3(i < 2 ? 100f : -100f, 0f, i % 2 == 0 ? 100f : -100f);
			// Start passes over the first two "Notebook"-tagged objects.
			for (int i = 0; i < 9; i++)
			{
				GameObject notebook = new GameObject(i < 2 ? "Notebook Spawner " + (i + 1) : "Notebook " + (i - 1)) { tag = "Notebook" };
				notebook.transform.position = new Vector3(20f * i, 2f, 50f);
				notebook.transform.right = i % 2 == 0 ? new Vector3(1f, 0f, 0f) : new Vector3(0f, 0f, 1f);
			}
			ModMenuBase.notebookCollected[0] = true;
			this.menu.Start();
			return;
		}

		private static GameObject Character(string name, Vector3 position)
		{
			GameObject character = new GameObject(name);
			character.transform.position = position;
			if (name != "Bully") character.AddComponent<NavMeshAgent>();
			return character;
		}

		// Runs one command as a frame (type: a frame a character) and returns what it prints.
		public string Run(string line)
		{
			string[] words = line.Split(' ', 2);
			string argument = words.Length > 1 ? words[1] : "";
			StringBuilder output = new StringBuilder();
			Event input = new Event { type = EventType.Layout };
			if (words[0] == "key" && Enum.TryParse(argument, out KeyCode key)) input = new Event { type = EventType.KeyDown, keyCode = key, character = argument == "Tab" ? '\t' : '\0' };
			else if (words[0] == "click") input = new Event { type = EventType.MouseDown, mousePosition = Host.Point(argument, output) };
			else if (words[0] == "type") input = null;
			else if (words[0] == "screen") Screen.SetResolution(int.Parse(argument.Split(' ')[0]), int.Parse(argument.Split(' ')[1]), false);
			else if (words[0] != "state") return "Commands: key NAME, click X Y, click TEXT, type TEXT, screen W H, state\n";
			if (input != null) this.Frame(input, output);
			else foreach (char character in argument) this.Frame(new Event { type = EventType.KeyDown, character = character }, output);
			if (words[0] == "state") Host.State(output);
			foreach (var control in GUI.drawn) output.AppendLine(control.kind + " " + control.rect.x.ToString("0.#") + "," + control.rect.y.ToString("0.#") + " " + control.rect.width.ToString("0.#") + "x" + control.rect.height.ToString("0.#") + " " + control.text);
			return output.ToString();
		}

		// Update, OnGUI for the frame's event, OnGUI for a Repaint, each pass ended as the engine does, then the end of the frame.
		private void Frame(Event input, StringBuilder output)
		{
			Input.keyPressed = input.keyCode;
			Action pass = () => { this.menu.OnGUI(); GUI.End(); };
			Host.Call(this.menu.Update, output);
			GUI.Begin(input);
			Host.Call(pass, output);
			GUI.Begin(new Event { type = EventType.Repaint });
			Host.Call(pass, output);
			Input.keyPressed = KeyCode.None;
			Engine.EndOfFrame();
			return;
		}

		// As the engine does, an exception is printed and the frames go on.
		private static void Call(Action call, StringBuilder output)
		{
			try { call(); }
			catch (Exception exception) { output.AppendLine(exception.ToString()); }
			return;
		}

		// A point "X Y", or the centre of the first control that the last repaint drew whose text starts with the text.
		private static Vector2 Point(string argument, StringBuilder output)
		{
			string[] xy = argument.Split(' ');
			if (xy.Length == 2 && float.TryParse(xy[0], out float x) && float.TryParse(xy[1], out float y)) return new Vector2(x, y);
			foreach (var control in GUI.drawn) if (control.text != null && control.text.StartsWith(argument)) return control.rect.center;
			output.AppendLine("Nothing drawn starts with \"" + argument + "\".");
			return new Vector2(-1f, -1f);
		}

		private static void State(StringBuilder output)
		{
			foreach (GameObject gameObject in UnityEngine.Object.FindObjectsOfType<GameObject>(true))
			{
				output.Append(gameObject.name + (gameObject.activeSelf ? " active" : " inactive") + " at " + gameObject.transform.position + " scale " + gameObject.transform.localScale);
				TextMesh label = gameObject.GetComponent<TextMesh>();
				if (label != null) output.Append(" label \"" + label.text + "\" " + (gameObject.activeInHierarchy ? "shown" : "hidden"));
				output.AppendLine();
			}
			output.AppendLine("Time scale " + Time.timeScale + ", cursor " + Cursor.lockState + (Cursor.visible ? ", visible" : ", hidden"));
			return;
		}
	}
}
