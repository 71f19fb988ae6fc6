/*
 * Drives the real ModMenuBase through Host.Run one command at a time, then checks what the last
 * repaint drew and which statics and scene objects the menu changed. Edit, Help and FieldText read
 * GUI.drawn, which holds only the controls of the most recent repaint, so each must follow the
 * frame that drew its target. Every key that Edit sends is a frame of its own. In characterEvents
 * and runningSpeedMultiplier the asserts use Playtime as 1, Bully 3, Gotta Sweep 5, First Prize 6
 * and the player 7.
 */
using Example;
using Fendavia;
using UnityEngine;
using Xunit;

namespace Tests
{
	// Each test builds the example's scene and works the real menu through the host's frames, as a user does.
	public class JobTests
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test gets a fresh scene whose menu
		/// Start has already run; this initializer runs before the constructor body.
		/// </summary>
		private readonly Host host = new Host();

		/// <summary>
		/// The scene is rebuilt for each test but the menu's statics carry over, so these three are
		/// reset; tests that toggle other statics read them first and expect the opposite.
		/// </summary>
		public JobTests()
		{
			// The menu's statics outlive a scene, as in the game.
			ModMenuBase.menuOpen = false;
			ModMenuBase.entityGPS = false;
			ModMenuBase.entityDistance = false;
			return;
		}

		// Runs the commands and returns what the last one printed; no frame may throw.
		private string Run(params string[] lines)
		{
			string output = "";
			foreach (string line in lines)
			{
				output = this.host.Run(line);
				// Host.Call prints an exception's ToString, which names its type, so any exception
				// from Update or OnGUI fails here, including the open-scroll-view error from
				// GUI.End.
				Assert.DoesNotContain("Exception", output);
			}
			return output;
		}

		// Clicks the text field drawn after the label, empties it and types the text.
		private void Edit(string label, string text)
		{
			int index = GUI.drawn.FindIndex(control => control.kind == "Label" && control.text.StartsWith(label));
			// Searches from the label's own index, so it takes the first text field drawn after
			// it; a label that was not drawn gives index -1, and this call throws.
			var field = GUI.drawn[GUI.drawn.FindIndex(index, control => control.kind == "TextField")];
			this.Run("click " + field.rect.center.x + " " + field.rect.center.y);
			// For example, a field showing "1" takes one Backspace, then "type 2.5" sends three
			// key frames.
			foreach (char character in field.text) this.Run("key Backspace");
			this.Run("type " + text);
			return;
		}

		// Clicks the "?" drawn right before the control whose text starts with the text.
		private string Help(string text)
		{
			// If the match is the first control drawn, the index is -1 and the lookup throws.
			var help = GUI.drawn[GUI.drawn.FindIndex(control => control.text.StartsWith(text)) - 1];
			return this.Run("click " + help.rect.center.x + " " + help.rect.center.y);
		}

		private static string FieldText()
		{
			// Gives null if no text field was drawn, because FindLast then returns the default
			// tuple.
			return GUI.drawn.FindLast(control => control.kind == "TextField").text;
		}

		[Fact]
		public void TabOpensAndClosesTheMenu()
		{
			// The host put 4 in slot 0 and left slot 1 at 0, so by item id the names are Soda (4),
			// Nothing (0) and Alarm Clock (7).
			this.host.gameController.item[2] = 7;
			string output = this.Run("key Tab");
			Assert.Equal(new[] { "Soda", "Nothing", "Alarm Clock" }, ModMenuBase.slotItemNames);
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(CursorLockMode.None, Cursor.lockState);
			Assert.True(Cursor.visible);
			Assert.Contains("Box 10,120 315x320 ", output);
			// At 1024 by 768 the main buttons sit 25 pixels apart, id 1 at y 140 and id 5 at y
			// 240.
			for (int id = 1; id <= 5; id++) Assert.Contains("Button 15," + (115 + 25 * id) + " 270x20 " + ModMenuAdditional.MenuItem[id, 0] + "\n", output);
			Assert.Equal(5, GUI.drawn.FindAll(control => control.text == "?").Count);
			this.Run("screen 640 480");
			// The screen command also runs a plain frame; at 640 by 480 the box's width must round
			// to 0.97 of 315, about 304 to 307 pixels, so the drawing scale follows the screen.
			Assert.Equal(0.97, GUI.drawn[0].rect.width / 315f, 2);
			output = this.Run("key Tab");
			Assert.Equal("", output);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
			Assert.False(Cursor.visible);
		}

