/*
 * Fixed-position camera for an event boat. Init records the boat's start position. Each CamUpdate
 * places the camera at a point derived only from that start, then turns it to look at the boat's
 * current position. Init must run while the event boat exists, or the start stays at the origin.
 */
using UnityEngine;

public class CameraSPShip : CameraBase
{
    //-------------------------------------------------------
    //    変数
    //-------------------------------------------------------
    private Vector3 m_BoatStartPos = new Vector3(0f,0f,0f);
    public Vector3 m_PosOffset = new Vector3(0f, 0f, 0f);

    //-------------------------------------------.
    //	初期化
    //-------------------------------------------.
	public override void Init ()
    {
        BoatBase boat = Main.GetEventBoat();
        if (boat == null)
        {
            return;
        }
        m_BoatStartPos = boat.transform.position;
	}
	
	//-------------------------------------------.
	//	カメラ更新
	//-------------------------------------------.
	public override void CamUpdate(ref Vector3 pos, ref Quaternion qua)
    {
        BoatBase boat = Main.GetEventBoat();
        if (boat == null)
        {
            return;
        }
        // This is the horizontal unit direction from the world origin toward the start. A start at
        // the origin normalises to zero and adds no outward offset.
        Vector3 boatStopPos = new Vector3(m_BoatStartPos.x, 0f, m_BoatStartPos.z);
        boatStopPos = boatStopPos.normalized;
        // The offset is scaled by 60 on x and 30 on z. A start at (100, 0, 0) puts the camera at
        // (160, 30, 0) before m_PosOffset is added.
        pos = new Vector3(m_BoatStartPos.x, m_BoatStartPos.y, m_BoatStartPos.z) + new Vector3(boatStopPos.x * 60f, 0f, boatStopPos.z * 30f);
        pos = pos + (new Vector3(0f, 30f, 0f) + m_PosOffset);

        //カメラ向き
        Vector3 camDir = (boat.transform.position - pos).normalized;
        // camDir is already unit length. The rotation is set directly, with no easing.
        SetTarget(boat.transform.position, camDir);
		qua = Quaternion.LookRotation(camDir, Vector3.up);


    }
}
