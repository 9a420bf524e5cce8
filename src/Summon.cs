/*
 * Holds the player's drawing surface and scores it against the selected glyph. clear gives this
 * object a blank 1024-pixel square inputTexture. While summon is set, Update turns mouse drags
 * into raycasts on it and draws thick strokes between successive hit points. loadTargetTexture
 * builds checkTexture, a 256-pixel mask that is white wherever the glyph has dark pixels nearby.
 * checkErrors, called when time runs out, crops the ink to its bounding box, compares it with the
 * mask and writes the hits into successTexture, which the top plane shows while showGlyph is set.
 * The textures are static, so every instance shares them.
 */
using UnityEngine;

public class Summon : MonoBehaviour
{
	public GameObject successPlane_bottom;
	public GameObject successPlane_top;
	public GameObject successPlane_outline;
	public GameObject successText;
	private static Texture2D inputTexture;
	private static Texture2D targetTexture;
	private static Texture2D checkTexture;
	private static Texture2D successTexture;
	

	/// <summary>
	/// Marks "no previous point"; the first hit of a stroke becomes its own start, so nothing is
	/// drawn until the pointer moves.
	/// </summary>
	private static Vector3 nullvector = new Vector3(-6, -6, -6);
	private bool dragging = false;

	private Vector3 lastPoint;


	/// <summary>
	/// Side length of the mask and of the scoring grid; FATNESSING is the outer radius, in mask
	/// pixels, of the white rings painted around each dark glyph sample.
	/// </summary>
	private static int CHECK_GRANULARITY = 256;
	private static int FATNESSING = 12;

	private int ink = 0;

	
	void Start()
	{
		clear();

		targetTexture = new Texture2D(1024, 1024, TextureFormat.RGBA32, false, linear: true);
		targetTexture.wrapMode = TextureWrapMode.Repeat;

		checkTexture = new Texture2D(CHECK_GRANULARITY, CHECK_GRANULARITY, TextureFormat.RGBA32, false, linear: true);
		checkTexture.wrapMode = TextureWrapMode.Repeat;
		
		successPlane_top.GetComponent<Renderer>().material.mainTexture = checkTexture;
		
		successTexture = new Texture2D(CHECK_GRANULARITY, CHECK_GRANULARITY, TextureFormat.RGBA32, false, linear: true);
		successTexture.wrapMode = TextureWrapMode.Repeat;
		
		// This second assignment decides what the top plane shows: successTexture, which
		// checkErrors fills.
		successPlane_top.GetComponent<Renderer>().material.mainTexture = successTexture;

		checkTexture.Apply();
		
		successText = GameObject.Find("Text_points");
	}

	public void loadTargetTexture(Texture2D target)
	{
		successPlane_bottom.SetActive(false);
		successPlane_top.SetActive(false);
		successPlane_outline.SetActive(false);
		targetTexture = target;
		// Starts from an empty mask, so the previous glyph's pixels count no more.
		checkTexture.SetPixels(new Color[CHECK_GRANULARITY * CHECK_GRANULARITY]);

		Color white = new Color(1, 1, 1, 1);
		Color clear = new Color(0, 0, 0, 0);

		for (int y = 0; y < CHECK_GRANULARITY; y++)
		{
			// Maps a mask row to a glyph row; e.g. a 512-pixel-high glyph and y 100 give
			// 100/256*512 = 200.
			int ty = (int)((float)y/CHECK_GRANULARITY*targetTexture.height);
			for (int x = 0; x < CHECK_GRANULARITY; x++)
			{
				int tx = (int)((float)x / CHECK_GRANULARITY * targetTexture.width);

				// Pixels already whitened by a nearby dark sample are skipped, so the else branch
				// cannot clear them.
				if (checkTexture.GetPixel(x, y) == white)
				{
					continue;
				}

				if(targetTexture.GetPixel(tx, ty).r < 0.5)
				{
					ink++;
					for (int i = 1; i < FATNESSING; i++)
					{
						// The angle step shrinks as the radius grows, from about 0.41 at radius 1
						// to about 0.07 at radius 11, which keeps the outer rings closed.
						for (float c = 0; c < Mathf.PI * 2; c += 0.4f*(1.1f - (float)i/FATNESSING))
						{
							checkTexture.SetPixel((int)(Mathf.Sin(c) * i + x),
												(int)(Mathf.Cos(c) * i + y), white);
						}
					}
				}
				else
				{
					checkTexture.SetPixel(x, y, clear);
				}
				
			}
		}
		checkTexture.Apply();
		targetTexture.Apply();

	}

