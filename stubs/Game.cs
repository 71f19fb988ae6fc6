// Stand-in for the game that loads the menu: the classes and members that the menu calls, holding what the game holds.
// The game's own logic, which reads the menu's statics, is not rebuilt here.
using UnityEngine;

public class GameControllerScript : MonoBehaviour
{
	public GameObject baldi;
	public GameObject playtime;
	public GameObject principal;
	public GameObject bully;
	public GameObject crafters;
	public GameObject gottaSweep;
	public GameObject firstPrize;
	public bool learningActive;
	public bool gamePaused;
	public string mode;
	// Item names by id; id 0 is no item.
	public string[] itemNamesPasser;
	// The item id that each of the three inventory slots holds.
	public int[] item = new int[3];

	public int GetCurrentItems(int slot)
	{
		return this.item[slot];
	}

	public void ItemEditor(int itemId, int slot)
	{
		this.item[slot] = itemId;
		return;
	}
}

public class PlayerScript : MonoBehaviour
{
	public GameControllerScript gc;
}

public class JumpRopeScript : MonoBehaviour
{
	public static int jumpsMax = 5;
}

public class ExitTriggerScript : MonoBehaviour
{
}

public class Billboard : MonoBehaviour
{
}
