/*
 * Draws a Tab-toggled IMGUI mod menu over the game and holds the settings that menu changes. Start
 * collects seven characters, the player object, four exits and the notebooks from the game
 * controller and the scene, and attaches a floating name label to each character. Update toggles
 * the menu, shows or hides the labels and rewrites their distance text. OnGUI pauses time while
 * the menu is open and calls ReworkedMenu, which picks the screen to draw from the float subMenu.
 * Most toggles and multipliers are static fields, so all instances share them and they outlive the
 * object; number entry goes through ValueEditor, which keeps per-id text buffers in storedValues.
 */
using UnityEngine;
using UnityEngine.AI;

namespace Fendavia
{
	public class ModMenuBase :MonoBehaviour
	{
		/// <summary>
		/// Sizes the per-instance arrays. characters has eight slots: 0–6 hold game characters and
		/// 7 holds the player object set in Start. notebookMoved matches the seven notebook slots.
		/// storedValues gives ValueEditor ten text buffers indexed by its id argument.
		/// </summary>
		public ModMenuBase()
		{
			mainScrollPosition = new Vector2(0f, 0f);
			// Number of entries in the main list, matching categories 1–5 of subMenu.
			this.menuSize = 5;
			this.storedValues = new string[10];
			this.notebookMoved = new bool[7];
			this.characters = new GameObject[8];
			this.clones = new System.Collections.Generic.List<GameObject>();
			this.allExits = new GameObject[4];
			this.gpsTexts = new System.Collections.Generic.List<GameObject>();
			// Light greys for the hover and pressed textures built in ColorInitializer.
			this.col = new Color32(233, 233, 233, 255);
			this.col2 = new Color32(218, 218, 218, 255);
			return;
		}

		public void Update()
		{
			// Tab flips the menu and refreshes the three slot names at that moment, so the
			// Inventory Editor lists the items held when the menu opened. GetCurrentItems(n) gives
			// the item index used to look the name up in itemNamesPasser.
			if (Input.GetKeyDown(KeyCode.Tab))
			{
				ModMenuBase.menuOpen = !ModMenuBase.menuOpen;
				ModMenuBase.slotItemNames[0] = this.gameController.itemNamesPasser[this.gameController.GetCurrentItems(0)];
				ModMenuBase.slotItemNames[1] = this.gameController.itemNamesPasser[this.gameController.GetCurrentItems(1)];
				ModMenuBase.slotItemNames[2] = this.gameController.itemNamesPasser[this.gameController.GetCurrentItems(2)];
			}

			// Textures are rebuilt whenever any of the four is null, which covers the first frame.
			if (this.black == null || this.white == null || this.hover == null || this.click == null) this.ColorInitializer();
			// This runs every frame over the whole list, including labels added for clones, so the
			// Entity GPS toggle also shows or hides clone labels.
			for (ushort i = 0; i < this.gpsTexts.Count; i++) this.gpsTexts[i].SetActive(ModMenuBase.entityGPS);

			// Only the seven original characters (not slot 7, the player) and the clones are
			// relabelled. Distance is divided by 6 and rounded to a whole number: a character 30
			// world units away reads "Name (5m)".
			if (ModMenuBase.entityGPS && ModMenuBase.entityDistance)
			{
				for (ushort i = 0; i < 7; i++) this.characters[i].GetComponentInChildren<TextMesh>(true).text = this.characters[i].name + " (" + System.Math.Round(Vector3.Distance(characters[i].transform.position, this.transform.position) / 6f, 0) + "m)";
				for (ushort i = 0; i < this.clones.Count; i++) this.clones[i].GetComponentInChildren<TextMesh>(true).text = this.clones[i].name + " (Clone) (" + System.Math.Round(Vector3.Distance(clones[i].transform.position, this.transform.position) / 6f, 0) + "m)";
			}
			return;
		}
		public void OnGUI()
		{
			// When the menu is closed, time and the locked, hidden cursor are restored only while
			// neither learningActive nor gamePaused is set, so closing the menu leaves those
			// states' own settings alone.
			if (!ModMenuBase.menuOpen)
			{
				if (!this.gameController.learningActive && !this.gameController.gamePaused)
				{
					Time.timeScale = 1f;
					Cursor.lockState = CursorLockMode.Locked;
					Cursor.visible = false;
				}
				return;
			}
			// Below 800 pixels wide the whole GUI is scaled from a 660×495 layout to the screen.
			// At 640×480 both axes scale by about 0.97.
			if (Screen.width < 800)
			{
				Vector3 scale;
				float hBase = 660;
				float vBase = 495;
				scale.x = Screen.width / hBase;
				scale.y = Screen.height / vBase;
				scale.z = 1f;
				GUI.matrix = Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity, scale);
			}
			// timeScale stays 0 on every pass while the menu is open; the closed branch above sets
			// it back to 1.
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			Time.timeScale = 0f;
			// The skin is overwritten on every pass with the textures from ColorInitializer:
			// buttons and text fields get black text on white, and labels get white text for the
			// black box background.
			GUI.skin.box.normal.background = this.black;
			GUI.skin.button.normal.background = this.white;
			GUI.skin.button.hover.background = this.hover;
			GUI.skin.button.active.background = this.click;
			GUI.skin.button.normal.textColor = Color.black;
			GUI.skin.button.hover.textColor = Color.black;
			GUI.skin.button.active.textColor = Color.black;
			GUI.skin.label.normal.textColor = Color.white;
			GUI.skin.label.wordWrap = true;
			GUI.skin.textField.normal.textColor = Color.black;
			GUI.skin.textField.active.textColor = Color.black;
			GUI.skin.textField.hover.textColor = Color.black;
			GUI.skin.textField.focused.textColor = Color.black;
			GUI.skin.textField.normal.background = this.white;
			GUI.skin.textField.hover.background = this.hover;
			GUI.skin.textField.active.background = this.click;
			GUI.skin.textField.focused.background = this.click;

