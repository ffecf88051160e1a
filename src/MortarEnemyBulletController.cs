/*
 * Drives an enemy mortar shell. Start rotates it to 270 degrees around z and places a warning
 * marker at its x, 60% of the camera's orthographic half-height above the camera centre. The first
 * collision shows the explosion, shakes the camera, hides and freezes the shell and schedules a
 * tip after one second. Update then destroys the shell after endTime seconds.
 */
using UnityEngine;

public class MortarEnemyBulletController : MonoBehaviour {

    public GameObject explosion;
    public GameObject warningPrefab;
    private bool ending;
    public float endTime = 3;
	// Use this for initialization
	void Start () {
        transform.localEulerAngles = new Vector3(0,0,270);
        GameObject warning = Instantiate(warningPrefab);
        // With orthographicSize 5 and the camera at y 0, the warning appears at y 3.
        warning.transform.position = new Vector3(transform.position.x, GameController.instance.gameObject.GetComponent<Camera>().orthographicSize * 0.6f + GameController.instance.gameObject.transform.position.y, 0);
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        
        explosion.SetActive(true);
        GameController.instance.cameraShake(1.3f,transform.position);
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<Collider2D>().enabled = false;
        GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
        ending = true;
        Invoke("showTip", 1);
        
    }
    public void showTip()
    {
        TipsManager.instance.showShowEnemyMortarInfo();
    }
    void Update()
    {
        if(ending)
        {
            endTime -= Time.deltaTime;
            if(endTime<0)
            {
                Destroy(gameObject);
            }
        }
    }
}
