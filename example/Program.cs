// Plays the host's part: builds the level that the scene file would hold, with the real scripts and
// their inspector values, then runs one frame for each typed line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Builds the level named by the first argument, or House when none is given, prints its state,
// then passes each input line to Level.Run and prints the state it returns. A script's LoadScene
// call shows up afterwards as Engine.loadedScene. Only House and Creditos can be built, so the
// loop stops at that point.
Level.Load(args.Length > 0 ? args[0] : "House");
Console.WriteLine(Level.State());
string line;
while ((line = Console.ReadLine()) != null) {
	Console.WriteLine(Level.Run(line));
	// When a load is pending, Frame empties the world but leaves loadedScene set, so this check
	// after each line still sees the new name.
	if (Engine.loadedScene != null) {
		Console.WriteLine("scene " + Engine.loadedScene + " loaded; it is not built here, the run ends");
		return;
	}
}

public static class Level
{
	static string scene;
	/// <summary>
	/// Holds every light made by AddLight, in creation order, so State can print them. Begin
	/// empties it on each load.
	/// </summary>
	static List<Light> lights = new List<Light>();

	// Builds the scene and plays its first frame, as the engine does before any input.
	public static void Load(string name)
	{
		// Any name other than Creditos builds House.
		if (name == "Creditos")
			Creditos();
		else
			House();
		Engine.Frame();
	}

	static void House()
	{
		Begin("House");
		var master = new GameObject("LightMaster").AddComponent<LightMaster>();
		AddLight(new GameObject("Global Light")).intensity = 0;
		Place(new GameObject("ETF_M_Thunder"), 30, 20).AddComponent<ParticleSystem>();
		new GameObject("FantasmosAll");
		var ghost = Place(new GameObject("Fantasmos"), 0, 100).AddComponent<SpriteRenderer>();
		// new Color() has alpha 0, so this sprite starts fully transparent.
		ghost.color = new Color();
		var lamp = Place(new GameObject("Lampara"), -6, 4);
		AddLight(lamp);
		lamp.AddComponent<testscipt>();
		AddLight(Place(new GameObject("Spotlight1"), -6, 3)).transform.parent = lamp.transform;

		// Rooms are 20 by 10 boxes that never overlap: sala spans x -10..10, cuarto spans x 20..40
		// and sotano spans y -35..-25. The level argument becomes roomInfo.lightIntensity, and
		// sotano is unlit, so it gets no room light.
		Room("sala", 0, 0, 5, true);
		Room("cuarto", 30, 0, 2, true);
		Room("sotano", 0, -30, 0, false);
		Zone("luz", 0, 0, 20, 10).tag = "light";
		Zone("oscuridad", 0, -30, 20, 10).tag = "dark";
		Prop("llave", -8, 0);
		Prop("Fusil", -5, 0).AddComponent<fusible>();
		Prop("Foco", 35, 0).AddComponent<foco>();
		Prop("Pinzas_rojas", -5, -30).AddComponent<pinzas_red>();

		var cordura = new GameObject("cordura").AddComponent<Slider>();
		cordura.value = 100;
		// The player's 1 by 2 box at (-2, 0) overlaps sala: |−2 − 0|·2 = 4 is below 20 + 1, and 0
		// is below 10 + 2.
		var player = Zone("protagonista", -2, 0, 1, 2);
		player.AddComponent<Rigidbody2D>();
		var sanity = player.AddComponent<paranoi>();
		sanity.lightmaster = master;
		sanity.cordura = cordura;
		sanity.fantasmoList = new List<GameObject>();
		player.AddComponent<take_objects>();
		var doors = player.AddComponent<cambio_rooms>();
		// Each door is a 1 by 1 zone inside a room: sacua (9, 0) and saso (5, -4) lie in sala,
		// cuasa (21, 0) in cuarto, and sosa (5, -26) in sotano.
		doors.sacua = Door("sacua", 9, 0);
		doors.cuasa = Door("cuasa", 21, 0);
		doors.saso = Door("saso", 5, -4);
		doors.sosa = Door("sosa", 5, -26);
		player.AddComponent<player_tag>();
		player.AddComponent<player_stats>();
	}

	static void Creditos()
	{
		Begin("Creditos");
		var video = new GameObject("Video");
		video.AddComponent<Renderer>();
		video.AddComponent<playvideo>().movTexture = new MovieTexture();
	}

