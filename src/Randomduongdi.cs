using UnityEngine;

public class Randomduongdi : MonoBehaviour {
	public GameObject enemy;

	public int IdEnemy;
	// Use this for initialization
	void Start () {
        
    }

	void Enemy()
	{
	
	}

        
	// Update is called once per frame
	void Update () {
	
	}
}
