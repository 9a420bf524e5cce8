/*
 * Pages through the PNG files found directly in the "glyphs" folder and shows the current one on
 * glyphPlane, with its file name as the caption. Three textures form a sliding window of previous,
 * current and next glyph, so each page turn shifts references and loads only one new file.
 * updatePage keeps the buttons, texts, plane and the shared glyphSelected flag in step with index.
 * The static start() lets other code request a round; the next Update then clears the summoner's
 * drawing and hands it the current glyph as its target.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;

public class BookScript : MonoBehaviour
{
	public GameObject glyphPlane;
	public GameObject infopage;

	public Text text;
	public Text text1;
	public Text text2;

	public Button prevButton;
	public Button nextButton;

	public Summon summoner;

	private Texture2D pGlyph;
	private Texture2D cGlyph;
	private Texture2D nGlyph;

	/// <summary>
	/// -1 means no glyph is selected; updatePage() then hides the page, texts and prev button.
	/// </summary>
	private int index = -1;

	private List<FileInfo> glyph_paths;

	/// <summary>
	/// Static so start() can be called without a reference; Update consumes it once and resets it.
	/// </summary>
	private static bool startNow;

	void Start()
	{
		prevButton.gameObject.SetActive(false);

		glyph_paths = new List<FileInfo>();
		DirectoryInfo dir = new DirectoryInfo("glyphs");
		FileInfo[] fileInfo = dir.GetFiles("*.png", SearchOption.TopDirectoryOnly);
		foreach (FileInfo f in fileInfo)
		{
			glyph_paths.Add(f);
			Debug.Log(f.FullName);
		}

		// All three slots start with the first file: at index -1 the first nextGlyph shifts nGlyph
		// into cGlyph, so file 0 becomes the shown page and file 1 is loaded as the next.
		pGlyph = new Texture2D(2, 2, TextureFormat.RGBA32, false, linear: true);
		pGlyph.wrapMode = TextureWrapMode.Repeat;
		pGlyph.LoadImage(File.ReadAllBytes(glyph_paths[0].FullName));

		cGlyph = new Texture2D(2, 2, TextureFormat.RGBA32, false, linear: true);
		cGlyph.wrapMode = TextureWrapMode.Repeat;
		cGlyph.LoadImage(File.ReadAllBytes(glyph_paths[0].FullName));

		nGlyph = new Texture2D(2, 2, TextureFormat.RGBA32, false, linear: true);
		nGlyph.wrapMode = TextureWrapMode.Repeat;
		nGlyph.LoadImage(File.ReadAllBytes(glyph_paths[0].FullName));


		updatePage();
	}


	void Update()
	{
		// The buttons stay hidden for the whole round. Otherwise updatePage() re-syncs the page every
		// frame while nothing is selected or the game is ending.
		if (Singleton<GameState>.Instance.summon)
		{
			prevButton.gameObject.SetActive(false);
			nextButton.gameObject.SetActive(false);
		}
		else if ((!Singleton<GameState>.Instance.glyphSelected) || (Singleton<GameState>.Instance.endGame))
		{
			updatePage();
		}

		if (startNow)
		{
			startNow = false;
			summoner.clear();
			summoner.loadTargetTexture(cGlyph);
		}
	}

	public static void start ()
	{
		startNow = true;
	}

	/// <summary>
	/// Steps back one page, clamped at -1; e.g. going back from index 3 leaves the window as
	/// previous file 1, current file 2 and next file 3.
	/// </summary>
	public void prevGlyph()
	{
		index--;
		if (index <= -1)
		{
			index = -1;
		}

		// Runs before the shift so that visibility and glyphSelected already match the new index.
		updatePage();

		nGlyph = cGlyph;
		cGlyph = pGlyph;

		// Index 0 has no earlier file; at -1 the shifted cGlyph is null, and the method returns
		// before touching the plane.
		if (index <= 0)
		{
			pGlyph = null;
		}
		else if (((index - 1) >= 0) && File.Exists(glyph_paths[index - 1].FullName))
		{
			pGlyph = new Texture2D(2, 2, TextureFormat.RGBA32, false, linear: true);
			pGlyph.wrapMode = TextureWrapMode.Repeat;
			pGlyph.LoadImage(File.ReadAllBytes(glyph_paths[index - 1].FullName));
		}
		else
		{
			Debug.LogError("Fug! No file: " + glyph_paths[index - 1]);
			return;
		}

		// At -1 the book is closed and has no page to show.
		if (index < 0)
		{
			return;
		}

		glyphPlane.GetComponent<Renderer>().material.mainTexture = cGlyph;
		text.text = Path.GetFileNameWithoutExtension(glyph_paths[index].FullName);
	}

	/// <summary>
	/// Steps forward one page, clamped at the last file; there nGlyph becomes null because no later
	/// file exists.
	/// </summary>
	public void nextGlyph()
	{
		index++;
		if (index >= glyph_paths.Count)
		{
			index = glyph_paths.Count - 1;
		}

		updatePage();

		pGlyph = cGlyph;
		cGlyph = nGlyph;

		if ((index + 1) > (glyph_paths.Count - 1))
		{
			nGlyph = null;
		}
		else if (((index + 1) <= (glyph_paths.Count - 1)) && File.Exists(glyph_paths[index + 1].FullName))
		{
			nGlyph = new Texture2D(2, 2, TextureFormat.RGBA32, false, linear: true);
			nGlyph.wrapMode = TextureWrapMode.Repeat;
			nGlyph.LoadImage(File.ReadAllBytes(glyph_paths[index + 1].FullName));
		}
		else
		{
			Debug.LogError("Fug! No file: " + glyph_paths[index + 1]);
			return;
		}

		glyphPlane.GetComponent<Renderer>().material.mainTexture = cGlyph;
		text.text = Path.GetFileNameWithoutExtension(glyph_paths[index].FullName);
	}

	/// <summary>
	/// Any index of 0 or more counts as a selected glyph; the next button hides at the last index,
	/// e.g. index 4 with five files, and also when there are no files at all.
	/// </summary>
	private void updatePage()
	{
		if (index >= 0)
		{
			Singleton<GameState>.Instance.glyphSelected = true;

			prevButton.gameObject.SetActive(true);

			text.gameObject.SetActive(true);
			text1.gameObject.SetActive(true);
			text2.gameObject.SetActive(true);

			glyphPlane.SetActive(true);
			nextButton.gameObject.SetActive(true);
		}
		else
		{
			Singleton<GameState>.Instance.glyphSelected = false;

			prevButton.gameObject.SetActive(false);
			nextButton.gameObject.SetActive(true);

			text.gameObject.SetActive(false);
			text1.gameObject.SetActive(false);
			text2.gameObject.SetActive(false);

			glyphPlane.SetActive(false);
		}

		if (index >= (glyph_paths.Count - 1))
		{
			nextButton.gameObject.SetActive(false);
		}
	}
}
