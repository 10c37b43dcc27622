/*
 * Moves a marker to a city's position, given in thousandths of a unit, or parks it at 10000 on
 * each axis to hide it.
 */
using UnityEngine;

public class CSocialCitySelect : MonoBehaviour {
    int m_cityID;
    public void Start() { }
    public void SetShowPosition(int cityID,int xPos, int yPos, int zPos)
    {
        if(m_cityID != cityID)
        {
            m_cityID = cityID;
            transform.position = new Vector3(xPos * 0.001f, yPos * 0.001f, zPos * 0.001f);
        }        
    }
    public void SetHidePosition()
    {
        m_cityID = 0;
        transform.position = new Vector3(10000, 10000, 10000);
    }
}
