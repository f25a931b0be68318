/*
 * Registers itself with GUIForeman in Start under its object name and leaves in OnDestroy;
 * GUIForeman pushes fill values each frame through SetGuageVal to the exSpriteBorderGaugeBar on
 * the same object.
 */
using UnityEngine;

[AddComponentMenu("GUI/Guage Bar")]
public class GUIGuageBar : MonoBehaviour
{
	private exSpriteBorderGaugeBar _exSpriteBorderGaugeBar = null;

	public GUIGuageBar()
	{}
	
	public virtual void Start ()
	{
		GUIForeman.AddGuageBar(this);
		_exSpriteBorderGaugeBar = gameObject.GetComponent<exSpriteBorderGaugeBar>();
	}

	public virtual void OnDestroy()
	{
		GUIForeman.DeleteGuageBar(this);
	}

	public void SetGuageVal( float val )
	{
		_exSpriteBorderGaugeBar.barValue = val;
	}

	public virtual void ShowGUI()
	{
	}

	public virtual void HideGUI()
	{
	}
}
