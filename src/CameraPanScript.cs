/*
 * Moves the camera vertically through the phases of a round, easing toward fixed heights each
 * frame and letting the player drag it with the mouse. Resting at height 0 with a glyph selected
 * starts the summon and fires BookScript.start and a light flash. When the clock sets timeOut, the
 * drawing is scored, the camera rises to 20 and showGlyph is set; coming back down to -9 raises
 * endGame, and the following frame clears every GameState flag.
 */
using UnityEngine;

public class CameraPanScript : MonoBehaviour
{
	public Camera camera;
	public Light flashlight;
	private bool dragging = false;
	private float startY;
	private float flash;

	void Update()
	{
		Vector3 p = camera.transform.position;

		// A reset frame moves nothing; the position is written back unchanged.
		if (Singleton<GameState>.Instance.endGame)
		{
			Debug.Log("RESET!");
			Singleton<GameState>.Instance.summon = false;
			Singleton<GameState>.Instance.showGlyph = false;
			Singleton<GameState>.Instance.timeOut = false;
			Singleton<GameState>.Instance.glyphSelected = false;
			Singleton<GameState>.Instance.endGame = false;
		}
		else
		{
			if (Singleton<GameState>.Instance.showGlyph)
			{
				Singleton<GameState>.Instance.timeOut = false;
				if (!dragging)
				{
					// At 20 the camera sits outside this range, so the descent starts only after
					// the player drags it down to 15 or lower.
					if ((camera.transform.position.y > -9.0f) && (camera.transform.position.y <= 15.0f))
					{
						if (camera.transform.position.y <= -8.5f)
						{
							p.y = -9.0f;
							Singleton<GameState>.Instance.endGame = true;
						}
						else
						{
							// Closes 70% of the gap per frame and snaps once within half a unit,
							// since the easing alone never lands exactly on -9.
							p.y = p.y + ((-9.0f - p.y) * 0.7f);
						}
					}
				}
			}
			else if (Singleton<GameState>.Instance.timeOut)
			{
				// summon is cleared just below, so the drawing is scored only in the first
				// timed-out frame.
				if (Singleton<GameState>.Instance.summon)
				{
					Summon.checkErrors();
				}
				Singleton<GameState>.Instance.summon = false;
				if (camera.transform.position.y < 19.0f)
				{
					p.y = p.y + ((20.0f - p.y) * 0.05f);
				}
				else
				{
					p.y = 20.0f;
					Singleton<GameState>.Instance.showGlyph = true;
				}
			}
			if (!dragging && (!Singleton<GameState>.Instance.timeOut && !Singleton<GameState>.Instance.showGlyph))
			{
				// Without a selected glyph the camera returns to -9; otherwise the point where a
				// drag is released picks the rest height: above 4.8 it settles at 8.5, between
				// ±4.8 at 0, and below -4.8 at -9.
				if (!Singleton<GameState>.Instance.glyphSelected)
				{
					if (camera.transform.position.y != -9.0f)
					{
						p.y = p.y + ((-9.0f - p.y) * 0.9f);
					}
				}
				else if (camera.transform.position.y > 4.8f)
				{
					if (camera.transform.position.y != 8.5f)
					{
						p.y = p.y + ((8.5f - p.y) * 0.7f);
					}
				}
				else if ((camera.transform.position.y < 4.8f) && (camera.transform.position.y > -4.8f))
				{
					if ((camera.transform.position.y > 0.01f) || (camera.transform.position.y < -0.01f))
					{
						p.y = p.y + ((0 - p.y) * 0.7f);
					}
					else
					{
						p.y = 0;
						if ((Singleton<GameState>.Instance.glyphSelected) && (!Singleton<GameState>.Instance.summon) && (!Singleton<GameState>.Instance.showGlyph))
						{
							Singleton<GameState>.Instance.summon = true;
							BookScript.start();
							// flash drops by 4 per second, so the light starts near 3.9 (4.6 × sin
							// 1) and goes dark after a quarter of a second.
							flash = 1.0f;
						}
					}
				}
				else if (camera.transform.position.y < -4.8f)
				{
					if (((camera.transform.position.y != -9.0f) || (camera.transform.position.y > -4.8f)) && (camera.transform.position.y >= -9.0f))
					{
						p.y = p.y + ((-9.0f - p.y) * 0.7f);
					}
					else
					{
						p.y = -9.0f;
					}
				}
			}

			if (flash > 0.0f)
			{
				flashlight.intensity = 4.6f * Mathf.Sin(flash);
				flash -= Time.deltaTime * 4.0f;
			}
			else
			{
				flashlight.intensity = 0;
			}
		}

		camera.transform.position = p;
	}

	void OnMouseDown()
	{
		dragging = false;
		if (Singleton<GameState>.Instance.timeOut || Singleton<GameState>.Instance.endGame)
		{
			return;
		}
		Vector3 v3;

		v3 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
		startY = Camera.main.ScreenToWorldPoint(v3).y;
		dragging = true;
	}

	void OnMouseDrag()
	{
		if (Singleton<GameState>.Instance.timeOut || Singleton<GameState>.Instance.endGame)
		{
			return;
		}
		Vector3 v3;
		Vector3 p;

		v3 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
		p = camera.transform.position;
		// startY stays fixed for the whole drag; each event moves the camera by the gap between it
		// and the pointer's current world y.
		p.y += startY - Camera.main.ScreenToWorldPoint(v3).y;
		camera.transform.position = p;
	}

	void OnMouseUp()
	{
		dragging = false;
	}
}
