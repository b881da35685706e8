/*
 * Plays a scripted ending cutscene and then loads the "Gameclear" scene. Start locks the cursor,
 * launches filming and waits until it sets filmed. filming runs three camera shots through
 * animationScene, polling animating and cameraRotating until MoveTo and CameraMoveTo clear them,
 * and switches particles, animator flags and enemy renderers between shots. OnGUI draws a
 * full-screen texture whose alpha follows fadeDir, and fadeOut also makes it start lowering the
 * audio volume. Fire1 or Return skips ahead through moveGame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class end_camera : MonoBehaviour {

	public SkinnedMeshRenderer[] e_m;

	public Texture2D fadeOutTexture;

	public float fadeSpeed=1.0f;

	public int drawDepth=-1000;

	/// <summary>
	/// Starts opaque, so with fadeDir at -1 the scene fades in from the texture.
	/// </summary>
	private float alpha=1.0f;

	private int fadeDir=-1;

	public long moveSpeed;

	public long rotateSpeed;

	public bool animating;

	public bool cameraRotating;

	public Transform lookPoint;

	public bool filmed;

	public scene scene;

	public IEnumerator Start()

	{

		Screen.lockCursor=true;

		Screen.showCursor=false;

		filmed=false;

		setMoveSpeed(10);

		setRotateSpeed(10);
		animating=false;

		cameraRotating=false;

		lookPoint=GameObject.Find("scene1").transform;

		StartCoroutine(filming());

		while(filmed==false){

			yield return null;

		}

		Application.LoadLevel("Gameclear");

	}

	public void Update()

	{

		if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Return)){

			// Each press starts another moveGame coroutine, so repeated presses stack fades and
			// level loads.
			StartCoroutine(moveGame());

		}

	}

	public IEnumerator moveGame()

	{
		fadeOut ();
		yield return new WaitForSeconds(6);
		Application.LoadLevel("Gameclear");

	}

	public virtual void setRotate(Transform target){
		transform.LookAt (target);
	}

	public virtual void setPotiton(Vector3 target){

		transform.position = target;

	}

	public virtual IEnumerator MoveTo(Vector3 startPoint ,Vector3 target,Transform lookTarget) {
		// Distance truncates to int, so the loop ends once the camera is less than one unit from
		// target.
		var length = Distance(startPoint ,target);
		while(true){

			var vec = target-transform.position;

			setRotate(lookTarget);

			//移動終了.
			if (Distance(transform.position,target) == 0){
				setPotiton(target);
				animating = false;

				yield break;
			}

			// The last factor is total over remaining distance, so the step grows as the camera
			// nears target. With moveSpeed 10, length 10 and 5 left, the step is vec times
			// deltaTime times 0.1 times 2. The zero check above runs first, so the division never
			// hits zero.
			transform.Translate(vec*Time.deltaTime*(moveSpeed/100f)*(length/(float)(Distance(transform.position,target))), Space.World);
			yield return null;//1フレーム待機

		}
	}

	//アニメーション視点移動
	public virtual IEnumerator CameraMoveTo(Vector3 startPoint ,Vector3 target,Transform lookTarget) {
		
		var vec = target-startPoint;

		while(true){

			setRotate(lookTarget);

			// The move happens before the distance check, so lookTarget always moves at least one
			// frame. It moves in its own local space. Shot one moves (0,4,0) at rotateSpeed 10,
			// which is 0.4 units a second, and stops within 0.5.
			lookTarget.Translate(vec*Time.deltaTime*(rotateSpeed/100f));

			//移動終了.
			if (Distance(lookTarget.position,target) < 0.5 ){
				cameraRotating=false;
				yield break;
			}

			yield return null;//1フレーム待機

		}
	}

	public virtual void setStart(Vector3 startPoint,Transform lookPoint){

		setPotiton(startPoint);
		setRotate(lookPoint);

	}

	public virtual void setMoveSpeed(long speed){
		moveSpeed=speed;
	}

	public virtual void setRotateSpeed(long speed){
		rotateSpeed=speed;

	}

	public virtual int Distance(Vector3 startPoint,Vector3 targetPoint)
	{
		// Truncates toward zero, so 0.9 gives 0.
		return (int)(startPoint-targetPoint).magnitude;

	}

	//カメラ視点移動の排他実装用
	public virtual IEnumerator startAnimation(Vector3 startPoint ,Vector3 endPoint,Transform target,Vector3 targetEndPoint)
	{
		yield return StartCoroutine (MoveTo(startPoint,endPoint,target));
	}

	public virtual IEnumerator animationScene(Vector3 startPoint ,Vector3 endPoint, Vector3 lookAt, Vector3 lookAtEnd) {

		animating = true;

		cameraRotating = true;

		lookPoint.position=lookAt;

		setStart(startPoint,lookPoint);

		// Runs alongside CameraMoveTo. Each clears its own flag when it ends.
		StartCoroutine(startAnimation(startPoint ,endPoint,lookPoint,lookAtEnd));

		yield return StartCoroutine (CameraMoveTo(lookAt,lookAtEnd,lookPoint));

	}

	public virtual IEnumerator filming()
	{	
		GameObject p_b=GameObject.Find ("player_last");

		GameObject e_b=GameObject.Find ("enemy_last");

		Animator p_a = (Animator)p_b.GetComponent (typeof(Animator));

		Animator e_a = (Animator)e_b.GetComponent (typeof(Animator));

		ParticleSystem particle = (ParticleSystem)e_b.GetComponent (typeof(ParticleSystem));

		particle.Stop ();

		// Start and end are the same here, so MoveTo finishes on its first frame and only the look
		// point moves.
		StartCoroutine(animationScene (new Vector3(1151.0f,2.0f,820.0f),new Vector3(1151.0f,2.0f,820.0f),new Vector3(1155.0f,0.0f,819.0f),new Vector3(1155.0f,4.0f,819.0f)));

		while(animating || cameraRotating)

		{

			yield return null;

		}

		particle.Play ();

		p_a.SetBool ("last", true);

		e_a.SetBool ("last", true);

		StartCoroutine (animationScene (new Vector3 (1153.0f, 2.0f, 824.0f), new Vector3 (1153.0f, 2.0f, 824.0f), new Vector3 (1150.0f, 23.2f, 740.0f), new Vector3 (1150.0f, 23.2f, 740.0f)));

		while(animating || cameraRotating)

		{

			yield return null;

		}

		yield return new WaitForSeconds (9);

		// e_m needs at least two entries.
		e_m[0].enabled = false;
		e_m[1].enabled = false;

		yield return new WaitForSeconds (6);

		StartCoroutine(animationScene (new Vector3(1155.0f,2.0f,809.0f),new Vector3(1155.0f,2.0f,816.0f),new Vector3(1155.0f,2.0f,819.0f),new Vector3(1155.0f,2.0f,819.0f)));

		while(animating || cameraRotating)

		{

			yield return null;

		}
		fadeOut();
		yield return new WaitForSeconds (6);
		Debug.Log ("filmed");
		filmed = true;


	}

	//フレードOUTとかフェードさせたいときはOnguiを使う必要がある
	public void OnGUI()
	{

		// alpha is clamped to 0..1 after each step, so the fade stops when fully opaque or clear.
		alpha += fadeDir * fadeSpeed * Time.deltaTime;

		alpha = Mathf.Clamp01(alpha);

		Color newColor = GUI.color;
		newColor.a = alpha;
		GUI.color = newColor;

		GUI.depth = drawDepth;

		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
		// vol is 0 until fadeOut runs. After that, the volume drops by 0.0015 on each OnGUI call.
		this.audio.volume  -= vol;
	}

	public virtual void fadeIn()

	{
		fadeDir=-1;
	}

	private float vol;

	public virtual void fadeOut()

	{

		fadeDir=1;
		fadeSpeed=0.3f;
		vol=0.0015f;

	}
}
