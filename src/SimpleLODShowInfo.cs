/*
 * Each GUI pass, draws a black label with lodSwitcher's current LOD level above this object.
 */
using UnityEngine;

public class SimpleLODShowInfo : MonoBehaviour {

    public LODSwitcher lodSwitcher;
    public float offsetY = 2;

    void OnGUI()    {
        if (lodSwitcher != null)
        {
            // Get actual position on screen.
            Vector3 pos = Camera.main.WorldToScreenPoint(transform.position + new Vector3(0, offsetY, 0));
            // z is positive only when the point lies in front of the camera, so points behind it
            // get no label.
            if (pos.z > 0)
            {
                // Show the text.
                GUIStyle style = new GUIStyle(GUI.skin.label);
                style.normal.textColor = Color.black;
                style.alignment = TextAnchor.LowerCenter;
                // GUI y runs down from the top, so the screen y is flipped. The 100 by 20 box is
                // centered on x, and its bottom edge sits at the projected point.
                GUI.Label(new Rect(pos.x - 50, Screen.height - pos.y - 20, 100, 20), "LOD " + lodSwitcher.GetLODLevel(), style);
            }
        }
    }

}
