using UnityEngine;

/// <summary>
/// Only logs on Awake; Start and Update are left empty.
/// </summary>
public class TestScene : MonoBehaviour {

	// Use this for initialization
	private void Awake () {
        D.LogD("Test Scene Awake!");
	}

	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
}
