/*
 * Drives the player car's brake lights and reports near passes of traffic cars to StaticVariables.
 * A coroutine polls brake input every 0.1 s to switch the lights on or off. Entering a traffic
 * trigger records that car's id and, once per new car, its X position and a score bonus chosen by
 * speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerCar : MonoBehaviour
{
	public GameObject brakeLights;

	int lastTriggeredTrafficCarId;
	/// <summary>
	/// Holds the last traffic car that was scored, so entering the same car's trigger again adds no
	/// new bonus.
	/// </summary>
	int lastNearTrafficCarId;

    RCC_CarControllerV3 carController;

	void Start()
	{
        carController = GetComponent<RCC_CarControllerV3>();
		StartCoroutine(DelayedUpdate(0.1f));
	}

	void Update()
	{
	}

	IEnumerator DelayedUpdate(float delay)
	{
		while (true)
		{
			yield return new WaitForSeconds(delay);

			// брэйк лайтс
			if (carController.brakeInput > 0.1f)
			{
				brakeLights.SetActive(true);
			}
			else
			{
				brakeLights.SetActive(false);
			}
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "TrafficCarTrigger")
		{
			lastTriggeredTrafficCarId = col.gameObject.GetComponent<TrafficCarInfo>().id;
			StaticVariables.lastTriggeredTrafficCarId = lastTriggeredTrafficCarId;

			if (lastNearTrafficCarId != lastTriggeredTrafficCarId)
			{
				lastNearTrafficCarId = lastTriggeredTrafficCarId;

				StaticVariables.triggeredTrafficCarPositionX = col.gameObject.transform.position.x;

				float speed = GetComponent<RCC_CarControllerV3>().speed;

				// Speeds below 100 leave addScoreAmount unchanged; a speed of 160, for example,
				// sets 150.
				if (speed >= 100 && speed < 150)
					StaticVariables.addScoreAmount = 100;
				if (speed >= 150 && speed < 200)
					StaticVariables.addScoreAmount = 150;
				if (speed >= 200)
					StaticVariables.addScoreAmount = 200;
			}
		}
	}
}
