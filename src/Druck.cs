/*
 * Controls one non-player character through public methods that other scripts call. These methods
 * play clips on a single AudioSource `a`, spawn a bottle in the left hand and throw it, show the
 * object `p` for a timed period, and turn the lip-sync and eye components on or off. The methods
 * mostly just set fields: `isInitPos`, `ikActive`, `ikHand` and `inc_weight`. `Update` and
 * `OnAnimatorIK` then read those fields every frame to move the character and to blend head
 * look-at and hand IK. `Begin` hands movement to `walkGiroTo`, and `throw_cam` sends the bottle
 * along a three-point path through `parabolic`.
 */
using UnityEngine;
using RootMotion.FinalIK;
using CrazyMinnow.SALSA;
using CrazyMinnow.SALSA.Autodesk;

public class Druck : MonoBehaviour
{
	public bool isInitPos;
	public GameObject p;
	public Vector3 position;
	public float offset_time = 100;

	/// <summary>
	/// Records the starting world position, which `Update` pulls the object back to while
	/// `isInitPos` is true.
	/// </summary>
	private void Start()
	{
		position = transform.position;
	}

	public Animator animator;
	public FullBodyBipedIK f;
	public GrounderFBBIK g;

	public float t_despar = 4f;


	public void ActiveSalsa()
	{
		salsa.enabled = true;
		ly.enabled = true;
		ry.enabled = true;
		auto.enabled = true;
	}

	public void DesactiveSalsa()
	{
		salsa.enabled = false;
		ly.enabled = false;
		ry.enabled = false;
		auto.enabled = false;
	}
	/// <summary>
	/// Starts the pull back to the start position, clears local rotation, and re-arms `active_par`,
	/// which `des_par` disarms.
	/// </summary>
	public void initPos()
	{
		isInitPos = true;

		transform.localRotation = Quaternion.identity;
		activePar = true;
	}

	public void endSit()
	{
		
		// Negates the step so that hand IK fades out. With `inc_weight` at 2 it becomes -2.7, and
		// `OnAnimatorIK` lowers `weight` by 2.7 per second until it reaches 0 and clears `ikHand`.
		// A second call on -2.7 gives -(-2.0), which is 2 again.
		inc_weight = -(inc_weight + 0.7f);
		ikHand = true;
	}
	public void endPos()
	{
		isInitPos = false;
		// A positive step fades the hands in: from 0, `weight` reaches its cap of 1 after about
		// 3.3 seconds.
		inc_weight = +0.3f;
		ikHand = true;
	}

	public GameObject b;
	public Rigidbody rBottle;
	public Transform handL;

	public AudioSource a;

	public bool ikActive = false;
	public AudioClip clip1;
	public AudioClip clip2;
	public AudioClip clip3;
	public AudioClip clip4;
	public AudioClip clip5;
	public AudioClip clip6;
	public GameObject prefab;
	public Walktopath path;
	public GiroWalk giroWalk;
	public WalkGiroTo walkGiroTo;
	public Transform t;

	public Salsa3D salsa;
	public RandomEyes3D ly;
	public RandomEyes3D ry;
	public CM_AutodeskSync auto;

	public float t_bottle = 4f;

	public void stunned()
	{
		a.Stop();
	}
	/// <summary>
	/// Parents a new prefab instance to `handL` with a reset local transform, so it sits at the
	/// hand's pivot, and caches its Rigidbody for `throw_bottle`.
	/// </summary>
	public void bottle()
	{
		b = Instantiate(prefab);
		b.transform.parent = handL;
		b.transform.localPosition = Vector3.zero;
		b.transform.localRotation = Quaternion.identity;
		b.transform.localScale = Vector3.one;
		rBottle = b.GetComponent<Rigidbody>();
		b.SetActive(true);
	}

	/// <summary>
	/// Needs `bottle()` to have run first so that `b` and `rBottle` are set. Detaches the bottle,
	/// makes it dynamic, pushes it along the character's forward direction with an impulse of 2,
	/// and schedules `notbottle` after `t_bottle` seconds.
	/// </summary>
	public void throw_bottle()
	{
		b.transform.parent = null;
		rBottle.isKinematic = false;
		rBottle.AddForce(transform.forward.normalized * 2.0f, ForceMode.Impulse);
		Invoke("notbottle", t_bottle);
	}

	public void notbottle()
	{
		
	}
	public bool activePar = true;

	public void active_par()
	{
		
		// Runs only while re-armed and while `p` is hidden, so repeated calls during the
		// `t_despar` window do not restart the looped `clip6`.
		if (activePar && !p.activeSelf)
		{
			p.SetActive(true);
			a.clip = clip6;
			a.loop = true;
			a.Play();
			Invoke("des_par", t_despar);
		}
	}

