/*
 * GUICollider whose Update override is empty and never calls the base Update.
 */
using UnityEngine;

[AddComponentMenu("GUI/ControllerCollider")]
public class GUIControllerCollider : GUICollider {
	
	public override void Update()
    {
    }
}
