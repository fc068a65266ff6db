/*
 * Logs a message both to the Unity console and to an on-screen tk2d text mesh, newest line first.
 */
using UnityEngine;


public class DebugConsole : MonoBehaviour {
	public tk2dTextMesh output;

	public void log(string msg) {
		string prev = output.text;
		output.text = msg+"\n"+prev;
        output.Commit();

		Debug.Log(msg);
	}
}
