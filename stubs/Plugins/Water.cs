// Stand-in for Unity's Water script (standard assets): nothing is drawn, so pausing the sea's waves has
// nothing to stop.
using UnityEngine;

public class Water : MonoBehaviour
{
	public void SetPause(bool pause) { }
}

// Stand-in for the GearVR plug-in's namespace, which the scripts name in a using line only.
namespace GearVR { internal static class Namespace { } }
