using UnityEngine;

public class ChangeSounds : MonoBehaviour {
    public AudioSource[] audios;
    public float[] velocity;
    public float[] min;
    public float[] max;
    // Update is called once per frame
    void Update () {
        // velocity, min and max are indexed alongside audios and must be at least as long. Volume
        // moves toward max when velocity is positive and toward min otherwise. A step that would
        // cross the limit is skipped, so the volume stops just short of it, for example 0.95 + 0.1
        // with a max of 1 stays at 0.95.
        for (int i = 0; i < audios.Length; i++)
        {
            AudioSource s = audios[i];
            float f = velocity[i];
            float d = f * Time.deltaTime;
            if (f > 0)
            {
                if (d + s.volume < max[i])
                {
                    s.volume = d + s.volume;
                }
            }
            else
            {
                if (d + s.volume > min[i])
                {
                    s.volume = d + s.volume;
                }
            }
        }
    }

    /// <summary>
    /// Swaps every fade direction, so rising sounds start falling and falling ones start rising.
    /// </summary>
    public void invert() {
        for (int i = 0; i < audios.Length; i++)
        {
            float f = velocity[i];
            f = -f;
            velocity[i] = f;
        }
    }
}
