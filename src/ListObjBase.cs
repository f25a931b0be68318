/*
 * Stores a component's list index, which starts at -1 and accepts only non-negative assignments.
 */
using UnityEngine;

public class ListObjBase : MonoBehaviour
{
    private int m_Index = -1;
    public int Index
    {
        get { return m_Index; }
        set 
        { 
            // Assigning -1 is ignored, so within this class only Awake can reset the index.
            if (value < 0)
                return;
            m_Index = value;
        }
    }

	// Use this for initialization
    void Awake()
    {
        m_Index = -1;
	}
	

}
