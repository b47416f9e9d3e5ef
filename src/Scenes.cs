/*
 * Scene name constants, so every scene load uses the same spelling.
 */
using UnityEngine;

public class Scenes : MonoBehaviour {
	public const string MainMenu = "S0_MainMenu";
	public const string SelectLevel = "S0_SelectLevel";
	public const string Scene1 = "S1_GamePlay";
}
