/*
 * Holds the chosen bus index, which activate_player uses to index its buses array.
 */
using UnityEngine;

public class shop_script : MonoBehaviour {
	public static int active_bus;
}
