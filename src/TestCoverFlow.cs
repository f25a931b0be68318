/*
 * Overrides Start and Update of CoverFlowBase with empty bodies, so this component does nothing in
 * either.
 */
using UnityEngine;

public class TestCoverFlow : CoverFlowBase {

	//-------- メソッド
	public override void Start()
    {
    }
	
	public override void Update()
    {
    }
}
