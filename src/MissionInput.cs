/*
 * Clicking this object's collider makes the mission action singleton show its popup.
 */
using UnityEngine;

public class MissionInput : MonoBehaviour {

    void OnMouseDown()
    {
        ActionMission.Instance.DoShowPopup();
    }
}
