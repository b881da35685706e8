using UnityEngine;
using System.Collections;

[System.Serializable]
public class op_camera : MonoBehaviour {

	/// <summary>
	/// Runs the intro: hides and locks the cursor, resets speeds and flags, takes the transform of
	/// the "scene1" object as the shared look point, then starts filming.
	/// </summary>
	public virtual IEnumerator Start () {
		Screen.lockCursor = true;
		Screen.showCursor = false;

		filmed = false;
		setMoveSpeed(10);
		setRotateSpeed(10);
		animating = false;
		cameraRotating = false;
		lookPoint = GameObject.Find("scene1").transform;
		StartCoroutine(filming());
		// Checks once per frame until filming sets filmed at its very end, then loads the "Manual"
		// level.
		while (!filmed) {
			yield return null;
		}
		
		Application.LoadLevel("Manual");
	}

	public virtual void  Update () {
		// Each press starts its own moveGame coroutine, which fades to the texture and loads
		// "Manual" after 6 seconds, cutting the sequence short.
		if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Return)) {
			StartCoroutine(moveGame());
		}
	}

	public virtual IEnumerator moveGame (){
		fadeOut();
		yield return new WaitForSeconds(6);
		Application.LoadLevel("Manual");
	}
	
	public virtual void  setRotate ( Transform target  )  {
		transform.LookAt(target);
	}

	public virtual void  setPotiton ( Vector3 target  )  {
		transform.position = target;
	}

	/// <summary>
	/// Moves the camera toward target while keeping it aimed at lookTarget, and clears animating
	/// when done. The camera should already stand at startPoint, as setStart arranges.
	/// </summary>
	public virtual IEnumerator MoveTo(Vector3 startPoint, Vector3 target, Transform lookTarget){
		var length = Distance(startPoint, target);
		while(true){
			var vec = target - transform.position;

			setRotate(lookTarget);

			// Distance truncates to whole units, so the move ends once less than one unit remains
			// and the camera snaps to target. A shot whose start equals its end ends on its first
			// frame.
			if (Distance(transform.position, target) == 0){
				setPotiton(target);
				animating = false;
				yield break;
			}
			// length and the remaining Distance are both ints, so their ratio is integer division
			// and grows in steps as the camera closes in. Example: length 100 and moveSpeed 10
			// give ratio 1 and 6 units per second with 60 units left, and ratio 2 and 8 units per
			// second with 40 left.
			transform.Translate(vec * Time.deltaTime * (moveSpeed/100f) * (length / Distance(transform.position, target)), Space.World);
			yield return null;
		}
	}

	/// <summary>
	/// Slides lookTarget from startPoint toward target at a constant rate while the camera keeps
	/// facing it, and clears cameraRotating on arrival.
	/// </summary>
	public virtual IEnumerator CameraMoveTo(Vector3 startPoint, Vector3 target, Transform lookTarget){
		var vec = target - startPoint;
		while(true){
			setRotate(lookTarget);
			// With no Space argument, the step follows lookTarget's own axes. Example: a look
			// point going from y 1 to y 100 with rotateSpeed 10 moves 9.9 units per second, so the
			// move takes about 10 seconds.
			lookTarget.Translate(vec * Time.deltaTime * (rotateSpeed/100f));
			// Because Distance is truncated, this holds only when the look point is under one unit
			// away, so a zero-length move ends after one frame.
			if (Distance(lookTarget.position, target) < 0.5){
				cameraRotating = false;
				yield break;
			}
			yield return null;
		}
	}

	public virtual void setStart(Vector3 startPoint, Transform lookPoint){
		setPotiton(startPoint);
		setRotate(lookPoint);
	}

	public virtual void setMoveSpeed(long speed){
		moveSpeed = speed;
	}

	public virtual void setRotateSpeed(long speed){
		rotateSpeed = speed;
	}
	public virtual int Distance(Vector3 startPoint, Vector3 targetPoint){
		return ((int)(startPoint - targetPoint).magnitude);
	}

	public virtual IEnumerator startAnimation(Vector3 startPoint, Vector3 endPoint, Transform target, Vector3 targetEndPoint){
		yield return StartCoroutine(MoveTo(startPoint, endPoint, target));
	}

	/// <summary>
	/// Both flags are raised before either coroutine starts, so a caller that waits on them cannot
	/// pass before the shot begins. The shared lookPoint is moved to lookAt for each shot.
	/// </summary>
	public virtual IEnumerator animationScene(Vector3 startPoint, Vector3 endPoint, Vector3 lookAt, Vector3 lookAtEnd){
		animating = true;
		cameraRotating = true;
		lookPoint.position = lookAt;
		setStart(startPoint, lookPoint);
		// The position move runs in parallel and only the look-point move is awaited here, so
		// callers wait on both flags.
		StartCoroutine(startAnimation(startPoint, endPoint, lookPoint, lookAtEnd));
		yield return StartCoroutine(CameraMoveTo(lookAt, lookAtEnd, lookPoint));
	}

	public virtual IEnumerator filming(){		
		// Each shot is started and then awaited through the animating and cameraRotating flags.
		// Caption changes, messages to the "enemya" and "player9" objects and timed pauses come
		// between shots.
		StartCoroutine(animationScene(new Vector3(1000, 1, 1700), new Vector3(1000, 1, 1600), new Vector3(1000, 1, 1700), new Vector3(1000, 1, 1700)));

		yield return new WaitForSeconds(10);
		scene.fadeOut();
		while(animating || cameraRotating){
			yield return null;
		}
		scene.setSummary2();
		StartCoroutine(animationScene(new Vector3(1000, 1, 1600), new Vector3(1000, 1, 1600), new Vector3(1000, 1, 1700), new Vector3(1000, 100, 1700)));
		while(animating || cameraRotating){
			yield return null;
		}

		StartCoroutine(animationScene(new Vector3(1000, 270, 1750), new Vector3(1000, 270, 1750), new Vector3(1000, 120, 1600), new Vector3(1000, 290, 1600)));

		yield return new WaitForSeconds(4);
		scene.fadeOut();
		while(animating || cameraRotating){
			yield return null;
		}

		GameObject.Find("enemya").SendMessage("plasmaStart");
		StartCoroutine(animationScene(new Vector3(1000, 250, 1500), new Vector3(1000, 250, 1500), new Vector3(1000, 260, 1750), new Vector3(1000, 260, 1750)));
		while(animating || cameraRotating){
			yield return null;
		}
		yield return new WaitForSeconds(6);
		GameObject.Find("enemya").SendMessage("plasmaStop");

		StartCoroutine(animationScene(new Vector3(850, 310, 1800), new Vector3(850, 310, 1800), new Vector3(1000, 0, 1000), new Vector3(1000, 0, 1000)));

		while(animating || cameraRotating){
			yield return null;
		}

		yield return new WaitForSeconds(7);
		StartCoroutine(animationScene(new Vector3(1000, 250, 1570),new Vector3(1000, 250, 1570), new Vector3(1000, 260, 1750), new Vector3(1000, 260, 1750)));

		while(animating || cameraRotating){
			yield return null;
		}

		yield return new WaitForSeconds(2);
		scene.setSummary3();
		yield return new WaitForSeconds(2);

		StartCoroutine(animationScene(new Vector3(900, 77, 800), new Vector3(900, 77, 800), new Vector3(900, 77, 1000), new Vector3(900, 77, 1000)));
		while(animating || cameraRotating){
			yield return null;
		}

		yield return new WaitForSeconds(4);
		StartCoroutine(animationScene(new Vector3(900, 77, 800), new Vector3(900, 77, 798), new Vector3(900, 77, 1000), new Vector3(900, 77, 1000)));
		while(animating || cameraRotating){
			yield return null;
		}

		scene.fadeOut();
		GameObject.Find("player9").SendMessage("action");
		StartCoroutine(animationScene(new Vector3(900, 78, 805), new Vector3(900, 78, 807), new Vector3(900, 78, 0), new Vector3(900, 78, 0)));

		// Lets the last shot play for 8 seconds, then fades to the texture and waits 6 more
		// seconds so the fade completes before Start loads the next level.
		yield return new WaitForSeconds(8);
		fadeOut();

		yield return new WaitForSeconds(6);
		Debug.Log("filmed");
		filmed = true;
	}

	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.3f;
	public int drawDepth = -1000;
	private float alpha = 1.0f;
	private int fadeDir = -1;
	private float vol;

	/// <summary>
	/// alpha starts at 1 with fadeDir -1, so at 0.3 per second the full-screen texture fades from
	/// opaque to clear in about 3.3 seconds, and fadeOut reverses this. Unity can call OnGUI more
	/// than once per frame, so the step is applied per call.
	/// </summary>
	public void OnGUI(){
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
		
		Color guiColor = GUI.color;
		guiColor.a = alpha;
		GUI.color = guiColor;
		GUI.depth = drawDepth;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);

		// vol stays 0 until fadeOut, after which the audio volume drops by 0.0015 per call.
		audio.volume = audio.volume - vol;
	}
	
	public virtual void fadeIn(){
		fadeDir = -1;
	}
	
	/// <summary>
	/// Here fadeOut makes the overlay opaque, the reverse of scene.fadeOut.
	/// </summary>
	public virtual void fadeOut(){
		fadeDir = 1;
		vol = 0.0015f;
	}
	
	public long moveSpeed;
	public long rotateSpeed;
	public bool animating;
	public bool cameraRotating;
	public Transform lookPoint;
	public bool filmed;
	public scene scene;
}

