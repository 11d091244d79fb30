/*
 * Holds only a static hit counter, which each new scene resets and the tests read.
 */
using UnityEngine;

public class C_Dig_Pipe : MonoBehaviour {
	public static int hitTimes;
}
