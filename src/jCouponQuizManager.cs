using UnityEngine;
using System.Xml.Serialization;


/// <summary>
/// Both Unity callbacks below are empty.
/// </summary>
public class jCouponQuizManager : Ray_Singleton<jCouponQuizManager> {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
