// The host's stand-in scenes, registered in build order. Each builds its objects in code with blank
// placeholder art; only the names that the scripts look up matter.
using UnityEngine;
using static Build;

static partial class Scenes
{
	public static void Register()
	{
		Engine.AddScene("Loader", Loader);
		Engine.AddScene("Main Menu", MainMenu);
		Engine.AddScene("Figure Skating", FigureSkatingGame);
		foreach (RinkType rink in System.Enum.GetValues(typeof(RinkType))) Engine.AddScene(rink.ToString(), () => Rink(rink));
		Engine.AddScene("Podium", Podium);
	}

	/// <summary>Scene 0: the plug-in object that lives through every scene, and the background music.</summary>
	static void Loader()
	{
		var plugins = Obj("Plugin Prefab");
		plugins.AddComponent<PluginPrefabScript>();
		plugins.AddComponent<AdSettings>();
		plugins.AddComponent<InAppController>().isTesting = false;
		plugins.AddComponent<InAppControllerAndroid>();
		plugins.AddComponent<AndroidCommon>();

		var music = Sound("Background Music", null, 120, true);
		music.gameObject.tag = "Music";
		music.gameObject.AddComponent<DoNotDistroy>();
		music.Play();
	}
}
