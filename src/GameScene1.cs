/*
 * Runs the scene as numbered Part components with one enabled at a time; n_part is 1-based, so
 * part n lives at parts[n - 1].
 */
using UnityEngine;
public class GameScene1 : MonoBehaviour {
    public Part[] parts;
    public int n_part = 1;
    private void Start() {
        Part p = parts[n_part-1];
        p.LoadLanguage();
        p.enabled = true;
    }

    public void LoadPart(int n)  {
        // Disables the part at n_part.
        parts[n_part-1].enabled = false;
        Part p = parts[n - 1];
        // LoadLanguage runs before the part is enabled, and therefore before its Start, which
        // Unity calls on the first enable.
        p.LoadLanguage();
        p.enabled = true;
        n_part = n;
    }
}
