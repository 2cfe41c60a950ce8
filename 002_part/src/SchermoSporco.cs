/*
 * Runs a screen-wiping minigame that blocks the rest of the game. Start pauses time, switches off
 * the controller, touch trail and Baz animations, plays a random clip and builds an alpha mask
 * from a dust texture. Each moving touch clears a disc of the mask and moves the rag. Past LIMIT,
 * Update restores what Start switched off and destroys the parent.
 */
using System;
using UnityEngine;

[Serializable]
public class SchermoSporco : MonoBehaviour
{
	
	public SchermoSporco()
	{
		blackSize = 25;
		disturbSeconds = 5;
		LIMIT = 150000;
		limiteSinistro = 0.37f;
		limiteSu = -0.5f;
	}
	
	static SchermoSporco()
	{
	}
	
	public virtual void Start()
	{
		Time.timeScale = 0;
		controller = GameObject.Find("Controller");
		controller.active = false;
		// Random.value lies in [0,1], so the index runs from 0 to 5; the 5.99 factor stops a value
		// of 1 from giving 6.
		int index = Mathf.FloorToInt(5.99f * UnityEngine.Random.value);
		AssetBundle bz = (GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz).assetBundle;
		source.clip = (AudioClip)bz.Load("audio/Schermo_Sporco/schermosporco_" + index);
		source.Play();
		go = gameObject;
		t = transform;
		trace = GameObject.Find("TouchParticle");
		trace.active = false;
		straccio.active = false;
		(GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz).BloccaAnimazioni();
		Texture2D pollution = (Texture2D)Resources.Load("polvere_culling", typeof(Texture2D));
		SchermoSporco.pollutionPixels = pollution.GetPixels(0, 0, pollution.width, pollution.height, 0);
		SchermoSporco.blackBlock = new Color[this.blackSize * this.blackSize];
		// Builds the brush stamp. Integer halving gives a size of 12 for blackSize 25, and cells
		// farther than 12 from (12,12) get alpha 1, while cells inside keep alpha 0. For example,
		// (0,0) is opaque and (12,12) stays transparent.
		for (int i = 0; i < this.blackSize * this.blackSize; i++)
		{
			float size = this.blackSize / 2;
			int y = i / this.blackSize;
			int x = i % this.blackSize;
			if ((!((((y - size) * (y - size))) + (((x - size) * (x - size))) <= ((this.blackSize / 2) * (this.blackSize / 2)))))
			{
				SchermoSporco.blackBlock[i] = new Color(0, 0, 0, 1);
			}
		}
		Texture diff = renderer.material.mainTexture;
		this.maskTexture = new Texture2D(diff.width, diff.height, TextureFormat.Alpha8, false);
		// pollutionPixels must supply width*height colours for the main texture's size, because
		// the mask is sized from that texture.
		this.maskTexture.SetPixels(0, 0, diff.width, diff.height, SchermoSporco.pollutionPixels, 0);
		this.maskTexture.Apply();
		renderer.material.SetTexture("_Mask", this.maskTexture);
	}
	
	public virtual void Update()
	{
		if ((Input.touchCount > 0))
		{
			straccio.active = true;
			int touchNumber = 0;
			if ((Input.GetTouch(touchNumber).phase == TouchPhase.Moved))
			{
				Vector2 pos = Input.GetTouch(touchNumber).position;
				float heigh = this.maskTexture.height;
				// Maps screen pixels to mask pixels, with the mask spanning the screen height and
				// centred horizontally. Example: a 1024x768 screen and a 512-high mask give ratio
				// 1.5 and offset 128. A touch at (640,384) then yields startX 297 and startY 244.
				float ratio = Screen.height / heigh;
				float ofsset = (Screen.width - Screen.height) / 2;
				int startX = ((int)((((pos.x - ofsset) / ratio) - (this.blackSize / 2) - 32)));
				int startY = ((int)(((pos.y / ratio) - (this.blackSize / 2))));
				// Clamping keeps the whole 25x25 block inside the mask, so the block reads and
				// writes stay in range.
				if ((startX > (this.maskTexture.width - this.blackSize)))
				{
					startX = (this.maskTexture.width - this.blackSize);
				}
				if ((startY > (this.maskTexture.height - this.blackSize)))
				{
					startY = (this.maskTexture.height - this.blackSize);
				}
				if ((startX < 0))
				{
					startX = 0;
				}
				if ((startY < 0))
				{
					startY = 0;
				}
				Color[] blackPixels = this.maskTexture.GetPixels(startX, startY, this.blackSize, this.blackSize, 0);
				for (int i = 0; i < this.blackSize * this.blackSize; i++)
				{
					// Multiplying by the stamp zeroes alpha inside the disc and leaves the corners
					// unchanged, so wiping never brings dust back.
					blackPixels[i].a *= SchermoSporco.blackBlock[i].a;
				}
				// Every moved frame counts as 625 pixels, even over areas that are already clean.
				// LIMIT 150000 is therefore passed on the 241st moved frame.
				numDirtyPixels += this.blackSize * this.blackSize;
				this.maskTexture.SetPixels(startX, startY, this.blackSize, this.blackSize, blackPixels, 0);
				this.maskTexture.Apply();
			}
			float new_x = -2 * (Input.GetTouch(0).position.x - (Screen.width / 2)) * limiteSinistro / Screen.width;
			float new_y = 2 * (Input.GetTouch(0).position.y - (Screen.height / 2)) * limiteSu / Screen.height;
			straccio.transform.localPosition = new Vector3(new_x, -0.5f, new_y);
		}
		else
		{
			straccio.active = false;
		}
		if ((numDirtyPixels > LIMIT))
		{
			controller.active = true;
			(Camera.mainCamera.GetComponent("TouchDelegate") as TouchDelegate).Start();
			Time.timeScale = 1;
			(GameObject.Find("Baz").GetComponent("GestoreAnimazioniBaz") as GestoreAnimazioniBaz).AbilitaAnimazioni();
			trace.active = true;
			Destroy(transform.parent.gameObject);
		}
	}
	
	public virtual void Main()
	{
	}
	[NonSerialized]
	public static Color[] pollutionPixels;
	[NonSerialized]
	public static Color[] whiteBlockChocolate;
	[NonSerialized]
	public static Color[] blackBlock;
	private GameObject go;
	private Transform t;
	private Texture2D maskTexture;
	private int blackSize;
	private float lastSoundPlayTime;
	public AudioSource source;
	public float disturbSeconds;
	private GameObject trace;
	private float numDirtyPixels;
	private GameObject controller;
	private int LIMIT;
	private float limiteSinistro;
	private float limiteSu;
	public GameObject straccio;
}
