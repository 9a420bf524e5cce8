using UnityEngine;
using UnityEngine.UI;

/**
 * fade out of the puzzle
 * */
public class ScreenTransition : MonoBehaviour
{
	//a reference to the "Graphic" class
	public Graphic[] graphics;

	/// <summary>
	/// Replaces any inspector assignment with every Graphic on this object and its children.
	/// </summary>
	void Start()
	{
		//getcomponent of Graphic class so you have
		//access to the cross fade
		graphics = GetComponentsInChildren<Graphic>();
	}

	void Update()
	{
		
	}

	/*
	 * crossFadeAlpha will fade the image to alpha 0 in 
	 * a speciffied amount of time.
	 * False makes the fade follow the time scale
	 * */
	public void ScreenTransiton()
	{
		//Goes through every element of the array named graphics
		for (int i = 0; i < graphics.Length; i++)
		{
			// Fades over half a second; the fade drives each Graphic's renderer alpha, not its
			// color.
			graphics[i].CrossFadeAlpha(0.0f, .5f, false);
		}
	}

}
