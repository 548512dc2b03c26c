/// <summary>
/// Scene name to builder: "splash", "menu", and THEME_endless / THEME_story for the run.
/// </summary>
public static class Scenes {

	public static void Build(Host host, string name) {
		switch (name) {
		case "splash":
			SplashScene.Build(host);
			break;
		case "menu":
			MenuScene.Build(host);
			break;
		default:
			int u = name.IndexOf('_');
			LevelScene.Build(host, name.Substring(0, u), name.Substring(u + 1) == "story");
			break;
		}
	}
}
