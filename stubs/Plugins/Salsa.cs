// Plain stand-in for the SALSA lip-sync plug-in (CrazyMinnow.SALSA): it moves no lips. Salsa3D
// plays its clip through the AudioSource on its object; the eye and sync components are only
// switched on and off.
using UnityEngine;

namespace CrazyMinnow.SALSA
{
    public class Salsa3D : MonoBehaviour
    {
        /// <summary>The last Salsa3D awakened.</summary>
        public static Salsa3D instance;
        public AudioClip audioClip;

        void Awake() { instance = this; }

        public void Play()
        {
            AudioSource s = GetComponent<AudioSource>();
            s.clip = audioClip;
            s.Play();
        }

        public void Stop() => GetComponent<AudioSource>().Stop();
    }

    public class RandomEyes3D : MonoBehaviour { }
}

namespace CrazyMinnow.SALSA.Autodesk
{
    public class CM_AutodeskSync : MonoBehaviour { }
}

// Susan names CM_AutodeskSync without importing CrazyMinnow.SALSA.Autodesk (Druck imports it):
// this global name serves both.
public class CM_AutodeskSync : CrazyMinnow.SALSA.Autodesk.CM_AutodeskSync { }
