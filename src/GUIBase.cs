/*
 * GUI base component that records its starting position in Start. When resident_ is set, it also
 * registers itself with GUIForeman there. startFlag turns true only once Start has run, and
 * returnPos moves the object back to the recorded position.
 */
using UnityEngine;

public class GUIBase : MonoBehaviour
{
	private bool startFlag_;
	
	private Vector3 firstPos;
	
	[SerializeField]
	private bool resident_ = true;
			
	//------------------------------------------------------
	
	public bool resident
	{
		get{ return resident_;}
	}
	
	public bool startFlag {
		get		{ return startFlag_; }
	}
	
	public virtual void Start ()
	{
		firstPos = transform.position;
		
		if (resident_) {
			GUIForeman.AddGUIBase(this);
		}
		
		startFlag_ = true;
	}
	
	public void returnPos()
	{
		transform.position = firstPos;
	}
	
	public virtual void ShowGUI ()
	{
	}
	
	public virtual void HideGUI ()
	{
	}
}
