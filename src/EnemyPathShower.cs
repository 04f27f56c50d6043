/*
 * Sets the object's enemy controller, if it has one, to extra-fast speed on start.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyPathShower : MonoBehaviour
{	
	public virtual void Start()
	{
		EnemyController ec = (EnemyController)gameObject.GetComponent(typeof(EnemyController));
		if (null != ec)
		{
			ec.setExtraFastSpeed();
		}
	}
}
