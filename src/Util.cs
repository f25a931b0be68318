using UnityEngine;

/// <summary>
/// Helpers of the GUI for objects placed under a screen.
/// </summary>
public static class Util
{
	/// <summary>
	/// Puts an object at its parent's origin, unrotated and unscaled.
	/// </summary>
	public static void clearTransform(GameObject obj)
	{
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Sets the layer of an object and all its children.
	/// </summary>
	public static void setLayer(GameObject obj, int layer)
	{
		obj.layer = layer;
		foreach (Transform child in obj.transform)
		{
			setLayer(child.gameObject, layer);
		}
	}

	/// <summary>
	/// Plays or stops every animation of an object and its children.
	/// </summary>
	public static void switchAnimations(GameObject obj, bool play)
	{
		foreach (Animation anim in obj.GetComponentsInChildren<Animation>(true))
		{
			if (play) anim.Play();
			else anim.Stop();
		}
	}

	/// <summary>
	/// Sets every animation state of an object and its children to a point of its clip (0 start, 1 end).
	/// </summary>
	public static void normalizedTimeAnimations(GameObject obj, float time)
	{
		foreach (Animation anim in obj.GetComponentsInChildren<Animation>(true))
		{
			foreach (AnimationState state in anim)
			{
				state.normalizedTime = time;
			}
		}
	}
}
