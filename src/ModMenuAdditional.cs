/*
 * Supplies the menu's fixed texts and its one-colour textures. MenuItem is a 32-by-2 table of a
 * title and a help text for each id. SolidColorGenerator fills a new texture with a single colour.
 */
using UnityEngine;

namespace Fendavia
{
	/// <summary>
	/// The tests match the main buttons against MenuItem[id, 0] for ids 1 to 5, and a help screen
	/// against column 0 as its title and column 1 as its body, so changing a string here changes
	/// what those tests expect.
	/// </summary>
	public class ModMenuAdditional
	{
		/// <summary>
		/// Title ([id, 0]) and help text ([id, 1]) of each menu entry and option; ids 1 to 5 are the main entries.
		/// </summary>
		public static string[,] MenuItem = new string[32, 2]
		{
			{ "Clone Character", "Makes a copy of this character at its place, with a label of its own. \"Delete Character Clones\" removes its copies." },
			{ "Character Modifier", "Choose a character to enable or disable, clone, teleport, resize or change its speed and behaviour, or open the Bulk Editor to change all characters at once." },
			{ "Inventory Editor", "Change the items in your three inventory slots and the values that items use, and turn Infinite Items on or off." },
			{ "Teleporter", "Teleport characters or notebooks to you, or yourself to them or to an exit." },
			{ "Player Modifier", "Change your stamina, noclip, camera movement and speed." },
			{ "Additional Options", "Show name labels over the characters, enable '42' and show how far each character is from you." },
			{ "Character Behaviour", "A character that ignores the player does not react to you." },
			{ "Character Movement-Speed", "Multiplies how fast a character moves. 1 is its normal speed." },
			{ "Character Cloner", "Clones an enabled character. \"Delete all clones\" removes every clone." },
			{ "Character Enabler/Disabler", "Enables or disables a character together with its clones." },
			{ "Edit Inventory Slots", "Choose a slot, then the item to put into it." },
			{ "Edit Item Values", "Choose an item to change the values it uses." },
			{ "Infinite Items", "While on, your items are not used up." },
			{ "Character Teleporter", "Teleports a character to you, or you to a character, as the Teleport Direction says. You keep your height." },
			{ "Notebook Teleporter", "Teleports a notebook to you, or you to a notebook, as the Teleport Direction says. A check mark shows a collected notebook." },
			{ "Exit Teleporter", "Teleports you to one of the exits." },
			{ "Infinite Stamina", "While on, your stamina does not run out." },
			{ "Noclip", "While on, you can walk through walls." },
			{ "Enable Full 3D Camera Movement", "While on, the camera can move in all three dimensions." },
			{ "Player Speed", "Multiplies how fast you move. 1 is your normal speed." },
			{ "Entity GPS", "Shows the name of each character and clone over it." },
			{ "Enable '42'", "Turns '42' on or off." },
			{ "Character Distance Meter", "While Entity GPS is on, each label also shows how many meters that character is from you." },
			{ "10 Jumps", "The jump rope takes 10 jumps instead of 5." },
			{ "Cooldown", "While off, the character has no cooldown." },
			{ "Player Stamina Multiplier", "Multiplies your stamina when you use this item." },
			{ "Lock time", "How long the lock lasts." },
			{ "Velocity", "How fast the soda moves." },
			{ "Life span", "How long the soda lasts." },
			{ "Anti-Hearing time", "How long the characters can't hear you after you use the tape." },
			{ "Alarm-Timer", "How long the clock runs before its alarm goes off." },
			{ "Character Size", "Scales the character the same in every direction. 1 is its normal size." }
		};

		/// <summary>
		/// Gives a width-by-height texture in which every pixel is the given colour; for 2 by 3 the
		/// array has 6 entries, all set to it.
		/// </summary>
		public static Texture2D SolidColorGenerator(int width, int height, Color color)
		{
			Texture2D texture = new Texture2D(width, height);
			// One entry per pixel, so SetPixels covers the whole texture.
			Color[] pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++) pixels[i] = color;
			texture.SetPixels(pixels);
			// In Unity, Apply uploads the pixels set above to the graphics card; without it the
			// texture is not drawn with them.
			texture.Apply();
			return texture;
		}
	}
}