			this.ReworkedMenu();
			return;
		}
		public void Start()
		{
			// Slots 0–6 follow a fixed order that the menu relies on. Index 3 gets a lower label
			// and is moved by transform instead of NavMeshAgent.Warp, index 1 gets the jump-rope
			// option, and indices 3, 5 and 6 get their own advanced options.
			this.gameController = base.gameObject.GetComponent<PlayerScript>().gc;
			this.characters[0] = this.gameController.baldi;
			this.characters[1] = this.gameController.playtime;
			this.characters[2] = this.gameController.principal;
			this.characters[3] = this.gameController.bully;
			this.characters[4] = this.gameController.crafters;
			this.characters[5] = this.gameController.gottaSweep;
			this.characters[6] = this.gameController.firstPrize;
			this.characters[7] = this.gameObject;
			// Must run after characters is filled, since each label is named after its character
			// and parented to it.
			this.InstanciateGPSTexts();
			// Takes the first four ExitTriggerScript objects found, so the scene needs at least
			// four of them.
			for (ushort i = 0; i < this.allExits.Length; i++) this.allExits[i] = FindObjectsOfType<ExitTriggerScript>()[i].gameObject;
			// Static arrays keep their values across scene loads, so Start sets every speed back
			// to 1 and every characterEvents entry to true, which means the character does not
			// ignore the player.
			for (ushort i = 0; i < ModMenuBase.runningSpeedMultiplier.Length; i++) ModMenuBase.runningSpeedMultiplier[i] = 1f;
			for (ushort i = 0; i < ModMenuBase.characterEvents.Length; i++) ModMenuBase.characterEvents[i] = true;

			// Skips the first two objects returned for the Notebook tag and stores up to seven of
			// the rest. Slots beyond the number available keep their old contents.
			var gameObjects = GameObject.FindGameObjectsWithTag("Notebook");
			for (ushort i = 0; i + 2 < gameObjects.Length && i < ModMenuBase.notebooks.Length; i++) ModMenuBase.notebooks[i] = gameObjects[i + 2];
			return;
		}

		/// <summary>
		/// Creates one billboard TextMesh label per game character, in character order, so
		/// gpsTexts[0..6] belong to the originals and clone labels follow from index 7. Index 3's
		/// label sits at -5.5 local height instead of -1.5.
		/// </summary>
		public void InstanciateGPSTexts()
		{
			for (ushort i = 0; i < 7; i++)
			{
				this.gpsTexts.Add(new GameObject());
				this.gpsTexts[i].name = "GPSText";
				this.gpsTexts[i].AddComponent<Billboard>();
				this.gpsTexts[i].AddComponent<TextMesh>().text = this.characters[i].name;
				this.gpsTexts[i].GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
				this.gpsTexts[i].GetComponent<TextMesh>().characterSize = 0.03f;
				this.gpsTexts[i].GetComponent<TextMesh>().fontSize = 355;
				this.gpsTexts[i].transform.SetParent(this.characters[i].transform);
				if (i != 3)
				{
					this.gpsTexts[i].transform.localPosition = new Vector3(0f, -1.5f, 0f);
					continue;
				}
				this.gpsTexts[i].transform.localPosition = new Vector3(0f, -5.5f, 0f);
			}
			return;
		}

		/// <summary>
		/// Selections kept between OnGUI passes: the character, inventory slot or item a sub-screen
		/// is editing, and the entry the help page shows.
		/// </summary>
		public struct Placeholders
		{
			public int tempCharacterId;
			public int tempInventorySlot;
			public int tempItemEditorID;
			public int mainHelpId;
		}

		/// <summary>
		/// Defaults for the static settings. runningSpeedMultiplier has eight entries to match
		/// characters, with index 7 the player's speed. characterEvents starts false here and is
		/// set to true in Start.
		/// </summary>
		static ModMenuBase()
		{
			ModMenuBase.infiniteStamina = false;
			ModMenuBase.enableFourtyTwo = false;
			ModMenuBase.entityGPS = false;
			ModMenuBase.enableFullCameraMovement = false;
			ModMenuBase.menuOpen = false;
			ModMenuBase.noclip = false;

			ModMenuBase.runningSpeedMultiplier = new float[8];
			for (ushort i = 0; i < ModMenuBase.runningSpeedMultiplier.Length; i++) ModMenuBase.runningSpeedMultiplier[i] = 1f;
			ModMenuBase.characterEvents = new bool[7];
			ModMenuBase.infiniteItems = false;

			ModMenuBase.indexNumber = new int[3];
			ModMenuBase.slotItemNames = new string[3];

			// Starting values for the per-item settings edited on the Item Editor page (subMenu
			// 2.4).
			ModMenuBase.ItemValues.zesty_PlayerStaminaMultiplier = 2f;
			ModMenuBase.ItemValues.lock_LockTime = 15f;
			ModMenuBase.ItemValues.bsoda_velocity = 20f;
			ModMenuBase.ItemValues.bsoda_lifeSpan = 30f;
			ModMenuBase.ItemValues.tape_AntiHearingTime = 30f;
			ModMenuBase.ItemValues.clock_AlarmTimer = 30f;

			ModMenuBase.entityDistance = false;
			ModMenuBase.noBullyTimeout = false;
			ModMenuBase.noSweepTimeout = false;
			ModMenuBase.firstPrizeRotationMultiplier = 1f;

			ModMenuBase.notebooks = new GameObject[7];
			ModMenuBase.notebookCollected = new bool[7];
			return;
		}