	void Update()
	{
		if (Singleton<GameState>.Instance.summon)
		{
			successPlane_top.SetActive(false);
			successPlane_outline.SetActive(false);

			if (Input.GetMouseButtonDown(0))
			{
				dragging = true;
				lastPoint = nullvector;
			}
			else if (Input.GetMouseButtonUp(0))
			{
				dragging = false;
			}

			//Draw
			if (dragging)
			{
				RaycastHit hit;

				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

				if (Physics.Raycast(ray, out hit))
				{
					// Local x and z of ±5 map to pixels 1024 and 0, mirrored, with 0 landing on
					// the centre pixel 512.
					Vector3 v = transform.InverseTransformPoint(hit.point);
					if (lastPoint == nullvector)
					{
						lastPoint = v;
					}
					// Brush size 8 paints rings of radius 1, 4 and 7 in a gray whose red of 0.8
					// already passes the 0.5 ink test.
					Line(inputTexture,
						(int)(((-v.x) / 5.0f) * 512.0f + 512.0f),
						(int)(((-v.z) / 5.0f) * 512.0f + 512.0f),
						(int)(((-lastPoint.x) / 5.0f) * 512.0f + 512.0f),
						(int)(((-lastPoint.z) / 5.0f) * 512.0f + 512.0f),
						8,
						new Color(0.8f, 0.8f, 0.8f, 1.0f));
					lastPoint = v;
				}
			}

			inputTexture.Apply();
		}

		if (Singleton<GameState>.Instance.showGlyph)
		{
			successPlane_top.SetActive(true);
			successPlane_outline.SetActive(true);
			successPlane_top.GetComponent<Renderer>().material.color = new Color(1.0f, 0.0f, 0.0f, 0.8f);
			successPlane_top.transform.RotateAroundLocal(new Vector3(0,1,0), Time.deltaTime * 0.1f);
			successPlane_outline.transform.RotateAroundLocal(new Vector3(0, 1, 0), -Time.deltaTime * 0.4f);
		}
		else
		{
			successPlane_top.SetActive(false);
			successPlane_outline.SetActive(false);
		}
	}

	/// <summary>
	/// Returns (hits − misses) / ink pixels, between -1 and 1; e.g. 1000 ink pixels with 700 inside
	/// the mask score (700 − 300) / 1000 = 0.4.
	/// </summary>
	public static float checkErrors()
	{
		int[] bounds = findBounds(inputTexture);

		int w = bounds[2] - bounds[0];
		int h = bounds[3] - bounds[1];

		// With no ink, findBounds leaves {width, height, 0, 0}, which gives negative sizes; a
		// stroke only one pixel wide or tall also scores 0.
		if (w < 1 || h < 1)
		{
			return 0;
		}

		Texture2D temp = new Texture2D(w, h, TextureFormat.RGBA32, false, linear: true);
		temp.SetPixels(inputTexture.GetPixels(bounds[0], bounds[1], w, h));
		TextureScale.Bilinear(temp, CHECK_GRANULARITY, CHECK_GRANULARITY);

		

		int usedInk = 0;
		int successes = 0;
		int errors = 0;

		for (int y = 0; y < CHECK_GRANULARITY; y++)
		{
			for (int x = 0; x < CHECK_GRANULARITY; x++)
			{
				successTexture.SetPixel(x, y, new Color(0.0f, 0.0f, 0.0f, 0.0f));

				Color c = temp.GetPixel(x, y);
				if (c.r > 0.5)
				{
					usedInk++;
					// White mask pixels have blue 1 and cleared ones blue 0.
					if (checkTexture.GetPixel(x, y).b > 0.5)
					{
						successTexture.SetPixel(x, y, new Color(1.0f, 1.0f, 1.0f, 1.0f));
						successes++;
					}
					else
					{
						errors++;
					}
				}
			}
		}
		Destroy(temp);

		successTexture.Apply();

		Debug.Log("UsedInk: " + usedInk);
		Debug.Log("Hits: " + successes);
		Debug.Log("Errors: " + errors);
		Debug.Log("Score: " + ((float)(successes - errors) / usedInk * 100.0f));

		return (float)(successes - errors) / usedInk;
	}

