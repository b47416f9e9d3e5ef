/*
 * Shared string key constants, so every use spells each key identically; the class itself holds no
 * state.
 */
using UnityEngine;

public class Names : MonoBehaviour {
	public const string FirstGameRun = "FirstGameRun";
	public const string CurrentMoney = "CurrentMoney";
	public const string CurrentLevelId = "CurrentLevelId";
	public const string UnlockedLevelId = "UnlockedLevelId";
	public const string CurrentWeaponLevel = "CurrentWeaponLevel";
	public const string RateUsPopup = "RateUsPopup";
}