		/// <summary>
		/// Builds the four 2×2 solid textures the skin uses. Hover and click take their colours
		/// from col and col2.
		/// </summary>
		public void ColorInitializer()
		{
			this.black = ModMenuAdditional.SolidColorGenerator(2, 2, Color.black);
			this.white = ModMenuAdditional.SolidColorGenerator(2, 2, Color.white);
			this.hover = ModMenuAdditional.SolidColorGenerator(2, 2, this.col);
			this.click = ModMenuAdditional.SolidColorGenerator(2, 2, this.col2);
			return;
		}

		/// <summary>
		/// subMenu selects the screen. 0 shows only the main list, -1 the help page, and 1–5 a
		/// category, with decimals such as 1.1 or 2.3 for its sub-screens. Equality tests against
		/// float literals hold because subMenu is only ever assigned those same literals, or
		/// storedSubMenu, which is a copy of one.
		/// </summary>
		public void ReworkedMenu()
		{
            // Names the box drawn next "Main". ValueEditor moves keyboard focus to it on Tab.
            GUI.SetNextControlName("Main");

			GUI.Box(new Rect(10f, 120f, 315f, 320f), "Baldi's Basics | Mod Menu v1.8 by Fendavia");
			// Content height is 25 per entry, so five entries need 125 and fit without scrolling.
			this.mainScrollPosition = GUI.BeginScrollView(new Rect(15f, 140f, 310f, 300f), this.mainScrollPosition, new Rect(0f, 0f, 290f, 25 * this.menuSize), false, true);
			// Entry i opens category i+1 and uses help id i+1. Clicking the category already open
			// sets subMenu back to 0, which closes the right-hand panel.
			for (ushort i = 0; i < this.menuSize; i++) if (this.StandardButton(0f, 25 * i, ModMenuAdditional.MenuItem[i + 1, 0], true, i + 1)) if (this.subMenu != i + 1) this.subMenu = i + 1; else this.subMenu = 0;
			GUI.EndScrollView();

			// The help page takes its title from column 0 and its text from column 1 of MenuItem,
			// using the id the ? button stored. Go back returns to the screen saved in
			// storedSubMenu.
			if (this.subMenu == -1)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Help: <b>" + ModMenuAdditional.MenuItem[this.placeholders.mainHelpId, 0] + "</b>");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				GUI.Label(new Rect(0f, 0f, 290f, 300f), ModMenuAdditional.MenuItem[this.placeholders.mainHelpId, 1]);
				GUI.EndScrollView();
				this.ButtonBack(this.storedSubMenu);
				return;
			}

