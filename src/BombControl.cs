/*
 * Counts down a placed bomb and blows it up either when TimeToDestroy seconds pass or when it
 * first touches an object tagged Enemy. Either way it plays the carabin sound, leaves a one-second
 * explosion effect and removes itself. An enemy it touches is killed outright through Die.
 */
using UnityEngine;

public class BombControl : MonoBehaviour {
    public GameObject ExposionFX;
    public float TimeToDestroy;
    private float timer;
	// Use this for initialization
	void Start () {
        timer = 0;
	}

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Time.deltaTime is scaled time, so while Time.timeScale is 0 (the pause menu) the fuse
        // stops; with TimeToDestroy 3 the bomb goes off on the first frame at or after 3 s of
        // unpaused play.
        if(timer >= TimeToDestroy)
        {
            AudioManager.Instance.PlayCarabinAudio();
            GameObject vfxClone = Instantiate(ExposionFX, transform.position, transform.rotation);
            Destroy(vfxClone, 1f);
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            GameObject vfxClone = Instantiate(ExposionFX, transform.position, transform.rotation);
            // Die is called directly instead of TakeDamage, so the enemy dies whatever health it
            // had left.
            col.gameObject.GetComponent<BaseHealth>().Die();
            AudioManager.Instance.PlayCarabinAudio();
            Destroy(vfxClone, 1f);
            Destroy(gameObject);
        }
    }
}
