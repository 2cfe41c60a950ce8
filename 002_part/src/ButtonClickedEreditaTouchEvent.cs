using System;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Tells single, double and long taps apart by counting presses and timing them, and fires an idle
/// animation after 8 seconds with no touch activity.
/// </summary>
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
		// Fixed screen-space circle with radius 40; in the shown code neither field is read.
		origineTasca = new UnityEngine.Vector2((float) 384, (float) 344);
		raggioTasca = (float) 40;
		// Guards the meteo and karate coroutines so a second tap cannot start one while one is
		// already running.
		controller = (bool) true;
	}
	
	public override void AfterStart ()
	{
		// Delays the first idle animation: with the 8-second check in Update, StandBy first fires
		// about 58 seconds after start.
		standByTime = ((float) UnityEngine.Time.time + (float) 50);
	}

	public override void action ()
	{
		standByTime = (float) UnityEngine.Time.time;
		if ((int)numberOfClick == 1) 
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
		standByTime = (float) UnityEngine.Time.time;
		if ((int)numberOfClick == 1) 
		{
			// Waits 0.4 s before deciding; a second press in that window raises numberOfClick to
			// 2, so action runs TouchDoppio instead of TouchSingolo.
			this.StartCoroutine(this.waitAction());
		}
	}

	public virtual IEnumerator  waitAction ()
	{
		standByTime = (float) UnityEngine.Time.time;
		yield return (WaitForSeconds) new UnityEngine.WaitForSeconds((float) 0.4f);
		this.action();
	}

	public override void  pressIn ()
	{
		// With no touch, positionTouch keeps the previous touch, so the raycast reuses that older
		// point.
		if (UnityEngine.Input.touchCount > 0) 
		{
			positionTouch = (UnityEngine.Vector2) UnityEngine.Input.GetTouch(0).position;
		}
		UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
		// Layer mask 256 is bit 8, so only colliders on layer 8 within 1000 units are hit.
		UnityEngine.Physics.Raycast((UnityEngine.Ray) UnityEngine.Camera.mainCamera.ScreenPointToRay((UnityEngine.Vector3) positionTouch), out hit, (float) 1000f, (int) 256);
		// A press on "menu" opens the menu and does not count as a click, so it never turns into a
		// single, double or long tap.
		if (((UnityEngine.Object)(UnityEngine.Component)hit.collider != (UnityEngine.Object)null) && ((UnityEngine.GameObject)((UnityEngine.Component)hit.collider).gameObject).name == "menu") 
		{
			this.OpenMenu();
		}
		else 
		{
			if ((UnityEngine.Object)(UnityEngine.Component)hit.collider != (UnityEngine.Object)null && ((UnityEngine.GameObject)((UnityEngine.Component)hit.collider).gameObject).name == "videoSwipe") 
			{
				SwipeControllerEreditaTouchEvent sc = (SwipeControllerEreditaTouchEvent)(object)((UnityEngine.Component)this).gameObject.GetComponent(typeof(SwipeControllerEreditaTouchEvent)) as SwipeControllerEreditaTouchEvent;
				sc.GancioTouch();
			}
			standByTime = (float) UnityEngine.Time.time;
			// The first press records its time for the long-tap check in Update; any further press
			// before release marks a double tap.
			if ((int)numberOfClick == 0) 
			{
				numberOfClick = (int) 1;
				oldTimeTouch = (float) UnityEngine.Time.time;
			}
			else 
			{
				numberOfClick = (int) 2;
			}
		}
	}

	public override void  releaseIn ()
	{
		// Releasing resets the count, so a long tap only fires while the first press is held.
		numberOfClick = (int) 0;
		standByTime = (float) UnityEngine.Time.time;
	}

	public virtual void Update ()
	{
		// Fires once the first press has been held longer than 0.8 s; TouchProlungato resets the
		// count, so it does not repeat every frame.
		if ((int)numberOfClick == 1 && !((bool) ((float) UnityEngine.Time.time - (float) oldTimeTouch <= (float) 0.8f))) 
		{
			this.TouchProlungato();
		}
		// After 8 s with no touch activity; StandBy resets standByTime, so the idle animation
		// repeats about every 8 s.
		if (!((bool) ((float) UnityEngine.Time.time - (float) standByTime <= (float) 8))) 
		{
			this.StandBy();
		}
	}

	public virtual void SetStandByTime (float newTime)
	{
		standByTime = (float) newTime;
	}

	public virtual void StandBy ()
	{
		standByTime = (float) UnityEngine.Time.time;
		gestoreAnimazioniBaz.StandBy();
	}

	public virtual void TouchSingolo ()
	{
		standByTime = (float) UnityEngine.Time.time;
		// Reset before raycasting so a late press after the 0.4 s wait starts a new gesture.
		numberOfClick = (int) 0;
		string nomeHit = (string) null;
		UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
		UnityEngine.Physics.Raycast((UnityEngine.Ray) UnityEngine.Camera.mainCamera.ScreenPointToRay((UnityEngine.Vector3) positionTouch), out hit, (float) 1000f, (int) 256);
		if ((UnityEngine.Object)(UnityEngine.Component)hit.collider != (UnityEngine.Object)null) 
		{
			nomeHit = (string) ((UnityEngine.GameObject)((UnityEngine.Component)hit.collider).gameObject).name;
		}
		if (nomeHit == "miniApp") 
		{
			this.StartApp();
		}
		else 
		{
			// A single tap on "videoSwipe" is left to the swipe controller, which pressIn already
			// notified.
			if (nomeHit == "videoSwipe") 
			{
				return ;
			}
			gestoreAnimazioniBaz.TouchSingolo((string) nomeHit);
		}
	}

	public virtual void TouchDoppio ()
	{
		standByTime = (float) UnityEngine.Time.time;
		string nomeHit = (string) null;
		UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
		UnityEngine.Physics.Raycast((UnityEngine.Ray) UnityEngine.Camera.mainCamera.ScreenPointToRay((UnityEngine.Vector3) positionTouch), out hit, (float) 1000f, (int) 256);
		if ((UnityEngine.Object)(UnityEngine.Component)hit.collider != (UnityEngine.Object)null) 
		{
			nomeHit = (string) ((UnityEngine.GameObject)((UnityEngine.Component)hit.collider).gameObject).name;
		}
		numberOfClick = (int) 0;
		gestoreAnimazioniBaz.TouchDoppio((string) nomeHit);
	}

	public virtual void TouchProlungato ()
	{
		standByTime = (float) UnityEngine.Time.time;
		string nomeHit = (string) null;
		UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
		UnityEngine.Physics.Raycast((UnityEngine.Ray) UnityEngine.Camera.mainCamera.ScreenPointToRay((UnityEngine.Vector3) positionTouch), out hit, (float) 1000f, (int) 256);
		if ((UnityEngine.Object)(UnityEngine.Component)hit.collider != (UnityEngine.Object)null) 
		{
			nomeHit = (string) ((UnityEngine.GameObject)((UnityEngine.Component)hit.collider).gameObject).name;
		}
		gestoreAnimazioniBaz.TouchProlungato((string) nomeHit);
		numberOfClick = (int) 0;
	}

	public virtual void OpenMenu ()
	{
		if ((bool)(bool) gestoreAnimazioniBaz.CanIOpenMenu()) 
		{
			gestoreAnimazioniBaz.BloccaAnimazioni();
			UnityEngine.GameObject menuW = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(menuObject, new UnityEngine.Vector3((float) -100, (float) (float) 0, (float) (float) 0), UnityEngine.Quaternion.identity);
		}
	}

	public virtual void StartApp ()
	{
		// BloccaAnimazioni returns a name that selects the mini-app; a name not listed below
		// starts nothing.
		string nomeCanzone = (string) gestoreAnimazioniBaz.BloccaAnimazioni();
		switch (nomeCanzone)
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
		if ((bool)(bool) controller) 
		{
			controller = (bool) false;
			int random = default(int);
			float timer = default(float);
			if (UnityEngine.iPhoneSettings.internetReachability == UnityEngine.iPhoneNetworkReachability.NotReachable) 
			{
				// Offline: random is 1 or 2 and picks clip "nonconnessionerete_1" or "_2"; the
				// third argument is random + 1, so 2 or 3.
				random = (int) (Mathf.FloorToInt((float) (1.99f * UnityEngine.Random.value)) + 1);
				gestoreAnimazioniBaz.SetSpeedAnimation((float) 0.7f);
				timer = (float) gestoreAnimazioniBaz.ImpostaNextAudioAndAnimation(RuntimeServices.op_Addition("nonconnessionerete_", (object) random), (int) 25, (int) (random + 1));
			}
			else 
			{
				// Online: random is 0 or 1, e.g. Random.value 0.6 gives floor(1.194) = 1.
				random = (int) Mathf.FloorToInt((float) (1.99f * UnityEngine.Random.value));
				gestoreAnimazioniBaz.SetSpeedAnimation((float) 0.5f);
				timer = (float) gestoreAnimazioniBaz.ImpostaNextAudioAndAnimation(RuntimeServices.op_Addition("connessionerete_", (object) random), (int) 25, (int) random);
				yield return (WaitForSeconds) new UnityEngine.WaitForSeconds((float) 2);
				UnityEngine.GameObject tastiera = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(tastieraPrefab, new UnityEngine.Vector3((float) 0f, (float) (float) 0, (float) (float) 0), UnityEngine.Quaternion.identity);
			}
			// Keeps the guard closed for 3 more seconds so repeated taps cannot restart the
			// weather sequence.
			yield return (WaitForSeconds) new UnityEngine.WaitForSeconds((float) 3);
			controller = (bool) true;
		}
	}

	public virtual void StartSveglia ()
	{
		if ((UnityEngine.Object)UnityEngine.GameObject.Find("SvegliaAll(Clone)") == (UnityEngine.Object)null) 
		{
			UnityEngine.GameObject pannello = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(pannelloSvegliaPrefab, new UnityEngine.Vector3((float) 0f, (float) (float) 0, (float) (float) 0), UnityEngine.Quaternion.identity);
		}
	}

	public virtual IEnumerator StartKarate ()
	{
		if ((bool)(bool) controller) 
		{
			controller = (bool) false;
			// Only the unlock flag is checked; with it unset or 0, a pop-up is shown instead of
			// the game.
			if ((int) UnityEngine.PlayerPrefs.GetInt("PuntataUnlock5") == 0) 
			{
				yield return (WaitForSeconds) new UnityEngine.WaitForSeconds((float) 1);
				UnityEngine.GameObject tastiera = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("popUp/PopUpGioco"), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
			}
			else 
			{
				UnityEngine.GameObject.Find("baz_B_1861_2989:godzilla_low:G_godzilla").transform.localScale = new UnityEngine.Vector3((float) 0, (float) (float) 0, (float) (float) 0);
				gestoreAnimazioniBaz.ImpostaNextAudio((string) "karate_46");
				yield return (WaitForSeconds) new UnityEngine.WaitForSeconds((float) 1.5f);
				UnityEngine.GameObject baz = (UnityEngine.GameObject) UnityEngine.GameObject.Find("Baz");
				baz.animation.Play("loopCamminata");
				yield return (WaitForSeconds) new UnityEngine.WaitForSeconds((float) 0.01f);
				float timer = (float) UnityEngine.Time.time;
				while ((bool) true)
				{
					// Turns from 0° to 90° over 0.2 s, because elapsed time is multiplied by 5.
					float y = Mathf.Lerp((float) 0, (float) 90, (float) ((float) ((float) UnityEngine.Time.time - (float) timer) * 5));
					UnityEngine.Vector3 euler = (UnityEngine.Vector3) baz.transform.localEulerAngles;
					euler.y = (float) y;
					baz.transform.localEulerAngles = (UnityEngine.Vector3) euler;
					yield return (WaitForSeconds) new UnityEngine.WaitForSeconds((float) 0.01f);
					if (!((bool) ((float) ((float) ((float) UnityEngine.Time.time - (float) timer) * 5) <= 1))) 
					{
						break;
					}
				}

				yield return (WaitForSeconds) new UnityEngine.WaitForSeconds((float) 0.01f);
				timer = (float) UnityEngine.Time.time;
				while ((bool) true)
				{
					// Walks x from -0.065 to 3 over 2.5 s; Lerp clamps, so the last step lands
					// exactly on 3.
					float x = Mathf.Lerp((float) -0.065f, (float) 3, (float) ((float) ((float) ((float) UnityEngine.Time.time - (float) timer) / 2.5f)));
					UnityEngine.Vector3 pos = (UnityEngine.Vector3) baz.transform.localPosition;
					pos.x = (float) x;
					baz.transform.localPosition = (UnityEngine.Vector3) pos;
					yield return (WaitForSeconds) new UnityEngine.WaitForSeconds((float) 0.01f);
					if (!((bool) ((float) ((float) ((float) UnityEngine.Time.time - (float) timer) / 2.5f) <= 1))) 
					{
						break;
					}
				}

				// The banner, asset bundle and karate flag are all handled before the async scene
				// load begins.
				baz.animation.Stop();
				BazBanner_android.removeBanner();
				KarateBazLoad kbl = (KarateBazLoad)(object)UnityEngine.GameObject.Find("Karate(Clone)").GetComponent("KarateBazLoad") as KarateBazLoad;
				kbl.karateBazIsLoad = (bool) true;
				gestoreAnimazioniBaz.deleteAssetBundle();
				LevelLoader.LoadLevelAsyncWithLoadingScreen((string) "KarateBaz");
			}
			controller = (bool) true;
		}
	}

	public virtual void StartBazAm ()
	{
		UnityEngine.GameObject baz = (UnityEngine.GameObject) UnityEngine.GameObject.Find("Baz");
		// Starts the DJ mini-app only when the "godzilla" clip is at its start, so it cannot begin
		// while that clip plays.
		if (baz.animation["godzilla"].normalizedTime == 0) 
		{
			BazAmMiniApp bqm = (BazAmMiniApp)(object)UnityEngine.GameObject.Find("HabitatDj(Clone)").GetComponent("BazAmMiniApp") as BazAmMiniApp;
			bqm.StartCoroutine(bqm.StartAscolto());
		}
	}

	public virtual void Main ()
	{
	}
}
