/*
 * Setp_01 starts a long z-axis RotateBy; Setp_02 stops it and adds a 405-degree z rotation over 4
 * seconds.
 */
using UnityEngine;


public class SGObjectAction : SGAction
{
	public void Setp_01()
	{
		iTween.RotateBy(gameObject, new Vector3(0, 0, -10), 10);
	}
	
	public void Setp_02()
	{
		iTween.Stop(gameObject);
		iTween.RotateAdd(gameObject, new Vector3(0, 0, -405), 4);
	}
}
