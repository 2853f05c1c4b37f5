/*
 * Base class for the scene's parts: every callback is an empty virtual, so a subclass overrides
 * only the ones it needs, and calling any of the others does nothing.
 */
using UnityEngine;
public class Part : MonoBehaviour {

    public LanguageManager lm;
    public bool load = true;

    public virtual void reticle() { }
    public virtual void endWalkToPoint(ushort n) { }
    public virtual void endGiroWalk(ushort n) { }
    public virtual void endGiroWalk(ushort n,int index, Transform p) { }
    public virtual void endWalkPath(ushort n,int index, Transform p) { }
    public virtual void endState(ushort n) { }
    public virtual void restart_game() { }

    public virtual void LoadLanguage() { }

}
