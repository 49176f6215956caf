/*
 * Empty Start and Update methods; the component has no behaviour.
 */
using UnityEngine;

public class InfocardUI_MedalCtrl : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