			if (this.subMenu == 1)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Character Modifier");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				GUI.Label(new Rect(0f, 0f, 305f, 20f), "Choose a Character to modify:");
				// When the second character slot is empty, only the first character is listed and
				// the Bulk Editor button is hidden, since the bulk pages loop over all seven.
				ushort max = 7;
				if (this.characters[1] == null) max = 1;
				// The chosen index is stored for page 1.1, where BasicCharacterOptions and
				// AdvancedCharacterOptions read it.
				for (ushort i = 0; i < max; i++) if (this.StandardButton(0f, 20f + (i * 25), this.characters[i].name, false, -1)) { this.subMenu = 1.1f; this.placeholders.tempCharacterId = i; }
				GUI.EndScrollView();
				if (max > 1) if (this.StandardButton(335f, 415f, "Bulk Editor", true)) this.subMenu = 1.2f;
			}
			else if (this.subMenu == 1.1f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Character Modifier: <b>" + this.characters[this.placeholders.tempCharacterId].name + "</b>");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				this.BasicCharacterOptions();
				this.AdvancedCharacterOptions();
				GUI.EndScrollView();
				this.ButtonBack(1f);
			}
			else if (this.subMenu == 1.2f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Bulk Character Modifier");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				if (this.StandardButton(0f, 0f, "Character Behaviour", false, 6)) this.subMenu = 1.3f;
				if (this.StandardButton(0f, 25f, "Character Movement-Speed", false, 7)) this.subMenu = 1.4f;
				if (this.StandardButton(0f, 50f, "Character Cloner", false, 8)) this.subMenu = 1.5f;
				if (this.StandardButton(0f, 75f, "Character Enabler/Disabler", false, 9)) this.subMenu = 1.6f;
				if (this.StandardButton(0f, 100f, "Character Size", false, 31)) this.subMenu = 1.7f;
				GUI.EndScrollView();
				this.ButtonBack(1f);
			}
			if (this.subMenu == 1.3f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Bulk Character Modifier: <b>" + "Behaviour" + "</b>");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				// characterEvents true means the character reacts to the player, so the label
				// shows its negation.
				for (ushort i = 0; i < 7; i++) if (this.StandardButton(0f, i * 25, this.characters[i].name + " ignores Player: " + (!ModMenuBase.characterEvents[i]), false)) ModMenuBase.characterEvents[i] = !ModMenuBase.characterEvents[i];
				GUI.EndScrollView();
				this.ButtonBack(1.2f);
			}
			if (this.subMenu == 1.4f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Bulk Character Modifier: <b>" + "Movement-Speed" + "</b>");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				// Each character uses its own index as its ValueEditor buffer id, so this page
				// takes ids 0–6.
				for (ushort i = 0; i < 7; i++) ModMenuBase.runningSpeedMultiplier[i] = this.ValueEditor(i * 25, this.characters[i].name + " Speed:", ModMenuBase.runningSpeedMultiplier[i].ToString(), i, true);
				GUI.EndScrollView();
				this.ButtonBack(1.2f);
			}
			if (this.subMenu == 1.5f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Bulk Character Modifier: <b>" + "Cloner" + "</b>");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				// Clone labels sit from index 7 of gpsTexts in the order the clones were added.
				// Each pass destroys the oldest clone and the oldest clone label together, until
				// no clones remain or only the seven original labels are left.
				if (this.StandardButton(0f, 0f, "Delete all clones", false)) while (this.clones.Count != 0 && this.gpsTexts.Count != 7) { UnityEngine.Object.Destroy(this.clones[0]); this.clones.RemoveAt(0); UnityEngine.Object.Destroy(this.gpsTexts[7]); this.gpsTexts.RemoveAt(7); }
				// A disabled character is not cloned. The clone is renamed to the original's name,
				// replacing the suffix Unity's Instantiate adds, and the enable, delete and label
				// code all match on that name. Its copied label gets " (Clone)" and joins
				// gpsTexts.
				for (ushort i = 0; i < 7; i++) if (this.StandardButton(0f, 25f + (i * 25), "Clone " + this.characters[i].name, false) && this.characters[i].activeSelf)
					{
						GameObject clone = UnityEngine.Object.Instantiate<GameObject>(this.characters[i], this.characters[i].transform.position, Quaternion.identity);
						clone.name = this.characters[i].name;
						clone.GetComponentInChildren<TextMesh>(true).text = this.characters[i].name + " (Clone)";
						this.clones.Add(clone);
						this.gpsTexts.Add(clone.GetComponentInChildren<TextMesh>(true).gameObject);
					}
				GUI.EndScrollView();
				this.ButtonBack(1.2f);
			}
			if (this.subMenu == 1.6f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Bulk Character Modifier: <b>" + "Enabler/Disabler" + "</b>");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				// Toggling a character also toggles every clone with the same name. Each clone's
				// own state is inverted rather than set to match the original.
				for (ushort i = 0; i < 7; i++) if (this.StandardButton(0f, i * 25, (this.characters[i].activeSelf ? "Disable " : "Enable ") + this.characters[i].name, false)) { this.characters[i].SetActive(!this.characters[i].activeSelf); for (ushort index = 0; index < this.clones.Count; index++) if (this.clones[index].name == this.characters[i].name) this.clones[index].SetActive(!this.clones[index].activeSelf); }
				GUI.EndScrollView();
				this.ButtonBack(1.2f);
			}
			if (this.subMenu == 1.7f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Bulk Character Modifier: <b>" + "Size" + "</b>");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				for (ushort i = 0; i < 7; i++)
				{
					// Scale is read from the x axis and written to all three axes on every pass,
					// so a non-uniform scale becomes uniform as soon as this page is shown.
					var scaleValue = this.ValueEditor(i * 25, this.characters[i].name + " Size:", this.characters[i].transform.localScale.x.ToString(), i, true, 31);
					this.characters[i].transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
				}
				GUI.EndScrollView();
				this.ButtonBack(1.2f);
			}
			if (this.subMenu == 2f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Inventory Editor");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				if (this.StandardButton(0f, 0f, "Edit Inventory Slots", true, 10)) this.subMenu = 2.1f;
				if (this.StandardButton(0f, 25f, "Edit Item Values", true, 11)) this.subMenu = 2.3f;
				// Category 2 returns here without a Go back button; the main list closes it.
				if (this.StandardButton(0f, 50f, "Infinite Items: " + ModMenuBase.infiniteItems, true, 12)) ModMenuBase.infiniteItems = !ModMenuBase.infiniteItems;
				GUI.EndScrollView();
				return;
			}
			else if (this.subMenu == 2.1f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Inventory Editor");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				for (ushort i = 0; i < ModMenuBase.slotItemNames.Length; i++)
				{
					GUI.Label(new Rect(0f, i * 40f, 265f, 20f), "Inventory Slot " + (i + 1));
					if (this.StandardButton(0f, 20f + (i * 40), ModMenuBase.slotItemNames[i], false)) { this.placeholders.tempInventorySlot = i; this.subMenu = 2.2f; }
				}
				GUI.EndScrollView();
				this.ButtonBack(2f);
			}
			else if (this.subMenu == 2.2f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Inventory Editor: <b>" + "Slot " + (this.placeholders.tempInventorySlot + 1) + "</b>");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				// Picking an item writes it into the chosen slot through the game controller's
				// ItemEditor. The slot's name is then read back from the controller, so the slot
				// list shows what was actually stored, and the page returns to the slot list.
				for (ushort i = 0; i < this.gameController.itemNamesPasser.Length; i++) if (this.StandardButton(0f, i * 25, this.gameController.itemNamesPasser[i], false)) { this.gameController.ItemEditor(i, this.placeholders.tempInventorySlot); ModMenuBase.slotItemNames[this.placeholders.tempInventorySlot] = this.gameController.itemNamesPasser[this.gameController.GetCurrentItems(this.placeholders.tempInventorySlot)]; this.subMenu = 2.1f; }
				GUI.EndScrollView();
				this.ButtonBack(2.1f);
			}
			else if (this.subMenu == 2.3f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Item Editor");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				GUI.Label(new Rect(0f, 0f, 265f, 20f), "Choose Item to modify:");
				// The index chosen here becomes the itemID that ItemEditor switches on.
				for (ushort i = 0; i < this.gameController.itemNamesPasser.Length; i++) if (this.StandardButton(0f, 20f + (i * 25), this.gameController.itemNamesPasser[i], false)) { this.subMenu = 2.4f; this.placeholders.tempItemEditorID = i; }
				GUI.EndScrollView();
				this.ButtonBack(2f);
			}
			else if (this.subMenu == 2.4f)
			{
				this.ItemEditor(this.placeholders.tempItemEditorID);
			}
			else if (this.subMenu == 3f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Teleporter");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				if (this.StandardButton(0f, 0f, "Character Teleporter", false, 13)) this.subMenu = 3.1f;
				if (this.StandardButton(0f, 25f, "Notebook Teleporter", false, 14)) this.subMenu = 3.2f;
				if (this.StandardButton(0f, 50f, "Exit Teleporter", false, 15)) this.subMenu = 3.3f;
				GUI.EndScrollView();
			}
			if (this.subMenu == 3.1f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Teleporter: <b>" + "Character" + "</b>");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				// teleportDirectionToEntity true moves you to the target; false brings the target
				// to you. Height is never copied: whatever moves keeps its own y.
				if (this.StandardButton(0f, 0f, (this.teleportDirectionToEntity ? "Teleport Direction: Entity <- You" : "Teleport Direction: Entity -> You"), false)) this.teleportDirectionToEntity = !this.teleportDirectionToEntity;
				// Moving you copies only x and z from the character. In the reverse branch,
				// characters other than index 3 are moved with NavMeshAgent.Warp so their agent
				// moves with them, and index 3 has its transform set directly at its own height.
				if (this.teleportDirectionToEntity) for (ushort i = 0; i < 7; i++) { if (this.StandardButton(0f, 25f + (i * 25), "Teleport You to " + this.characters[i].name, false)) this.transform.position = new Vector3(this.characters[i].transform.position.x, this.transform.position.y, this.characters[i].transform.position.z); }
				else for (ushort i = 0; i < 7; i++) { if (this.StandardButton(0f, 25f + (i * 25), "Teleport " + this.characters[i].name + " to You", false)) if (i != 3) this.characters[i].GetComponent<NavMeshAgent>().Warp(new Vector3(this.transform.position.x, this.characters[i].transform.position.y, this.transform.position.z)); else this.characters[i].transform.position = new Vector3(this.transform.position.x, this.gameController.bully.transform.position.y, this.transform.position.z); }
				GUI.EndScrollView();
				this.ButtonBack(3f);
			}
			if (this.subMenu == 3.2f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Teleporter: <b>" + "Notebook" + "</b>");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				if (this.StandardButton(0f, 0f, (this.teleportDirectionToEntity ? "Teleport Direction: Entity <- You" : "Teleport Direction: Entity -> You"), false)) this.teleportDirectionToEntity = !this.teleportDirectionToEntity;
				// A tick marks a collected notebook except in endless mode. Going to a notebook
				// the menu has not moved lands you 4 units along its right axis rather than on it.
				// Once the menu has moved a notebook to you, you land on its position.
				if (this.teleportDirectionToEntity) for (ushort i = 0; i < ModMenuBase.notebooks.Length; i++) { if (this.StandardButton(0f, 25f + (i * 25), "Teleport You to " + ModMenuBase.notebooks[i].name + ((ModMenuBase.notebookCollected[i] && gameController.mode != "endless") ? " ✔" : ""), false)) if (!this.notebookMoved[i]) this.transform.position = new Vector3(ModMenuBase.notebooks[i].transform.position.x, this.transform.position.y, ModMenuBase.notebooks[i].transform.position.z) + ModMenuBase.notebooks[i].transform.right * 4f; else this.transform.position = new Vector3(ModMenuBase.notebooks[i].transform.position.x, this.transform.position.y, ModMenuBase.notebooks[i].transform.position.z); }
				else for (ushort i = 0; i < ModMenuBase.notebooks.Length; i++) { if (this.StandardButton(0f, 25f + (i * 25), "Teleport " + ModMenuBase.notebooks[i].name + " to You" + ((ModMenuBase.notebookCollected[i] && gameController.mode != "endless") ? " ✔" : ""), false)) { ModMenuBase.notebooks[i].transform.position = new Vector3(this.transform.position.x, ModMenuBase.notebooks[i].transform.position.y, this.transform.position.z); this.notebookMoved[i] = true; } }
				GUI.EndScrollView();
				this.ButtonBack(3f);
			}
			if (this.subMenu == 3.3f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Teleporter: <b>" + "Exit" + "</b>");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				// Exits are numbered 1–4 in the order Start found them, and only x and z are
				// copied.
				for (ushort i = 0; i < this.allExits.Length; i++) if (this.StandardButton(0f, i * 25, "Teleport to Exit " + (i + 1), false)) this.transform.position = new Vector3(this.allExits[i].transform.position.x, this.transform.position.y, this.allExits[i].transform.position.z);
				GUI.EndScrollView();
				this.ButtonBack(3f);
			}
			if (this.subMenu == 4f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Player Modifier");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				if (this.StandardButton(0f, 0f, "Infinite Stamina: " + ModMenuBase.infiniteStamina, false, 16)) ModMenuBase.infiniteStamina = !ModMenuBase.infiniteStamina;
				if (this.StandardButton(0f, 25f, "Noclip: " + ModMenuBase.noclip, false, 17)) ModMenuBase.noclip = !ModMenuBase.noclip;
				if (this.StandardButton(0f, 50f, "Enable Full 3D Camera Movement: " + ModMenuBase.enableFullCameraMovement, false, 18)) ModMenuBase.enableFullCameraMovement = !ModMenuBase.enableFullCameraMovement;
				// Index 7 of runningSpeedMultiplier is the player's speed. The field uses buffer
				// id 0, which other screens also use; ValueEditor resyncs the buffer to the
				// current value unless the text is empty or ends in a dot.
				ModMenuBase.runningSpeedMultiplier[7] = this.ValueEditor(75, "Player Speed:", ModMenuBase.runningSpeedMultiplier[7].ToString(), 0, true, 19);
				GUI.EndScrollView();
			}
			if (this.subMenu == 5f)
			{
				GUI.Box(new Rect(330f, 120f, 315f, 320f), "Additional Options");
				this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
				if (this.StandardButton(0f, 0f, "Entity GPS: " + ModMenuBase.entityGPS, false, 20)) ModMenuBase.entityGPS = !ModMenuBase.entityGPS;
				if (this.StandardButton(0f, 25f, "Enable '42': " + ModMenuBase.enableFourtyTwo, false, 21)) ModMenuBase.enableFourtyTwo = !ModMenuBase.enableFourtyTwo;
				// Switching the meter resets every label at once to the plain name, plus "
				// (Clone)" for clones. Update only rewrites labels while GPS and the meter are
				// both on, so otherwise the last distance text would stay.
				if (this.StandardButton(0f, 50f, "Enable Character Distance Meter: " + ModMenuBase.entityDistance, false, 22)) { ModMenuBase.entityDistance = !ModMenuBase.entityDistance; for (ushort i = 0; i < 7; i++) this.characters[i].GetComponentInChildren<TextMesh>(true).text = this.characters[i].name; for (ushort i = 0; i < this.clones.Count; i++) this.clones[i].GetComponentInChildren<TextMesh>(true).text = this.clones[i].name + " (Clone)"; }
				GUI.EndScrollView();
			}
			return;
		}

		public void ItemEditor(int itemID)
		{
			// itemID indexes itemNamesPasser. Only ids 1, 2, 4, 6 and 7 have editable values, each
			// bound to one ItemValues field through buffer ids 0 and 1.
			GUI.Box(new Rect(330f, 120f, 315f, 320f), "Item Editor: <b>" + this.gameController.itemNamesPasser[itemID] + "</b>");
			this.subScrollPosition = GUI.BeginScrollView(new Rect(335f, 140f, 310f, 300f), this.subScrollPosition, new Rect(0f, 0f, 290f, 300f), false, true);
			if (itemID == 1) { ModMenuBase.ItemValues.zesty_PlayerStaminaMultiplier = this.ValueEditor(0, "Player Stamina Multiplier:", ModMenuBase.ItemValues.zesty_PlayerStaminaMultiplier.ToString(), 0, true, 25); }
			else if (itemID == 2) { ModMenuBase.ItemValues.lock_LockTime = this.ValueEditor(0, "Lock time:", ModMenuBase.ItemValues.lock_LockTime.ToString(), 0, false, 26); }
			else if (itemID == 4) { ModMenuBase.ItemValues.bsoda_velocity = this.ValueEditor(0, "Velocity:", ModMenuBase.ItemValues.bsoda_velocity.ToString(), 0, false, 27); ModMenuBase.ItemValues.bsoda_lifeSpan = this.ValueEditor(25, "Life span:", ModMenuBase.ItemValues.bsoda_lifeSpan.ToString(), 1, false, 28); }
			else if (itemID == 6) { ModMenuBase.ItemValues.tape_AntiHearingTime = this.ValueEditor(0, "Anti-Hearing time:", ModMenuBase.ItemValues.tape_AntiHearingTime.ToString(), 0, false, 29); }
			else if (itemID == 7) { ModMenuBase.ItemValues.clock_AlarmTimer = this.ValueEditor(0, "Alarm-Timer:", ModMenuBase.ItemValues.clock_AlarmTimer.ToString(), 0, false, 30); }
			else GUI.Label(new Rect(0f, 0f, 265f, 20f), "There's nothing to edit here.");
			GUI.EndScrollView();
			this.ButtonBack(2.3f);
			return;
		}

		/// <summary>
		/// The button is placed in window coordinates below the panel, so it relies on being called
		/// after EndScrollView, as every caller does.
		/// </summary>
		public void ButtonBack(float subMenuID)
		{
			if (this.StandardButton(335f, 415f, "Go back")) this.subMenu = subMenuID;
			return;
		}

		public void BasicCharacterOptions()
		{
			// Rows are 25 apart from y 0 to 175. Enabling or disabling the character also flips
			// each clone that shares its name.
			if (this.StandardButton(0f, 0f, (this.characters[this.placeholders.tempCharacterId].activeSelf ? "Disable Character" : "Enable Character"), false, 9)) { this.characters[this.placeholders.tempCharacterId].SetActive(!this.characters[this.placeholders.tempCharacterId].activeSelf); for (ushort i = 0; i < this.clones.Count; i++) if (this.clones[i].name == this.characters[this.placeholders.tempCharacterId].name) this.clones[i].SetActive(!this.clones[i].activeSelf); }
			if (this.StandardButton(0f, 25f, "Character ignores Player: " + (!ModMenuBase.characterEvents[this.placeholders.tempCharacterId]).ToString(), false, 6)) ModMenuBase.characterEvents[this.placeholders.tempCharacterId] = !ModMenuBase.characterEvents[this.placeholders.tempCharacterId];
			ModMenuBase.runningSpeedMultiplier[this.placeholders.tempCharacterId] = this.ValueEditor(50, "Character Speed Multiplier:", ModMenuBase.runningSpeedMultiplier[this.placeholders.tempCharacterId].ToString(), 0, true, 7);
			// Same cloning as the bulk Cloner page, but without the check that the character is
			// active.
			if (this.StandardButton(0f, 75f, "Clone Character", false, 0)) { GameObject clone = UnityEngine.Object.Instantiate<GameObject>(this.characters[this.placeholders.tempCharacterId], this.characters[this.placeholders.tempCharacterId].transform.position, Quaternion.identity); clone.name = this.characters[this.placeholders.tempCharacterId].name; clone.GetComponentInChildren<TextMesh>(true).text = this.characters[this.placeholders.tempCharacterId].name + " (Clone)"; this.clones.Add(clone); this.gpsTexts.Add(clone.GetComponentInChildren<TextMesh>(true).gameObject); }
			// After each RemoveAt, index-- makes the loop check next the element that shifted
			// down; at index 0 the ushort wraps to 65535 and the loop's ++ brings it back to 0.
			// Labels from index 7 on are matched by their parent's name, which a clone shares with
			// its original. The parent is still readable after the Destroy above because Unity
			// delays destruction until after the current frame.
			if (this.StandardButton(0f, 100f, "Delete Character Clones", false)) { for (ushort index = 0; index < this.clones.Count; index++) if (this.characters[this.placeholders.tempCharacterId].name == this.clones[index].name) { UnityEngine.Object.Destroy(this.clones[index]); this.clones.RemoveAt(index); index--; } for (ushort index2 = 7; index2 < this.gpsTexts.Count; index2++) if (this.characters[this.placeholders.tempCharacterId].name == this.gpsTexts[index2].transform.parent.name) { this.gpsTexts.RemoveAt(index2); index2--; } }
			// Index 3 is moved by setting its transform; the others go through their NavMeshAgent.
			// Either way the character keeps its own height.
			if (this.StandardButton(0f, 125f, "Teleport Character to You", false, 13)) if (this.placeholders.tempCharacterId != 3) this.characters[this.placeholders.tempCharacterId].GetComponent<NavMeshAgent>().Warp(new Vector3(this.transform.position.x, this.characters[this.placeholders.tempCharacterId].transform.position.y, this.transform.position.z));
				else this.characters[this.placeholders.tempCharacterId].transform.position = new Vector3(this.transform.position.x, this.gameController.bully.transform.position.y, this.transform.position.z);
			if (this.StandardButton(0f, 150f, "Teleport You to Character", false, 13)) this.transform.position = new Vector3(this.characters[this.placeholders.tempCharacterId].transform.position.x, this.transform.position.y, this.characters[this.placeholders.tempCharacterId].transform.position.z);
			// Uses buffer id 1 without the x label, and like the bulk Size page it forces a
			// uniform scale taken from x.
			var scaleValue = this.ValueEditor(175f, "Character Size:", this.characters[this.placeholders.tempCharacterId].transform.localScale.x.ToString(), 1, false, 31);
			this.characters[this.placeholders.tempCharacterId].transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
			// Y position for the one extra row AdvancedCharacterOptions may add, just below the
			// size field at 175.
			this.characterOptionsMax = 200f;
		}

		public void AdvancedCharacterOptions()
		{
			// Only characters 1, 3, 5 and 6 have an extra option. For 1 the label reads True
			// whenever jumpsMax is anything other than 5, and a click sets it to 10 if it is 5 and
			// to 5 otherwise.
			if (this.placeholders.tempCharacterId == 1) { if (this.StandardButton(0f, this.characterOptionsMax, "10 Jumps: " + (JumpRopeScript.jumpsMax != 5).ToString(), false, 23)) { if (JumpRopeScript.jumpsMax == 5) JumpRopeScript.jumpsMax = 10; else JumpRopeScript.jumpsMax = 5; } }
			else
			{
				// The Cooldown labels show the negation of the no-timeout flags, so True means the
				// cooldown still applies.
				if (this.placeholders.tempCharacterId == 3) { if (this.StandardButton(0f, this.characterOptionsMax, "Cooldown: " + (!ModMenuBase.noBullyTimeout).ToString(), false, 24)) ModMenuBase.noBullyTimeout = !ModMenuBase.noBullyTimeout; }
				else if (this.placeholders.tempCharacterId == 5) { if (this.StandardButton(0f, this.characterOptionsMax, "Cooldown: " + (!ModMenuBase.noSweepTimeout).ToString(), false, 24)) ModMenuBase.noSweepTimeout = !ModMenuBase.noSweepTimeout; }
				else if (this.placeholders.tempCharacterId == 6) ModMenuBase.firstPrizeRotationMultiplier = this.ValueEditor(this.characterOptionsMax, "Turning-Speed Slowdown:", ModMenuBase.firstPrizeRotationMultiplier.ToString(), 2, false, 25);
			}
		}

		/// <summary>
		/// Returns the value the caller should write back into its field on each pass. orgVal is
		/// that field's current value as text, and id picks the storedValues buffer holding what
		/// the text field shows.
		/// </summary>
		public float ValueEditor(float posY, string text, string orgVal, int id, bool multiplier = false, int helpId = -1)
		{
			// On a Tab key event, keyboard focus moves to the control named Main, which takes it
			// off the text field.
			if (Event.current.keyCode == KeyCode.Tab || Event.current.character == '\t') GUI.FocusControl("Main");

			// A buffer that differs from orgVal is replaced by orgVal unless it is empty or ends
			// in a dot. This lets the user clear the field or type "1." on the way to "1.5", while
			// text left by another screen sharing the id, or text that failed to parse, is
			// overwritten.
			if (!(this.storedValues[id] is null)) { if (this.storedValues[id] != orgVal && this.storedValues[id] != "") { if (this.storedValues[id][this.storedValues[id].Length - 1].ToString() != ".") this.storedValues[id] = orgVal; } }
			else this.storedValues[id] = orgVal;

			// The x label and field start at 203 beside a ? button, and 25 further right without
			// one, matching StandardButton's wider layout.
			float multiplierX = 203;
			// Pressing ? saves the current screen as the return target only when the help page is
			// not already showing, so Go back from help never returns to -1.
			if (helpId != -1) { if (GUI.Button(new Rect(275f, posY, 20f, 20f), "?")) { if (this.subMenu != -1) this.storedSubMenu = this.subMenu; this.subMenu = -1; this.placeholders.mainHelpId = helpId; } }
			else multiplierX += 25;
			GUI.Label(new Rect(0f, posY, 265f, 20f), text);
			if (multiplier) GUI.Label(new Rect(multiplierX, posY, 265f, 20f), "x");
			this.storedValues[id] = GUI.TextField(new Rect(multiplierX + 7, posY, 60f, 20f), this.storedValues[id]);

			// If the text does not parse, such as "" or "abc", orgVal is returned and the setting
			// stays unchanged. "abc" is then replaced on the next pass, while "" is kept.
			try { return float.Parse(this.storedValues[id]); }
			catch { }
			return float.Parse(orgVal);
		}

		/// <summary>
		/// With a "?" help button the main button is 270 wide, otherwise 295. markX places the
		/// "..." mark that shows the entry opens a sub-screen.
		/// </summary>
		public bool StandardButton(float posX, float posY, string text, bool subMenu = false, int helpId = -1)
		{
			float buttonWidth = 270;
			float markX = 253;
			if (helpId != -1)
			{
				if (GUI.Button(new Rect(275f + posX, posY, 20f, 20f), "?"))
				{
					if (this.subMenu != -1) this.storedSubMenu = this.subMenu;
					this.subMenu = -1;
					this.placeholders.mainHelpId = helpId;
				}
			}
			else
			{
				buttonWidth = 295;
				markX = 278;
			}
			bool result = GUI.Button(new Rect(posX, posY, buttonWidth, 20f), text);
			// The dots are a black rich-text label drawn over the right end of the button.
			if (subMenu) GUI.Label(new Rect(posX + markX, posY, 12f, 20f), "<color=#000000ff>...</color>");
			return result;
		}

		/// <summary>
		/// Static per-item settings edited on the Item Editor page; their defaults are set in the
		/// static constructor.
		/// </summary>
		public struct ItemValues { public static float tape_AntiHearingTime; public static float zesty_PlayerStaminaMultiplier; public static float lock_LockTime; public static float bsoda_velocity; public static float bsoda_lifeSpan; public static float clock_AlarmTimer; }

		public Placeholders placeholders;
		public GameControllerScript gameController;
		public static bool infiniteStamina;
		public static bool enableFourtyTwo;
		public static bool entityGPS;
		public static bool enableFullCameraMovement;
		public Vector2 mainScrollPosition;
		public Vector2 subScrollPosition;
		/// <summary>
		/// Current screen id, decoded in ReworkedMenu. storedSubMenu is the screen the help page
		/// goes back to.
		/// </summary>
		public float subMenu;
		public float storedSubMenu;
		public static bool menuOpen;
		public static bool noclip;
		public Color col;
		public Color col2;
		public int menuSize;
		public static int[] indexNumber;
		public static string[] slotItemNames;
		public float characterOptionsMax;
		public Texture2D black;
		public Texture2D white;
		public Texture2D hover;
		public Texture2D click;
		/// <summary>
		/// Text-field buffers for ValueEditor, indexed by its id argument and shared by every
		/// screen that uses the same id.
		/// </summary>
		public string[] storedValues;
		public GameObject[] characters;
		public static bool entityDistance;
		public bool teleportDirectionToEntity;
		/// <summary>
		/// Set when the menu moves a notebook to the player, which changes where teleporting to
		/// that notebook lands.
		/// </summary>
		public bool[] notebookMoved;
		public static bool[] characterEvents;
		public static float[] runningSpeedMultiplier;
		public static bool infiniteItems;
		public static bool noBullyTimeout;
		public static bool noSweepTimeout;
		public static float firstPrizeRotationMultiplier;
		/// <summary>
		/// Clones of the seven characters, each named like its original. Their labels follow the
		/// originals' labels in gpsTexts from index 7, in the order the clones were added.
		/// </summary>
		public System.Collections.Generic.List<GameObject> clones;
		public GameObject[] allExits;
		public System.Collections.Generic.List<GameObject> gpsTexts;
		/// <summary>
		/// Filled in Start; notebookCollected and notebookMoved use the same indices.
		/// </summary>
		public static GameObject[] notebooks;
		public static bool[] notebookCollected;
	}
}
