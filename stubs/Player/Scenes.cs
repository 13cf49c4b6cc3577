// Part of the stand-in for the engine's player on the phone, the host (stubs/Player).
// The two scenes of the build, as the engine's player would load them: the boot scene (first in
// the build) with the resident controllers, and "SceneGame" with the game's scene controller.
// Every other object comes from the prefabs the game instantiates.
using UnityEngine;

namespace Player
{
	public static class Scenes
	{
		public const string Boot = "Boot";

		public static void Register()
		{
			EngineLoop.RegisterScene(Boot, BuildBoot);
			EngineLoop.RegisterScene("SceneGame", BuildGame);
		}

		static void BuildBoot()
		{
			// Sound objects look up "SoundController" when CommonController prepares them, so it
			// comes first.
			new GameObject("SoundController").AddComponent<SoundController>();
			GameObject bgm = new GameObject("Bgm");
			bgm.AddComponent<AudioSource>();
			bgm.AddComponent<Bgm>();
			GameObject loading = new GameObject("Loading");
			loading.AddComponent<SpriteRenderer>();
			loading.AddComponent<Loading>();
			new GameObject("ServerAPIController").AddComponent<ServerAPIController>();
			new GameObject("CommonController").AddComponent<CommonController>();
		}

		static void BuildGame()
		{
			new GameObject("SceneControllerGame").AddComponent<SceneControllerGame>();
		}
	}
}
