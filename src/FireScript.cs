using UnityEngine;

/// <summary>
/// The fire at the truck's firePlace. The truck's water cannon, while it emits within reach, puts it
/// out; once out, it tells the truck that the level is complete.
/// </summary>
public class FireScript : MonoBehaviour {

	public static float fireHealth;
	public static bool paused;
	public CanControlScript truck;
	public float startHealth = 2000;
	public float reach = 20;
	public float rate = 100;
	private bool putOut;

	void Start () {

		fireHealth = startHealth;
		paused = false;
		putOut = false;
	}

	void Update () {

		if (paused || putOut) {
			return;
		}

		if (truck.waterFall.particleEmitter.emit && Vector3.Distance(truck.waterFall.transform.position, transform.position) <= reach) {

			fireHealth -= rate * Time.deltaTime;

			if (fireHealth <= 0) {

				fireHealth = 0;
				putOut = true;
				truck.level_complete();
			}
		}
	}
}