	static void Begin(string name)
	{
		Engine.Clear();
		scene = name;
		lights.Clear();
	}

	static GameObject Place(GameObject obj, float x, float y)
	{
		obj.transform.position = new Vector3(x, y, 0);
		return obj;
	}

	static GameObject Zone(string name, float x, float y, float width = 1, float height = 1)
	{
		var zone = Place(new GameObject(name), x, y);
		zone.AddComponent<Collider2D>().size = new Vector2(width, height);
		return zone;
	}

	static GameObject Prop(string name, float x, float y)
	{
		var prop = Zone(name, x, y);
		prop.AddComponent<tag_name>();
		return prop;
	}

	static GameObject Door(string tag, float x, float y)
	{
		var door = Zone(tag, x, y);
		door.tag = tag;
		return door;
	}

	static Light AddLight(GameObject obj)
	{
		var light = obj.AddComponent<Light>();
		lights.Add(light);
		return light;
	}

	static void Room(string name, float x, float y, float level, bool lit)
	{
		var room = Zone(name, x, y, 20, 10);
		room.tag = "room_trigger";
		var info = room.AddComponent<roomInfo>();
		info.lightIntensity = level;
		if (lit) {
			info.roomLight = Place(new GameObject("luz_" + name), x, y + 3);
			info.roomLight.tag = "indoorlight";
			AddLight(info.roomLight);
		}
	}

	// One typed line: a number of seconds, Fire1 or Fire3, go NAME, send OBJECT METHOD [ARG].
	public static string Run(string line)
	{
		// The limited splits keep the tail whole. For example, "send LightMaster turnOffLightName
		// luz_sala" gives rest ["LightMaster", "turnOffLightName", "luz_sala"]. For go the target
		// is words[1] taken whole, and for other commands it is rest[0]. A lone word leaves rest
		// empty and target null.
		var words = line.Trim().Split(' ', 2);
		var rest = words.Length > 1 ? words[1].Split(' ', 3) : new string[0];
		var target = rest.Length > 0 ? GameObject.Find(words[0] == "go" ? words[1] : rest[0]) : null;
		var player = GameObject.Find("protagonista");
		// A number plays round(seconds / deltaTime) frames: "1" gives 60 and "0.02" gives
		// round(1.2) = 1. The loop stops early once a load is pending. The invariant culture reads
		// "0.5" the same way in any locale.
		if (float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && Engine.loadedScene == null; i++)
				Engine.Frame();
			return State();
		}
		if (words[0] == "Fire1" || words[0] == "Fire3")
			Input.Press(words[0]);
		else if (words[0] == "go" && target != null && player != null)
			player.transform.position = target.transform.position;
		else if (words[0] == "send" && target != null && rest.Length > 1)
			target.SendMessage(rest[1], rest.Length > 2 ? rest[2] : null);
		else
			return "unknown: " + line;
		// Each accepted command plays exactly one frame; an unknown line plays none.
		Engine.Frame();
		return State();
	}

	public static string State()
	{
		var state = $"t={Time.time:0.00} {scene}";
		var sanity = GameObject.Find("protagonista")?.GetComponent<paranoi>();
		if (sanity != null) {
			// The take_objects flags are static, so they carry over a reload.
			var items = new[] { take_objects.llave ? "llave" : null, take_objects.fusible ? "fusible" : null, take_objects.foco ? "foco" : null, take_objects.pinzas ? "pinzas" : null };
			state += $" room={sanity.curRoom?.name} nearestLight={sanity.nearestLight?.name} paranoi={sanity.paranoiLevel:0.0} cordura={sanity.cordura.value:0.0}"
				+ $" items={string.Join(",", items.Where(i => i != null))} ghosts={sanity.fantasmoList.Count}";
			if (sanity.fantasmoList.Count > 0)
				state += $"(alpha {sanity.fantasmoList[0].GetComponent<SpriteRenderer>().color.a:0.00})";
		}
		// The filter l => l uses Object's bool conversion, which skips lights whose object has
		// left the world. A disabled light prints as off.
		foreach (var light in lights.Where(l => l))
			state += $" {light.name}=" + (light.enabled ? light.intensity.ToString("0.00") : "off");
		return state;
	}
}
