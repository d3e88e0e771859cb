/*
 * Drives a first-person weapon of one of four kinds picked by GunType: machine gun, grenade
 * launcher, shotgun or knife. Awake and Start find the player, look and weapon-manager objects by
 * tag, store the hip pose, field of view and camera rotation, then run the chosen kind's setup.
 * Each unpaused frame, Update eases the aim pose, reads two on-screen touch zones, applies camera
 * recoil and runs the kind's held-fire step; LateUpdate then turns the touch flags into shots and
 * reloads. Shots, reloads, muzzle flash and recoil run as coroutines that share isReload, aimed,
 * canAim, noBullets, nextFireTime and lastShot. Fire_Btn_Pc maps the Fire1 button and the r key
 * onto the same actions.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// RequireComponent guarantees the AudioSource that the audio property plays for every shot and
/// reload sound.
/// </summary>
[System.Serializable]
[AddComponentMenu("FPS system/Weapon System/WeaponScript")]
[RequireComponent(typeof(AudioSource))]

public class WeaponScript : MonoBehaviour
{

	/// <summary>
	/// Aiming reads this each frame; running, every reload and both weapon-change methods set it
	/// back to false.
	/// </summary>
	public bool aimed;
	/// <summary>
	/// Rebuilt each frame by Fire_Btn_Mobile or Fire_Btn_Pc from the held button, and only when
	/// singleFire is false; the held-fire steps in Update read the value set in the previous
	/// frame's LateUpdate.
	/// </summary>
	public bool fire;
	public bool canAim; // возможность прицеливания
	/// <summary>
	/// Set by the reload coroutines for their whole wait; while true, no shot or new reload starts.
	/// </summary>
	public bool isReload; // перезарядка
	/// <summary>
	/// Raised when a shot empties the clip while spare clips remain, and cleared when the reload
	/// finishes.
	/// </summary>
	public bool noBullets; // нет пуль
	/// <summary>
	/// When true, each shot kicks the camera and Update eases the camera toward that kick every
	/// frame.
	/// </summary>
	public bool Recoil;
	/// <summary>
	/// Required by every fire path; setup and selectWeapon set it, and deselectWeapon clears it.
	/// </summary>
	public bool canFire;
	/// <summary>
	/// True means one shot per press, through the button-down branches; false means a held button
	/// sets fire for repeated shots.
	/// </summary>
	public bool singleFire; // одиночный выстрел
	private FPScontroller motor;
	private GameObject player;
	private CharacterController controller;
	private FPSMouseLook mouseLook;
	private WalkSway walkSway;
	/// <summary>
	/// Walk-sway strength taken from WalkSway in Start, so Aiming can put it back after aiming
	/// lowers it.
	/// </summary>
	private float defaultBobbingAmount; // эффект дрожания экрана при передвижении
	private GameObject managerObject;
	/// <summary>
	/// Selects which setup, held-fire and fire methods run; each dispatch below matches exactly one
	/// of the four values.
	/// </summary>
	public gunType GunType;
	public enum gunType
	{
		MACHINE_GUN,
		GRENADE_LAUNCHER,
		SHOTGUN,
		KNIFE
	}
	public bool FlashLight;
	public string weaponName = string.Empty;
	
	/// <summary>
	/// Aim pose settings. smoothTime divides the frame time in the lerps, so a larger value means
	/// slower easing.
	/// </summary>
	[System.Serializable]
	public class AimVariables
	{
		public Vector3 aimPosition = Vector3.zero; // позиция оружия при прицеливании
		public float smoothTime = 5; // сглаживание прицеливания
		public float toFov = 45; // фокус
		public float aimBobbingAmount; // эффект дрожания экрана при прицеливании
		public bool playAnimation; // анимация прицеливания
		public JoystickSingle button1; // кнопка анимации
	}

	public AimVariables Aim;
	
	/// <summary>
	/// defaultFov and defaultPosition are captured once in Start; currentFov and currentPosition
	/// are the targets Aiming picks every frame.
	/// </summary>
	private float defaultFov; // fov по умолчанию
	private Vector3 defaultPosition; // позиция оружия по умолчанию
	private float currentFov;
	private Vector3 currentPosition;
	
	/// <summary>
	/// Spawn point for bullets and projectiles. firePointSetup moves it to the screen centre, and
	/// each pellet or round briefly overwrites its rotation before the old rotation is put back.
	/// </summary>
	public Transform firePoint;
	
	/// <summary>
	/// Shotgun settings. One shot spawns fractions pellets but spends one round of bulletsLeft;
	/// clips counts spare clips.
	/// </summary>
	[Serializable]
	public class shotGun
	{ 
		public Transform bullet; // пуля
		public int fractions = 5; // количество сегментов пучка
		public float errorAngle = 3; // разброс пуль
		public float fireRate = 1; // частота стрельбы
		public float reloadTime = 2; // время перезарядки
		public AudioClip fireSound; // звук стрельбы
		public AudioClip reloadSound; // звук перезарядки
		public int bulletsPerClip = 40; // пуль в обойме
		public int bulletsLeft; // количество патронов
		public int clips = 15; // количество обойм
		public ParticleEmitter smoke; // дым
	}

	public shotGun ShotGun;

	/// <summary>
	/// Grenade launcher settings. It has no clips: ammoCount is the whole supply, and reloadTime is
	/// also the minimum gap between launches.
	/// </summary>
	[Serializable]
	public class GrenadeLauncher
	{
		public Rigidbody projectile; // снаряд
		public AudioClip fireSound; // звук стрельбы
		public AudioClip reloadSound; // звук перезарядки
		public float initialSpeed = 20f; // начальная скорость снаряда
		/// <summary>
		/// Above zero, the animation, recoil and reload start first, and the projectile leaves
		/// after this many seconds.
		/// </summary>
		public float shotDelay; // задержка между моментом выбора стрельбы, и собственно, выстрелом
		public float waitBeforeReload = 0.5f; // время перед перезарядкой
		public float reloadTime = 0.5f; // время перезарядки
		public int ammoCount = 20; // amunition counter

	}

	public GrenadeLauncher grenadeLauncher;


	
	/// <summary>
	/// Time of the latest shot. Starting at -10 lets the knife strike at once, because its cooldown
	/// test compares Time.time with lastShot plus fireRate.
	/// </summary>
	private float lastShot = -10.0f; // последняя стрельба

	/// <summary>
	/// Machine gun settings. fireRate is seconds per round, so 0.05 gives up to 20 rounds a second.
	/// </summary>
	[Serializable]
	public class MachineGun
	{
		public Transform bullet; // bullet object
		public GameObject muzzleFlash; // light, which appears when shooting
		public AudioClip fireSound; // the sound of firing
		public AudioClip reloadSound; // reload sound
		public Light pointLight; // light, which appears when shooting
		public float fireRate = 0.05f; // скорострельность
		public int bulletsPerClip = 40; // пуль в обойме
		public int clips = 15; // обойм
		public int bulletsLeft; // текущее количество патронов

		public float reloadTime = 1f; // время перезарядки
		public float NoAimErrorAngle = 3f; // разброс пуль, когда 
		public float AimErrorAngle; // разброс пуль, когда ты целишься

	}

	public MachineGun machineGun;

	[HideInInspector]
	public float errorAngle;
	/// <summary>
	/// Scheduled time of the next round. The machine gun, launcher and shotgun fire loops share it.
	/// </summary>
	private float nextFireTime;


	[Serializable]
	public class Knife
	{
		public Transform bullet; // пуля
		public AudioClip fireSound; // звук стрельбы
		public float fireRate = 0.5f; // скорость атаки
		public float delayTime; // задержка
	}

	public Knife knife;

	
	
	[Serializable]
	public class RotationReal
	{
		/// <summary>
		/// Amplitude and easing rate for RotationRealism's mouse-driven tilt of the weapon.
		/// </summary>
		public float RotationAmplitude = 2;
		public float smooth = 7;
	}

	public RotationReal RotRealism;
	
	
	private float currentAnglex = 0;
	private float currentAngley = 0;
	
	[Serializable]
	public class SmoothMov
	{
		/// <summary>
		/// maxAmount limits SmoothMove's forward-back offset; Smooth is its lerp rate.
		/// </summary>
		public float maxAmount = 0.5f; 
		public float Smooth = 3;
	}

	public SmoothMov SmoothMovement;
	
	
	private Vector3 DefaultPos = Vector3.zero;

	[Serializable]
	public class cameraRecoil
	{
		/// <summary>
		/// recoilPower goes to mouseLook.Recoil; shakeAmount sets the range in degrees of each
		/// camera kick; smooth is the rate at which cameraRecoilDo eases toward it.
		/// </summary>
		public float recoilPower = 0.5f;
		public float shakeAmount = 6;
		public float smooth = 3;
	}

	public cameraRecoil CameraRecoil;
	/// <summary>
	/// Camera local rotation at Start. Each recoil coroutine sets camPos to a random kick, then
	/// back to this rotation.
	/// </summary>
	private Quaternion camDefaultRotation;
	
	private Quaternion camPos;

	//Touch//
	public float Swidth = 0;
	/// <summary>
	/// Reference resolution 1280x800. The ratio scales the touch-zone sizes to the real screen.
	/// </summary>
	public float Sheight = 0;
	public Vector2 ratio = new Vector2(0, 0);
	private float fingerDownTime = 0.0f;
	public int tapCount = 0;
	public float tapTimeWindow;
	/// <summary>
	/// Fire zone in screen space, with y measured from the top; the touch handlers flip touch y to
	/// match.
	/// </summary>
	public Rect touchZone;
	public bool touchPad = false;
	/// <summary>
	/// Finger currently owning the fire zone, or -1 when no finger does.
	/// </summary>
	public int lastFingerId = -1;
	public float tapTimeDelta = 0.3f;

	/// <summary>
	/// Fire_Btn stays true while the owning finger is down; Fire_Btn_down is true only in the frame
	/// that finger's touch began.
	/// </summary>
	public bool Fire_Btn = false;
	public bool Fire_Btn_down = false;
	////

	
	//Touch///
	private float fingerDownTime1 = 0.0f;
	public int tapCount1 = 0;
	public float tapTimeWindow1;
	/// <summary>
	/// Reload zone on the left edge, with the same top-origin convention as touchZone.
	/// </summary>
	public Rect touchZone1;
	public bool touchPad1 = false;
	public int lastFingerId1 = -1;
	public float tapTimeDelta1 = 0.3f;

	public bool Reload_Btn = false;
	public bool Reload_Btn_down = false;
	/////Touch//


	public virtual void Awake()
	{
		// Tags Player and LookObject must exist; FindWithTag returns null otherwise, and the
		// GetComponent call then throws. Because this runs in Awake, motor and mouseLook are set
		// before any Update.
		player = GameObject.FindWithTag("Player");
		motor = (FPScontroller)player.GetComponent(typeof(FPScontroller));
		controller = (CharacterController)player.GetComponent(typeof(CharacterController));
		mouseLook = (FPSMouseLook)GameObject.FindWithTag("LookObject").GetComponent("FPSMouseLook");
	}

	// Use this for initialization
	public virtual void Start()
	{
		
		// The WeaponManager tag must exist. Its WalkSway bobbing is read here, before Aiming
		// starts overwriting it.
		managerObject = GameObject.FindWithTag("WeaponManager");
		walkSway = (WalkSway)managerObject.GetComponent("WalkSway");
		defaultBobbingAmount = walkSway.bobbingAmount;
		
		camDefaultRotation = Camera.main.transform.localRotation;
		camPos = camDefaultRotation;
		

		//aim
		defaultFov = Camera.main.fieldOfView;
		// The weapon's local position at Start becomes the hip pose that Aiming returns to.
		defaultPosition = transform.localPosition;

		
		if (GunType == gunType.MACHINE_GUN)
			machineGunAwake();
		
		if (GunType == gunType.GRENADE_LAUNCHER)
			grenadeLauncherAwake();
		
		if (GunType == gunType.SHOTGUN)
			shotGunAwake();
		
		if (GunType == gunType.KNIFE)
			knifeAwake();

		//Touch//
		Swidth = 1280;
		Sheight = 800;
		ratio.x = Screen.width / Swidth;
		ratio.y = Screen.height / Sheight;

		touchZone = new Rect(Screen.width - 244 * ratio.x - 20, Screen.height - (243 * ratio.y), 244 * ratio.x, 243 * ratio.y);
		//Второй Джойстик//
		touchZone1 = new Rect(0, Screen.height - ((170 * ratio.y + 30) * 2), 187 * ratio.x, 170 * ratio.y);
	}

	//Кнопка огня//

	public virtual void FireButoon()
	{
		// Every touch is checked in each frame; touch y is flipped to the top origin that the Rect
		// uses.
		foreach (Touch touch1 in Input.touches)
		{
			bool MobileTouch = false;
			Vector2 position = touch1.position;
			position.y = Screen.height - position.y;
			if (touchZone.Contains(position))
				MobileTouch = true;

			// A touch inside the zone from a finger other than the owner takes ownership.
			// Fire_Btn_down rises only if that touch began this frame; for the owning finger in
			// later frames, the else branch lowers it again, so the press lasts one frame.
			if (MobileTouch && (lastFingerId == -1 || lastFingerId != touch1.fingerId))
			{
				lastFingerId = touch1.fingerId;
				if (tapTimeWindow > 0)
					tapCount++;
				else
				{
					tapCount = 1;
					tapTimeWindow = tapTimeDelta;
				}
				
				if (touch1.phase == TouchPhase.Began)
					Fire_Btn_down = true;
			}
			else if (lastFingerId == touch1.fingerId)
				Fire_Btn_down = false;

				// This test runs for every touch. The owning finger keeps Fire_Btn true even after
				// sliding out of the zone, until it ends or is cancelled and ownership returns to
				// -1.
				if (lastFingerId == touch1.fingerId)
				{
					if (touch1.phase == TouchPhase.Ended ||
		                touch1.phase == TouchPhase.Canceled)
					{
						Fire_Btn = false;
						Fire_Btn_down = false;
						
						lastFingerId = -1;
					}
					else
					{
						Fire_Btn = true;
					}

				}
				
			}
	}



	/// <summary>
	/// Same ownership scheme as FireButoon, applied to touchZone1 and the reload fields.
	/// </summary>
	public virtual void ReloadButoon()
	{
		foreach (Touch touch1 in Input.touches)
		{
			bool MobileTouch = false;
			Vector2 position = touch1.position;
			position.y = Screen.height - position.y;
			if (touchZone1.Contains(position))
				MobileTouch = true;

			if (MobileTouch && (lastFingerId1 == -1 || lastFingerId1 != touch1.fingerId))
			{
				lastFingerId1 = touch1.fingerId;
				if (tapTimeWindow1 > 0)
					tapCount1++;
				else
				{
					tapCount1 = 1;
					tapTimeWindow1 = tapTimeDelta;
				}
				
				if (touch1.phase == TouchPhase.Began)
					Reload_Btn_down = true;
			}
			else if (lastFingerId1 == touch1.fingerId)
				Reload_Btn_down = false;

				if (lastFingerId1 == touch1.fingerId)
				{
					if (touch1.phase == TouchPhase.Ended ||
		                touch1.phase == TouchPhase.Canceled)
					{
						Reload_Btn = false;
						Reload_Btn_down = false;
						
						lastFingerId1 = -1;
					}
					else
					{
						Reload_Btn = true;
					}

				}
				
			}
		
	}



	/// <summary>
	/// A timeScale below 0.01 counts as paused and skips all weapon work. The order matters: Aiming
	/// sets currentPosition before SmoothMove uses its z value.
	/// </summary>
	public virtual void Update()
	{
		//Если не в паузе//
		if (Time.timeScale >= 0.01f)
		{
		
		
			
			Aiming(); // прицел
			FireButoon();
			ReloadButoon();
			
			SmoothMove(); // перекат при движении
			if (Recoil == true)
				cameraRecoilDo();


			// Despite the FixedUpdate names, these steps run once per rendered frame from Update.
			if (GunType == gunType.MACHINE_GUN)
				machineGunFixedUpdate();

			if (GunType == gunType.GRENADE_LAUNCHER)
				grenadeLauncherFixedUpdate();
		
			if (GunType == gunType.SHOTGUN)
				shotGunFixedUpdate();
		
		
			// Running cancels aiming here, and Aiming already treats running as not aimed in the
			// same frame.
			if (motor.Running == true)
			{
				aimed = false;
			}
		}
	}

	public virtual void LateUpdate()
	{
		//Если не на паузе//
		if (Time.timeScale >= 0.01f)
		{
			// LateUpdate runs after Update, so the touch flags read this frame drive the shots
			// below.
			Fire_Btn_Mobile();
		}

	}

	/// <summary>
	/// GetButton is true while Fire1 is held, which feeds continuous fire; GetButtonDown is true
	/// only in the press frame, which feeds single shots.
	/// </summary>
	public virtual void Fire_Btn_Pc()
	{

		//Если не в паузе//
		if (Time.timeScale >= 0.01f)
		{
			//TouchPad//
			if ((Input.GetButton("Fire1")) && (canFire == true) && (singleFire == false))
				fire = true;
			else
				fire = false;
			//TouchPad//
		
		
		
			if (GunType == gunType.MACHINE_GUN)
			{
			
				// Outside a single-fire press, machineGunStopFire runs, which lets the player run
				// again.
				if ((Input.GetButtonDown("Fire1")) && (canFire == true) && (isReload == false) && (singleFire == true))
					machineGunFire();
				else
				{
					machineGunStopFire();
				}
			
			}
		
		
		
			if (GunType == gunType.GRENADE_LAUNCHER)
			{
			
				if ((Input.GetButtonDown("Fire1")) && (canFire == true) && (isReload == false) && (singleFire == true))
					grenadeLauncherFIre();
				else
				{
				
				
				}
			}
		
			if (GunType == gunType.SHOTGUN)
			{
			
				if ((Input.GetButtonDown("Fire1")) && (canFire == true) && (isReload == false) && (singleFire == true))
					shotGunFire();
				else
				{
				
				
				}
			}
		
		
			if (GunType == gunType.KNIFE)
			{
			
			
				if ((Input.GetButtonDown("Fire1")) && (canFire == true) && (isReload == false) && (singleFire == true))
					StartCoroutine(knifeOneShot());
				else
				{
				
				
				}
			}
		
		
		
			// The reload is gated on the spare clips of the gun that is selected.
			if ((Input.GetKeyDown("r")) && (isReload == false) && ((GunType == gunType.SHOTGUN ? ShotGun.clips : machineGun.clips) > 0))
			{
				// A reload starts only when the clip is not full; with 40 of 40 rounds, pressing r
				// does nothing. The launcher and the knife start no reload from here.
				if ((GunType == gunType.MACHINE_GUN) && (machineGun.bulletsLeft != machineGun.bulletsPerClip))
				{
					StartCoroutine(machineGunReload());
				}
			
			
				if ((GunType == gunType.SHOTGUN) && (ShotGun.bulletsLeft != ShotGun.bulletsPerClip))
					StartCoroutine(shotGunReload());
			}
		
		}
		
	}


	/// <summary>
	/// Mirrors Fire_Btn_Pc: Fire_Btn stands in for the held button, Fire_Btn_down for the press
	/// frame, and Reload_Btn_down for the r key.
	/// </summary>
	public virtual void Fire_Btn_Mobile()
	{
		//Если не в паузе//
		if (Time.timeScale >= 0.01f)
		{



			if ((Fire_Btn == true) && (canFire == true) && (singleFire == false))
				fire = true;
			else
				fire = false;
			//TouchPad//


			if (GunType == gunType.MACHINE_GUN)
			{

				if ((Fire_Btn_down == true) && (canFire == true) && (isReload == false) && (singleFire == true))
					machineGunFire();
				else
				{
					machineGunStopFire();
				}

			}


			if (GunType == gunType.GRENADE_LAUNCHER)
			{

				if ((Fire_Btn_down == true) && (canFire == true) && (isReload == false) && (singleFire == true))
					grenadeLauncherFIre();
				else
				{
					
				   
				} 
			}

			if (GunType == gunType.SHOTGUN)
			{

				if ((Fire_Btn_down == true) && (canFire == true) && (isReload == false) && (singleFire == true))
					shotGunFire();
				else
				{
					
				}
			}


			if (GunType == gunType.KNIFE)
			{


				if ((Fire_Btn_down == true) && (canFire == true) && (isReload == false) && (singleFire == true))
					StartCoroutine(knifeOneShot());
				else
				{
					
				}
			}


			if ((Reload_Btn_down == true) && (isReload == false) && ((GunType == gunType.SHOTGUN ? ShotGun.clips : machineGun.clips) > 0))
			{
				if ((GunType == gunType.MACHINE_GUN) && (machineGun.bulletsLeft != machineGun.bulletsPerClip))
				{
					StartCoroutine(machineGunReload());
				}


				if ((GunType == gunType.SHOTGUN) && (ShotGun.bulletsLeft != ShotGun.bulletsPerClip))
					StartCoroutine(shotGunReload());
			}
		}
		
	}

	public virtual void firePointSetup()
	{
		
		// The screen centre at near-clip depth puts the spawn point just in front of the camera at
		// the crosshair; only the position changes.
		Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, Camera.main.nearClipPlane));
		firePoint.position = pos;
	}



	public virtual void machineGunAwake()
	{
		// Starts with a full clip and the muzzle flash hidden.
		machineGun.bulletsLeft = machineGun.bulletsPerClip;
		
		if (machineGun.muzzleFlash)
			machineGun.muzzleFlash.active = false;
		
		
		canAim = true;
		canFire = true;
	}

	public virtual void machineGunFixedUpdate()
	{
		// While fire is held and no reload runs, rounds are fired; otherwise running is re-enabled
		// and the flash is hidden.
		if ((fire == true) && (isReload == false))
			machineGunFire();
		else
		{
			machineGunStopFire();
			if (machineGun.muzzleFlash)
				machineGun.muzzleFlash.active = false;
		}
		
		
		// A reload in progress keeps aiming disabled every frame.
		if (isReload == true)
			canAim = false;
		
	}

	//fire machine gun
	public virtual void machineGunFire()
	{
		
		if (machineGun.bulletsLeft == 0) //если нет пуль
		{
			return;
		}
		
		// If the schedule has fallen more than one fireRate behind, it restarts just before this
		// frame. Example: at time 10 with fireRate 0.05 and nextFireTime 5, it becomes 10 -
		// deltaTime, so one round fires now instead of a catch-up burst.
		if (Time.time - machineGun.fireRate > nextFireTime)
			nextFireTime = Time.time - Time.deltaTime;
		
		// Fires one round per elapsed interval. StartCoroutine runs machineGunOneShot up to its
		// first yield at once, so bulletsLeft has already dropped when the loop re-tests it.
		// Example: nextFireTime 9.93 at time 10 with fireRate 0.05 gives two rounds.
		while (nextFireTime < Time.time && machineGun.bulletsLeft != 0)
		{
			StartCoroutine(machineGunOneShot());
			nextFireTime += machineGun.fireRate;
		}
	}

	//stop fire
	public virtual void machineGunStopFire()
	{
		motor.canRun = true;
	}



	//one bullet
	public virtual IEnumerator machineGunOneShot()
	{
		
		// From the hip the spawn point is re-centred before each round; when aimed, the spawn
		// position is computed directly below.
		if (!aimed)
			firePointSetup();
		
		
		Quaternion oldRotation = firePoint.rotation;
		// insideUnitSphere scaled by errorAngle tilts each Euler axis by at most errorAngle
		// degrees, applied on top of the weapon's own rotation.
		firePoint.rotation = Quaternion.Euler(UnityEngine.Random.insideUnitSphere * errorAngle) * transform.rotation;
		
		if (!aimed)
			Instantiate(machineGun.bullet, firePoint.position, firePoint.rotation);
		else
		{
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, Camera.main.nearClipPlane));
			Instantiate(machineGun.bullet, pos, firePoint.rotation);
		}
		
		// Restoring the rotation keeps the random spread from piling up over shots.
		firePoint.rotation = oldRotation;
		
		
		
		lastShot = Time.time;
		
		
		machineGun.bulletsLeft -= 1;
		
		// A missing Sound key defaults to 1, so sound plays unless the preference is set to
		// another value.
		if (PlayerPrefs.GetInt("Sound", 1) == 1)
		{
			audio.clip = machineGun.fireSound;
			audio.Play();
		}
		
		
		
		
		StartCoroutine("machineGunMuzzleFlash");
		
		// The Fire message reaches receivers on this object and its children; when aimed, it is
		// sent only if playAnimation is set.
		if (aimed && Aim.playAnimation)
			BroadcastMessage("Fire", SendMessageOptions.DontRequireReceiver);
		//Weapon Animation
		
		if (!aimed)
			BroadcastMessage("Fire", SendMessageOptions.DontRequireReceiver);
		//Weapon Animation
		
		
		
		
		//Вызов отдачи камеры
		if (Recoil == true)
		{
			mouseLook.Recoil(CameraRecoil.recoilPower);
			
			StartCoroutine("machineGunCameraRecoil");
		}

		
		
		
		
		// When this round empties the clip and a spare exists, the coroutine waits one second,
		// then reloads unless another reload has begun meanwhile.
		if ((machineGun.clips > 0) && (machineGun.bulletsLeft == 0))
		{
			noBullets = true;
			
			yield return new WaitForSeconds(1);
			
			if (isReload == false)
			{
				StartCoroutine(machineGunReload());
				
			}
		}
	}



	//muzzle flash
	public virtual IEnumerator machineGunMuzzleFlash()
	{
		if (machineGun.muzzleFlash)
		{
			// Random.Range with ints excludes the maximum, so the roll is 0 to 358 degrees; the
			// flash and light show for 0.04 seconds.
			machineGun.muzzleFlash.transform.localRotation = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 359), Vector3.left);
			machineGun.muzzleFlash.active = true;
		}
		
		if (machineGun.pointLight)
			machineGun.pointLight.enabled = true;
		
		yield return new WaitForSeconds(0.04f);
		
		if (machineGun.muzzleFlash)
			machineGun.muzzleFlash.active = false;
		
		if (machineGun.pointLight)
			machineGun.pointLight.enabled = false;
	}




	//reload
	public virtual IEnumerator machineGunReload()
	{
		// Locks firing and aiming, then tells listeners the reload duration through the Reloading
		// message.
		isReload = true;
		aimed = false;
		canAim = false;
		
		BroadcastMessage("Reloading", machineGun.reloadTime, SendMessageOptions.DontRequireReceiver);
		
		if (PlayerPrefs.GetInt("Sound", 1) == 1)
		{
			audio.clip = machineGun.reloadSound;
			audio.Play();
		}
		
		
		// The clip is refilled only after the full reload time.
		yield return new WaitForSeconds(machineGun.reloadTime);
		
		if (machineGun.clips > 0)
		{
			// difference is how many rounds the clip is short. clips counts spare magazines: a
			// reload spends one and fills the clip. With 40 per clip, 10 left and clips 15, the
			// clip holds 40 again and clips becomes 14.
			int difference = machineGun.bulletsPerClip - machineGun.bulletsLeft;
			
			if (machineGun.clips > 0)
			{
				
				machineGun.clips -= 1;
				machineGun.bulletsLeft += difference;
				
			}
			else
			{
				machineGun.bulletsLeft = machineGun.bulletsLeft + machineGun.clips;
				machineGun.clips = 0;
			}
			
			// Restores firing, aiming and running once the clip is filled.
			noBullets = false;
			isReload = false;
			canAim = true;
			motor.canRun = true;
		}
	}



	//camera recoil for machinegun
	public virtual IEnumerator machineGunCameraRecoil()
	{
		// Picks pitch between 0 and -shakeAmount and yaw within plus or minus shakeAmount; with 6,
		// pitch falls in -6..0 and yaw in -6..6. The kick is held for 0.05 seconds.
		camPos = Quaternion.Euler(UnityEngine.Random.Range(0, -CameraRecoil.shakeAmount), UnityEngine.Random.Range(-CameraRecoil.shakeAmount, CameraRecoil.shakeAmount), 0);
		
		yield return new WaitForSeconds(0.05f);
		
		camPos = camDefaultRotation;
	}







	//grenade launcher
	public virtual void grenadeLauncherAwake()
	{
		canAim = true;
		canFire = true;
	}

	public virtual void grenadeLauncherFixedUpdate()
	{
		// The held trigger fires; otherwise running is re-enabled.
		if ((fire == true) && (isReload == false))
			grenadeLauncherFIre();
		else
			motor.canRun = true;
	}



	//fire grenade launcher
	public virtual void grenadeLauncherFIre()
	{
		// Unlike the other fire methods, this one also checks canFire itself.
		if ((grenadeLauncher.ammoCount == 0) || (canFire == false))
		{
			return;
		}
		
		// Same catch-up scheduling as machineGunFire, with reloadTime as the interval; at 0.5 it
		// fires at most two launches a second.
		if (Time.time - grenadeLauncher.reloadTime > nextFireTime)
			nextFireTime = Time.time - Time.deltaTime;
		
		// With shotDelay above zero, ammoCount drops only after the coroutine's first yield, so
		// the loop is bounded by the time test alone.
		while (nextFireTime < Time.time && grenadeLauncher.ammoCount > 0)
		{
			StartCoroutine(grenadeLauncherOneShot());
			nextFireTime += grenadeLauncher.reloadTime;
		}
		
	}


	//one bullet
	public virtual IEnumerator grenadeLauncherOneShot()
	{
		if (grenadeLauncher.shotDelay > 0)
		{
			if (aimed && Aim.playAnimation)
				BroadcastMessage("Fire", SendMessageOptions.DontRequireReceiver);
			//Weapon Animation
			
			if (!aimed)
				BroadcastMessage("Fire", SendMessageOptions.DontRequireReceiver);
			//Weapon Animation
			
			
			
			//Вызов отдачи камеры
			if (Recoil == true)
			{
				mouseLook.Recoil(CameraRecoil.recoilPower);
				
				StartCoroutine("grenadeLauncherCameraRecoil");
			}
			//Вызов отдачи камеры
			
			
			
			StartCoroutine("grenadeLauncherReload");
			
			yield return new WaitForSeconds(grenadeLauncher.shotDelay);
		}
		
		// The launcher uses firePoint as it stands; it is not re-centred like the hip-fired
		// machine gun.
		Rigidbody instantiatedProjectile = (Rigidbody)Instantiate(grenadeLauncher.projectile, firePoint.position, firePoint.rotation);
		// Sends the projectile along the weapon's forward axis at initialSpeed.
		instantiatedProjectile.velocity = transform.TransformDirection(new Vector3(0, 0, grenadeLauncher.initialSpeed));
		
		// Stops the projectile from colliding with any collider under this weapon's root object.
		foreach (Collider currentCollider  in   transform.root.GetComponentsInChildren(typeof(Collider)))
		{
			Physics.IgnoreCollision(instantiatedProjectile.collider, currentCollider);
		}
		
		
		
		lastShot = Time.time;
		
		grenadeLauncher.ammoCount -= 1;
		
		if (PlayerPrefs.GetInt("Sound", 1) == 1)
		{
			audio.clip = grenadeLauncher.fireSound;
			audio.Play();
		}
		
		
		// With no delay, animation and recoil follow the launch, and the reload lockout starts
		// only while ammo remains.
		if (grenadeLauncher.shotDelay == 0)
		{
			if (aimed && Aim.playAnimation)
				BroadcastMessage("Fire", SendMessageOptions.DontRequireReceiver);
			//Weapon Animation
			
			if (!aimed)
				BroadcastMessage("Fire", SendMessageOptions.DontRequireReceiver);
			//Weapon Animation
			
			
			
			//Вызов отдачи камеры
			if (Recoil == true)
			{
				mouseLook.Recoil(CameraRecoil.recoilPower);
				
				StartCoroutine("grenadeLauncherCameraRecoil");
			}
			//Вызов отдачи камеры
			
			if (grenadeLauncher.ammoCount > 0)
				StartCoroutine(grenadeLauncherReload());
			
			
		}
		
	}




	//reload
	public virtual IEnumerator grenadeLauncherReload()
	{
		// No ammo is restored here; it is a timed lockout. With both waits at 0.5, shots are
		// blocked for one second.
		isReload = true;
		
		yield return new WaitForSeconds(grenadeLauncher.waitBeforeReload);
		
		aimed = false;
		
		
		BroadcastMessage("Reloading", grenadeLauncher.reloadTime, SendMessageOptions.DontRequireReceiver);
		
		if (PlayerPrefs.GetInt("Sound", 1) == 1)
		{
			audio.clip = grenadeLauncher.reloadSound;
			audio.Play();
		}
		
		yield return new WaitForSeconds(grenadeLauncher.reloadTime);
		
		
		isReload = false;
		
	}



	//camera recoil for grenade launcher
	public virtual IEnumerator grenadeLauncherCameraRecoil()
	{
		// Pitch between -1.5 and -1 times shakeAmount, and yaw between a third and a half of it;
		// with 6, that is -9..-6 and 2..3 degrees, held for 0.1 seconds.
		camPos = Quaternion.Euler(UnityEngine.Random.Range(-CameraRecoil.shakeAmount * 1.5f, -CameraRecoil.shakeAmount), UnityEngine.Random.Range(CameraRecoil.shakeAmount / 3, CameraRecoil.shakeAmount / 2), 0);
		yield return new WaitForSeconds(0.1f);
		
		camPos = camDefaultRotation;
	}






	//shotgun
	public virtual void shotGunAwake()
	{
		// Fills the clip and stops the smoke emitter before the first shot.
		ShotGun.bulletsLeft = ShotGun.bulletsPerClip;
		
		if (ShotGun.smoke)
			ShotGun.smoke.emit = false;
		
		canAim = true;
		canFire = true;
	}

	public virtual void shotGunFixedUpdate()
	{
		// Same held-fire pattern as the machine gun; while reloading, aiming stays off.
		if ((fire == true) && (isReload == false))
			shotGunFire();
		else
			shotGunStopFire();
		
		
		if (isReload == true)
			canAim = false;
		
	}


	//fire shotgun
	public virtual void shotGunFire()
	{

		if (ShotGun.bulletsLeft == 0) //если нет пуль
		{
			return;
		}

		// Same catch-up scheduling as machineGunFire; at fireRate 1, at most one shot a second.
		if (Time.time - ShotGun.fireRate > nextFireTime)
			nextFireTime = Time.time - Time.deltaTime;

		while (nextFireTime < Time.time && ShotGun.bulletsLeft != 0)
		{
			StartCoroutine(shotGunOneShot());
			nextFireTime += ShotGun.fireRate;
		}
	}

	//stop fire
	public virtual void shotGunStopFire()
	{
		motor.canRun = true;
	}


	//one bullet
	public virtual IEnumerator shotGunOneShot()
	{
		// The shotgun always re-centres the spawn point, aimed or not.
		firePointSetup();


		Quaternion oldRotation = firePoint.rotation;

		// Each pellet gets its own spread. Example: 5 fractions with errorAngle 3 spawn 5 bullets,
		// each tilted up to 3 degrees per axis.
		for (int i = 0; i < ShotGun.fractions; i++)
		{
			firePoint.rotation = Quaternion.Euler(UnityEngine.Random.insideUnitSphere * ShotGun.errorAngle) * transform.rotation;
			Instantiate(ShotGun.bullet, firePoint.position, firePoint.rotation);
		}

		firePoint.rotation = oldRotation;


		lastShot = Time.time;


		if (PlayerPrefs.GetInt("Sound", 1) == 1)
		{
			audio.clip = ShotGun.fireSound;
			audio.Play();
		}

		// One round per shot, however many pellets it spawned.
		ShotGun.bulletsLeft -= 1;

		if (aimed && Aim.playAnimation)
			BroadcastMessage("Fire", SendMessageOptions.DontRequireReceiver);
		//Weapon Animation

		if (!aimed)
			BroadcastMessage("Fire", SendMessageOptions.DontRequireReceiver);
		//Weapon Animation


		StartCoroutine("shotGunSmokeEffect");

		//Вызов отдачи камеры
		if (Recoil == true)
		{
			StartCoroutine("shotGunCameraRecoil");
			
			mouseLook.Recoil(CameraRecoil.recoilPower);
		}




		// Same empty-clip behaviour as the machine gun: a one-second wait, then a reload unless
		// one is already running.
		if ((ShotGun.clips > 0) && (ShotGun.bulletsLeft == 0))
		{
			noBullets = true;

			yield return new WaitForSeconds(1);

			if (isReload == false)
				StartCoroutine(shotGunReload());
		}

	}




	//reload
	public virtual IEnumerator shotGunReload()
	{
		// Aiming is not cleared here, but shotGunFixedUpdate keeps canAim false while isReload is
		// true.
		isReload = true;
		aimed = false;

		BroadcastMessage("Reloading", ShotGun.reloadTime, SendMessageOptions.DontRequireReceiver);

		if (PlayerPrefs.GetInt("Sound", 1) == 1)
		{
			audio.clip = ShotGun.reloadSound;
			audio.Play();
		}

		yield return new WaitForSeconds(ShotGun.reloadTime);

		if (ShotGun.clips > 0)
		{
			// Same refill as the machine gun: the missing rounds come from one spare clip.
			int difference = ShotGun.bulletsPerClip - ShotGun.bulletsLeft;

			if (ShotGun.clips > 0)
			{

				ShotGun.clips -= 1;
				ShotGun.bulletsLeft += difference;

			}
			else
			{
				ShotGun.bulletsLeft = ShotGun.bulletsLeft + ShotGun.clips;
				ShotGun.clips = 0;
			}

			noBullets = false;
			isReload = false;
			canAim = true;
			motor.canRun = true;
		}

	}


	//smoke
	public virtual IEnumerator shotGunSmokeEffect()
	{
		// Emits smoke for 0.3 seconds when an emitter is assigned.
		if (!ShotGun.smoke)
			yield break;

		ShotGun.smoke.emit = true;
		yield return new WaitForSeconds(0.3f);
		ShotGun.smoke.emit = false;
	}


	//camera recoil for shotgun
	public virtual IEnumerator shotGunCameraRecoil()
	{
		camPos = Quaternion.Euler(UnityEngine.Random.Range(-CameraRecoil.shakeAmount * 1.5f, -CameraRecoil.shakeAmount), UnityEngine.Random.Range(CameraRecoil.shakeAmount / 3, CameraRecoil.shakeAmount / 2), 0);
		yield return new WaitForSeconds(0.1f);

		camPos = camDefaultRotation;
	}




	//knife//

	public virtual void knifeAwake()
	{
		// The knife is never aimable; selectWeapon also keeps canAim off for it.
		canAim = false;
		canFire = true;
	}


	//one bullet
	public virtual IEnumerator knifeOneShot()
	{
		// Cooldown check: with fireRate 0.5 and lastShot 3.0, the next strike is accepted only
		// after time 3.5.
		if (Time.time > (knife.fireRate + lastShot))
		{
			lastShot = Time.time;
			firePointSetup();

			if (PlayerPrefs.GetInt("Sound", 1) == 1)
			{
				audio.clip = knife.fireSound;
				audio.Play();
			}


			BroadcastMessage("Fire", SendMessageOptions.DontRequireReceiver);
			// The hit object is spawned after delayTime so it lines up with the swing animation.
			// lastShot is set when the swing starts, so taps during that delay are refused.
			yield return new WaitForSeconds(knife.delayTime);


			// The hit object uses the spawn point placed before the delay, with whatever rotation
			// firePoint has at that moment.
			Instantiate(knife.bullet, firePoint.position, firePoint.rotation);


		}

	}



	//aiming the weapon//

	public virtual void Aiming()
	{
		// The aim pose applies only while aimed and not running; otherwise the hip pose, the hip
		// spread and the walk bobbing return.
		if ((aimed == true) && ((motor.Running == false)))
		{
			currentPosition = Aim.aimPosition;
			currentFov = Aim.toFov;
			errorAngle = machineGun.AimErrorAngle; // точность (рассеивание пуль при стрельбе)

			walkSway.bobbingAmount = Aim.aimBobbingAmount;
		}
		else
		{
			currentPosition = defaultPosition;
			currentFov = defaultFov;
			errorAngle = machineGun.NoAimErrorAngle;
			walkSway.bobbingAmount = defaultBobbingAmount;
		}
		// Example: at 60 fps with smoothTime 5, each frame closes 0.0167/5, about 1/300 of the
		// remaining gap, for both position and field of view.
		transform.localPosition = Vector3.Lerp(transform.localPosition, currentPosition, Time.deltaTime / Aim.smoothTime);
		Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, currentFov, Time.deltaTime / Aim.smoothTime);
	}

	//recoil
	public virtual void cameraRecoilDo()
	{
		// Eases the camera toward camPos, the kick the recoil coroutines set and take back.
		Camera.main.transform.localRotation = Quaternion.Slerp(Camera.main.transform.localRotation, camPos, Time.deltaTime * CameraRecoil.smooth);
	}


	//gun rotation while moving

	public virtual void RotationRealism()
	{
		// Mouse movement beyond a 0.1 dead zone tilts the weapon in proportion. With amplitude 2,
		// Mouse X 0.5 gives 1 degree of yaw and Mouse Y 0.5 gives -1 degree of pitch.
		float x1 = Input.GetAxis("Mouse X");
		float y1 = Input.GetAxis("Mouse Y");


		float valx = 0.0f;
		float valy = 0.0f;
		if (Mathf.Abs(x1) > 0.1f)
		{
			if (x1 < 0.1f)
				valx = -RotRealism.RotationAmplitude * (Mathf.Abs(x1));
			if (x1 > 0.1f)
				valx = RotRealism.RotationAmplitude * (Mathf.Abs(x1));
		}
		else
			valx = 0;
		
		if (Mathf.Abs(y1) > 0.1f)
		{
			if (y1 < 0.1f)
				valy = RotRealism.RotationAmplitude * (Mathf.Abs(y1));
			if (y1 > 0.1f)
				valy = -RotRealism.RotationAmplitude * (Mathf.Abs(y1));
		}
		else
			valy = 0;

		Quaternion rot = Quaternion.Euler(valy, valx, 0);
		
		// With no input the target is zero rotation, so the weapon eases back to level.
		transform.localRotation = Quaternion.Slerp(transform.localRotation, rot, Time.deltaTime * RotRealism.smooth);
	}

	//PRS
	public virtual void SmoothMove()
	{
		float y1 = 0f;                  //Вертикальная скорость
		float y = 0.0f;
		// Negated forward input, clamped below to plus or minus maxAmount. With full forward input
		// and maxAmount 0.5, the weapon is pulled back by 0.5 on z.
		float y2 = -Input.GetAxis("Vertical");                  //Горизонтальная скорость
		
		if (y1 > (SmoothMovement.maxAmount + 1))
			y = -SmoothMovement.maxAmount;
		
		if (y1 < (-SmoothMovement.maxAmount - 1))
			y = SmoothMovement.maxAmount; 
		
		if (y2 > (SmoothMovement.maxAmount))
			y2 = SmoothMovement.maxAmount;
		
		
		if (y2 < (-SmoothMovement.maxAmount))
			y2 = -SmoothMovement.maxAmount;
		
		// The z value is measured from Aiming's target, so the offset holds around both the hip
		// pose and the aim pose.
		Vector3 pos = new Vector3(transform.localPosition.x, transform.localPosition.y + y, currentPosition.z + y2);
		
		transform.localPosition = Vector3.Lerp(transform.localPosition, pos, Time.deltaTime * SmoothMovement.Smooth);

	}


	//weapons change
	public virtual void selectWeapon()
	{
		canFire = true;
		
		// Every kind except the knife gets aiming back on selection.
		if (GunType != gunType.KNIFE)
			canAim = true;
		
		aimed = false;
		// Unlike the other broadcasts, this one uses the default options, which expect a component
		// to handle takeIn.
		BroadcastMessage("takeIn");
	}

	public virtual void deselectWeapon()
	{
		// Drops aim and reload state and blocks firing before the takeOut message goes out.
		aimed = false;
		isReload = false;
		canFire = false;
		canAim = false;
		isReload = false;
		
		BroadcastMessage("takeOut");
	}




	public virtual void Main()
	{
	}
	
}
