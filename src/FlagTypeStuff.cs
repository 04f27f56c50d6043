/*
 * Empty MonoBehaviour; attaching it adds no behaviour to a GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class FlagTypeStuff : MonoBehaviour
{
	
}
