/*
 * Holds the id that PlayerCar reads from traffic car triggers.
 */
using UnityEngine;

public class TrafficCarInfo : MonoBehaviour 
{	
	public int id;
}
