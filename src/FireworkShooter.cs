/*
 * Plays a firework show from pooled parts. Enabling it resets the shot count, takes three particle
 * systems from the pool and starts the Shooter coroutine. Each loop step plays a random idle
 * animation, and that animation's "firework" Spine event calls Shoot to fire one random particle
 * system. When the count runs out, it plays the disappear animation and returns the particle
 * systems, then itself, to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FireworkShooter : MonoBehaviour
{
	public enum FireworkType
	{
		Normal=0,
		Image=1,
		Firework_C=2
	}

	protected FireworkType firework;

	[Header("Fire work")]
	[SerializeField]
	[Range (0f, 20f)]float TimeToShoot=20;
	float TimeDistanceShoot=1;
	[SerializeField]
	float TimeMin=0.3f;
	[SerializeField]
	float TimeMax=1;

	public SpineAnimationBehaviour fireworkShooter;

	int _numberOfParticles;
	public AudioClip[] soundPlay;
	public AudioSource sound;

	protected List<ParticleSystem> FireworkSystem;
	protected float timeShoot;


	void Awake()
	{
		fireworkShooter.Init ();
		FireworkSystem = new List<ParticleSystem> ();
		fireworkShooter.setEventAction ("firework", Shoot);
	}

	void OnEnable(){

		timeShoot = TimeToShoot;
		// Random.Range with ints excludes the upper bound, so this picks 0, 1 or 2.
		firework =(FireworkType) Random.Range (0, 3);

		fireworkShooter.setAnim ("Firework_Appear",false, 0.0f);

		FireworkSystem.Add(Singleton<GlobalObjectPool>.Instance.getFromPool(GlobalObjectPool.objectsIndex.firework_A).GetComponent<ParticleSystem>());
		FireworkSystem.Add(Singleton<GlobalObjectPool>.Instance.getFromPool(GlobalObjectPool.objectsIndex.firework_B).GetComponent<ParticleSystem>());
		FireworkSystem.Add(Singleton<GlobalObjectPool>.Instance.getFromPool(GlobalObjectPool.objectsIndex.firework_C).GetComponent<ParticleSystem>());

		StartCoroutine (Shooter());
	}

	/// <summary>
	/// Sets the number of shots and activates the object, which runs OnEnable if it was inactive.
	/// </summary>
	public void Init(int numberShooter){
		TimeToShoot = numberShooter;
		this.gameObject.SetActive (true);
	}

	IEnumerator Shooter(){
		// Night fade length is estimated from the current gap, e.g. 20 shots with a gap of 1 gives
		// (1 + 0.2) * 20 + 2 = 26 seconds.
		MonoSingleton<SimulationInstanceBehaviour>.Instance.EnableFadeNight ((TimeDistanceShoot+0.2f)*timeShoot + 2f);
		yield return new WaitForSeconds (0.2f);
		while (timeShoot > 0) {			
			TimeDistanceShoot = Random.Range (TimeMin, TimeMax);
			// Matches the animation speed to the gap, e.g. a 0.5 second gap plays it at double
			// speed.
			fireworkShooter.setTimeScaleAnimation (1.0f / TimeDistanceShoot);
			switch (Random.Range (1, 4)) {
			case(1):
				if(fireworkShooter)
					fireworkShooter.setAnim ("Firework_Idle_1",false, 0.0f);
				break;
			case(2):
				if(fireworkShooter)
					fireworkShooter.setAnim ("Firework_Idle_2",false, 0.0f);
				break;
			case(3):
				if(fireworkShooter)
					fireworkShooter.setAnim ("Firework_Idle_3",false, 0.0f);
				break;
			}
			timeShoot--;
			if (FireworkSystem.Count > 0) {
				yield return new WaitForSeconds (0.2f);
				yield return new WaitForSeconds (TimeDistanceShoot);
			}
		}
		yield return null;
		if(fireworkShooter){
			fireworkShooter.setTimeScaleAnimation (1.0f);
			fireworkShooter.setAnim ("Firework_Disappear",false, 0.0f);
		}
		yield return new WaitForSeconds (3f);

		// Indices follow the order the systems were added in OnEnable, so each one goes back to
		// its own pool kind.
		Singleton<GlobalObjectPool>.Instance.returnToPool (FireworkSystem [0].gameObject, GlobalObjectPool.objectsIndex.firework_A);
		Singleton<GlobalObjectPool>.Instance.returnToPool (FireworkSystem [1].gameObject, GlobalObjectPool.objectsIndex.firework_B);
		Singleton<GlobalObjectPool>.Instance.returnToPool (FireworkSystem [2].gameObject, GlobalObjectPool.objectsIndex.firework_C);
		FireworkSystem.Clear ();
		yield return new WaitForSeconds (1f);
		Singleton<GlobalObjectPool>.Instance.returnToPool (gameObject, GlobalObjectPool.objectsIndex.fireworkShooter);
	}

	protected void Shoot(){
		try {
			// The random index covers every system taken from the pool. A UnityException raised
			// here is caught and that shot is skipped.
			ParticleSystem item=FireworkSystem[Random.Range (0, FireworkSystem.Count)];
			item.transform.position = transform.position + Vector3.up * 2;
			item.Play ();
			if (GameSetting.Instance.SoundEnable) {
				sound.PlayOneShot (soundPlay [Random.Range (0, soundPlay.Length)]);
			}
		}
		catch(UnityEngine.UnityException) {

		}
	}




}