	public void des_par()
	{
		a.Stop();
		a.loop = false;
		p.SetActive(false);
		// Disarms `active_par` until `initPos` sets `activePar` again.
		activePar = false;
	}

	public void dance()
	{
		a.clip = clip5;
		a.Play();
	}

	public void driking()
	{
		// Drops head look-at while drinking. `endDriking` turns it back on only if `salsa` is
		// enabled.
		if (ikActive)
		{
			ikActive = false;
			animator.SetLookAtWeight(0);
		}
			
		a.clip = clip1;
		a.Play();
	}

	public void endDriking()
	{
		if (salsa.enabled)
		{
			ikActive = true;
		}
	}

	public void sleep()
	{
		a.clip = clip3;
		a.Play();
	}

	public void yawn()
	{
		a.clip = clip4;
		a.Play();
	}

	public void overthrow()
	{
		a.clip = clip2;
		a.Play();
	}


	
	public bool ikHand;

	public float weight = 0;
	public float inc_weight = 2f;
	public Transform hL;
	public Transform hR;

	/// <summary>
	/// Resets audio and hand IK, fires the "begin" trigger, and puts local height at 0. It then
	/// hands movement to `walkGiroTo`, passing `part` so the walk reports back to it, and turns
	/// head look-at on.
	/// </summary>
	public void Begin()
	{
		a.Stop();
		a.priority = 128;

		ikHand = false;
		animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
		animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);

		animator.SetTrigger("begin"); 
		isInitPos = false;


		Vector3 v = transform.localPosition;

		v.y = 0;
		transform.localPosition = v;

		walkGiroTo.enabled = true;
		walkGiroTo.part = part;
		ikActive = true;



	
	}

	public LookAtPoint lookAtPoint;

	public Transform headMain;
	public Transform[] parabolic;
	public Transform headCam;


	public Part2s2 part;

	/// <summary>
	/// Notifies `part` first, then spawns a bottle only if none is held.
	/// </summary>
	public void begin_throw()
	{
		part.begin_throw();

		if (b == null)
		{
			bottle();
		}
	}
	
	
	
	public Vector3 offset_cam;

	/// <summary>
	/// Needs `parabolic` to hold at least three transforms. They become the bottle's waypoints: its
	/// current position, the player's head plus `offset_cam`, and 0.8 above `susan`.
	/// </summary>
	public void throw_cam()
	{
		if (b == null)
		{
			bottle();
		}
		b.transform.parent = null;
		Bottle bo = b.GetComponent<Bottle>();
		bo.part = part;
		bo.reticle.SetActive(true);
		// The reticle's `EventsThrow` gets `part`, so a reticle hit calls `part.success()`.
		EventsThrow e = bo.reticle.GetComponent<EventsThrow>();
		e.part = part;

		// This local `p` hides the field `p` inside this method.
		PointToPoint p = b.GetComponent<PointToPoint>();
		parabolic[0].position = b.transform.position;
		parabolic[1].position = part.player.joint.head.position + offset_cam;
		parabolic[2].position = part.susan.transform.position + Vector3.up * 0.8f;

		p.waypointArray = parabolic;

		part.throw_cam();
		p.enabled = true;
	}

	public void ActiveHand()
	{
		
	}
	
	void Update()
	{
		if (isInitPos)
		{
			// `Vector3.Lerp` clamps t to the range 0 to 1. With `offset_time` at 100 and a frame
			// time of 0.016, t is 1.6, so the object snaps to `position` in one frame.
			transform.position = Vector3.Lerp(transform.position, position, Time.deltaTime * offset_time);
		}
		
	}

	/// <summary>
	/// Points the head at `t` with full weight while `ikActive` is true. While `ikHand` is true,
	/// `weight` accumulates `inc_weight` per second, is capped at 1, and ends the hand blend once
	/// it is at or below 0.
	/// </summary>
	private void OnAnimatorIK(int layerIndex)
	{
		if (ikActive)
		{
			animator.SetLookAtPosition(t.position);
			animator.SetLookAtWeight(1.0f);
		}

		if(ikHand)
		{
			weight += Time.deltaTime * inc_weight;
			if (weight > 1)
				weight = 1;
			
			if (weight <= 0)
			{
				ikHand = false;
				weight = 0;
			}

			animator.SetIKPosition(AvatarIKGoal.LeftHand, hL.position);
			animator.SetIKPosition(AvatarIKGoal.RightHand, hR.position);

			animator.SetIKPositionWeight(AvatarIKGoal.RightHand, weight);
			animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, weight);
		}
	}
}
