/*
 * Reads the parent object's name as a one-based level number and stores it zero-based.
 */
using UnityEngine;

public class LevelLock : MonoBehaviour {

	string levelOrder;
	int levelIndex;


	// Use this for initialization
	void Start () {	
		levelOrder = transform.parent.gameObject.name;

		// A parent named "3" gives 2; a non-numeric name gives -1.
		if (!int.TryParse (levelOrder, out levelIndex)) {
			levelIndex = 0;
		}
		levelIndex --;

	}

	}
