/*
 * Player hub: keeps one persistent instance across scene loads and switches between joint-driven
 * and free control. activeRigi drops the joint and camera following, enables the box collider and
 * tumbles the cardboard rig down with a spin. NotRigi restores the camera following, turns the
 * collider off and makes the rigidbody kinematic.
 */
using UnityEngine;

public class Player:MonoBehaviour{

    public int num_scene = 0;
    public bool control_camera = false;

	
	public Transform head_character;
	public GameObject gameScene;
    public GameScene2 gameScene2;
	public JointRotation joint;
	public Camera_player cameraPlayer;
	
	public Susan susan;
	
	public AudioSource main;
	public Rigidbody rigMain;
	public BoxCollider boxMain;
	public GvrHead head;
	public Transform cardboardMain;
	public Transform cardboard;
	public GameObject panelLoading;
	
	public PointToPoint pointTo;
    public FallTunnel ft;
	
	public CardboardReticle_m reticle;
	
	public FloatBoat fb;
	
	public GameObject theend;

    public FallBlackhole fblack;

	private static Player instance;
	
	public static Player Instance{
		get{
			if(instance==null){
				// If no instance exists yet, for example before any Awake has run, it is found
				// here and marked to survive scene loads.
				instance= FindObjectOfType<Player>();
				DontDestroyOnLoad(instance.gameObject);
			}
			
			return instance;
		}
	}
    void Awake(){
        if(instance==null){
            instance=this;
            // Passing the component keeps its whole GameObject alive across scene loads.
            DontDestroyOnLoad(this);
        }else{
            if(this!=instance){
                // A later copy, such as one from reloading the scene that holds it, destroys its
                // own object so only the first instance remains.
                Destroy(this.gameObject);
            }
        }
    }
	
	public void controlPlayer(){
		joint.enabled=false;
	}
	
	public void controlNPlayer(){
		joint.enabled=true;
	}
	
	public void activeRigi(){
		joint.enabled=false;
		cameraPlayer.jointforward.enabled=false;
		
		cameraPlayer.cube_camera.SetActive(false);
		boxMain.enabled=true;
		Vector3[] path = new Vector3[2];
		
		// The path runs from 3 units above the rig's current position to 2 units below it,
		// covering 5 units in 2 seconds.
		path[0] = cardboardMain.position+Vector3.up*3;
		path[1] = cardboardMain.position+Vector3.up*-2;
		iTween.MoveTo (cardboardMain.gameObject, iTween.Hash ("path", path, "time", 2, "easetype", iTween.EaseType.linear));
		
		// The x and z spins finish in 1.7 seconds, slightly before the 2 second move ends.
		iTween.RotateTo(cardboardMain.gameObject, iTween.Hash("x", -360,"z",360, "time", 1.7, "easetype", iTween.EaseType.linear));
		// Head position tracking is turned off while the rig is being animated and is turned back
		// on in NotRigi.
		head.trackPosition=false;
	}
	
	public void NotRigi(){
		joint.enabled=false;
		cameraPlayer.jointforward.enabled=true;
		
		cameraPlayer.cube_camera.SetActive(true);
		boxMain.enabled=false;
		rigMain.isKinematic=true;
		head.trackPosition=true;
	}
}