	private static int[] findBounds(Texture2D target)
	{
		// Holds min x, min y, max x and max y, started inverted so that the first red pixel sets
		// all four.
		int[] bounds = { target.width, target.height, 0, 0 };
		for (int y = 0; y < target.height; y++)
		{
			for (int x = 0; x < target.width; x++)
			{
				if (target.GetPixel(x, y).r > 0.5f) {
					if (bounds[0] > x)
					{
						bounds[0] = x;
					}
					if (bounds[2] < x)
					{
						bounds[2] = x;
					}
					if (bounds[1] > y)
					{
						bounds[1] = y;
					}
					if (bounds[3] < y)
					{
						bounds[3] = y;
					}
				}
			}
		}
		return bounds;
	}

	/// <summary>
	/// Frees the last tracing, then allocates a fresh 1024² texture and fills it with transparent
	/// black so findBounds sees no ink.
	/// </summary>
	public void clear()
	{
		Color c = new Color(0.0f, 0.0f, 0.0f, 0.0f);

		Destroy(inputTexture);
		inputTexture = new Texture2D(1024, 1024, TextureFormat.RGBA32, false, linear: true);
		inputTexture.wrapMode = TextureWrapMode.Repeat;
		
		for (int y = 0; y < inputTexture.height; y++)
		{
			for (int x = 0; x < inputTexture.width; x++)
			{
				inputTexture.SetPixel(x, y, c);
			}
		}
		inputTexture.Apply();

		GetComponent<Renderer>().material.mainTexture = inputTexture;
	}

	/// <summary>
	/// Adds colour on rings around (x, y) instead of overwriting, so crossing strokes grow
	/// brighter; the centre pixel itself is never touched.
	/// </summary>
	private void drawPixel(Texture2D t, int x, int y, int s, Color color)
	{
		for (int i = 1; i < s; i += 3)
		{
			for (float c = 0; c < Mathf.PI * 2; c += 2.0f*(1.1f - (float)i/s))
			{
				t.SetPixel((int)(Mathf.Sin(c) * i + x),
									(int)(Mathf.Cos(c) * i + y),
									t.GetPixel((int)(Mathf.Sin(c) * i + x),
									(int)(Mathf.Cos(c) * i + y)) + color);
			}
		}
	}

	/// <summary>
	/// Bresenham line walk: steep lines swap axes, points are ordered left to right, and the end x
	/// is excluded, so equal endpoints draw nothing.
	/// </summary>
	private void Line(Texture2D t, int x0, int y0, int x1, int y1, int s, Color color)
	{
		bool steep = Mathf.Abs(y1 - y0) > Mathf.Abs(x1 - x0);
		if (steep)
		{
			swap(ref x0, ref y0);
			swap(ref x1, ref y1);
		}
		if (x0 > x1)
		{
			swap(ref x0, ref x1);
			swap(ref y0, ref y1);
		}
		int dx = x1 - x0;
		int dy = Mathf.Abs(y1 - y0);
		// err starts at half of dx, so the y step falls at the midpoint of each run.
		int err = dx / 2;
		int ystep;
		int y = y0;
		if (y0 < y1)
		{
			ystep = 1;
		}
		else
		{
			ystep = -1;
		}
		for (int x = x0; x < x1; x++)
		{
			if (steep)
			{
				drawPixel(t, y, x, s, color);
			}
			else
			{
				drawPixel(t, x, y, s, color);
			}
			err = err - dy;
			if (err < 0)
			{
				y += ystep;
				err += dx;
			}
		}
	}
    
	

	private static void swap(ref int x, ref int y)
	{
		int temp = x;
		x = y;
		y = temp;
	}
}
