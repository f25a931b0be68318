using UnityEngine;
using System.Collections;

public class GUIButtonBase : MonoBehaviour
{
	
	/*! Start is called once before the first execution of Update after the MonoBehaviour is created */
	void Start ()
	{
	
	}
	
	/*! Update is called once per frame */
	void Update ()
	{
	
	}
	
	/// <summary>
	/// AnimStart and AnimEnd name each other as onComplete, so the button keeps pulsing. It grows
	/// to 1.5 over 0.4 s, then after a 0.4 s delay shrinks to 1.0 over 0.8 s. The names are called
	/// as strings, so renaming either method breaks the loop.
	/// </summary>
	public void AnimStart(){
		Hashtable args = new Hashtable();	
		
		args.Add("x", 1.5f);
		args.Add("y", 1.5f);
			
		args.Add("time", 0.4f);
		args.Add("delay", 0.0f);
		
		args.Add("onComplete", "AnimEnd");
		
		args.Add("looptype", iTween.LoopType.loop);
		
		
		iTween.ScaleTo(this.gameObject, args);
	}
	
	public void AnimEnd(){
		Hashtable args = new Hashtable();	
		
		args.Add("x", 1.0f);
		args.Add("y", 1.0f);
			
		args.Add("time", 0.8f);
		args.Add("delay", 0.4f);
		
		args.Add("onComplete", "AnimStart");
		
		args.Add("looptype", iTween.LoopType.loop);
		
		
		iTween.ScaleTo(this.gameObject, args);
	}
}