[System.Serializable]
public class scene : MonoBehaviour {

	/// <summary>
	/// Hides all three captions, then shows the first.
	/// </summary>
	public virtual void Start (){
		var color1 = summary1.color;
		color1.a = 0;
		summary1.color = color1;

		var color2 = summary2.color;
		color2.a = 0;
		summary2.color = color2;

		var color3 = summary3.color;
		color3.a = 0;
		summary3.color = color3;
	 
		setSummary1();
	}

	public GUITexture summary1;
	public GUITexture summary2;
	public GUITexture summary3;

	/// <summary>
	/// In scene, fadeIn raises alpha so the selected caption appears. alpha is shared, so a newly
	/// selected caption starts from the alpha the previous one reached. The previous caption keeps
	/// its last alpha, because Update only changes the current texture.
	/// </summary>
	public virtual void setSummary1(){
		fadeOutTexture = summary1;
		fadeIn();
	}

	public virtual void setSummary2(){
		fadeOutTexture = summary2;
		fadeIn();
	}

	public virtual void setSummary3(){
		fadeOutTexture = summary3;
		fadeIn();
	}

	public GUITexture fadeOutTexture;
	public float fadeSpeed = 0.5f;
	public int drawDepth = -1000;
	private float alpha = 1.0f;
	private int fadeDir = 1;
	
