using UnityEngine;

public class Tags : MonoBehaviour {
	
	//list of tags to make sure we don't need to type the same string
	//for same tag over and over again
	
	public const string GameController = "GameController";
	/// <summary>
	/// Each string must match a tag defined in the Unity Tag Manager exactly, including case, or
	/// tag lookups and comparisons will silently fail.
	/// </summary>
	public const string Canvas = "Canvas";
	public const string Player = "Player";
	public const string Enemy = "Enemy";
	public const string Bullet = "Bullet";
	/// <summary>
	/// The player and enemy bullets carry separate tags so collision handlers can tell who fired
	/// without inspecting the object further.
	/// </summary>
	public const string BulletPlayer = "BulletPlayer";
	public const string BulletEnemy = "BulletEnemy";
	public const string Police = "Police";
	public const string Audience = "Audience";
	public const string PoliceCar = "PoliceCar";
	public const string PoliceSpawner = "PoliceSpawner";
	public const string GameAudio = "GameAudio";
	public const string FpsCamera = "FpsCamera";
}
