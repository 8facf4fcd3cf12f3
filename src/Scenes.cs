/*
 * Build scene names used when loading levels.
 */
using UnityEngine;

public class Scenes
{
	//SceneNames
	public const string MainMenu						= "S0_MainMenu";
	public const string SelectLevel						= "S0_SelectLevel";
	public const string Scene1                          = "S1_GamePlay";
}
