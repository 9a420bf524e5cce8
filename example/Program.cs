// The start: does the host's part of loading the game's scene, which Unity would do. It builds the
// scene from the real scripts, then plays it from the player's commands, a line each.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
	public Camera camera;
	public Light flashlight;
	public BookScript book;
	public Summon summoner;
	public GameObject[] planets = new GameObject[7];
	public AudioManager audioManager;
	public ScreenTransition transition;
	public UIManager uiManager;

	/// <summary>
	/// Builds the scene, then plays its first frame, as loading it would.
	/// </summary>
	public Scene()
	{
		PlayerLoop.NewScene();
		camera = Add<Camera>("Main Camera", 0, -9, -10);
		flashlight = Add<Light>("Flashlight", 0, 0, -5);

		CameraPanScript pan = Add<CameraPanScript>("Background", 0, 0, 10);
		pan.camera = camera;
		pan.flashlight = flashlight;
		pan.gameObject.AddComponent<BoxCollider>().size = new Vector3(1000, 1000, 1);

		book = Add<BookScript>("Book", 0, -9, 0);
		book.glyphPlane = Add<Renderer>("Glyph", 0, -8, 0).gameObject;
		book.infopage = Add<Renderer>("Info page", 0, -9, 1).gameObject;
		book.text = AddText("Glyph name", 0, -12, "");
		book.text1 = AddText("Glyph label", -4, -12, "Glyph:");
		book.text2 = AddText("Glyph hint", 0, -13, "Summon it at the circle above");
		book.prevButton = Add<Button>("Prev", -5, -12, 0);
		book.prevButton.onClick.AddListener(book.prevGlyph);
		book.nextButton = Add<Button>("Next", 5, -12, 0);
		book.nextButton.onClick.AddListener(book.nextGlyph);

		// Turned so that local x runs to the left and local z down the screen, as Summon's
		// mapping of the tracing needs for a glyph traced upright to land upright.
		summoner = Add<Summon>("Circle", 0, 0, 0);
		summoner.gameObject.AddComponent<Renderer>();
		summoner.gameObject.AddComponent<BoxCollider>().size = new Vector3(10, 0, 10);
		summoner.transform.rotation = new Quaternion(0, -0.70710677f, 0.70710677f, 0);
		book.summoner = summoner;
		summoner.successPlane_bottom = Add<Renderer>("Result bottom", 0, 20, 1).gameObject;
		summoner.successPlane_top = Add<Renderer>("Result top", 0, 20, 0).gameObject;
		summoner.successPlane_outline = Add<Renderer>("Result outline", 0, 20, -1).gameObject;
		AddText("Text_points", 0, 17, "");

		for (int i = 0; i < planets.Length; i++)
		{
			planets[i] = Add<PlanetClock>("Sprite_PLANETS_texture_" + i, 0, 4.8f, -1).gameObject;
		}

		audioManager = Add<AudioManager>("Audio", 0, 0, 0);
		audioManager.MusicTrack = audioManager.gameObject.AddComponent<AudioSource>();
		audioManager.MusicTrackEnd = audioManager.gameObject.AddComponent<AudioSource>();

		transition = Add<ScreenTransition>("Transition", 0, 8.5f, 0);
		AddText("Title", 0, 10, "Summoning").transform.SetParent(transition.transform);
		AddText("Subtitle", 0, 9, "Trace the glyph before the planets meet").transform.SetParent(transition.transform);

		uiManager = Add<UIManager>("UI", 0, 0, 0);
		PlayerLoop.Frame();
	}

	private static T Add<T>(string name, float x, float y, float z) where T : Component, new()
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o.AddComponent<T>();
	}

	private static Text AddText(string name, float x, float y, string text)
	{
		Text t = Add<Text>(name, x, y, 0);
		t.text = text;
		return t;
	}

	/// <summary>
	/// Runs one command: next, prev, down X Y, move X Y, up (one frame each), wait S (S seconds of
	/// frames) or look (prints what the screen shows).
	/// </summary>
	public void Do(string line, TextWriter output)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.Length > 0 ? word[0] : "")
		{
			case "next":
				PlayerLoop.Click(book.nextButton);
				break;
			case "prev":
				PlayerLoop.Click(book.prevButton);
				break;
			case "down":
				PlayerLoop.Press(Number(word[1]), Number(word[2]));
				break;
			case "move":
				PlayerLoop.Move(Number(word[1]), Number(word[2]));
				break;
			case "up":
				PlayerLoop.Release();
				break;
			case "wait":
				for (float t = 0; t < Number(word[1]); t += Time.deltaTime)
				{
					PlayerLoop.Frame();
				}
				return;
			case "look":
				Look(output);
				return;
			default:
				output.WriteLine("unknown command: " + line);
				return;
		}
		PlayerLoop.Frame();
	}

	private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	private void Look(TextWriter output)
	{
		output.WriteLine(string.Format(CultureInfo.InvariantCulture, "camera at {0:0.00}", camera.transform.position.y));
		foreach (GameObject o in PlayerLoop.objects)
		{
			if (o.activeSelf)
			{
				Vector3 p = o.transform.position;
				string line = string.Format(CultureInfo.InvariantCulture, "  {0} ({1:0.00}, {2:0.00}, {3:0.00})", o.name, p.x, p.y, p.z);
				Text text = o.GetComponent<Text>();
				Light light = o.GetComponent<Light>();
				if (text != null)
				{
					line += " \"" + text.text + "\"";
				}
				if (light != null)
				{
					line += string.Format(CultureInfo.InvariantCulture, " intensity {0:0.00}", light.intensity);
				}
				output.WriteLine(line);
			}
		}
	}

	public static void Main()
	{
		Scene scene = new Scene();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			scene.Do(line, Console.Out);
		}
		PlayerLoop.Quit();
	}
}
