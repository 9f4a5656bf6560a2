using UnityEngine;

/// <summary>
/// The enemy's return fire. Disabled in the scene until GameManager enables it once the player may
/// fire; from then on it fires the bullet from bulletpos every firerate seconds while ishooting is
/// set and GameManager.ins.enemybullet is above 0, taking one bullet a shot.
/// </summary>
public class EnemyController : MonoBehaviour {

	public GameObject bullet;
	public Transform bulletpos;
	public float firerate = 1;
	public static bool ishooting = true;
	private float timer;

	// ishooting is static and survives scene loads, so each duel sets it again when its enemy
	// becomes active.
	void Awake () {
		ishooting = true;
		timer = firerate;
	}

	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		if (timer <= 0 && ishooting && GameManager.ins.enemybullet > 0) {
			Instantiate (bullet, bulletpos.position, bulletpos.rotation);
			GameManager.ins.enemybullet--;
			timer = firerate;
		}
	}
}
