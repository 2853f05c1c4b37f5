/*
 * Keeps exactly one entry of `parts` enabled. `n_part` is 1-based, so 1 maps to `parts[0]`, and
 * any `n` passed in must lie between 1 and the array length.
 */
using UnityEngine;

public class GameScene2 : MonoBehaviour
{
    public Part[] parts;
    public int n_part = 1;

	void Start ()
    {
        parts[n_part - 1].enabled = true;
	}
	
    public void LoadPart(int n)
    {
        parts[n_part - 1].enabled = false;
        parts[n - 1].enabled = true;
        n_part = n;
    }

    /// <summary>
    /// Same switch as `LoadPart`, but it also sets `load` to false on the new part.
    /// </summary>
    public void LoadPart_notpos(int n)
    {
        parts[n_part - 1].enabled = false;
        parts[n - 1].enabled = true;
        parts[n - 1].load = false;
        n_part = n;
    }
}
