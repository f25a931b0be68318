/*
 * Wires the detail and close buttons of a quest progress panel in Awake and shows or hides the
 * panel by moving its world position.
 */
using UnityEngine;

public class QuestProgressDialog : MonoBehaviour {

	void Awake()
	{
		foreach( Transform tm in transform )
		{
			if( tm.name == "UIQuestNowDetail" )
			{
				GUICollider col = tm.gameObject.GetComponent<GUICollider>() ;

				if( col != null )
				{
					// Both handlers act only when the touch-end flag is true.
					col.onTouchEnded += (Touch t, Vector2 pos, bool flag ) =>
					{
						if( flag == true )
						{
							Hide() ;
							
							Main.ReqOpenQuestDetail( true ) ;
						}
					} ;
				}
			}
			else if( tm.name == "UIQuestClose" )
			{
				GUICollider col = tm.gameObject.GetComponent<GUICollider>() ;
				
				if( col != null )
				{
					col.onTouchEnded += (Touch t, Vector2 pos, bool flag ) =>
					{
						if( flag == true )
						{
							Hide() ;
							
							Main.CloseQuestUpdateDialog() ;
						}
					} ;
				}
			}
		}
	}
	
	public void Hide()
	{
		// Hidden far off at 6600, 6600, 1000; Show returns it to the origin at z -10, and Escape
		// below acts like the close button.
		transform.position = new Vector3( 6600.0f, 6600.0f, 1000.0f ) ;
	}
	public void Show()
	{
		transform.position = new Vector3( 0.0f, 0.0f, -10.0f ) ;
	}

	void Start () {
	}
	
	void Update () {
	
		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			Hide() ;
			Main.CloseQuestUpdateDialog() ;
		}
	}
}
