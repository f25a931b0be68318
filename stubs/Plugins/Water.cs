// Stand-in for Unity's Water script (standard assets): the sea's waves, paused or running; nothing is drawn.
using UnityEngine;

public class Water : MonoBehaviour
{
	public bool paused { get; private set; }

	public void SetPause(bool pause) { paused = pause; }
}

// Stand-in for the GearVR plug-in's namespace, which the scripts name in a using line only.
namespace GearVR { internal static class Namespace { } }
