/*
 * Keeps one arrow pointing at the object tagged finish, and hides it in the DrivingSkill game
 * type.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

    Transform target;
    public static Arrow instance;

    void OnEnable()
    {
        // A second arrow destroys itself, so the static instance stays the first one enabled.
        if (instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }

        if (MainMenu.gameType == MainMenu.GameType.DrivingSkill)
        {
            this.gameObject.SetActive(false);
        }
    }
    // Use this for initialization
    void Start () {
        target = GameObject.FindGameObjectWithTag("finish").GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
        if (target != null) {
            this.transform.LookAt(target);
            // Keeps only the yaw toward the target, with a fixed 10 degree pitch and no roll.
            transform.eulerAngles = new Vector3(10, transform.eulerAngles.y,0);
        }


    }

    public void DisableArrow()
    {
        if (this.gameObject != null)
            Destroy(this.gameObject);
    }
}
