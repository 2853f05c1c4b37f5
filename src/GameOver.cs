/*
 * Shows a game-over overlay for the length of its own AudioSource clip. `Load` limits the main
 * camera and both eye cameras to the UI layer and turns on the rewind effect. `end` then restores
 * the cameras and restarts through `part`.
 */
using UnityEngine;

public class GameOver : MonoBehaviour
{
    public Camera cL;
    public Camera cR;
    public CameraFilterPack_TV_VHS_Rewind rewindL;
    public LayerMask old;
    public GameObject visor;
    public void Load()
    {
        gameObject.SetActive(true);
        visor.SetActive(false);
        Invoke("end", GetComponent<AudioSource>().clip.length);

        // Only the main camera's mask is saved, and `end` copies that same mask onto `cL` and
        // `cR`.
        old = Camera.main.cullingMask;
        Camera.main.cullingMask = 1 << LayerMask.NameToLayer("UI");
        cL.cullingMask = 1 << LayerMask.NameToLayer("UI");
        cR.cullingMask = 1 << LayerMask.NameToLayer("UI");
        rewindL.enabled = true;
    }

    public void end()
    {
        rewindL.enabled = false;
        Camera.main.cullingMask = old;
        cL.cullingMask = old;
        cR.cullingMask = old;
        part.restart_game();
        visor.SetActive(true);
        gameObject.SetActive(false);
    }
    public Part part;
}
