/*
 * Reads the screen ratio when loaded, then removes itself.
 */
using UnityEngine;

public class PanelResizer : MonoBehaviour
{
	public float AdjustMentSize = 0.05f;
	
	void Awake ()
	{
		float ratio = (float)Screen.width / (float)Screen.height;
		
		ratio += 0.4f;
		
		// かなり無駄なスクリプトだけどね！
		Destroy(this);
	}
}
