using UnityEngine;
using System;

/**
 * class is attached to planet prefab.
 * 
 * This class calculates the rotation of the planets and also
 * checks for the endtime of the puzzle.
 * 
 * The planet has two variables: planetRad and planetReverse
 * these determine the rotation radius and direction of the planets.
 * The variables vary depending on what planet this instance of the
 * class is attached to.
 * */
public class PlanetClock : MonoBehaviour
{
	private GameObject planet;
	private float planetY;
	private float planetX;
	public float planetRad;
	private bool planetReverse;
	private float clockCenterX = 0.0f;
	private float clockCenterY = 4.8f; // position of the planets
	
	public float time;

	private float realTime;
	private float speed;
	
	private float angle;

	void Start()
	{
		planet = gameObject;

		string n = planet.name;

		planetReverse = false;
		// A negative radius with reversed angle mirrors the orbit: the planet starts at x = -|r|
		// and still rises to the top, so all planets meet there at time out.
		if (n == "Sprite_PLANETS_texture_0")
		{
			planetRad = 5.75f;
		}
		else if (n == "Sprite_PLANETS_texture_1")
		{
			planetRad = -4.9f;
			planetReverse = true;
		}
		else if (n == "Sprite_PLANETS_texture_2")
		{
			planetRad = 3.9f;
		}
		else if (n == "Sprite_PLANETS_texture_3")
		{
			planetRad = -2.8f;
			planetReverse = true;
		}
		else if (n == "Sprite_PLANETS_texture_4")
		{
			planetRad = 1.9f;
		}
		else if (n == "Sprite_PLANETS_texture_5")
		{
			planetRad = -1.3f;
			planetReverse = true;
		}


		else
		{
			planetRad = 0.7f;
		}
		
		// Overrides any inspector value, so a round always lasts 60 s.
		time = 60.0f;
		speed = time * 4.0f;
	}

	void Update()
	{
		if (Singleton<GameState>.Instance.glyphSelected && !Singleton<GameState>.Instance.summon)
		{
			// Keeps resetting the start time until summon turns true, so elapsed time counts from
			// the round's first frame and ignores Time.timeScale.
			realTime = Time.realtimeSinceStartup;
		}

		if (Singleton<GameState>.Instance.summon)
		{
			if (!planetReverse)
			{
				// Sweeps a quarter turn over the round: 30 s into 60 gives π/4.
				angle = (float)(Math.PI / 2) * ((Time.realtimeSinceStartup - realTime) / time);
			}
			else
			{
				angle = (float)(-Math.PI / 2) * ((Time.realtimeSinceStartup - realTime) / time);
			}

			CalculatePlanetRotation(angle);

			// Clearing glyphSelected stops the start time from being refreshed after the round.
			if ((Time.realtimeSinceStartup - realTime) >= time && !Singleton<GameState>.Instance.endGame)
			{
				Debug.Log("YaY! game over!");
				Singleton<GameState>.Instance.timeOut = true;
				Singleton<GameState>.Instance.glyphSelected = false;
			}
		}
	}

	/**
	 * Calculates the planet position on the clock.
	 * Takes the clock center and planetRad into consideration
	 * when calculating the position.
	 **/
	private void CalculatePlanetRotation(float a)
	{
		planetX = clockCenterX + (float)Math.Cos(a) * planetRad;
		planetY = clockCenterY + (float)Math.Sin(a) * planetRad;
		SetPlanetTransform(planetX, planetY);
	}

	/**
	 * Sets the planet transform to the calculated x and y.
	 * */
	private void SetPlanetTransform(float x, float y)
	{
		Vector3 pos = new Vector3(x, y, -1.0f);
		planet.transform.position = pos;
	}
}
