/*
 * Police car sequence. StartCar plays the first sound; when it ends, Load switches on the lights,
 * starts the second sound and begins a red/blue toggle every time seconds. While active, the two
 * light rigs spin in opposite directions around y. The other public methods swap chassis objects,
 * toggle the lens flare and forward events to part.
 */
using UnityEngine;
using CrazyMinnow.SALSA;

public class Police : MonoBehaviour {

    [SerializeField]
    private Light redLight;
    [SerializeField]
    private Light blueLight;
    [SerializeField]
    private Light red;
    [SerializeField]
    private Light blue;
	public bool active;
    
	Vector3 redTemp;
    Vector3 blueTemp;

    public AudioSource effect1;
	public AudioSource effect2;
    public AudioSource effect3;

    public GameObject chasis1;
	public GameObject chasis2;
    public GameObject chasis3;
    public GameObject chasis4;

    public LensFlare lensFlare;

    public Part4 part;

    [SerializeField]
    private int speed;
    public GameObject other_police;

    public float time=.5f;

	
	// Use this for initialization
	void Start () {
		// The object is deactivated first so it vanishes this frame, because Destroy only takes
		// effect at the end of the frame.
		other_police.gameObject.SetActive(false);
		Object.Destroy(other_police);
	}
	
	public void StartCar(){
		effect1.Play();
		// Waiting the clip's full length starts the lights just as the first sound ends.
		Invoke("Load",effect1.clip.length);
	}
	
	public void Load(){
		active=true;
		// Each change flips both lights, so they alternate only if blue starts off.
		red.enabled=true;
		Invoke("change",time);
		effect2.Play();
	}

    public void run()
    {
        GetComponent<Animator>().SetTrigger("derrape");
        effect3.Play();
    }

    public void down()
    {
        lensFlare.enabled = true;
        chasis1.SetActive(false);
		chasis2.SetActive(true);
        chasis3.SetActive(true);
        chasis4.SetActive(false);
    }

    public void viewcar() {
        lensFlare.enabled=false;
        part.viewcar();
    }

    public void notviewplayer() {
        part.notviewplayer();
        chasis3.SetActive(false);
        chasis4.SetActive(true);
    }

    public void endpolice() {
        part.endpolice();
    }
	
	public void change(){
		red.enabled=!red.enabled;
		blue.enabled=!blue.enabled;
		// change re-invokes itself, and nothing in this class cancels it, so the blinking runs for
		// the object's lifetime.
		Invoke("change",time);
	}

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            // redTemp and blueTemp start at zero, so the lights' original euler angles are
            // replaced; at a speed of 90, each turns 90 degrees per second in opposite directions.
            redTemp.y += speed * Time.deltaTime;
            blueTemp.y -= speed * Time.deltaTime;
            redLight.transform.eulerAngles = redTemp;
            blueLight.transform.eulerAngles = blueTemp;
        }
    }
}
