// Plain stand-ins for outside plug-ins whose components the scripts only switch on and off:
// FinalIK (RootMotion.FinalIK), the Camera Filter Pack image effects, Google VR (GvrHead,
// CardboardBox) and SimpleLOD (LODSwitcher). They pose, draw and track nothing.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class FullBodyBipedIK : MonoBehaviour { }
    public class GrounderFBBIK : MonoBehaviour { }
}

public class CameraFilterPack_TV_Distorted : MonoBehaviour { }
public class CameraFilterPack_TV_Vintage : MonoBehaviour { }
public class CameraFilterPack_TV_VHS : MonoBehaviour { }
public class CameraFilterPack_Real_VHS : MonoBehaviour { }
public class CameraFilterPack_TV_80 : MonoBehaviour { }
public class CameraFilterPack_TV_VHS_Rewind : MonoBehaviour { }
public class CameraFilterPack_TV_BrokenGlass : MonoBehaviour { }

public class GvrHead : MonoBehaviour { public bool trackPosition = true; }
public class CardboardBox : MonoBehaviour { }

public class LODSwitcher : MonoBehaviour
{
    /// <summary>Nothing is drawn here, so no distance switches the level: it stays at 0, the full mesh.</summary>
    public int GetLODLevel() => 0;
}
