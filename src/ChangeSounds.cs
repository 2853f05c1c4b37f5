/*
 * Fades each AudioSource up or down every frame at its own rate, keeping its volume inside a
 * per-source range; invert reverses every direction at once.
 */
using UnityEngine;

public class ChangeSounds : MonoBehaviour {
    public AudioSource[] audios;
    public float[] velocity;
    public float[] min;
    public float[] max;
    // Update is called once per frame
    void Update () {
        // velocity, min and max are read at the same index as audios, so each needs at least
        // audios.Length entries.
        for (int i = 0; i < audios.Length; i++)
        {
            AudioSource source = audios[i];
            float step = velocity[i] * Time.deltaTime;
            if (velocity[i] > 0)
            {
                // A step is applied only if the volume stays strictly below max, so a fade can
                // stop short: at velocity 0.5 and a 0.02 s frame the step is 0.01, and a volume of
                // 0.995 stays put because 1.005 is not below a max of 1.
                if (step + source.volume < max[i])
                {
                    source.volume = step + source.volume;
                }
            }
            else
            {
                if (step + source.volume > min[i])
                {
                    source.volume = step + source.volume;
                }
            }
        }
    }

    /// <summary>
    /// Negating the rates turns each fade-in into a fade-out and back; the limits are left
    /// unchanged.
    /// </summary>
    public void invert() {
        for (int i = 0; i < audios.Length; i++)
        {
            velocity[i] = -velocity[i];
        }
    }
}
