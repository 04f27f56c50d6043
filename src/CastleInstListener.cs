/*
 * Declares a listener whose onInstFinish does nothing unless a subclass overrides it.
 */
using System;

[Serializable]
public class CastleInstListener
{
	public virtual void onInstFinish(){}
}
