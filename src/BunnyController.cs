/*
 * Runs the bunny hero's weapon display and attacks. The current weapon lives only in the animator
 * integer "Weapon" (0 hand, 1 spray, 2 bat, 3 crossbow, 4 revolver), and every method reads it
 * back from there. Start sets that integer and shows the matching weapon object. Update starts an
 * attack on the Return key or a screen tap. When the animator clears its "Attacking" bool, Update
 * ends the attack and applies melee damage, while the public Spawn and Spray methods drive arrows,
 * bullets and spray.
 */
using UnityEngine;
using Soomla.Store;

public class BunnyController : MonoBehaviour {
	public AudioClip punchSound;
	public AudioClip[] jumpSounds;
	public AudioClip[] hurtSounds;

	public GameObject baseballBat;
	public AudioClip batSound;

	public GameObject spray;
	public AudioClip spraySound;
	public GameObject sprayParticles;

	public GameObject crossbow;
	public AudioClip crossbowSound;
	public GameObject arrow;

	public GameObject revolver;
	public GameObject bullet;
	public AudioClip fireSound;

	// Reference to the player's animator component.
	protected Animator animator;
	
	/// <summary>
	/// True from the frame an attack starts until Update sees the animator's "Attacking" bool go
	/// false; it blocks a new attack meanwhile and makes the end-of-attack damage run only once.
	/// </summary>
	private bool attacking;
	
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		arrow.CreatePool(5);
		bullet.CreatePool(5);
		if (LevelSelector.selectedWeapon != -1) {	
			animator.SetInteger("Weapon", LevelSelector.selectedWeapon);
		}
		// Runs after the LevelSelector check, so a GameInfo weapon overrides it; weapon names
		// other than these five leave weap at 0, the hand.
		if (GameInfo.weapon != Weapon.Name.None) {
			int weap = 0;
			if (GameInfo.weapon == Weapon.Name.Hand) {		weap = 0;	}
			if (GameInfo.weapon == Weapon.Name.Spray) {		weap = 1;	}
			if (GameInfo.weapon == Weapon.Name.BaseballBat) {weap = 2;	}
			if (GameInfo.weapon == Weapon.Name.Crossbow) {	weap = 3;	}
			if (GameInfo.weapon == Weapon.Name.Revolver) {	weap = 4;	}
			animator.SetInteger("Weapon", weap);
		}
		// Must follow the writes above, since ActivateWeapon reads the animator integer to choose
		// which object to show.
		ActivateWeapon();
		if (jumpSounds != null && jumpSounds.Length>0) {
			SoundPool.instance.heroJump = jumpSounds;
		}
		if (hurtSounds != null && hurtSounds.Length>0) {
			SoundPool.instance.heroHurt = hurtSounds;
		}

	}

	void SetDefaultState() {
		baseballBat.SetActive(false);
		spray.SetActive(false);
		sprayParticles.SetActive(false);
		crossbow.SetActive(false);
		revolver.SetActive(false);
	}

	void ActivateWeapon () {
		int weapon = animator.GetInteger("Weapon");
		SetDefaultState();
		switch (weapon) {
		case 1:
			Debug.Log("Weapon Spray");
			spray.SetActive(true);
			break;
		case 2:
			Debug.Log("Weapon Baseball");
			baseballBat.SetActive(true);
			break;
		case 3:
			Debug.Log("Weapon Crossbow");
			crossbow.SetActive(true);
			break;
		case 4:
			Debug.Log("Weapon Revolver");
			revolver.SetActive(true);
			break;
		default:
			Debug.Log("No Weapon");			
			break;
		}
	}

	/// <summary>
	/// Damages enemies just in front of the bunny: the spray (1) hits for 1.0 in a 0.6 circle, the
	/// bat (2) for 2.0 in a 0.3 circle, and any other index for 0.5 in a 0.3 circle.
	/// </summary>
	void HurtEnemies () {		
		int curr_weapon = animator.GetInteger("Weapon");

		float dmg = 0.5f;
		if (curr_weapon == 1) {
			dmg = 1.0f;
		} else if (curr_weapon == 2) {
			dmg = 2.0f;
		}

		float radius = 0.3f;
		if (curr_weapon == 1) {
			radius = 0.6f;
		}
		
		//Check for nearby enemies
		Collider2D myCollider = GetComponent<Collider2D>();
		// The circle centre sits 0.2 beyond the collider's right edge at the bunny's height, e.g.
		// x 1.0 with half-width 0.25 gives a centre at x 1.45, so the check is always to the
		// right.
		Vector2 enemyCheck = new Vector2(transform.position.x + myCollider.bounds.extents.x + 0.2f, transform.position.y); 
		Collider2D[] enemies = Physics2D.OverlapCircleAll(enemyCheck, radius, 1 << LayerMask.NameToLayer("Enemy"));
		foreach (Collider2D hit in enemies) {
			if(hit.tag=="Enemy") {
				EnemyController ec = hit.GetComponent<EnemyController>();				
				ec.DecreaseHitPoints(dmg);
			}
		}
	}

	public void SpawnArrow() {
		Vector3 relPos = new Vector3(0.1f, 0.2f, 0);
		GameObject newArrow = arrow.Spawn(crossbow.transform.position+relPos);
		newArrow.rigidbody2D.velocity = new Vector2(30f, 0);
	}

	public void SpawnBullet() {
		Vector3 relPos = new Vector3(-0.2f, 0.11f, 0);
		GameObject newbullet = bullet.Spawn(revolver.transform.position+relPos);
		newbullet.rigidbody2D.velocity = new Vector2(50f, 0);
		if (fireSound) {
			SoundPool.instance.PlayClip(null, fireSound);
		}
	}

	public void StartSpray() {
		sprayParticles.SetActive(true);
	}

	public void StopSpray() {
		sprayParticles.SetActive(false);
		HurtEnemies();//spray hits enemies only when it stops
	}
	
	// Update is called once per frame
	void Update () {
		// End of attack: the animator has cleared "Attacking", so the attack layer is turned off
		// and melee weapons deal damage now; spray damage comes from StopSpray, and the crossbow
		// and revolver deal none here.
		if (attacking && !animator.GetBool("Attacking")) {	
			animator.SetLayerWeight(1, 0);
			attacking = false;
			int curr_weapon = animator.GetInteger("Weapon");			
			if (curr_weapon != 1 && curr_weapon != 3 && curr_weapon != 4) {//if weapon is not spray, crossbow, revolver
				HurtEnemies();
			}
		}

		// A tap counts only during play, on the right half of the screen and below the top 15%;
		// e.g. on a 1000x600 screen a tap at (700, 300) attacks but one at (700, 550) does not.
		bool screenTap = Input.GetMouseButtonDown(0) && 
						GameInfo.inGame && 
						Input.mousePosition.x > 0.5f * Screen.width && 
						Input.mousePosition.y < 0.85f * Screen.height;

		if (!attacking && (Input.GetKeyDown(KeyCode.Return) || screenTap)) {
			animator.SetLayerWeight(1, 1);
			animator.SetTrigger("StartAttack");
			animator.SetTrigger("Attacking");			
			attacking = true;
			int curr_weapon = animator.GetInteger("Weapon");
			if (curr_weapon == 0 && punchSound) {
				SoundPool.instance.PlayClip(null, punchSound);
			}
			if (curr_weapon == 1 && spraySound) {
				SoundPool.instance.PlayClip(null, spraySound);
			}
			if (curr_weapon == 2 && batSound) {
				SoundPool.instance.PlayClip(null, batSound);
			}
			if (curr_weapon == 3 && crossbowSound) {
				SoundPool.instance.PlayClip(null, crossbowSound);
			}
		}

		if(Input.GetKeyDown(KeyCode.Alpha0)){
			animator.SetInteger("Weapon", 0);
			ActivateWeapon();
		}
		if(Input.GetKeyDown(KeyCode.Alpha1)){
			animator.SetInteger("Weapon", 1);
			ActivateWeapon();
		}
		if(Input.GetKeyDown(KeyCode.Alpha2)){
			animator.SetInteger("Weapon", 2);
			ActivateWeapon();
		}
		if(Input.GetKeyDown(KeyCode.Alpha3)){
			animator.SetInteger("Weapon", 3);
			ActivateWeapon();
		}
		if(Input.GetKeyDown(KeyCode.Alpha4)){
			animator.SetInteger("Weapon", 4);
			ActivateWeapon();
		}
	}
}
