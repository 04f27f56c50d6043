/*
 * One level's stat increments and price; addUpgrade adds another entry field by field into a
 * running total.
 */
using System;
using UnityEngine;

[Serializable]
public class TowerUpgrade {

	public int unitsNumUp;

	public int damageUp;

	public int healthUp;

	public int aggroUp;

	public int price;

	public virtual void addUpgrade (TowerUpgrade up) {
		unitsNumUp += up.unitsNumUp;
		damageUp += up.damageUp;
		healthUp += up.healthUp;
		aggroUp += up.aggroUp;
		price += up.price;
	}
}
