/*
 * Controls a physics ball that the player flicks toward a hoop by dragging the mouse or pressing
 * Space. It then decides when a shot is over and returns the ball to the shooting point. Update
 * shows and hides the aim line and calls Launch. Launch turns the screen-space offset between the
 * shoot line's projected point and the cursor into a force and a spin. Collision and trigger
 * handlers sort hits by tag and either call or schedule TimeOut, which takes a life or calls
 * Reset; Reset starts ReturnBall. The shared bounce material's bounciness and the flags launched,
 * timeSince, fading and lastScore carry state between these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Ball : MonoBehaviour {
	public Camera cam;
	public GameObject line;
	public bool launched;
	public AudioSource audSource;
	public AudioSource audBounce;
	public AudioSource audInterface;
	/// <summary>
	/// Indexed at fixed positions up to 12 in this class, so it needs at least 13 clips.
	/// </summary>
	public AudioClip[] sounds;
	public Vector3 force;
	public Transform hoopPoint;
	public GameObject balloonPop;
	public Material ballTexture;
	/// <summary>
	/// Set by a Ring trigger and cleared by Reset; a Net trigger scores only while it is true.
	/// </summary>
	bool ring;
	public float wind;
	/// <summary>
	/// Set on touching the Court and cleared by Launch; once set, wind stops pushing.
	/// </summary>
	bool attempt;
	public float bounceHeight = 12f;
	public float friction = 0.1f;
	int lastScore;
	/// <summary>
	/// Seconds since launch. Launch fires only while it is exactly zero, so any nonzero value
	/// blocks a new shot.
	/// </summary>
	public float timeSince;
	public PhysicMaterial bounce;
	public Color nextColor = Color.gray;
	public GameObject dummyBall;
	public Vector3 resetPosition;
	public float clickMultiplier = 20f;
	public bool noBounceMode;
	public bool hoverMode;
	public bool camScan;
	private LevelManager levelScript;
	public bool trailEnabled;
	public ParticleSystem trail;
	Vector2 mousePos;
	Vector2 mouseStart;
	public List<GameObject> balls = new List<GameObject>();
	bool fading;
	public Coroutine fade;
	public Rigidbody r;

	void Awake(){
		line.SetActive(false);
		r = GetComponent<Rigidbody>();
		r.sleepThreshold = 0.01f;
		// GameManager.instance must already exist here, because the ball registers itself on it
		// and caches its levelScript.
		GameManager.instance.basketBall = this;
		levelScript = GameManager.instance.levelScript;
	}
	/// <summary>
	/// Adds each direct child, so a second call adds duplicates.
	/// </summary>
	public void DiscoverBalls(){
		foreach(Transform t in transform){
			balls.Add(t.gameObject);
		}
	}

	/// <summary>
	/// Every enable stops the ball, restores gravity and full alpha, and sets timeSince to 0 so a
	/// launch is allowed again.
	/// </summary>
	void OnEnable () 
	{
		r.velocity = Vector3.zero;
		r.useGravity = true;
		timeSince = 0;
		bounce.bounciness = 0.99f;
		ResetColor ();
	}

	void Update () 
	{	
		// Clicks are ignored with no lives left or while a UI element is selected. In noBounceMode
		// without hover, pressing turns gravity back on after Reset turned it off.
		if (Input.GetMouseButtonDown (0) && GameManager.instance.lives > 0 && EventSystem.current.currentSelectedGameObject == null) {
			line.SetActive (true);
			if(noBounceMode && ! hoverMode){
				r.useGravity = true;
				timeSince = 0;
			}	
		}
		if (Input.GetMouseButtonUp (0) && GameManager.instance.lives > 0 && EventSystem.current.currentSelectedGameObject == null) {
			line.SetActive (false);
			Launch ();
		}
		if (Input.GetKeyDown (KeyCode.Space) && GameManager.instance.lives > 0) {
			Launch ();
		}
		if (launched) {
			timeSince += Time.deltaTime;
			// Falling below y = -10 ends the shot.
			if (transform.position.y < -10) {
				TimeOut ();
			}
		}
	}

	void FixedUpdate () 
	{
		//slow down torque
		r.inertiaTensorRotation = new Quaternion (0.01f,0.01f,0.01f,1f);
		r.AddTorque(-r.angularVelocity * friction);
		if(launched){
			// Wind pushes left only until the ball first touches the court.
			if(wind > 0 && ! attempt){
				r.AddForce(Vector3.left * wind);
			}
		}
		// Keeps force current while the button is held; Launch recomputes it on release.
		if (Input.GetMouseButton (0)) {
			mouseStart = Camera.main.WorldToScreenPoint (GameManager.instance.shootLine.position);
			mousePos = Input.mousePosition;

			//calculate and normalize a direction
			force = (Quaternion.Euler (0, cam.transform.localEulerAngles.y, 0) * new Vector3 (mouseStart.x, 0, mouseStart.y) - Quaternion.Euler (0, cam.transform.localEulerAngles.y, 0) * new Vector3 (mousePos.x, 0, mousePos.y)).normalized;

			// get a distance between mouse start pos and end pos then multiply with up direction
			float dist = Vector3.Distance (mouseStart, mousePos) * clickMultiplier;
			
			//multiply force with the distance between mouse click start and mouse position
			force = ((force * dist) + Vector3.up * dist * 2.5f) / Screen.height * 800f;
		}
	}
		
	public void Launch () {
		// Allows one launch per shot. After a last-life timeout in noBounceMode, timeSince is set
		// to 1, which blocks this check.
		if (timeSince == 0 && !launched) {
			attempt = false;
			CancelInvoke ("TimeOut");
			// Bounciness is 0.8 in flight, 0 while ReturnBall pulls the ball back, and 0.99 for
			// idle bouncing.
			bounce.bounciness = 0.8f;
			if(hoverMode){
				r.useGravity = true;
			}
			
			if (trailEnabled && trail != null) {
				trail.Play ();
			}
			launched = true;
			if (!GameManager.instance.noSound) 
			{
				audSource.PlayOneShot(sounds[4]);
			}
				mousePos = Input.mousePosition;
				mouseStart = Camera.main.WorldToScreenPoint (GameManager.instance.shootLine.position);
				// The screen offset from cursor to shoot point is mapped onto world x/z and turned
				// by the camera's yaw, so dragging down sends the ball away from the camera.
				force = (Quaternion.Euler (0, cam.transform.localEulerAngles.y, 0) * new Vector3 (mouseStart.x, 0, mouseStart.y) - Quaternion.Euler (0, cam.transform.localEulerAngles.y, 0) * new Vector3 (mousePos.x, 0, mousePos.y)).normalized;
			// In noBounceMode the current velocity is kept, and the launch force adds to it.
			if (!noBounceMode) {
				r.velocity = Vector3.zero;
			}
			// The spin axis is the aim direction turned 90 degrees about Y, so the ball spins
			// across its path.
			r.AddTorque((Quaternion.Euler (0,-90f,0) * force) * 200f);

			float dist = Vector3.Distance (mouseStart, mousePos) * clickMultiplier;
			// Example: a 100 px drag with clickMultiplier 20 on a 1000 px-high screen gives dist
			// 2000, so 1600 forward and 4000 up.
			force = ((force * dist) + Vector3.up * dist * 2.5f) / Screen.height * 800f;

			r.AddForce (force);

			if(GameManager.instance.highScoreMode){
				camScan = true;
			}
		}
	}

	void TimeOut(){
		// Reset copies the score into lastScore, so after this increment the two are equal only if
		// exactly one point was scored since. Example: score 3 and lastScore 3 becomes 4, which
		// means a miss.
		lastScore ++;
		levelScript.condition = false;
		if(noBounceMode){
			if(GameManager.instance.lives > 1){
				timeSince = 0;
				if(levelScript.score > 0){
					GameManager.instance.TakeLife();
				}else{
					Reset();
				}
			}else{
				r.useGravity = false;
				line.SetActive(false);
				GameManager.instance.TakeLife();
				timeSince = 1;

			}
			
			// Only y changes; x and z keep whatever resetPosition last held.
			resetPosition.y = bounceHeight;
			transform.position = resetPosition;
			r.velocity = Vector3.zero;
			
			launched = false;
		}else{
			resetPosition = GameManager.instance.shootLine.position;
			if(lastScore != GameManager.instance.score){
				// With a score of zero, a miss costs no life and the ball simply resets.
				if(GameManager.instance.score == 0){
					resetPosition.y += 0.4f;
					transform.position = resetPosition;
					Reset ();
				}else{

					GameManager.instance.TakeLife ();
					if (GameManager.instance.courtNum == 3) {
						if (GameManager.instance.lives < 1) {
							if (!GameManager.instance.noSound) {
								audInterface.PlayOneShot (sounds [7]);
							}
						} else {
							if (!GameManager.instance.noSound) {
								audInterface.PlayOneShot (sounds [8]);
							}
						}
					}
					// The ball is lifted just above the shoot point only when that point is higher
					// than y = 1.
					if (resetPosition.y > 1) {
						resetPosition.y += 0.4f;
						transform.position = resetPosition;
					}
				}
				if(GameManager.instance.lives == 0){
					line.SetActive (false);
					launched = false;
				}else{
					r.velocity = Vector3.zero;
				}
			}else{
				Reset ();
			}
		}
	}

	/// <summary>
	/// Alpha drops by 2 per second, so the fade takes about half a second. The coroutine then
	/// restores full alpha and ends the shot through TimeOut.
	/// </summary>
	IEnumerator FadeAway () 
	{ 
		fading = true;
		Color col = ballTexture.color;
		ballTexture.color = col;
		if(! GameManager.instance.noSound){
			audInterface.PlayOneShot(sounds[5]);
		}
		while (ballTexture.color.a > 0f) 
		{ 	
			col.a -= Time.deltaTime*2.0f;
			ballTexture.color = col;
			yield return new WaitForEndOfFrame(); 
		}
		col.a = 1f;
		ballTexture.color = col;
		fading = false;
		TimeOut ();
	}
	public void Reset () {
		if (trailEnabled && trail != null) {
			trail.Stop ();
		}
		if (noBounceMode && !Input.GetMouseButton (0)) {
			r.useGravity = false;
		}
		CancelInvoke ("TimeOut");
		if (fading) {
			StopCoroutine (fade);
			fading = false;
			ResetColor ();
		}
		camScan = false;
		launched = false;
		ring = false;
		// Syncing here is what lets the next TimeOut detect a point.
		lastScore = GameManager.instance.score;
		if(! noBounceMode){
			StartCoroutine (ReturnBall ());
		}
	}

	/// <summary>
	/// Pulls the ball only while it is below y = 0.7. The pull grows with distance (dist × 3) and
	/// is damped by horizontal drag. The loop stops within 0.5 units, then snaps the ball into
	/// place.
	/// </summary>
	IEnumerator ReturnBall () {
		Vector3 startPosition = transform.position;
		resetPosition = GameManager.instance.shootLine.position;
		resetPosition.y += 0.4f;
		if(GameManager.instance.highScoreMode){
			bounceHeight = 12f;
		}
		float dist = Vector3.Distance (startPosition,resetPosition);
		Vector3 dir = resetPosition - startPosition;

		bounce.bounciness = 0f;
		// With no lives left, the ball teleports at once and the loop exits immediately.
		if (GameManager.instance.lives == 0) {
			transform.position = resetPosition;
		}
		while (transform.position != resetPosition) {
			dir = (resetPosition - transform.position).normalized;
			dist = Vector3.Distance (transform.position, resetPosition);
			if (transform.position.y < 0.7f) {
					r.AddForce (dir * (dist * 3f));
					// The drag is horizontal velocity divided by distance: half at dist 2, about
					// 1.7 times at dist 0.6.
					r.AddForce (-new Vector3 (r.velocity.x, 0, r.velocity.z) * 1 / dist);
			}
			
			if(dist < 0.5f){
				break;
			}
			yield return new WaitForFixedUpdate(); 
		}
		transform.position = resetPosition;
		r.angularVelocity = Vector3.zero;
		r.velocity = Vector3.zero;
		yield return new WaitForFixedUpdate();
		// One physics step after the snap, the ball is dropped at bounceHeight speed with high
		// bounciness, so it keeps bouncing in place.
		bounce.bounciness = 0.99f;
		fading = false;
		timeSince = 0f;
		if (!hoverMode) {
			r.velocity = new Vector3 (0, -bounceHeight, 0);

		} else {

			r.velocity = new Vector3 (0,-bounceHeight,0);
			yield return new WaitForSeconds(.65f);
			if(! launched){
				// With the default bounceHeight of 12, the ball is pinned 3.84 units above the
				// rest point.
				transform.position = new Vector3(resetPosition.x,resetPosition.y + 0.32f * bounceHeight,resetPosition.z);
				r.useGravity = false;
				r.velocity = Vector3.zero;
			}
		}
	}
	/// <summary>
	/// The tags are checked one after another, not as else-if, so one collider could match several.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if(col.tag == "Ring"){
			ring = true;
		}
		if(col.tag == "Condition"){
			levelScript.condition = true;
		}
		if(col.tag == "Gem"){
			SaveLoad.instance.AddGem(1);
			ResetColor();
			col.GetComponentInChildren<Animator>().SetBool("Obtain",true);
			Destroy(col.gameObject,0.5f);
			// Disabling the collider stops repeat triggers during the 0.5 s before the gem is
			// destroyed.
			col.enabled = false;
			if (fade != null) {
				StopCoroutine (fade);
				fading = false;
			}
			if(! GameManager.instance.noSound){
				audInterface.PlayOneShot(sounds[10]);
			}
			if(! noBounceMode){
				Reset();
			}
		}
		if(col.tag == "Balloon"){
			// Destroys the parent, so the Balloon trigger must sit on a child object.
			Destroy(col.transform.parent.gameObject);
			levelScript.condition = true;
			if(! GameManager.instance.noSound){
				audInterface.PlayOneShot(sounds[12]);
			}
			GameObject popped = Instantiate(balloonPop,new Vector3(col.transform.position.x,col.transform.position.y+2,col.transform.position.z),Quaternion.identity);
			levelScript.AddScore();
			Destroy(popped,2f);
		}
		if(col.tag == "Net" && ring){
			r.velocity -= r.velocity;

			if(! GameManager.instance.noSound){
				audInterface.PlayOneShot(sounds[1]);
			}
			camScan = false;
			if (GameManager.instance.courtNum == 3 && ! GameManager.instance.noSound) {
				audInterface.PlayOneShot(sounds[6]);
			}
			if(GameManager.instance.highScoreMode){
				GameManager.instance.AddScore(1);
				// An Invoke with a zero delay runs on a later frame, after the score has risen, so
				// TimeOut sees the shot as scored.
				Invoke("TimeOut",0f);
			}else{
				Reset();
				levelScript.AddScore();
			}
		}
	}
	void OnCollisionEnter(Collision col){
		// Volume scales with speed: 10 units/s gives 1.
		audSource.volume = r.velocity.magnitude * 0.1f;
		audBounce.volume = r.velocity.magnitude * 0.1f;
		// Step and Trampoline are retagged Boundary for 3 s, so a second hit within that time ends
		// the shot here.
		if(col.gameObject.tag == "Boundary"){
			if (trailEnabled && trail != null) {
				trail.Stop ();
			}
			CancelInvoke ("TimeOut");
			TimeOut ();
		}
		if(col.gameObject.tag == "Step"){
			CancelInvoke ("TimeOut");
			r.AddForce(col.transform.up * r.velocity.y * 40);
			levelScript.condition = true;
			col.gameObject.tag = "Boundary";
			StartCoroutine (ReturnTag (col.gameObject,"Step"));
			return;
		}
		if(col.gameObject.tag == "Court"){
			attempt = true;
			if(launched || noBounceMode){
				CancelInvoke ("TimeOut");
				// After more than 4 s the shot ends at once; otherwise the ball fades first, and
				// FadeAway then calls TimeOut.
				if (timeSince > 4) {
					TimeOut ();
				} else {
					if (!fading) {
						fade = StartCoroutine (FadeAway ());
					}
				}
					
			}
		}
		if(col.gameObject.tag == "Backboard"){
			if (!GameManager.instance.noSound) 
			{
				audSource.PlayOneShot(sounds[2]);
			}
			// The early return keeps the generic bounce sound from also playing.
			return;
		}
		if(col.gameObject.tag == "Rim"){
			if (!GameManager.instance.noSound) 
			{
				audSource.PlayOneShot(sounds[3]);
			}
			return;
		}
		if(col.gameObject.tag == "Trampoline"){
			CancelInvoke ("TimeOut");
			if (!GameManager.instance.noSound) 
			{
				audSource.PlayOneShot(sounds[9]);
			}
			r.AddForce(col.transform.up * r.velocity.y * 70);
			levelScript.condition = true;
			col.gameObject.tag = "Boundary";
			StartCoroutine (ReturnTag (col.gameObject,"Trampoline"));
			// Late bounces (more than 5 s after launch) end the shot half a second later.
			if (timeSince > 5) {
				Invoke ("TimeOut", 0.5f);
			}
			return;
		}
		if(col.gameObject.tag == "Ramp"){
			CancelInvoke ("TimeOut");
			if(timeSince > 0.5f){
				Invoke ("TimeOut", 0.5f);
			}
			levelScript.condition = true;
			return;
		}
		if(col.gameObject.tag == "ReboundWall"){
			CancelInvoke ("TimeOut");
			r.AddForce(col.transform.up * 60);
			if (timeSince > 3) {
				Invoke ("TimeOut", 0.5f);
			}
			levelScript.condition = true;
			return;
		}
		// Plays for any other tag, including Court and Boundary.
		if(! GameManager.instance.noSound){
			audBounce.PlayOneShot(sounds[0]);
		}
	}
	IEnumerator ReturnTag(GameObject col, string name){
		yield return new WaitForSeconds(3f);
		// The object may have been destroyed during the wait.
		if(col != null){
			col.tag = name;
		}
	}

	void ResetColor(){
		// Only alpha is restored; the RGB values stay unchanged.
		Color col = ballTexture.color;
		col.a = 1f;
		ballTexture.color = col;
	}

	void OnDisable(){
		// Keeps the material from being left transparent when the ball is disabled during a fade.
		ResetColor();
	}
}
