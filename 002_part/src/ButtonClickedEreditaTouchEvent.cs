/*
 * Turns the press, release and click callbacks from the ButtonClicked base into single, double and
 * long touches on the Baz scene, and falls into a stand-by animation when idle. pressIn stores the
 * touch point and counts presses. clickIn waits 0.4 s through waitAction before action dispatches
 * on that count, while Update fires a long touch after 0.8 s and stand-by after 8 s without input.
 * Each touch handler raycasts the stored point and passes the hit object's name to
 * gestoreAnimazioniBaz. A touch on the miniApp object starts a habitat-specific app; StartMeteo
 * and StartKarate share the controller flag, so a new start is ignored while either one runs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ButtonClickedEreditaTouchEvent : ButtonClicked 
{
	private int numberOfClick;
	private float oldTimeTouch;
	private float standByTime;
	private UnityEngine.Vector2 origineTasca;
	private float raggioTasca;
	private UnityEngine.Vector2 positionTouch;
	private bool controller;
	public UnityEngine.GameObject menuObject;
	public GestoreAnimazioniBaz gestoreAnimazioniBaz;
	public UnityEngine.GameObject tastieraPrefab;
	public UnityEngine.GameObject pannelloSvegliaPrefab;
	public UnityEngine.GameObject sezioneVideo;
	
	public ButtonClickedEreditaTouchEvent () 
	{
		// Fixed screen-space circle with radius 40; neither field is read.
		origineTasca = new Vector2(384, 344);
		raggioTasca = 40;
		controller = true;
	}
	
	public override void AfterStart ()
	{
		// Pushes the first stand-by 50 s past the usual idle check, so Update's 8 s rule first
		// fires about 58 s after this runs.
		standByTime = Time.time + 50;
	}

	public override void action ()
	{
		standByTime = Time.time;
		// A count of 1 after the 0.4 s wait means no second press arrived; any other count,
		// including 0 after releaseIn, goes to TouchDoppio.
		if (numberOfClick == 1) 
		{
			this.TouchSingolo();
		}
		else 
		{
			this.TouchDoppio();
		}
	}

	public override void clickIn ()
	{
		standByTime = Time.time;
		if (numberOfClick == 1) 
		{
			// Only the first press of a sequence schedules the delayed dispatch; a second press
			// that raises the count to 2 is handled by that same pending call.
			this.StartCoroutine(this.waitAction());
		}
	}

	public virtual IEnumerator  waitAction ()
	{
		standByTime = Time.time;
		yield return new WaitForSeconds(0.4f);
		this.action();
	}

	public override void  pressIn ()
	{
		// With no active touch, the previous position is kept and raycast again.
		if (UnityEngine.Input.touchCount > 0) 
		{
			positionTouch = Input.GetTouch(0).position;
		}
		UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
		// Uses the same ray and layer mask as the touch handlers below; a hit on the menu object
		// opens the menu and skips click counting.
		Physics.Raycast(Camera.mainCamera.ScreenPointToRay(positionTouch), out hit, 1000f, 256);
		if (hit.collider != null && hit.collider.gameObject.name == "menu") 
		{
			this.OpenMenu();
		}
		else 
		{
			if (hit.collider != null && hit.collider.gameObject.name == "videoSwipe") 
			{
				// A press on the video swipe object still counts, but the hook on the sibling
				// swipe component runs first, and TouchSingolo later ignores this object.
				SwipeControllerEreditaTouchEvent sc = (SwipeControllerEreditaTouchEvent)gameObject.GetComponent(typeof(SwipeControllerEreditaTouchEvent));
				sc.GancioTouch();
			}
			standByTime = Time.time;
			// The count reaches 2 only if pressIn runs again before releaseIn or a handler resets
			// it to 0; oldTimeTouch marks the first press for the long-touch timer.
			if (numberOfClick == 0) 
			{
				numberOfClick = 1;
				oldTimeTouch = Time.time;
			}
			else 
			{
				numberOfClick = 2;
			}
		}
	}

	public override void  releaseIn ()
	{
		numberOfClick = 0;
		standByTime = Time.time;
	}

	public virtual void Update ()
	{
		// Long touch means the count is still 1 after 0.8 s, e.g. a press at 10.0 held past 10.8;
		// TouchProlungato resets the count, so it fires once per press.
		if (numberOfClick == 1 && !(Time.time - oldTimeTouch <= 0.8f)) 
		{
			this.TouchProlungato();
		}
		// StandBy resets standByTime, so with no input it repeats every 8 s.
		if (!(Time.time - standByTime <= 8)) 
		{
			this.StandBy();
		}
	}

	public virtual void SetStandByTime (float newTime)
	{
		standByTime = newTime;
	}

	public virtual void StandBy ()
	{
		standByTime = Time.time;
		gestoreAnimazioniBaz.StandBy();
	}

	public virtual void TouchSingolo ()
	{
		standByTime = Time.time;
		numberOfClick = 0;
		// Stays null when the ray hits nothing, and that null is passed on as the hit name.
		string nomeHit = null;
		UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
		Physics.Raycast(Camera.mainCamera.ScreenPointToRay(positionTouch), out hit, 1000f, 256);
		if (hit.collider != null) 
		{
			nomeHit = hit.collider.gameObject.name;
		}
		if (nomeHit == "miniApp") 
		{
			this.StartApp();
		}
		else 
		{
			if (nomeHit == "videoSwipe") 
			{
				return ;
			}
			gestoreAnimazioniBaz.TouchSingolo(nomeHit);
		}
	}

	public virtual void TouchDoppio ()
	{
		standByTime = Time.time;
		string nomeHit = null;
		UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
		Physics.Raycast(Camera.mainCamera.ScreenPointToRay(positionTouch), out hit, 1000f, 256);
		if (hit.collider != null) 
		{
			nomeHit = hit.collider.gameObject.name;
		}
		numberOfClick = 0;
		gestoreAnimazioniBaz.TouchDoppio(nomeHit);
	}

	public virtual void TouchProlungato ()
	{
		standByTime = Time.time;
		string nomeHit = null;
		UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
		Physics.Raycast(Camera.mainCamera.ScreenPointToRay(positionTouch), out hit, 1000f, 256);
		if (hit.collider != null) 
		{
			nomeHit = hit.collider.gameObject.name;
		}
		gestoreAnimazioniBaz.TouchProlungato(nomeHit);
		numberOfClick = 0;
	}

	public virtual void OpenMenu ()
	{
		if (gestoreAnimazioniBaz.CanIOpenMenu()) 
		{
			gestoreAnimazioniBaz.BloccaAnimazioni();
			Instantiate(menuObject, new Vector3(-100, 0, 0), Quaternion.identity);
		}
	}

	public virtual void StartApp ()
	{
		// BloccaAnimazioni returns the habitat name used to choose the mini-app; any name other
		// than the four below starts nothing.
		string nomeHabitat = gestoreAnimazioniBaz.BloccaAnimazioni();
		switch (nomeHabitat)
		{
			case "meteo": 
			{
				this.StartCoroutine(this.StartMeteo());
				break;
			}
			case "normale": 
			{
				this.StartSveglia();
				break;
			}
			case "disco": 
			{
				this.StartBazAm();
				break;
			}
			case "karate": 
			{
				this.StartCoroutine(this.StartKarate());
				break;
			}
		}
	}

	public virtual IEnumerator StartMeteo ()
	{
		// controller is shared with StartKarate; while it is false, calls to either coroutine
		// return at once.
		if (controller) 
		{
			controller = false;
			int random;
			if (UnityEngine.iPhoneSettings.internetReachability == UnityEngine.iPhoneNetworkReachability.NotReachable) 
			{
				// Random.value lies in [0,1], so 1.99 × value floors to 0 or 1; offline this picks
				// clip 1 or 2, online clip 0 or 1.
				random = Mathf.FloorToInt(1.99f * UnityEngine.Random.value) + 1;
				gestoreAnimazioniBaz.SetSpeedAnimation(0.7f);
				gestoreAnimazioniBaz.ImpostaNextAudioAndAnimation("nonconnessionerete_" + random, 25, random + 1);
			}
			else 
			{
				random = Mathf.FloorToInt(1.99f * UnityEngine.Random.value);
				gestoreAnimazioniBaz.SetSpeedAnimation(0.5f);
				gestoreAnimazioniBaz.ImpostaNextAudioAndAnimation("connessionerete_" + random, 25, random);
				yield return new WaitForSeconds(2);
				Instantiate(tastieraPrefab, new Vector3(0, 0, 0), Quaternion.identity);
			}
			// The flag comes back only after this extra 3 s, so repeated taps during the clip are
			// ignored.
			yield return new WaitForSeconds(3);
			controller = true;
		}
	}

	public virtual void StartSveglia ()
	{
		// Creation is skipped if an instance already exists, matched by its SvegliaAll clone name.
		if (GameObject.Find("SvegliaAll(Clone)") == null) 
		{
			Instantiate(pannelloSvegliaPrefab, new Vector3(0, 0, 0), Quaternion.identity);
		}
	}

	public virtual IEnumerator StartKarate ()
	{
		if (controller) 
		{
			controller = false;
			// GetInt returns 0 for a missing key, so an unset key also shows the pop-up instead of
			// starting the game.
			if ((int) UnityEngine.PlayerPrefs.GetInt("PuntataUnlock5") == 0) 
			{
				yield return new WaitForSeconds(1);
				Instantiate(Resources.Load("popUp/PopUpGioco"), Vector3.zero, Quaternion.identity);
			}
			else 
			{
				GameObject.Find("baz_B_1861_2989:godzilla_low:G_godzilla").transform.localScale = new Vector3(0, 0, 0);
				gestoreAnimazioniBaz.ImpostaNextAudio("karate_46");
				yield return new WaitForSeconds(1.5f);
				GameObject baz = GameObject.Find("Baz");
				baz.animation.Play("loopCamminata");
				yield return new WaitForSeconds(0.01f);
				float timer = Time.time;
				while (true)
				{
					// Turns Baz from 0 to 90 degrees over 0.2 s, because elapsed × 5 reaches 1 at
					// 0.2 s.
					float y = Mathf.Lerp(0, 90, (Time.time - timer) * 5);
					Vector3 euler = baz.transform.localEulerAngles;
					euler.y = y;
					baz.transform.localEulerAngles = euler;
					yield return new WaitForSeconds(0.01f);
					if (!((Time.time - timer) * 5 <= 1)) 
					{
						break;
					}
				}

				yield return new WaitForSeconds(0.01f);
				timer = Time.time;
				while (true)
				{
					// Moves Baz along x from -0.065 to 3 over 2.5 s, updating about every 0.01 s.
					float x = Mathf.Lerp(-0.065f, 3, (Time.time - timer) / 2.5f);
					Vector3 pos = baz.transform.localPosition;
					pos.x = x;
					baz.transform.localPosition = pos;
					yield return new WaitForSeconds(0.01f);
					if (!((Time.time - timer) / 2.5f <= 1)) 
					{
						break;
					}
				}

				baz.animation.Stop();
				BazBanner_android.removeBanner();
				// Karate(Clone) is the instance that CreateKarateController spawns; if it is
				// absent, Find returns null and this line throws.
				KarateBazLoad kbl = (KarateBazLoad)GameObject.Find("Karate(Clone)").GetComponent("KarateBazLoad");
				kbl.karateBazIsLoad = true;
				gestoreAnimazioniBaz.deleteAssetBundle();
				LevelLoader.LoadLevelAsyncWithLoadingScreen("KarateBaz");
			}
			controller = true;
		}
	}

	public virtual void StartBazAm ()
	{
		GameObject baz = GameObject.Find("Baz");
		// Listening starts only while the godzilla clip is at its start.
		if (baz.animation["godzilla"].normalizedTime == 0) 
		{
			BazAmMiniApp bazAm = (BazAmMiniApp)GameObject.Find("HabitatDj(Clone)").GetComponent("BazAmMiniApp");
			bazAm.StartCoroutine(bazAm.StartAscolto());
		}
	}

	public virtual void Main ()
	{
	}
}