	/// <summary>
	/// Alpha moves at 0.5 per second, so a full fade takes 2 seconds. Because it starts at 1 with
	/// fadeDir 1, the first caption shows fully on the first frame.
	/// </summary>
	public virtual void Update(){
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);

		// Resizes the caption to the screen and centres its inset on the origin, x first and then
		// y.
		Rect inset = fadeOutTexture.pixelInset;
		inset.width = Screen.width;
		inset.height = Screen.height;
		inset.center = new Vector2(0, inset.center.y);
		inset.center = new Vector2(inset.center.x, 0);
		fadeOutTexture.pixelInset = inset;
		Color textureColor = fadeOutTexture.color;
		textureColor.a = alpha;
		fadeOutTexture.color = textureColor;
	}
	
	public virtual void fadeIn(){
		fadeDir = 1;
	}
	
	public virtual void fadeOut(){
		fadeDir = -1;
	}
}

[System.Serializable]
public class MapObjectDestroy : MonoBehaviour {

	public virtual void Start () {
	
	}

	public virtual void Update () {
	
	}

	/// <summary>
	/// Removes this object when an object tagged "enemy_bullet" hits it.
	/// </summary>
	public virtual void OnCollisionEnter ( Collision collision  )  {
		if (collision.gameObject.tag == "enemy_bullet") Destroy(gameObject);
	}
}