		[Fact]
		public void ClosedMenuLeavesTimeAndCursorToTheGameWhileLearningOrPaused()
		{
			this.Run("key Tab");
			this.host.gameController.learningActive = true;
			// Closing while learningActive is set leaves time stopped and the cursor unlocked.
			this.Run("key Tab");
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(CursorLockMode.None, Cursor.lockState);
			this.host.gameController.learningActive = false;
			this.host.gameController.gamePaused = true;
			// The state command only runs a frame with no input, letting Update react to the
			// changed flags.
			this.Run("state");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Cursor.visible);
			this.host.gameController.gamePaused = false;
			this.Run("state");
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		}

		[Fact]
		public void EntriesOpenAndCloseAndShowHelp()
		{
			this.Run("key Tab");
			Assert.Contains("Box 330,120 315x320 Teleporter\n", this.Run("click Teleporter"));
			Assert.DoesNotContain("Box 330,120", this.Run("click Teleporter"));
			string output = this.Help("Additional Options");
			Assert.Contains("Box 330,120 315x320 Help: <b>" + ModMenuAdditional.MenuItem[5, 0] + "</b>\n", output);
			Assert.Contains("Label 335,140 290x300 " + ModMenuAdditional.MenuItem[5, 1] + "\n", output);
			Assert.DoesNotContain("Box 330,120", this.Run("click Go back"));
		}

		[Fact]
		public void HelpGoesBackToTheScreenItCameFrom()
		{
			this.Run("key Tab", "click Player Modifier");
			this.Help("Noclip");
			// Help asked from a help screen, then Go back, must return to Player Modifier and not
			// to the first help.
			Assert.Contains("Help: <b>Character Modifier</b>", this.Help("Character Modifier"));
			Assert.Contains("Box 330,120 315x320 Player Modifier\n", this.Run("click Go back"));
			this.Run("click Inventory Editor", "click Edit Item Values", "click Soda");
			Assert.Contains("Help: <b>Life span</b>", this.Help("Life span"));
			Assert.Contains("Item Editor: <b>Soda</b>", this.Run("click Go back"));
		}

		[Fact]
		public void CharacterModifierChangesOneCharacter()
		{
			GameObject playtime = this.host.gameController.playtime;
			this.Run("key Tab", "click Character Modifier", "click Playtime", "click Clone Character");
			GameObject clone = Assert.Single(this.host.menu.clones);
			// With true the label is found even while it is hidden.
			Assert.Equal("Playtime (Clone)", clone.GetComponentInChildren<TextMesh>(true).text);
			this.Run("click Disable Character", "click Character ignores Player");
			Assert.False(playtime.activeSelf);
			Assert.False(clone.activeSelf);
			Assert.False(ModMenuBase.characterEvents[1]);
			this.Edit("Character Speed Multiplier", "2.5");
			Assert.Equal(2.5f, ModMenuBase.runningSpeedMultiplier[1]);
			this.Edit("Character Size", "3");
			Assert.Equal(new Vector3(3f, 3f, 3f), playtime.transform.localScale);
			this.Run("click Teleport Character to You");
			// The player stands at (0, 1, 0), so Playtime moves there from (0, 1, 90).
			Assert.Equal(new Vector3(0f, 1f, 0f), playtime.transform.position);
			this.host.menu.transform.position = new Vector3(12f, 1f, -6f);
			this.Run("click Teleport You to Character");
			// Playtime now stands at (0, 1, 0), so the player going there from (12, 1, -6) shows
			// the other direction.
			Assert.Equal(new Vector3(0f, 1f, 0f), this.host.menu.transform.position);
			Assert.Contains("10 Jumps: True", this.Run("click 10 Jumps"));
			Assert.Equal(10, JumpRopeScript.jumpsMax);
			this.Run("click 10 Jumps");
			Assert.Equal(5, JumpRopeScript.jumpsMax);
			this.Run("click Delete Character Clones");
			Assert.Empty(this.host.menu.clones);
			// After deleting, one GPS label per character is left, seven in all.
			Assert.Equal(7, this.host.menu.gpsTexts.Count);
			// The stub's Destroy takes effect at the end of the frame, which Run reaches, so the
			// clone is already out of the scene.
			Assert.DoesNotContain(clone, UnityEngine.Object.FindObjectsOfType<GameObject>(true));
		}

		[Fact]
		public void AdvancedOptionsOfEachCharacter()
		{
			float turning = ModMenuBase.firstPrizeRotationMultiplier;
			this.Run("key Tab", "click Character Modifier", "click First Prize");
			this.Edit("Character Speed Multiplier", "2.");
			Assert.Equal(2f, ModMenuBase.runningSpeedMultiplier[6]);
			// "2." is taken as 2, and editing the speed leaves the turning value as it was read.
			Assert.Equal(turning, ModMenuBase.firstPrizeRotationMultiplier);
			this.Edit("Turning-Speed Slowdown", "0.5");
			Assert.Equal(0.5f, ModMenuBase.firstPrizeRotationMultiplier);
			Assert.Equal(2f, ModMenuBase.runningSpeedMultiplier[6]);
			bool bully = ModMenuBase.noBullyTimeout;
			bool sweep = ModMenuBase.noSweepTimeout;
			this.Run("click Go back", "click Bully", "click Cooldown", "click Teleport Character to You");
			Assert.Equal(!bully, ModMenuBase.noBullyTimeout);
			// The bully takes the player's x and z, 0 and 0, but keeps its own height 0.5.
			Assert.Equal(new Vector3(0f, 0.5f, 0f), this.host.gameController.bully.transform.position);
			this.Run("click Go back", "click Gotta Sweep", "click Cooldown");
			Assert.Equal(!sweep, ModMenuBase.noSweepTimeout);
		}

		[Fact]
		public void BulkEditorChangesEveryCharacter()
		{
			this.Run("key Tab", "click Character Modifier", "click Bulk Editor", "click Character Behaviour", "click Bully ignores Player");
			Assert.False(ModMenuBase.characterEvents[3]);
			this.Run("click Go back", "click Character Movement-Speed");
			this.Edit("Gotta Sweep Speed", "4");
			Assert.Equal(4f, ModMenuBase.runningSpeedMultiplier[5]);
			this.Run("click Go back", "click Character Enabler/Disabler", "click Disable Principal");
			Assert.False(this.host.gameController.principal.activeSelf);
			this.Run("click Go back", "click Character Cloner", "click Clone Principal", "click Clone Crafters");
			// Principal was disabled two steps before, so only the Crafters clone is made.
			Assert.Equal("Crafters", Assert.Single(this.host.menu.clones).name);
			this.Run("click Delete all clones");
			Assert.Empty(this.host.menu.clones);
			Assert.Equal(7, this.host.menu.gpsTexts.Count);
			this.Run("click Go back", "click Character Size");
			this.Edit("First Prize Size", "2");
			Assert.Equal(new Vector3(2f, 2f, 2f), this.host.gameController.firstPrize.transform.localScale);
		}

		[Fact]
		public void InventorySlotsTakeTheChosenItem()
		{
			// Slot 0 shows Soda, so the first control starting with "Nothing" belongs to slot 1.
			this.Run("key Tab", "click Inventory Editor", "click Edit Inventory Slots", "click Nothing");
			string output = this.Run("click Tape");
			// Tape has id 6 in the host's item names.
			Assert.Equal(6, this.host.gameController.GetCurrentItems(1));
			Assert.Contains("295x20 Soda\n", output);
			Assert.Contains("295x20 Tape\n", output);
			bool infinite = ModMenuBase.infiniteItems;
			output = this.Run("click Go back", "click Infinite Items");
			Assert.Equal(!infinite, ModMenuBase.infiniteItems);
			Assert.Contains("Infinite Items: " + !infinite, output);
		}

		[Fact]
		public void ItemValuesEditTheirStatics()
		{
			float velocity = ModMenuBase.ItemValues.bsoda_velocity;
			this.Run("key Tab", "click Inventory Editor", "click Edit Item Values", "click Soda");
			this.Edit("Life span", "45");
			Assert.Equal(45f, ModMenuBase.ItemValues.bsoda_lifeSpan);
			Assert.Equal(velocity, ModMenuBase.ItemValues.bsoda_velocity);
			this.Run("click Go back", "click Zesty Bar");
			this.Edit("Player Stamina Multiplier", "3");
			Assert.Equal(3f, ModMenuBase.ItemValues.zesty_PlayerStaminaMultiplier);
			Assert.Contains("There's nothing to edit here.", this.Run("click Go back", "click Key"));
		}

		[Fact]
		public void TeleporterMovesCharactersNotebooksAndYou()
		{
			Transform player = this.host.menu.transform;
			this.Run("key Tab", "click Teleporter", "click Character Teleporter", "click Teleport Bully to You", "click Teleport Principal to You");
			// The bully keeps its height 0.5; the principal takes the player's spot (0, 1, 0).
			Assert.Equal(new Vector3(0f, 0.5f, 0f), this.host.gameController.bully.transform.position);
			Assert.Equal(new Vector3(0f, 1f, 0f), this.host.gameController.principal.transform.position);
			this.Run("click Teleport Direction", "click Teleport You to Gotta Sweep");
			Assert.Equal(new Vector3(-60f, 1f, 60f), player.position);
			string output = this.Run("click Go back", "click Notebook Teleporter", "click Teleport You to Notebook 2");
			// Notebook 2 was made at (60, 2, 50); the expected spot keeps the player's height 1
			// and is 4 further along z.
			Assert.Equal(new Vector3(60f, 1f, 54f), player.position);
			// The host marks notebookCollected[0], so only Notebook 1 shows the check mark.
			Assert.Contains("Teleport You to Notebook 1 ✔\n", output);
			Assert.Contains("Teleport You to Notebook 2\n", output);
			this.Run("click Teleport Direction", "click Teleport Notebook 3 to You");
			// notebooks[2] is Notebook 3; it takes the player's x and z and keeps its height 2.
			Assert.Equal(new Vector3(60f, 2f, 54f), ModMenuBase.notebooks[2].transform.position);
			this.Run("click Teleport Direction", "click Teleport You to Notebook 4", "click Teleport You to Notebook 3");
			Assert.Equal(new Vector3(60f, 1f, 54f), player.position);
			this.host.gameController.mode = "endless";
			// In endless mode no check mark is drawn, not even for Notebook 1.
			Assert.DoesNotContain("✔", this.Run("state"));
			this.Run("click Go back", "click Exit Teleporter", "click Teleport to Exit 3");
			// Exit 3 was made at (-100, 0, 100); the player arrives there at its own height 1.
			Assert.Equal(new Vector3(-100f, 1f, 100f), player.position);
		}

		[Fact]
		public void PlayerModifierSetsItsStatics()
		{
			bool stamina = ModMenuBase.infiniteStamina;
			bool noclip = ModMenuBase.noclip;
			bool camera = ModMenuBase.enableFullCameraMovement;
			string output = this.Run("key Tab", "click Player Modifier", "click Infinite Stamina", "click Noclip", "click Enable Full 3D Camera Movement");
			Assert.Equal(!stamina, ModMenuBase.infiniteStamina);
			Assert.Equal(!noclip, ModMenuBase.noclip);
			Assert.Equal(!camera, ModMenuBase.enableFullCameraMovement);
			Assert.Contains("Infinite Stamina: " + !stamina + "\n", output);
			Assert.Contains("Enable Full 3D Camera Movement: " + !camera + "\n", output);
			this.Edit("Player Speed", "1.5");
			Assert.Equal(1.5f, ModMenuBase.runningSpeedMultiplier[7]);
		}

		[Fact]
		public void AdditionalOptionsLabelTheCharacters()
		{
			TextMesh baldi = this.host.gameController.baldi.GetComponentInChildren<TextMesh>(true);
			TextMesh crafters = this.host.gameController.crafters.GetComponentInChildren<TextMesh>(true);
			this.Run("key Tab", "click Character Modifier", "click Crafters", "click Clone Character", "click Disable Character");
			TextMesh clone = this.host.menu.clones[0].GetComponentInChildren<TextMesh>(true);
			bool fourtyTwo = ModMenuBase.enableFourtyTwo;
			this.Run("click Additional Options", "click Entity GPS", "click Enable '42'");
			Assert.True(baldi.gameObject.activeInHierarchy);
			// The clone is disabled, so its label can't be active in the hierarchy; activeSelf
			// shows that Entity GPS still switched the label on.
			Assert.True(clone.gameObject.activeSelf);
			Assert.Equal(!fourtyTwo, ModMenuBase.enableFourtyTwo);
			// Update writes the distances from the next frame on.
			this.Run("click Enable Character Distance Meter", "state");
			// Baldi is 60 units from the player at (0, 1, 0) and Crafters 120, so the labels read
			// one metre for every 6 units. The clone stands where Crafters was cloned.
			Assert.Equal("Baldi (10m)", baldi.text);
			Assert.Equal("Crafters (20m)", crafters.text);
			Assert.Equal("Crafters (Clone) (20m)", clone.text);
			this.Run("click Enable Character Distance Meter");
			Assert.Equal("Baldi", baldi.text);
			Assert.Equal("Crafters (Clone)", clone.text);
			this.Run("click Entity GPS", "click Enable Character Distance Meter");
			Assert.False(baldi.gameObject.activeSelf);
			Assert.False(clone.gameObject.activeSelf);
		}

		[Fact]
		public void NumberFieldsKeepHalfTypedTextAndTakeNoTab()
		{
			this.Run("key Tab", "click Player Modifier");
			this.Edit("Player Speed", "2.");
			Assert.Equal(2f, ModMenuBase.runningSpeedMultiplier[7]);
			// The half-typed "2." stays in the field while the value is already 2.
			Assert.Equal("2.", FieldText());
			this.Run("type 5", "key Backspace", "key Backspace");
			Assert.Equal(2f, ModMenuBase.runningSpeedMultiplier[7]);
			this.Run("key Backspace");
			Assert.Equal("", FieldText());
			this.Run("type -");
			// Neither the empty field nor a lone "-" changes the value, and typing "-" puts the
			// field back to "2".
			Assert.Equal(2f, ModMenuBase.runningSpeedMultiplier[7]);
			Assert.Equal("2", FieldText());
			this.Run("key Tab", "key Tab", "type 7");
			// The two Tab presses close and reopen the menu; afterwards neither a tab character
			// nor the typed 7 has reached the field.
			Assert.Equal("2", FieldText());
		}
	}
}
