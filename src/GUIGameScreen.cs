/*
 * Screen type that adds nothing to GUIScreen; its constructor and Awake are empty.
 */
using UnityEngine;

public class GUIGameScreen : GUIScreen
{
	public GUIGameScreen()
	{}

	void Awake()
	{
	}
}
